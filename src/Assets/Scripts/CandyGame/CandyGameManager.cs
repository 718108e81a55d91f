using DG.Tweening;
using EduUtils.Animate;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the candy rounds. Each question shows one number, and the player clicks the answers in
/// order. After toAsk questions the game ends with die(1), and running out of lives ends it with
/// die(0).
/// </summary>
public class CandyGameManager : CusomGameScript
{
    public LifeHUD life;

    public AudioClip goodFX;
    public AudioClip badFX;

    //questions list to put in chalkboard
    public AppleNumber[] questionNumbers;

    public AppleNumber number;
    public ObjectSequence candys;
    public AppleQuestion question1;
    public AppleNumber[] asnwers;

    //buttons list to click
    public ObjectSequence[] buttons;

    //hover markers for each answer
    public ObjectSequence[] hovers;

    //question asked
    [ReadOnly]
    public int currentAnswer;
    /// <summary>
    /// False between rounds and after game over, so clicks in those periods are ignored.
    /// </summary>
    private bool canClick;

    [ReadOnly]
    public int asked;
    public int toAsk;


    private FadeScreen fadeScreen;

    // Sound manager to handle all the audio files
    SoundManager sManager;

    //Good Sound clip that represent good FX Audio 
    SoundClip goodFXClip;

    //Good Sound clip that represent bad FX Audio 
    SoundClip badFXClip;

    //Sound from Sound Clip that will be play
    AudibleSound badSound;

    // Use this for initialization
    void Start()
    {
        //Hard reset the Sound Manager
        SoundManager.reset();

        //init sound manager
        sManager = SoundManager.getInstance();

        //add clips to Sound Manager and put it into a list
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // A new question is put only when the fade reports INVISIBLE, in doFadeScreen.
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        foreach (ObjectSequence button in buttons)
        {
            button.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doButtonClick;
        }
        //put questions
        PutQuestion();
    }

