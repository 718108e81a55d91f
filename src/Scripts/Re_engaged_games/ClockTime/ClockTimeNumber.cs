/*
 * Displays one digit of the target time and records its value. haveRestriction tells the game
 * manager to draw from numberWithRestriction instead of numbers.
 */
using UnityEngine;
using EduUtils.Visual;

public class ClockTimeNumber : MonoBehaviour
{
    public ObjectSequence numberSequence;
    public int[] numbers, numberWithRestriction;
    [ReadOnly]
    public int number;
    public bool canBeSkip;
    [ReadOnly]
    public bool haveRestriction;

    public void SetNumber(int numberToSet)
    {
        this.numberSequence.setCurrentChildIndex(numberToSet);
        this.number = numberToSet;

        // A skippable digit set to 0 is hidden, but number still holds 0.
        if (canBeSkip)
        {
            if (numberToSet == 0)
            {
                numberSequence.gameObject.SetActive(false);
            }
            else
            {
                numberSequence.gameObject.SetActive(true);
            }
        }
    }
}
