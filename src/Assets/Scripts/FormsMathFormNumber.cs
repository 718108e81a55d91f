/*
 * Shows a form's number either on a single digit sequence or split across several per-digit
 * sequences, as chosen by the oneDigit and twoDigit flags, and drives the matching hover objects.
 * Setup passes askedNumber to the hovers and toggles the visibility of the hovers and digits.
 * CheckNumber then only reports whether the needed digits are visible. Both flags may be true at
 * once, and in that case every method does both parts.
 */
using UnityEngine;
using EduUtils.Visual;

public class FormsMathFormNumber : MonoBehaviour
{
    public ObjectSequence numberSequence;
    public ObjectSequence oneDigitSequence;
    public FormsMathFormNumberHover oneDigitHover;
    public ObjectSequence[] twoDigitSequence;
    public FormsMathFormNumberHover[] twoDigitHover;
    public int askedNumber;
    public bool oneDigit;
    public bool twoDigit;



    public void SetNumber(int numberToSet)
    {
        string number = numberToSet.ToString();
        if (oneDigit)
        {
            // The value is used directly as the child index, so here it must be a single digit;
            // for example, 7 shows child 7.
            oneDigitSequence.setCurrentChildIndex(numberToSet);
        }

        if (twoDigit)
        {
            // Digits go left to right into consecutive sequences: 47 sets twoDigitSequence[0] to 4
            // and twoDigitSequence[1] to 7.
            char[] digitChars = number.ToCharArray();
            for (int i = 0; i < digitChars.Length; i++)
            {
                int digitToSet = int.Parse(digitChars[i].ToString());
                twoDigitSequence[i].setCurrentChildIndex(digitToSet);
            }
        }
    }

    // setez hoverul activ
    public void SetHoverActive(bool active)
    {
        if ( oneDigit && oneDigitHover.canBeEdit)
        {
            // hover pt unitati
            oneDigitHover.gameObject.SetActive(active);     
        }

        // daca are 2 digiti, activez hover ul
        if (twoDigit)
        {
            for (int i = 0; i < twoDigitHover.Length; i++)
            {
                // Hovers whose canBeEdit is false keep whatever visibility they already had.
                if (twoDigitHover[i].canBeEdit)
                {
                    twoDigitHover[i].gameObject.SetActive(active);
                }
            }
        }
    }

    // setez numarul activ
    public void SetNumberActive(bool active)
    {
        if (oneDigit)
        {
            oneDigitSequence.gameObject.SetActive(active);
        }

        if (twoDigit)
        {
            for (int i = 0; i < twoDigitHover.Length; i++)
            {
                twoDigitSequence[i].gameObject.SetActive(active);
            }
        }
    }

    // setez numarul pentru fiecare hover
    public void SetHoverNumber()
    {
        // daca are un digit activez hover ul asteptat
        if (oneDigit)
        {
            oneDigitHover.askedNumber = askedNumber;
        }

        // daca are doi digiti activez hoverul asteptat
        if (twoDigit)
        {
            // This uses the same split as SetNumber: an askedNumber of 35 gives twoDigitHover[0]
            // the digit 3 and twoDigitHover[1] the digit 5.
            char[] digitChars = askedNumber.ToString().ToCharArray();
            for (int i = 0; i < digitChars.Length; i++)
            {
                int digitToSet = int.Parse(digitChars[i].ToString());
                twoDigitHover[i].askedNumber = digitToSet;
            }
        }
    }


    // 10 => 10 || 1 => 1
    public bool CheckNumber()
    {
        // unu, true or false
        if (oneDigit)
        {
            // Only visibility is tested, not which digit is shown, and the one-digit result is
            // returned even if twoDigit is also set.
            if (oneDigitSequence.gameObject.activeInHierarchy)
            {
                return true;
            }

            return false;
        }

        // doi true or false
        if (twoDigit)
        {
            bool check = false;
            // The result is true only when every sequence is active. The first hidden one stops
            // the loop with false, and an empty array also yields false.
            for (int i = 0; i < twoDigitSequence.Length; i++)
            {
                // active
                if (twoDigitSequence[i].gameObject.activeInHierarchy)
                {
                    check = true;
                }
                // nu e activ cifraia
                else
                {
                    check = false;
                    break;
                }
            }
            return check;
        }

        return false;
    }
}
