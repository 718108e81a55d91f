/*
 * Drives one answer form. It stores the number chosen for the form, passes it to the attached
 * FormsMathFormNumber for display, prepares that script's one- or two-digit layout from
 * askedNumber, and leaves checking to it. SetHoverLenghtAndNumber must set the digit flag before
 * its other calls, because SetHoverNumber, SetHoverActive and SetNumberActive all branch on that
 * flag.
 */
using UnityEngine;
using EduUtils.Visual;
using DG.Tweening;

public class FormsMathForm : MonoBehaviour
{
    public ObjectSequence formSequence;
    public FormsMathFormNumber numberScript;
    public bool canBeEdit = true;
    public int currentNumber;
    public int askedNumber;

    public void SetNumberForm(int numberToSet)
    {
       
        currentNumber = numberToSet;
        numberScript.SetNumber(numberToSet);
    }

    // setez hover
    public void SetHoverLenghtAndNumber()
    {
        string number = askedNumber.ToString();
        // A one-character askedNumber picks the first layout child and a two-character one the
        // second; three or more characters match neither branch and change nothing. The flags are
        // only ever set here, never cleared.
        if (number.Length == 1)
        {
            numberScript.numberSequence.setCurrentChildIndex(0);
            numberScript.oneDigit = true;
            // setez nr pt hover
            numberScript.SetHoverNumber();
            // setez hover dezactivat
            numberScript.SetHoverActive(false);
            // setez numarul dezactivat
            numberScript.SetNumberActive(false);
        }
        if (number.Length == 2)
        {
            numberScript.numberSequence.setCurrentChildIndex(1);
            numberScript.twoDigit = true;
            // setez nr pt hover
            numberScript.SetHoverNumber();
            // setez hover dezactivat
            numberScript.SetHoverActive(false);
            // setez numarul dezactivat
            numberScript.SetNumberActive(false);

        }
    }

    // verifica 
    public bool CheckForm()
    {
        return numberScript.CheckNumber();
    }
}
