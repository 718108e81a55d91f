/*
 * Runs a quiz round in which the player fills answer slots in order by clicking numbered buttons.
 * Start registers the sounds, creates a fade screen and hooks every button, then calls
 * PutQuestion. Each correct click reveals the current slot and moves to the next slot that is not
 * flagged skip. Each wrong click plays a sound and takes a life. When the last slot is filled,
 * LoadLevel either ends the game once toAsk questions have been asked or starts a fade, and the
 * fade's midpoint builds the next question.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using EduUtils.Events;
using UnityEngine.SceneManagement;
using EduUtils.GameUtil;
using EduUtils.Sound;


public class NorthPoleGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX;
    public AudioClip badFX;
    public Transform liniuta;
    public AppleNumber[] questionNumbers;
    public AppleQuestion question1;
    public AppleNumber[] asnwers;

    public ObjectSequence[] buttons;
    public ObjectSequence[] hovers;
    /// <summary>
    /// Index into asnwers and hovers of the slot to fill next. Each new question resets it to 0.
    /// </summary>
    [ReadOnly]
    public int currentAnswer;

    private bool canClick;
    private FadeScreen fadeScreen;

    /// <summary>
    /// Counts questions put so far, including the one put by Start. LoadLevel compares it with
    /// toAsk.
    /// </summary>
    [ReadOnly]
    public int asked;
    public int toAsk;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private AudibleSound badSound;
    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        // The fade calls back at its midpoint, so PutQuestion rebuilds the board while the screen
        // is covered.
        fadeScreen.FadeEvent += doFadeScreen;

        foreach (ObjectSequence button in buttons)
        {
            button.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doButtonClick;
        }
        PutQuestion();
    }

    /// <summary>
    /// Buttons already penalised for the current slot, so clicking the same wrong button again
    /// costs no second life. The list is emptied on each correct answer.
    /// </summary>
    private List<ObjectSequence> badClick = new List<ObjectSequence>();

    private void doFadeScreen(FadeScreen target, FadeState state)
    {

        if (state == FadeState.MID)
        {
            PutQuestion();
        }
    }

    private void doButtonClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            if (asnwers[currentAnswer].number.CurrentChildIndex == target.CurrentChildIndex)
            {
                badClick.Clear();
                // The button's child index is used as the tween id, so a button that is still
                // pulsing gets no overlapping scale tween.
                if (!DOTween.IsTweening(target.CurrentChildIndex))
                {
                    target.transform.DOScale(Vector3.one * 1.4f, 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
                }
                sManager.Play(goodFXClip);
                Debug.Log("good");
                asnwers[currentAnswer].gameObject.SetActive(true);
                hovers[currentAnswer].gameObject.SetActive(false);

                asnwers[currentAnswer].number.CurrentChild.GetComponent<SpriteRenderer>().DOFade(1, 1).SetEase(Ease.Linear);
                // Skips slots flagged skip. With 4 slots, currentAnswer 1 and slot 2 skipped, the
                // loop moves to 2 and stops because slot 3 is not skipped, and the increment below
                // lands on 3. If slot 3 were skipped as well, the loop would reach 3, see 4 >= 4
                // and end the level.
                if (currentAnswer < asnwers.Length - 1)
                {
                    while (asnwers[currentAnswer + 1].skip)
                    {
                        currentAnswer++;
                        if (currentAnswer + 1 >= asnwers.Length)
                        {
                            canClick = false;
                            Invoke("LoadLevel", 1.5f);
                            return;
                        }
                    }
                }
                currentAnswer++;
                if (currentAnswer >= asnwers.Length)
                {
                    canClick = false;
                    Invoke("LoadLevel", 1.5f);
                    return;
                }
                hovers[currentAnswer].gameObject.SetActive(true);
            }
            else
            {
                if (badClick.Contains(target)) return;
                badClick.Add(target);
                if (badSound != null)
                {
                    badSound.Stop();
                }
                badSound = sManager.Play(badFXClip);
                if (!DOTween.IsTweening(target.CurrentChildIndex))
                {
                    target.transform.DOScale(Vector3.one * 0.6f, 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).SetId(target.CurrentChildIndex);
                }

                hovers[currentAnswer].setCurrentChildIndex(1); // X

                Debug.Log("bad");
                TakeLife();

            }
        }
    }

    void TakeLife()
    {
        // A life count of zero or less ends the game with die(0). canClick is cleared first so
        // that no further clicks are handled.
        if (life.decreaseLifes() <= 0)
        {
            Debug.Log("End Game bad");
            canClick = false;
            die(0);
        }
    }

    void LoadLevel()
    {
        // With toAsk 3, questions 1 to 3 are shown, and after the third is answered asked is 3, so
        // the game ends with die(1) instead of fading again.
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            die(1);
            return;
        }
        fadeScreen.FadeInOut(0.7f, 0.5f);
    }

    void PutQuestion()
    {
        asked++;
        // Skip flags are cleared here, so any flag read further down was set by the number and
        // question setup calls in between.
        for (int i = 0; i < asnwers.Length; i++)
        {
            asnwers[i].gameObject.SetActive(false);
            asnwers[i].skip = false;
        }
        currentAnswer = 0;

        for (int i = 0; i < questionNumbers.Length; i++)
        {
            questionNumbers[i].PutNumber(questionNumbers[i].minNumber, questionNumbers[i].maxNumber);
        }
        question1.Init();

        // Alpha is set to 0 first and then faded to 1 over one second, so each new question fades
        // in.
        MakeQuestionInvizible(question1);
        MakeQuestionVisible(question1);

        for (int i = 0; i < hovers.Length; i++)
        {
            hovers[i].setCurrentChildIndex(0);
            hovers[i].gameObject.SetActive(false);
        }
        hovers[currentAnswer].gameObject.SetActive(true);

        bool noneSkipped = true;
        for (int i = 0; i < asnwers.Length; i++)
        {
            if (asnwers[i].skip)
            {
                noneSkipped = false;
            }
        }
        // liniuta is drawn at 1.35 scale when no slot is skipped, and at normal scale otherwise.
        if (noneSkipped)
        {
            liniuta.transform.localScale = Vector3.one * 1.35f;
        }
        else
        {
            liniuta.transform.localScale = Vector3.one * 1f;
        }

        canClick = true;
    }

    private void MakeQuestionVisible(AppleQuestion question)
    {
        foreach (SpriteRenderer q in question.GetComponentsInChildren<SpriteRenderer>())
        {
            q.DOFade(1, 1).SetEase(Ease.Linear);
        }
    }

    private void MakeQuestionInvizible(AppleQuestion question)
    {
        foreach (SpriteRenderer q in question.GetComponentsInChildren<SpriteRenderer>())
        {
            q.color = new Color(1, 1, 1, 0);
        }
    }
}
