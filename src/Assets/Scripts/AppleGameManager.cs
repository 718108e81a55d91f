/*
 * Runs one round of a fill-in-the-digits game. Start registers the sounds and hooks a mouse
 * handler on every button, then PutQuestion fills the numbers through AppleOrdin and fades in the
 * first question. A right click reveals the current answer digit, moves the hover marker to the
 * next slot that isn't skipped and, from the halfway point on, fades in the second question. A
 * wrong click shrinks the button, plays a sound and costs a life, once per button per answer. The
 * round ends through die when all answers are given or the lives run out.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections.Generic;
using UnityEngine;

public class AppleGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AppleNumber[] questionNumbers;
    public AppleQuestion question1;
    public AppleQuestion question2;
    public AppleNumber[] asnwers;
    public ObjectSequence[] buttons;
    public ObjectSequence[] hovers;
    public int gameNumber;
    public AppleOrdin questionScript;
    [ReadOnly]
    public int currentAnswer;
    bool canClick;
    /// <summary>
    /// Buttons already clicked wrong for the current answer, so repeated wrong clicks on them cost
    /// no more lives; it is cleared on each right answer.
    /// </summary>
    List<ObjectSequence> badClick = new List<ObjectSequence>();
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    AudibleSound badSound;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        foreach (ObjectSequence b in buttons)
        {
            b.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doButtonClick;
        }
        PutQuestion();
    }

    void doButtonClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.UP && canClick == true)
        {
            // A button is right when it shows the same frame index as the expected answer digit,
            // so buttons and digits must share frame order.
            if (asnwers[currentAnswer].number.CurrentChildIndex == target.CurrentChildIndex)
            {
                canClick = false;
                badClick.Clear();
                // The tween id is the button's frame index, so a running pulse with that id blocks
                // a new one.
                if (!DOTween.IsTweening(target.CurrentChildIndex))
                {
                    target.transform.DOScale(Vector3.one * 1.4f, .5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
                }
                sManager.Play(goodFXClip);
                Debug.Log("good");
                asnwers[currentAnswer].gameObject.SetActive(true);
                hovers[currentAnswer].gameObject.SetActive(false);
                asnwers[currentAnswer].number.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1f, 1f).SetEase(Ease.Linear);
                if (currentAnswer < asnwers.Length - 1)
                {
                    // Jumps over slots marked skip. With 4 answers, a right answer at 1 and slots
                    // 2 and 3 skipped, currentAnswer goes to 2, then 3, and 3+1>=4 ends the game
                    // at once without the delayed EndGame.
                    while (asnwers[currentAnswer + 1].skip)
                    {
                        currentAnswer++;
                        // verific daca toate raspunsurile au fost date
                        if (currentAnswer + 1 >= asnwers.Length)
                        {
                            Debug.Log("End Game Good");
                            die(1);
                            return;
                        }
                    }
                }
                currentAnswer++;


                // With 6 answers, the second question starts fading in once currentAnswer reaches
                // 3, and the fade is started again on each later right answer.
                if (currentAnswer >= asnwers.Length / 2)
                {
                    MakeQuestionVisible(question2);
                }

                // verific daca toate raspunsurile au fost date
                if (currentAnswer >= asnwers.Length)
                {
                    // The one second delay matches the one second reveal fade started above.
                    Invoke("EndGame", 1);
                    return;
                }

                hovers[currentAnswer].gameObject.SetActive(true);
                canClick = true;
                return;
            }
            if (!DOTween.IsTweening(target.CurrentChildIndex))
            {
                target.transform.DOScale(Vector3.one * .6f, .5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
            }
            if (badClick.Contains(target))
            {
                return;
            }
            badClick.Add(target);
            if (badSound != null)
            {
                badSound.Stop();
            }
            badSound = sManager.Play(badFXClip);
            // Switches the current hover marker to its second frame after a miss.
            hovers[currentAnswer].setCurrentChildIndex(1);
            Debug.Log("bad");
            TakeLife();
        }
    }

    void EndGame()
    {
        Debug.Log("End Game Good");
        die(1);
    }

    void TakeLife()
    {
        // decreaseLifes returns the lives left; at zero or below, clicks are locked and die(0)
        // ends the round.
        if (life.decreaseLifes() <= 0)
        {
            Debug.Log("End Game Bad");
            canClick = false;
            die(0);
        }
    }

    void PutQuestion()
    {
        currentAnswer = 0;
        // gameNumber selects one of four fillers, 0 to 3; the question Init calls must come after
        // it because they copy the filled digits.
        PutQuestionDelegate[] putQuestions = {
                                                 questionScript.PutQuestionCap2Game1,
                                                 questionScript.PutQuestionCap2Game2,
                                                 questionScript.PutQuestionCap2Game3,
                                                 questionScript.PutQuestionCap2Game4
                                             };
        putQuestions[gameNumber]();
        question1.Init();
        question2.Init();
        // Every sprite is made transparent first so that only question1 fades in; question2 stays
        // hidden until the halfway point.
        MakeQuestionInvisible(question1);
        MakeQuestionInvisible(question2);
        MakeQuestionVisible(question1);
        hovers[currentAnswer].gameObject.SetActive(true);
        canClick = true;
    }

    public delegate void PutQuestionDelegate();

    void MakeQuestionVisible(AppleQuestion question)
    {
        foreach (SpriteRenderer sp in question.GetComponentsInChildren<SpriteRenderer>())
        {
            sp.DOFade(1, 1).SetEase(Ease.Linear);
        }
    }

    void MakeQuestionInvisible(AppleQuestion question)
    {
        foreach (SpriteRenderer sp in question.GetComponentsInChildren<SpriteRenderer>())
        {
            sp.color = new Color(1f, 1f, 1f, 0f);
        }
    }
}
