/*
 * Holds one displayed digit. currentNumber doubles as the child index of its ObjectSequence, so
 * every value that is set or drawn must be a valid index of that sequence.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;

public class ImpartiriiNumber : MonoBehaviour
{
    public ObjectSequence number;
    public int currentNumber;
    public int maxNumber;
    public int minNumber;

    /// <summary>
    /// Readers treat a slot marked skip as having no digit, either by ignoring it or by hiding it.
    /// </summary>
    public bool skip;
    public void PutNumberRandom(int minimNumber, int maximumNumber)
    {
        Randomizer bRandom = new Randomizer(minimNumber, maximumNumber, false);
        currentNumber = bRandom.getRandom(false);
        number.setCurrentChildIndex(currentNumber);
    }

    public void SetNumber(int numberToSet)
    {
        currentNumber = numberToSet;
        number.setCurrentChildIndex(numberToSet);
    }
}
