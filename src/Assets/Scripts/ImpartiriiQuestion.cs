/*
 * Builds the worked division shown on a level. Init copies the generated answer-term digits into
 * the question-term displays. Calc then joins the two terms, divides them and writes the
 * quotient's digits into termen3, marking unused trailing slots as skip, placing one slot and its
 * hovers, and hiding all hovers. Calc clears every skip flag first, so it can run again for each
 * new round.
 */
using UnityEngine;

public class ImpartiriiQuestion : MonoBehaviour
{
    public ImpartiriiNumber[] termen1Raspuns;
    public ImpartiriiNumber[] termen2Raspuns;

    public ImpartiriiNumber[] termen1Intrebare;
    public ImpartiriiNumber[] termen2Intrebare;

    public ImpartiriiNumber[] termen3;

    public GameObject[] badHovers;
    public GameObject[] hovers;

    [ReadOnly]
    public int number1;
    [ReadOnly]
    public int number2;
    [ReadOnly]
    public int finalNumber;

    public int numberLenght;

    public bool question1;
    public bool question2;

    public void Init()
    {
        // primul termen
        for (int i = 0; i < termen1Intrebare.Length; i++)
        {
            termen1Intrebare[i].currentNumber = termen1Raspuns[i].currentNumber;
            termen1Intrebare[i].number.setCurrentChildIndex(termen1Intrebare[i].currentNumber);
        }

        // al doilea termen
        for (int i = 0; i < termen2Intrebare.Length; i++)
        {
            termen2Intrebare[i].currentNumber = termen2Raspuns[i].currentNumber;
            termen2Intrebare[i].number.setCurrentChildIndex(termen2Intrebare[i].currentNumber);

            // A skipped source digit hides its copy, but its value is still copied and still
            // counted by GetNumber.
            if (termen2Raspuns[i].skip)
            {
                termen2Intrebare[i].gameObject.SetActive(false);
            }
        }

        // operatia + reajustez in caz de trebuie 
        Calc();
    }
    public void Calc()
    {
        // operatia
        number1 = GetNumber(termen1Intrebare);
        number2 = GetNumber(termen2Intrebare);
        // Integer division truncates; the manager only generates exact divisions.
        finalNumber = number1 / number2;

        // setez si atrag daca nu mai e nevoie 
        char[] digits = finalNumber.ToString().ToCharArray();
        int digitCount = digits.Length;
        // For example, with numberLenght 2 and finalNumber 7, one digit is missing, so termen3[1]
        // is marked skip; a quotient longer than numberLenght marks nothing.
        int missingDigits = numberLenght - digitCount;
        foreach (ImpartiriiNumber cifra in termen3) cifra.skip = false;
        if (missingDigits > 0)
        {
            for (int i = termen3.Length - 1; i > termen3.Length - 1 - missingDigits; i--)
            {
                termen3[i].skip = true;
            }
        }

        // inversez 
        System.Array.Reverse(digits);

        // setez nr
        for (int i = 0; i < digits.Length; i++)
        {
            // After the reverse, termen3[0] gets the ones digit: 14 puts 4 in termen3[0] and 1 in
            // termen3[1].
            string digitCurente = digits[i].ToString();
            termen3[i].currentNumber = int.Parse(digitCurente);
            termen3[i].number.setCurrentChildIndex(termen3[i].currentNumber);
        }

        // pozitionez in caz c-a mai atras
        for (int i = 0; i < termen3.Length; i++)
        {
            // Each pass picks an offset from this entry's skip flag and the question1 or question2
            // layout, but it always moves the same three objects, so the position that remains is
            // the one computed for the last termen3 entry. With question2, termen3[0]'s current
            // world y is kept; with neither flag set, the offset stays zero.
            Vector3 offset = Vector3.zero;

            // are si o cifra sub pozitia 10
            if (termen3[i].skip)
            {
                termen3[i].gameObject.SetActive(false);
                // pozitie ones
                if (question1)
                {
                    offset = new Vector3(1.2f, -0.106f, 0);
                }
                // pozitie ones
                if (question2)
                {
                    offset = new Vector3(1.2f, termen3[0].transform.position.y, 0);
                }
            }
            // cifra continua 
            else
            {
                // pozitie tens
                if (question1)
                {
                    offset = new Vector3(0.49f, -0.106f, 0);
                }
                // pozitie tens
                if (question2)
                {
                    offset = new Vector3(0.49f, termen3[0].transform.position.y, 0);
                }
            }
            termen3[1].transform.position = offset;
            hovers[5].transform.position = offset;
            badHovers[5].transform.position = offset;
        }

        // hover si bad hover
        for (int i = 0; i < badHovers.Length; i++)
        {
            // Every hover and bad marker is left hidden, walking both arrays with badHovers'
            // length.
            badHovers[i].SetActive(false);
            hovers[i].SetActive(false);
        }
    }
    // apuc nr foarmat 
    private int GetNumber(ImpartiriiNumber[] cifre)
    {
        // Each digit's currentNumber is appended as text: [1, 2, 5] gives 125.
        string number = "";

        for (int i = 0; i < cifre.Length; i++)
        {
            number = number + cifre[i].currentNumber.ToString();
        }

        return int.Parse(number);
    }
}
