using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a product question. After the shuffle, the first term takes a value from numberSet and
/// the others take random values in minRange..maxRange. goodTotal is their product.
/// </summary>
public class GiftQuestion : MonoBehaviour
{
    //list of things to activate in number system 
    public GiftTypeNumber[] terms;

    //list of numbers to activate in the random rule
    public int[] numberSet;

    //Range of minimum and maximum for the system
    public int minRange;
    /// <summary>
    /// Inclusive, because the draw uses Random.Range with maxRange + 1.
    /// </summary>
    public int maxRange;

    //number to add to list will make bad answer
    public int badNumberToAdd;

    //numbers used to build the bad answers
    [ReadOnly]
    public List<int> badNumberList;

    //number of every "bad answer" calculated in the question
    [ReadOnly]
    public List<int> badTotalList;

    //random for the the badnumber list
    private Randomizer badNumberRandom;

    //the number used in the term list
    public List<int> usedNumber;

    //get a good total 
    [ReadOnly]
    public int goodTotal = 1;

    //get a bad total and default it to 1
    private int badTotal = 1;
    //generate a question  
    public void Question()
    {

        //begin a new bad total list and the list to use
        badTotalList = new List<int>();
        // The bad factors are numberSet plus badNumberToAdd, minus the one used for the good
        // answer. For example, {100, 10} plus 1000 with a first term of 10 leaves {100, 1000}.
        badNumberList = new List<int>();
        usedNumber = new List<int>();

        //for each number in  numberSet put them in a new list
        for (int i = 0; i < numberSet.Length; i++)
        {
            //add number in list (eg. 100 ; 10)
            badNumberList.Add(numberSet[i]);
        }

        //add another number to the list to complete the number of possible bad answer
        badNumberList.Add(badNumberToAdd);

        //default the number to 1
        //so then can multiply the terms with it
        goodTotal = 1;

        //do a random array with the terms so that the order of number changes

        //mix the order 2 x (2 x 3) it will be a little different 2 x (3 x 2)
        ArrayUtils.randomize(ref terms);

        //randomize the number set 
        //now we have the same number at each time but we shuffle them
        ArrayUtils.randomize(ref numberSet);

        //get a terms and the index of the terms
        for (int i = 0; i < terms.Length; i++)
        {

            //if index of term = 0
            if (i==0)
            {
                //remove the good answer in bad list from 100 and 10
                badNumberList.Remove(numberSet[i]); 

                //put the term value to number set index 0
                terms[i].SetNumber(numberSet[i]);

            }
            //for the other terms
            if(i != 0)
            {
                //generate a random between min maximum
                int randomNumber = Random.Range(minRange, maxRange + 1);

                //put the number to the term
                terms[i].SetNumber(randomNumber);

                
                // add the used number in a list
                usedNumber.Add(randomNumber);
            }

            
        }

        //get all the term number item mutiply them to get a combined total
        //to check if the player is correct
        for (int i = 0; i < terms.Length; i++)
        {
            // goodTotal starts at 1, so the product covers every term; for example, 10 × 3 × 2 =
            // 60.
            goodTotal *= terms[i].number;
        }

        //randomize the bad number list
        badNumberRandom = new Randomizer(badNumberList);


    }

    // method that computes a "bad total"
    public void BadQuestion()
    {
        //put bad total value
        badTotal = 1;

        //multiply the random term to get bad number on screen
        for (int i = 0; i < usedNumber.Count; i++)
        {
            // Reuses the random terms but swaps the numberSet factor for a remaining one. For
            // example, 3 × 2 × 100 = 600 instead of 60. It needs Question to have run, which
            // creates badNumberRandom.
            badTotal *= usedNumber[i];
        }

        //add the random bad total (we take from badNumberList and then random it and get it again)
        badTotal *= badNumberList[badNumberRandom.getRandom()];

        //add to the list for the answer script
        badTotalList.Add(badTotal);
    }

}
