/*
 * Copies the generated term digits into the question display and the figure display, then computes
 * the sum. Calc reads the digits back as whole numbers, adds them, and writes the sum's digits
 * into termen4Intrebare. Init must run after the manager has drawn the digits, because it reads
 * them.
 */
using EduUtils.Visual;
using UnityEngine;

public class HorseQuestion : MonoBehaviour
{
    public AppleNumber[] termen1Raspuns;
    public AppleNumber[] termen2Raspuns;
    public AppleNumber[] termen3Raspuns;
    
    public AppleNumber[] termen1Intrebare;
    public AppleNumber[] termen2Intrebare;
    public AppleNumber[] termen3Intrebare;
    public AppleNumber[] termen4Intrebare;
    
    public AppleNumber[] termen1Figura;
    public AppleNumber[] termen2Figura;
    public AppleNumber[] termen3Figura;
    
    [ReadOnly]
    public int number1, number2, number3;
    [ReadOnly]
    public int finalNumber;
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
        }
        for (int i = 0; i < termen3Intrebare.Length; i++)
        {
            termen3Intrebare[i].currentNumber = termen3Raspuns[i].currentNumber;
            termen3Intrebare[i].number.setCurrentChildIndex(termen3Intrebare[i].currentNumber);
        }
        // Runs after the copy because it reads the question arrays, not the source arrays.
        Calc();
    }

    public void InitFigura()
    {
        for (int i = 0; i < termen1Figura.Length; i++)
        {
            termen1Figura[i].currentNumber = termen1Raspuns[i].currentNumber;
            termen1Figura[i].number.setCurrentChildIndex(termen1Figura[i].currentNumber);
        }
        for (int i = 0; i < termen2Figura.Length; i++)
        {
            termen2Figura[i].currentNumber = termen2Raspuns[i].currentNumber;
            termen2Figura[i].number.setCurrentChildIndex(termen2Figura[i].currentNumber);
        }
        for (int i = 0; i < termen3Figura.Length; i++)
        {
            termen3Figura[i].currentNumber = termen3Raspuns[i].currentNumber;
            termen3Figura[i].number.setCurrentChildIndex(termen3Figura[i].currentNumber);
        }
    }

    public void Calc()
    {
        number1 = GetNumber(termen1Intrebare);
        number2 = GetNumber(termen2Intrebare);
        number3 = GetNumber(termen3Intrebare);

        // Example: 47 + 23 + 15 = 85, which is written as 8 then 5.
        finalNumber = number1 + number2 + number3;

        var charArr = finalNumber.ToString().ToCharArray();
        
        // Fills termen4Intrebare from the left, so it needs at least as many entries as the sum
        // has digits; any extra entries keep their old values.
        for (int i = 0; i < charArr.Length; i++)
        {
            string aux = charArr[i].ToString();
            termen4Intrebare[i].currentNumber = int.Parse(aux);
            termen4Intrebare[i].number.setCurrentChildIndex(termen4Intrebare[i].currentNumber);
        }
    }

    private int GetNumber(AppleNumber[] cifre)
    {
        // Concatenates the digits as text: [4, 7] becomes "47", which parses as 47. An empty array
        // would make int.Parse throw.
        string aux = "";

        for (int i = 0; i < cifre.Length; i++)
        {
            aux = aux + cifre[i].currentNumber.ToString();
        }
        return int.Parse(aux);
    }
}
