/*
 * Shows an amount of lei and bani with sprite digits. leiSequence and baniSequence pick a layout
 * by digit count, and that layout's ObjectSequence for each digit shows the digit. The setters
 * also store the number in lei or bani, which ShopGameManager compares.
 */
using UnityEngine;
using EduUtils.Visual;
using EduUtils.Common;
using EduUtils.GameUtil;
using DG.Tweening;

public class ShopLabel : MonoBehaviour
{
    //SET Objects
    public EduUtils.Visual.ObjectSequence baniSequence, oneDigitBani;
    public EduUtils.Visual.ObjectSequence[] twoDigitBani;
    public EduUtils.Visual.ObjectSequence leiSequence, oneDigitLei;
    public EduUtils.Visual.ObjectSequence[] twoDigitLei, threeDigitLei;
    [ReadOnly]
    public int bani, lei;

    public void SetNumberLei(int numberToSet)
    {
        lei = numberToSet;
        string numberString = numberToSet.ToString();
        // The digit count minus one picks the layout. For example, 305 has three digits, so index
        // 2 is chosen, and threeDigitLei shows 3, 0 and 5.
        leiSequence.setCurrentChildIndex(numberString.Length - 1);

        if(numberString.Length == 1)
        {
            oneDigitLei.setCurrentChildIndex(numberToSet);
        }
        else if(numberString.Length == 2)
        {
            SetDigit(numberString, twoDigitLei);
        }
        else if (numberString.Length == 3)
        {
            SetDigit(numberString, threeDigitLei);
        }
    }

    public void SetNumberBani(int numberToSet)
    {
        bani = numberToSet;
        string numberString = numberToSet.ToString();
        baniSequence.setCurrentChildIndex(numberString.Length - 1);

        // Bani has only one-digit and two-digit layouts.
        if (numberString.Length == 1)
        {
            oneDigitBani.setCurrentChildIndex(numberToSet);
        }
        else if (numberString.Length == 2)
        {
            SetDigit(numberString, twoDigitBani);
        }
    }

    public void SetDigit(string strNumber, EduUtils.Visual.ObjectSequence[] digits)
    {
        char[] numberArray = strNumber.ToCharArray();

        for (int i = 0; i < numberArray.Length; i++)
        {
            // Each character is parsed, left to right, into digits[i], so the array needs one
            // entry for each digit.
            int indexToSet = int.Parse(numberArray[i].ToString());
            digits[i].setCurrentChildIndex(indexToSet);
        }
    }

    public void ResetLabel()
    {
        // Zero shows as the single digit 0 in both parts.
        SetNumberLei(0);
        SetNumberBani(0);
    }
}
