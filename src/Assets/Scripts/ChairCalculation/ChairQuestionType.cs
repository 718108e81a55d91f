using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one chair question. It draws two terms, a multiplier and a sign, writes each to every
/// matching ChairSign, then turns numberChair of signWithChairs into chairs with distinct numbers.
/// </summary>
public class ChairQuestionType : MonoBehaviour
{
    // 4 sign to put in the 2 terms
    public ChairSign[] terms1;
    public ChairSign[] terms2;

    //the sign for the multiplication (2 x (6+4) != 12+8)
    //and the sign
    public ChairSign[] termsMultipli;
    public ChairSign[] signs;

    //the 5 chair and there button
    //to choose one be true to have 3 chair in game
    public ChairSign[] signWithChairs;
    public int numberChair;

    //list of the number having a chair used so that they are not repeated
    //(2 chair with same number or one chair number and one button equal number give no chair)
    private List<int> usedNumber;


    //Method to put the new question
    public void Question()
    {
        //the list of used number beginning empty every question
        usedNumber = new List<int>();

        //false all the chairs given
        for (int i = 0; i < signWithChairs.Length; i++)
        {
            signWithChairs[i].SetChair(false);
        }

        //the randomizer for the 4 sign and the 4 signs equipped with 3 chairs and 2 button
        Randomizer in1 = new Randomizer(terms1[0].minRange, terms1[0].maxRange);
        Randomizer in2 = new Randomizer(signs[0].minRange, signs[0].maxRange);
        Randomizer random = new Randomizer(signWithChairs);

        //get a random in combo 1 and 2
        int randomInCombo1 = in1.getRandom();
        // Both terms and the multiplier come from the same randomizer.
        int randomInCombo2 = in1.getRandom();

        //get a random for the multiplication
        int multiplication = in1.getRandom();

        //get a number for the sign initiate
        int randomSign = in2.getRandom();

        //check the sign number and see if it is minus
        if (randomSign == signs[0].minRange)
            //if the first number of combo 1 is less than the second number of combo 2
            while (randomInCombo2 > randomInCombo1)
            {
                //check for a random in combo 1 and combo 2 while the random from the multiplication is not
                //gave to any of those combo
                in1.randomRule.Reset();
                // Each redraw resets the rule and blocks the multiplier, so a redrawn term never
                // equals it. Redraws continue until randomInCombo1 is not smaller than
                // randomInCombo2; for example, 3 and 5 are redrawn, while 5 and 3 are kept.
                in1.randomRule.addBlock(multiplication);
                randomInCombo1 = in1.getRandom();
                randomInCombo2 = in1.getRandom();
            }



        //now every combo get the right number and every sign get the right number
        for (int i = 0; i < terms1.Length; i++)
        {
            terms1[i].SetSign(randomInCombo1);
        }

        for (int i = 0; i < terms2.Length; i++)
        {
            terms2[i].SetSign(randomInCombo2);
        }

        for (int i = 0; i < termsMultipli.Length; i++)
        {
            termsMultipli[i].SetSign(multiplication);
        }

        for (int i = 0; i < signs.Length; i++)
        {
            signs[i].SetSign(randomSign);
        }


        //here the true values become chairs
        //for each of the true values
        for (int i = 0; i < numberChair; i++)
        {
            //get a random index
            int randomIndex = random.getRandom();

            //check if this index was already used
            for (int j = 0; j < usedNumber.Count; j++)
            {
                //if the number of the chaiir with given index is the same as a chair number used
                if (signWithChairs[usedNumber[j]].chair.number == signWithChairs[randomIndex].chair.number)
                {
                    //random again, and check the new index from the first used chair
                    randomIndex = random.getRandom();
                    // -1 becomes 0 after the loop increment, so the new index is checked again
                    // against every used chair.
                    j = -1;
                }

            }

            //add to the list the number to use to be not repeated
            usedNumber.Add(randomIndex);

            //and active the chair that was the index given
            signWithChairs[randomIndex].SetChair(true);
        }
    }



}
