/*
 * Draws a random numeral child and stores its index plus one as the button's value.
 */
using UnityEngine;

public class ButtonNumber : MonoBehaviour
{
    public EduUtils.Visual.ObjectSequence number;
    [ReadOnly]
    public int buttonNumber;
    public int SetNumber()
    {
        number.setRandomCurrentChildIndex();
        return buttonNumber = number.CurrentChildIndex+1;
    }
}
