/*
 * One displayed digit: PutNumber draws a random value in the given range and shows the matching
 * frame of its number sequence, and skip marks an unused slot.
 */
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public class AppleNumber : MonoBehaviour
{
    public ObjectSequence number;
    [ReadOnly]
    public int currentNumber;
    public int maxNumber;
    public int minNumber;
    public bool skip;

    public void PutNumber(int minimNumber, int maximumNumber)
    {
        Randomizer r = new Randomizer(minimNumber, maximumNumber);
        currentNumber = r.getRandom();
        number.setCurrentChildIndex(currentNumber);
    }
}