    //when a button is clicked
    private void doButtonClick(ObjectSequence target, MouseEventType type)
    {
        //if we release the click
        if (type == MouseEventType.MOUSE_RELEASED)
        {
            //if we can click
            if (canClick)
            {
                //if the index of the button is the same as the index of answer meaning
                //there is a good answer
                if (asnwers[currentAnswer].number.CurrentChildIndex == target.CurrentChildIndex)
                {
                    // Blocks clicks until the next answer is armed or the round ends.
                    canClick = false;

                    //reset the list bad clock
                        badClick.Clear();

                    //do little a scale effect
                    if (!DOTween.IsTweening(target.CurrentChildIndex))
                    {
                        // The tween id is the button's child index, so IsTweening keeps a second
                        // scale from stacking on a running one. Two yoyo loops of 0.5 s grow the
                        // button to 1.4 and bring it back in 1 s.
                        target.transform.DOScale(Vector3.one * 1.4f, 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
                    }

                    //play fx, show the answer and hide its hover
                    sManager.Play(goodFXClip);
                    Debug.Log("good");
                    asnwers[currentAnswer].gameObject.SetActive(true);
                    hovers[currentAnswer].gameObject.SetActive(false);

                    //show candy
                    asnwers[currentAnswer].number.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, 1).SetEase(Ease.Linear);

                    // Answers are found in order, and currentAnswer indexes both asnwers and
                    // hovers, so hovers must be at least as long as asnwers.
                    currentAnswer++;

                    // if the current answer index is 5 all the question are right 
                    // then load the next level
                    if (currentAnswer >= asnwers.Length)
                    {
                        // canClick stays false, so no click lands during the 1.25 s before
                        // LoadLevel.
                        Invoke("LoadLevel", 1.25f);
                    }
                    else
                    {
                        canClick = true;
                        //active the next button hovered
                        hovers[currentAnswer].gameObject.SetActive(true);
                    }
                }
                else
                {
                    //if not good play a little scale effect for the loose
                    if (!DOTween.IsTweening(target.CurrentChildIndex))
                    {
                        target.transform.DOScale(Vector3.one * 0.6f, 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
                    }

                    //if the bad clock list contain the taret that mean we already giving points once for belonging to the list
                    if (badClick.Contains(target))
                    {
                        // A button already missed on this answer costs no more lives or sound.
                        // badClick is cleared only on a correct answer.
                        return;
                    }

                    //if not play Sound bad
                    if (badSound != null)
                    {
                        // Stops the previous bad sound so repeated misses do not overlap.
                        badSound.Stop();
                    }
                    badSound = sManager.Play(badFXClip);

                    //show the wrong sign on screen by clicking on it and add it to the bad list 
                    hovers[currentAnswer].setCurrentChildIndex(1);
                    badClick.Add(target);
                    Debug.Log("bad");

                    //take life for a wrong answer
                    TakeLife();
                }
            }
        }
    }

    //load the level
    private void LoadLevel()
    {
        //if we asked all the question for this level load good game over 
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            // asked is counted in PutQuestion, including the first call from Start, so the game
            // ends after toAsk questions have been shown.
            die(1);
        }
        //else play the screen fade in and out and put the question
        else
        {
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    //take a life until there is no life left, if yes send bad end game
    private void TakeLife()
    {
        // canClick is cleared before die(0), so no click is handled after the last life.
        if (life.decreaseLifes() <= 0)
        {
            Debug.Log("End Game Bad");
            canClick = false;
            die(0);
        }
    }

    //put questions while the screen is fading on and off
    void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    //put question
    private void PutQuestion()
    {
        // The call from Start already makes asked 1 for the first question.
        asked++;
        currentAnswer = 0;
        // For each number in the questionNumbers list
        // we putt a number, if the number appear the second time put image again
        for (int i = 0; i < questionNumbers.Length; i++)
        {
            questionNumbers[i].PutNumber(questionNumbers[i].minNumber, questionNumbers[i].maxNumber);
            if (i == 0)
            {
                // The first number is redrawn until it differs from the first number of every
                // earlier question. usedNumber keeps them for the whole game, so toAsk must not
                // exceed the values in that range.
                do
                {
                    questionNumbers[i].PutNumber(questionNumbers[i].minNumber, questionNumbers[i].maxNumber);
                }
                while (usedNumber.Contains(questionNumbers[i].currentNumber));
                usedNumber.Add(questionNumbers[i].currentNumber);
            }

            // for the second number do the same while the number dont exceed 10 numbers
            if (i >= 1)
            {
                // Each later number is redrawn until its product with the first is below 10. For
                // example, with a first number of 3, 3 is kept (9) and 4 is rejected (12). The
                // range must hold at least one such value.
                do
                {
                    questionNumbers[i].PutNumber(questionNumbers[i].minNumber, questionNumbers[i].maxNumber);
                }
                while (questionNumbers[i].currentNumber * questionNumbers[0].currentNumber >= 10);

            }
        }

        // put the number image
        number.number.setCurrentChildIndex(questionNumbers[0].currentNumber); //addind the randomly generated no to 'answer' Number
        candys.setCurrentChildIndex(questionNumbers[0].currentNumber);//adding the randomly generated no to 'candies' scriptable sprite

        //and initialize and fade the answers 
        for (int i = 0; i < asnwers.Length; i++)
        {
            //need to initialzed and untick the pics of all 5 answers
            //before running MakeQuestionVisible
            asnwers[i].gameObject.SetActive(false);
            // Alpha 0 hides the answer's candy until a correct click fades it to 1.
            asnwers[i].number.CurrentChild.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            hovers[i].setCurrentChildIndex(0);
            hovers[i].gameObject.SetActive(false);
        }

        question1.Init();
        MakeQuestionVisible(question1);
        // Only the first answer's hover is shown; each later one appears when the previous answer
        // is found.
        hovers[currentAnswer].gameObject.SetActive(true);
        canClick = true;
    }

    private void MakeQuestionVisible(AppleQuestion question)
    {
        foreach (SpriteRenderer item in question.GetComponentsInChildren<SpriteRenderer>())
        {
            item.DOFade(1, 1).SetEase(Ease.Linear);
        }
    }

    private List<int> usedNumber = new List<int>();
    private List<ObjectSequence> badClick = new List<ObjectSequence>();

}
