/*
 * Fills the operand digit slots with random values for four game variants, one of which
 * AppleGameManager calls based on gameNumber. Later bounds are taken from digits already drawn, so
 * termen1 is filled before termen2, and in the fourth variant termen3 is filled before termen1.
 */
using UnityEngine;

public class AppleOrdin : MonoBehaviour
{
    public AppleNumber[] questionNumbers;
    public AppleNumber[] termen1;
    public AppleNumber[] termen2;
    public AppleNumber[] termen3;

    public void PutQuestionCap2Game1()
    {
        for (int i = 0; i < termen1.Length; i++)
        {
            termen1[i].PutNumber(termen1[i].minNumber, termen1[i].maxNumber);
        }
        for (int i = 0; i < termen2.Length; i++)
        {
            // Caps the second digit from the first: 3 gives 9-6=3 and 4 gives 1, while 2 is set to
            // 3 and 0 or 1 to 4; termen1 needs a digit at every termen2 index.
            int maxim = 9 - (termen1[i].currentNumber * 2);
            if (termen1[i].currentNumber == 2)
            {
                maxim = 3;
            }
            else if (termen1[i].currentNumber <= 1)
            {
                maxim = 4;
            }
            termen2[i].PutNumber(termen2[i].minNumber, maxim);
        }
    }

    public void PutQuestionCap2Game2()
    {
        for (int i = 0; i < termen1.Length; i++)
        {
            termen1[i].PutNumber(termen1[i].minNumber, termen1[i].maxNumber);
        }
        for (int i = 0; i < termen2.Length; i++)
        {
            // Each termen2 digit never exceeds the termen1 digit in its column; above 4 the lower
            // bound rises too, e.g. 7 gives 7-(9-7)=5, so the range is 5 to 7.
            if (termen1[i].currentNumber <= 4)
            {
                termen2[i].PutNumber(termen2[i].minNumber, termen1[i].currentNumber);
            }
            else
            {
                termen2[i].PutNumber(termen1[i].currentNumber - (9 - termen1[i].currentNumber), termen1[i].currentNumber);
            }
        }
    }

    public void PutQuestionCap2Game3()
    {
        for (int i = 0; i < questionNumbers.Length; i++)
        {
            questionNumbers[i].PutNumber(questionNumbers[i].minNumber, questionNumbers[i].maxNumber);
        }
    }

    public void PutQuestionCap2Game4()
    {
        for (int i = 0; i < termen1.Length; i++)
        {
            termen3[i].PutNumber(termen3[i].minNumber, termen3[i].maxNumber);
        }
        for (int i = 0; i < termen1.Length; i++)
        {
            // The last termen1 digit is drawn above termen3's last digit and the last termen2
            // digit above termen1's, and all three arrays are indexed up to termen1.Length.
            if (i == termen1.Length - 1)
            {
                termen1[i].PutNumber(termen3[termen3.Length - 1].currentNumber + 1, termen1[i].maxNumber);
            }
            else
            {
                termen1[i].PutNumber(termen1[i].minNumber, termen1[i].maxNumber);
            }
        }
        for (int i = 0; i < termen1.Length; i++)
        {
            if (i == termen1.Length - 1)
            {
                termen2[i].PutNumber(termen1[termen1.Length - 1].currentNumber + 1, termen2[i].maxNumber);
            }
            else
            {
                termen2[i].PutNumber(termen2[i].minNumber, termen2[i].maxNumber);
            }
        }
    }
}
