/*
 * Copies the answer digits into the question's display digits, rebuilds both operands as integers
 * and computes the result with the operation flags that are set. It then writes the result's
 * digits into termen3, hiding the high slots the result doesn't need. Init must run after the
 * digits have been filled.
 */
using UnityEngine;

public class AppleQuestion : MonoBehaviour
{
    public AppleNumber[] termen1Raspuns;
    public AppleNumber[] termen2Raspuns;
    public AppleNumber[] termen1Intrebare;
    public AppleNumber[] termen2Intrebare;
    public AppleNumber[] termen3;
    [ReadOnly]
    public int number1;
    [ReadOnly]
    public int number2;
    [ReadOnly]
    public int finalNumber;
    public bool adunare;
    public bool diferenta;
    public bool inmultire;
    public bool impartire;
    public int numberLenght;

    public void Init()
    {
        for (int i = 0; i < termen1Intrebare.Length; i++)
        {
            termen1Intrebare[i].currentNumber = termen1Raspuns[i].currentNumber;
            termen1Intrebare[i].number.setCurrentChildIndex(termen1Intrebare[i].currentNumber);
        }
        for (int i = 0; i < termen2Intrebare.Length; i++)
        {
            termen2Intrebare[i].currentNumber = termen2Raspuns[i].currentNumber;
            termen2Intrebare[i].number.setCurrentChildIndex(termen2Intrebare[i].currentNumber);
            if (termen2Raspuns[i].skip)
            {
                termen2Intrebare[i].gameObject.SetActive(false);
            }
        }
        Calc();
    }

    public void Calc()
    {
        number1 = GetNumber(termen1Intrebare);
        number2 = GetNumber(termen2Intrebare);
        if (adunare)
        {
            finalNumber = number1 + number2;
        }
        if (diferenta)
        {
            finalNumber = number1 - number2;
        }
        if (inmultire)
        {
            finalNumber = number1 * number2;
        }
        if (impartire)
        {
            // When several flags are set, the last one checked wins; integer division drops the
            // remainder.
            finalNumber = number1 / number2;
        }
        char[] charArray = finalNumber.ToString().ToCharArray();
        int charLenght = charArray.Length;
        // With numberLenght 3 and result 42, 3-2=1, so the last termen3 slot, the highest, is
        // marked skip and hidden below.
        int skipFirstNumbers = numberLenght - charLenght;
        if (skipFirstNumbers > 0)
        {
            for (int j = termen3.Length - 1; j > termen3.Length - 1 - skipFirstNumbers; j--)
            {
                termen3[j].skip = true;
            }
        }
        // Reversed so termen3[0] gets the units digit and termen3[1] the tens, the same order
        // GetNumber reads.
        System.Array.Reverse(charArray);
        for (int i = 0; i < charArray.Length; i++)
        {
            string s = charArray[i].ToString();
            termen3[i].currentNumber = int.Parse(s);
            termen3[i].number.setCurrentChildIndex(termen3[i].currentNumber);
        }
        for (int i = 0; i < termen3.Length; i++)
        {
            if (termen3[i].skip)
            {
                termen3[i].gameObject.SetActive(false);
            }
        }
    }

    int GetNumber(AppleNumber[] cifre)
    {
        string number = "";
        // Reads from the last slot down, so the last slot is the most significant: slots {3,1}
        // build "13".
        for (int i = cifre.Length - 1; i > -1; i--)
        {
            number += cifre[i].currentNumber.ToString();
        }
        return int.Parse(number);
    }
}
