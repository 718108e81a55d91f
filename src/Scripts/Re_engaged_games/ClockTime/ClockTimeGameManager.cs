/*
 * Runs a quiz where random digits show a time; the player drags the clock's minute hand to match
 * it and presses a check button. PutQuestion draws each digit, turning restrictions on or off for
 * the next digit, then derives the target ora in 12-hour form and the target minute. Clicking the
 * minute hand's collider toggles dragging, and doCheck compares the clock's reading with the
 * target. A correct check waits one second before LoadLevel ends the game or fades out, and the
 * INVISIBLE fade event starts the next question.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using EduUtils.GameUtil;
using EduUtils.Sound;


public class ClockTimeGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX, badFX;
    public GameObject checkButton;
    public ClockTimeWallClock acMinut;
    public GameObject acMinutCollider;
    public ClockTimeNumber[] digitalNumbers;
    [ReadOnly]
    public int minute, ora, asked;
    private List<Randomizer> digitalNumberRandom = new List<Randomizer>();
    /// <summary>
    /// Holds one randomizer per digit from index 1 to Length - 2, so digit i uses entry i - 1. Only
    /// those digits may have haveRestriction set.
    /// </summary>
    private List<Randomizer> digitalNumberRestrictionRandom = new List<Randomizer>();
    public int toAsk;
    bool canClick = false;
    private FadeScreen fadeScreen;

    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;
    AudibleSound badSound;

    /// <summary>
    /// The last reading that cost a life; both start at 0.
    /// </summary>
    int lastMinute, lastOra;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        checkButton.AddComponent<MouseEventSystem>().MouseEvent += doCheck;

        acMinutCollider.gameObject.AddComponent<MouseEventSystem>().MouseEvent += doAcMinutClick;

        for (int i = 0; i < digitalNumbers.Length; i++)
        {
            Randomizer r = new Randomizer(digitalNumbers[i].numbers, false);
            digitalNumberRandom.Add(r);

            if (i > 0 && i < digitalNumbers.Length - 1)
            {
                r = new Randomizer(digitalNumbers[i].numberWithRestriction, false);
                digitalNumberRestrictionRandom.Add(r);
            }
        }

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        this.PutQuestion();
    }

    private void doAcMinutClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick)
            {
                // Each press on the hand toggles dragging. The clock snaps and computes its
                // reading only while it is not dragging.
                if (acMinut.canMove)
                {
                    acMinut.canMove = false;
                }
                else
                {
                    acMinut.canMove = true;
                }
            }
        }
    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            this.PutQuestion();
        }
    }

    private void doCheck(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick)
            {
                if (acMinut.minute == this.minute && acMinut.ora == this.ora)
                {
                    canClick = false;
                    acMinut.canMove = false;
                    sManager.Play(goodFXClip);
                    Debug.Log("Good");
                    Invoke("LoadLevel", 1);
                }
                else
                {
                    // A wrong check costs a life only if the reading differs from the last
                    // penalized one, so pressing check again on the same wrong time costs nothing.
                    if (lastMinute != acMinut.minute || acMinut.ora != lastOra)
                    {
                        Debug.Log("Bad");


                        // The previous wrong sound is stopped so the sounds do not overlap.
                        if (badSound != null)
                        {
                            badSound.Stop();
                        }

                        badSound = sManager.Play(badFXClip);
                        lastMinute = acMinut.minute;
                        lastOra = acMinut.ora;

                        if (life.decreaseLifes() <= 0)
                        {
                            Debug.Log("End Game Bad");
                            canClick = false;
                            this.die(0);
                        }
                    }
                }
            }
        }        
    }

    void LoadLevel()
    {
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            this.die(1);
        }
        else
        {
            fadeScreen.FadeInOut(.7f, .5f);
        }
    }

    void PutQuestion()
    {
        asked++;

        this.acMinut.ResetClock();

        string hour = "";
        string min = "";


        for (int i = 0; i < digitalNumbers.Length; i++)
        {
            int digit = 0;

            // A randomizer that reports no numbers left is reset before drawing.
            if (!digitalNumberRandom[i].randomRule.hasNumbersLeft())
            {
                digitalNumberRandom[i].randomRule.Reset();
            }

            // This digit's haveRestriction was set by the previous iteration, before this digit is
            // drawn.
            if (digitalNumbers[i].haveRestriction)
            {
                if (!digitalNumberRestrictionRandom[i - 1].randomRule.hasNumbersLeft())
                {
                    digitalNumberRestrictionRandom[i - 1].randomRule.Reset();
                }

                digit = digitalNumbers[i].numberWithRestriction[digitalNumberRestrictionRandom[i - 1].getRandom(false)];
            }
            else
            {
                digit = digitalNumbers[i].numbers[digitalNumberRandom[i].getRandom(false)];
            }

            // A first digit of 2 restricts the second digit, and any other first digit lifts that
            // restriction. A second digit of 2 after a first digit other than 2, as in 12, lifts
            // the third digit's restriction; otherwise the third digit keeps its earlier flag.
            if (i == 0 || i == 1)
            {
                if (digit == 2)
                {
                    if (i == 1)
                    {
                        if (digitalNumbers[i - 1].number != 2)
                        {
                            digitalNumbers[i + 1].haveRestriction = false;
                        }
                    }
                    else
                    {
                        digitalNumbers[i + 1].haveRestriction = true;
                    }
                }
                else if (i == 0)
                {
                    digitalNumbers[i + 1].haveRestriction = false;
                }
            }

            digitalNumbers[i].SetNumber(digit);
        }
        // The first two digits form the hour and the rest the minutes. Hidden digits still add
        // their 0.
        for (int i = 0; i < digitalNumbers.Length; i++)
        {
            if (i < 2)
            {
                string s = digitalNumbers[i].number.ToString();
                hour += s;

            }
            else
            {
                string s = digitalNumbers[i].number.ToString();
                min += s;
            }
        }

        ora = int.Parse(hour);
        // A single subtraction gives 12-hour form: 15 becomes 3 and 12 becomes 0, matching
        // ClockTimeWallClock's ora range of 0 to 11.
        if (ora >= 12)
        {
            ora -= 12;
        }

        // With two or fewer digits there are no minute digits, so minute is 0.
        if (min.Length != 0)
        {
            minute = int.Parse(min);
        }
        else
        {
            minute = 0;
        }

        canClick = true;
    }
}
