using EduUtils.Animate;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// One clickable answer. It picks a display sized to the number's digit count and stores the value
/// shown.
/// </summary>
public class GiftTypeNumber : MonoBehaviour
{
    //position of the star FX
    public Transform starPos;

    //the sequence of number displays (1 to 4 digits)
    public ObjectSequence gameObjectSequence;

    [ReadOnly]
    //the number
    public int number;


    //get a number in question script and assign it or not
    public void SetNumber(int numberToSet)
    {
        //gettign number and associating with sprite display
        if (numberToSet <= 9)
        {
            // Children 0 to 3 are the 1-, 2-, 3- and 4-digit displays; a value above 9999 selects
            // none of them.
            gameObjectSequence.setCurrentChildIndex(0);
        }
        if (numberToSet > 9 && numberToSet <= 99)
        {
            gameObjectSequence.setCurrentChildIndex(1);
        }
        if (numberToSet > 99 && numberToSet <= 999)
        {
            gameObjectSequence.setCurrentChildIndex(2);
        }
        if (numberToSet > 999 && numberToSet <= 9999)
        {
            gameObjectSequence.setCurrentChildIndex(3);
        }
        // The selected child's GiftNumber writes the digits, so each child needs one.
        gameObjectSequence.CurrentChild.GetComponent<GiftNumber>().SetNumber(numberToSet);

        // This is the value GiftGameManager compares with goodNumber on click.
        number = numberToSet;
    }

   
}
