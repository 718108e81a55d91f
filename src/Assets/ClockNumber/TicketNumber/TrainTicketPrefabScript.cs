/*
 * Gives a ticket a random number digit by digit, hides its leading zeros and stores the result as
 * ticketNumber.
 */
using UnityEngine;

public class TrainTicketPrefabScript : MonoBehaviour
{
    public EduUtils.Visual.ObjectSequence[] numbers;
    [ReadOnly]
    public int ticketNumber;
    public int SetNumber()
    {
        string theNumber = "";
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i].setRandomCurrentChildIndex();
            if (i==0 && numbers[i].CurrentChildIndex == 0)
            {
                numbers[i].gameObject.SetActive(false);
            }
            else
            {
                numbers[i].gameObject.SetActive(true);
            }
            if (i >= 1)
            {
                bool setNewState = false;
                // A digit after the first is shown only if it or an earlier digit is nonzero, or
                // if it is the last digit; digits 0, 0, 7 show only the 7 and parse from "007" to
                // 7.
                for (int a = 0; a <= i; a++)
                {
                    if (numbers[a].CurrentChildIndex != 0 && !setNewState)
                    {
                        setNewState = true;
                    }
                }                
                numbers[i].gameObject.SetActive(setNewState || i == numbers.Length - 1);
            }
            theNumber += numbers[i].CurrentChildIndex.ToString();
        }
        return ticketNumber = int.Parse(theNumber);
    }
}
