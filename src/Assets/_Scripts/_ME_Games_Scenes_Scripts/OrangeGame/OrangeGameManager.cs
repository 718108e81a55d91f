/*
 * Runs a repeated answer-filling round. Each question randomizes its number slots, fades in, and
 * marks one answer slot at a time with a hover object. Button clicks all go to doButtonClick,
 * which compares the button's shown child index with the current answer's number. A match reveals
 * that slot and moves on past skipped answers; a miss takes a life. After the last answer,
 * LoadLevel either completes the game once toAsk questions are done or fades the screen, and the
 * fade callback puts the next question.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Gamification.Rewards;
using EduUtils.GameUtil;
using EduUtils.Logging;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using System.Collections.Generic;
using UnityEngine;

public class OrangeGameManager : CusomGameScript
{
    public LifeHUD life;

    public AudioClip goodFX;
    public AudioClip badFX;
    public AppleNumber[] questionNumbers;
    public AppleQuestion question1;
    public AppleNumber[] asnwers;

    public ObjectSequence[] buttons;
    public ObjectSequence[] hovers;
    /// <summary>
    /// Index into both asnwers and hovers, so the two arrays must line up element by element.
    /// </summary>
    [ReadOnly] public int currentAnswer;

    /// <summary>
    /// Gates input; cleared during the end-of-question delay and when lives run out, set again by
    /// PutQuestion.
    /// </summary>
    private bool canClick;

    private FadeScreen fadeScreen;

    /// <summary>
    /// Count of questions put so far, raised at the start of PutQuestion and compared with toAsk in
    /// LoadLevel.
    /// </summary>
    [ReadOnly]
    public int asked;

    public int toAsk;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    private AudibleSound badSound;
    
    /// <summary>
    /// Buttons already punished for the current answer, so clicking the same wrong button again
    /// costs no further life; emptied on every correct click.
    /// </summary>
    private List<ObjectSequence> badClick = new List<ObjectSequence>();
    private void Start()
    {
        // Sound stuff
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // Fade
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        // The fade's NEGATIVE_STATE callback is what puts every question after the first.
        fadeScreen.FadeEvent += doFadeScreen;

        // Buttons
        foreach (var button in buttons)
        {
            SequenceMouseEvent meTranslator = button.gameObject.AddComponent<SequenceMouseEvent>();
            meTranslator.MouseEvent += doButtonClick;
        }
        
        // The first question is put directly, without a fade.
        PutQuestion();
    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.NEGATIVE_STATE)
        {
            PutQuestion();
        }
    }

    private void doButtonClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick == true)
            {
                // A click is right when the button shows the same child index as the current
                // answer slot's number sequence.
                if (asnwers[currentAnswer].number.CurrentChildIndex == target.CurrentChildIndex)
                {
                    badClick.Clear();

                    // The tween id is the child index, so a button still pulsing under that id
                    // gets no second scale tween stacked on it.
                    if (DOTween.IsTweening(target.CurrentChildIndex) == false)
                    {
                        target.transform.DOScale(Vector3.one * 1.4f, 0.5f).SetEase(Ease.InQuad).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
                    }

                    sManager.Play(goodFXClip);
                    Debug.Log("good");

                    asnwers[currentAnswer].gameObject.SetActive(true);
                    hovers[currentAnswer].gameObject.SetActive(false);
                    asnwers[currentAnswer].number.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, 1).SetEase(Ease.InQuad);

                    if (currentAnswer < asnwers.Length - 1)
                    {
                        // Jumps over answers flagged skip. With three answers, current 0 and
                        // answers[1].skip set, currentAnswer becomes 1; if answers[2] isn't
                        // skipped, the increment below lands on 2. If it is, 1+1 reaches the end
                        // and the round closes here.
                        while (asnwers[currentAnswer + 1].skip == true)
                        {
                            currentAnswer++;
                            
                            if(currentAnswer + 1 >= asnwers.Length)
                            {
                                canClick = false;
                                Invoke(nameof(LoadLevel), 1.5f);
                                return;
                            }
                        }
                    }

                    currentAnswer++;
                    
                    // The answer just given was the last one, so input stops and LoadLevel runs
                    // after 1.5 s.
                    if(currentAnswer >= asnwers.Length)
                    {
                        canClick = false;
                        Invoke(nameof(LoadLevel), 1.5f);
                        return;
                    }

                    hovers[currentAnswer].gameObject.SetActive(true);
                    
                }
                else
                {
                    // Parsed as (false == Contains) == true, so this runs only for a button not
                    // yet in badClick.
                    if (false == badClick.Contains(target) == true)
                    {
                        badClick.Add(target);

                        // Stopping the previous bad sound keeps fast wrong clicks from layering
                        // the effect.
                        if(badSound != null)
                        {
                            badSound.Stop();
                        }
                        badSound = sManager.Play(badFXClip);

                        if (DOTween.IsTweening(target.CurrentChildIndex) == false)
                        {
                            target.transform.DOScale(Vector3.one * 0.6f, 0.5f).SetEase(Ease.InQuad).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
                        }

                        // Child 1 of the hover sequence marks the current slot as having had a
                        // mistake; PutQuestion resets it to 0.
                        hovers[currentAnswer].setCurrentChildIndex(1);
                        Debug.Log("bad");

                        TakeLife();
                    }
                }
            }
        }
    }
    private void TakeLife()
    {
        // The game fails as soon as the life count returned after decreasing is zero or less.
        if (life.decreaseLifes() <= 0)
        {
            Debug.Log("End Game Bad");
            canClick = false;
            die((int)GameResultVisualizator.GameState.FAILED);
        }
    }

    private void LoadLevel()
    {
        // asked was raised when the finished question was put, so with toAsk 3 the game completes
        // after the third question is answered.
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            die((int)GameResultVisualizator.GameState.COMPLETED);
        }
        else
        {
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    private void PutQuestion()
    {
        asked++;
        // clear asnwers
        for (int i=0; i < asnwers.Length; i++)
        {
            asnwers[i].gameObject.SetActive(false);
            // Skip flags are cleared before question1.Init runs, so none carry over from the
            // previous question.
            asnwers[i].skip = false;
        }
        currentAnswer = 0;
        
        // random numbers the question
        for (int i = 0; i < questionNumbers.Length; i++)
        {
            // Each number slot draws a value within its own minNumber and maxNumber.
            questionNumbers[i].PutNumber(questionNumbers[i].minNumber, questionNumbers[i].maxNumber);
        }

        // display it
        question1.Init();

        // Forcing every sprite transparent first makes the fade-in start from zero even if the
        // last question left them opaque.
        MakeQuestionInvizible(question1);
        MakeQuestionVisible(question1);

        // hide the hovers except the current one
        // and show it
        for (int i = 0; i < hovers.Length; i++)
        {
            hovers[i].gameObject.SetActive(false);
            hovers[i].setCurrentChildIndex(0);
        }
        // currentAnswer was reset to 0 above, so the first slot is highlighted.
        hovers[currentAnswer].gameObject.SetActive(true);

        canClick = true;
    }

    private void MakeQuestionVisible(AppleQuestion question)
    {
        var renderers = question.GetComponentsInChildren<SpriteRenderer>();
        foreach (var r in renderers)
        {
            r.DOFade(1, 1).SetEase(Ease.InQuad);
        }
    }

    private void MakeQuestionInvizible(AppleQuestion question)
    {
        var renderers = question.GetComponentsInChildren<SpriteRenderer>();
        foreach (var r in renderers)
        {
            r.color = new Color(1, 1, 1, 0);
        }
    }
}
