using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Lays out the answers for the current GiftQuestion. It runs after Question, because it reads
/// goodTotal and builds bad totals from that question's terms.
/// </summary>
public class GiftAnswer : MonoBehaviour
{
    public GiftQuestion question;
    public GiftTypeNumber[] answers;
    public ObjectSequence[] toys;

    [ReadOnly]
    public int goodAnswer;

    public void Answers(Randomizer toyRandom)
    {
        //random toy
        for (int i = 0; i < toys.Length; i++)
        {
            // The toy randomizer is reset when it runs out, so toys can outnumber its entries
            // across questions.
            if (!toyRandom.randomRule.hasNumbersLeft())
            {
                toyRandom.randomRule.Reset();
            }
            toys[i].setCurrentChildIndex(toyRandom.getRandom());
        }   
       
        //create the same bad answer number list 
        for (int i = 0; i < answers.Length - 1; i++)
        {
            // Builds one bad total for every answer slot except the one kept for the good total.
            question.BadQuestion();
        }

        //good answer number stored
        goodAnswer = question.goodTotal;

        //randomiz the answer list
        ArrayUtils.randomize(ref answers);

        //for each answer
        for (int i = 0; i < answers.Length; i++)
        {
            //if index is 0 assing good answer 
            if (i == 0)
            {
                // Because answers is shuffled first, slot 0 holding the good total puts it on a
                // random object.
                answers[i].SetNumber(goodAnswer);
            }

            //if different assign bad answer with the list at the index "i minus 1" 
            if (i != 0)
            {
                // i - 1 runs from 0 to answers.Length - 2, which matches the number of bad totals
                // built above.
                answers[i].SetNumber(question.badTotalList[i - 1]);
            }
        }
    }
}
