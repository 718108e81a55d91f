/*
 * Runs a counting round in which a shape picture is shown and the player presses the number button
 * equal to its shapeCount. PutQuestion picks the shape and four shuffled candidate numbers. A
 * correct press schedules LoadLevel, which either ends the round with die(1) or fades the screen;
 * the fade's return to INVISIBLE calls PutQuestion again. A wrong press disables that button for
 * the question and costs a life, and one pulsing hover tween is shared by all buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.ElevUtils;
using EduUtils.Common;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Visual.FadeScreen;

public class ShapeCountGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX;
    public AudioClip badFX;
    public FormCompareFractionNumber[] numberButtons;
    public ObjectSequence shapeSequence;
    public ParticleSystem explosionFX;
    private Randomizer easyShapeRandom;
    private Randomizer shapeRandom;
    private Randomizer randomNumber;
    private ShapeCountShape shapeScript;
    private FadeScreen fadeScreen;
    /// <summary>
    /// Buttons pressed wrongly for the current question; recreated in PutQuestion.
    /// </summary>
    private List<FormCompareFractionNumber> badTarget;
    /// <summary>
    /// The one looping hover pulse; null means none is running, which OVER requires before starting
    /// another.
    /// </summary>
    private Tween ballTween;
    public int toAsk;
    [ReadOnly]
    public int asked;
    public int[] formeUsoareIndex;
    private bool canClick;
    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        foreach (FormCompareFractionNumber numberButton in numberButtons)
        {
            numberButton.gameObject
                .AddComponent<ShapeCountNumberEvent>().MouseEvent += doNumberButtonClick;
        }
        // easyShapeRandom's result is used as a position in formeUsoareIndex, whose values are
        // shape indices.
        easyShapeRandom = new Randomizer(formeUsoareIndex);
        shapeRandom = new Randomizer(shapeSequence.children);

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        PutQuestion();
    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    void doNumberButtonClick(FormCompareFractionNumber target, MouseEventType type)
    {
        if (type == MouseEventType.PRESS)
        {
            if (canClick)
            {
                if (badTarget.Contains(target)) return;
                if (target.number == shapeScript.shapeCount)
                {
                    canClick = false;
                    // The pulse is killed and the scale reset so the pressed button stays at
                    // normal size.
                    if (ballTween != null) ballTween.Kill();
                    ballTween = null;
                    target.transform.localScale = Vector3.one;
                    Instantiate(explosionFX, target.transform.position, Quaternion.identity);
                    foreach (FormCompareFractionNumber c in numberButtons)
                    {
                        if (c != target)
                        {
                            c.DoFadeBadButton(0);
                        }
                    }
                    sManager.Play(goodFXClip);
                    Debug.Log("Good");
                    // LoadLevel runs after 1.5 seconds, leaving the effect and faded buttons on
                    // screen first.
                    Invoke("LoadLevel", 1.5f);
                }
                else
                {
                    badTarget.Add(target);
                    sManager.Play(badFXClip);
                    if (ballTween != null) ballTween.Kill();
                    ballTween = null;
                    target.transform.localScale = Vector3.one;
                    target.DoFadeBadButton(0.6f);
                    Debug.Log("Bad");
                    if (life.decreaseLifes() <= 0)
                    {
                        Debug.Log("End Game Bad");
                        canClick = false;
                        die(0);
                    }
                }
            }
        }

        if (type == MouseEventType.OVER && canClick && !badTarget.Contains(target) && ballTween == null)
        {
            // Pulses between normal and 1.3 scale every 0.75 seconds until EXIT or a press kills
            // it.
            ballTween = target.transform.DOScale(1.3f, 0.75f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }

        if (type == MouseEventType.EXIT && canClick)
        {
            if (ballTween != null) ballTween.Kill();
            ballTween = null;
            target.transform.localScale = Vector3.one;
        }

    }

    private void LoadLevel()
    {
        // asked already counts the current question, so with toAsk 3 the third correct answer ends
        // the round.
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            die(1);
        }
        else
        {
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    private void PutQuestion()
    {
        asked++;

        badTarget = new List<FormCompareFractionNumber>();
        // The first two questions use the easy shapes, and each easy index chosen is blocked in
        // shapeRandom's rule.
        int index = asked <= 2 ? formeUsoareIndex[easyShapeRandom.getRandom()] : shapeRandom.getRandom();
        if (asked <= 2) shapeRandom.randomRule.addBlock(index);
        shapeSequence.setCurrentChildIndex(index);
        shapeScript = shapeSequence.GetCurrentSavedComponent<ShapeCountShape>();
        // Wrong answers come from 1 to twice the count with the count itself blocked; for
        // shapeCount 4 that is 1 to 8 without 4, and the shuffle hides where the right answer
        // lands.
        randomNumber = new Randomizer(1, shapeScript.shapeCount * 2);
        randomNumber.randomRule.addBlock(shapeScript.shapeCount);
        int[] rand = new int[]
        {
            shapeScript.shapeCount,
            randomNumber.getRandom(),
            randomNumber.getRandom(),
            randomNumber.getRandom()
        };
        ArrayUtils.randomize(ref rand);
        // rand has four entries, so numberButtons must not have more than four; number is the
        // value presses compare against.
        for (int i = 0; i < numberButtons.Length; i++)
        {
            numberButtons[i].ResetButton();
            numberButtons[i].SetNumber(rand[i]);
            numberButtons[i].number = rand[i];
        }
        canClick = true;
    }

}

public class ShapeCountNumberEvent : GenericMouseEvent<FormCompareFractionNumber> { }
