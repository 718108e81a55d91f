using EduUtils.Common;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Shows a number as one digit per ObjectSequence, most significant digit first. numbers needs at
/// least as many entries as there are digits; for example, 120 sets numbers[0..2] to 1, 2 and 0.
/// </summary>
public class GiftNumber : MonoBehaviour
{
    //size of the number 0-9, 0-99 , 0-999, 0-9999
    public ObjectSequence[] numbers;

    //put number for the gift
    public void SetNumber(int numberToSet)
    {
        // the number is transform to a list of character
        char[] charNumber = numberToSet.ToString().ToCharArray();

        //for each character
        for (int i = 0; i < charNumber.Length; i++)
        {
            //get the character in a string
            //so that we can parse it
            string characterNumber = charNumber[i].ToString();
            
            //active the number sprite for this character
            numbers[i].setCurrentChildIndex(int.Parse(characterNumber));
        }
    }
}
