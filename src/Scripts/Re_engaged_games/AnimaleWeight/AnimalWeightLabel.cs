/*
 * Shows one animal weight as a unit word next to a one-, two- or three-digit number built from
 * digit sprites, and fades or restores the label's sprites for the weight game.
 */
using UnityEngine;
using EduUtils.Visual;
using DG.Tweening;

public class AnimalWeightLabel : MonoBehaviour
{
    public ObjectSequence text, number, oneDigit;
    public ObjectSequence[] twoDigits, treeDigits;

    /// <summary>
    /// Set by the game manager when this label's unit is the correct one, and cleared there once
    /// the label is clicked.
    /// </summary>
    public bool good = false;

    private float textPosX;

    /// <summary>
    /// Picks the number layout by digit count and moves the unit text right to clear it. For 42 the
    /// two-digit layout shows sprites 4 and 2, and the text x becomes 0.9. Other lengths change no
    /// digits and reuse the previous offset.
    /// </summary>
    public void SetNumber(int animalWeight)
    {
        string weightWord = animalWeight.ToString();

        if (weightWord.Length == 1)
        {
            number.setCurrentChildIndex(0);
            oneDigit.setCurrentChildIndex(animalWeight);
            textPosX = 0.6f;
        }
        else if (weightWord.Length == 2)
        {
            number.setCurrentChildIndex(1);
            
            char[] charArray = weightWord.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                int digit = int.Parse(charArray[i].ToString());
                twoDigits[i].setCurrentChildIndex(digit);
            }

            textPosX = 0.9f;
        }
        else if (weightWord.Length == 3)
        {
            number.setCurrentChildIndex(2);

            char[] charArray = weightWord.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                int digit = int.Parse(charArray[i].ToString());
                treeDigits[i].setCurrentChildIndex(digit);
            }

            textPosX = 1.2f;
        }

        text.transform.localPosition = new Vector3(textPosX, 0, 0);
    }

    public void DoFadeBadButton()
    {
        foreach (var item in gameObject.GetComponentsInChildren<SpriteRenderer>())
        {
            item.DOFade(0, 1).SetEase(Ease.Linear);
        }
    }
    
    /// <summary>
    /// White restores full alpha after DoFadeBadButton.
    /// </summary>
    public void ResetButton()
    {
        foreach (var item in gameObject.GetComponentsInChildren<SpriteRenderer>())
        {
            item.color = Color.white;
        }
    }
}
