/*
 * Runs a counting round: balls slide from outside positions into their sets, then each frame in
 * turn asks the player to click the number button that matches its set's ball count. PutQuestion
 * resets the buttons, frames and ball positions and schedules LoadBallSet, whose tweens are timed
 * so WaitToLoadFrame shows the first frame only after the last ball lands; clicks open half a
 * second later. Correct clicks move currentFrame forward through CheckLevel until every frame is
 * answered. LoadLevel then either ends with a full score once toAsk questions were asked or fades
 * out, and the fade's INVISIBLE event starts the next PutQuestion. Wrong clicks cost a life, and
 * the game ends at zero.
 */
using DG.Tweening;
using EduUtils.GameUtil;
using EduUtils.Sound;
using System.Collections.Generic;
using UnityEngine;
public class CountBallsGameManager : CusomGameScript
{

    public LifeHUD life;
    public AudioClip goodFX, badFX;
    public BallSet[] ballSetsInside;
    public BallSet[] ballSetsOutside;
    public BallSet[] ballSets;
    public EduUtils.Visual.ObjectSequence mainFrame;
    public FrameController[] frames;
    public ButtonCountBallsGame[] numberButtons;
    public int toAsk;
    [ReadOnly]
    public int asked;
    [ReadOnly]
    public int currentFrame;
    private EduUtils.Visual.FadeScreen.FadeScreen fadeScreen;
    private bool canClick;
    /// <summary>
    /// Buttons already clicked wrongly in the current frame; they cost no further life and don't
    /// grow on hover until CheckLevel clears the list.
    /// </summary>
    List<ButtonCountBallsGame> badCLickList = new List<ButtonCountBallsGame>();
    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;
    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        fadeScreen = EduUtils.Visual.FadeScreen.FadeScreen.CreateFadeScreen(EduUtils.Visual.FadeScreen.FadeState.INVISIBLE, "Foreground9");
        // Every question after the first starts from this handler, when the fade reaches
        // INVISIBLE.
        fadeScreen.FadeEvent += doFadeScreen;
        for (int i = 0; i < numberButtons.Length; i++)
        {
            numberButtons[i].Init();
            // Each button gets its own mouse-event component, and the handler receives the button
            // itself, so one method serves all of them.
            numberButtons[i].gameObject.AddComponent<ButtonCountMouseEvent>().MouseEvent += doButtonNumberClick;
        }
        EduUtils.Events.MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        PutQuestion();
    }

    private void doButtonNumberClick(ButtonCountBallsGame target, EduUtils.Events.MouseEventType type)
    {
        // DOWN is ignored while canClick is false, which covers the ball animation, the wait
        // before the next question and the end of the game.
        if (type == EduUtils.Events.MouseEventType.DOWN && canClick)
        {
            if (badCLickList.Contains(target))
            {
                return;
            }
            // The frame's answer is the ball count it read in FrameController.Init, so a set
            // showing 4 balls accepts only the button whose buttonNumber is 4.
            if (target.buttonNumber == frames[currentFrame].numberAsked)
            {
                frames[currentFrame].End();
                sManager.Play(goodFXClip);
                Debug.Log("Good");
                currentFrame++;
                CheckLevel();

            }
            else
            {
                sManager.Play(badFXClip);
                Debug.Log("Bad");
                badCLickList.Add(target);
                if(life.decreaseLifes()<=0)
                {
                    canClick = false;
                    Debug.Log("End Game Bad");
                    die(ECUS_SCORE.ZERO);
                }
                else
                {
                    // Drops any 1.1 hover scale at once, since the OVER branch no longer enlarges
                    // a button in the bad list.
                    target.transform.localScale = Vector3.one;
                }
            }
        }
        if (type == EduUtils.Events.MouseEventType.OVER && canClick && !badCLickList.Contains(target))
        {
            target.transform.localScale = Vector3.one * 1.1f;
        }

        if (type == EduUtils.Events.MouseEventType.EXIT && canClick)
        {
            target.transform.localScale = Vector3.one;
        }

    }

    private void CheckLevel()
    {
        badCLickList.Clear();
        // currentFrame was already incremented, so with 3 frames the round ends when it reaches 3.
        if (currentFrame > frames.Length-1)
        {
            canClick = false;
            // Invoke looks the method up by its name string, so renaming LoadLevel, LoadBallSet,
            // WaitToLoadFrame or WaitToCanClick means changing these strings too.
            Invoke("LoadLevel", 1.5f);
        }
        else
        {
            LoadFrame();
        }
    }

    private void doFadeScreen(EduUtils.Visual.FadeScreen.FadeScreen target, EduUtils.Visual.FadeScreen.FadeState state)
    {
        if (state == EduUtils.Visual.FadeScreen.FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    void LoadLevel()
    {
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            die(ECUS_SCORE.FULL);
        }
        else
        {
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
        
    }
    void PutQuestion()
    {       

        // asked counts questions started, this one included, and LoadLevel compares it to toAsk
        // after the round's last frame.
        asked++;
        for (int i = 0; i < numberButtons.Length; i++)
        {
            numberButtons[i].transform.localScale = Vector3.one;
            numberButtons[i].numberSequence.transform.localScale = Vector3.one;
        }
        mainFrame.gameObject.SetActive(false);
        PutBallOutside();
        // ballSets is indexed with frame indices, so it needs at least as many entries as frames.
        for (int i = 0; i < frames.Length; i++)
        {
            frames[i].ResetFrame();
            ballSets[i].SetBallsNumber();                      
        }

        currentFrame = 0;
        float delay = 0;
        // The first question animates at once; later ones wait 1.2 seconds before the balls move.
        if (asked != 1)
        {
            delay = 1.2f;
        }
        Invoke("LoadBallSet", delay);
    }

    void LoadFrame()
    {
        for (int i = 0; i < numberButtons.Length; i++)
        {
            numberButtons[i].numberSequence.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        }
        mainFrame.gameObject.SetActive(true);
        // The main frame shows the child at currentFrame, so its children follow the order of
        // frames.
        mainFrame.setCurrentChildIndex(currentFrame);
        frames[currentFrame].Init();
    }


    void LoadBallSet()
    {
        float max=0;
        for (int i = 0; i < ballSets.Length; i++)
        {
            for (int a = 0; a < ballSets[i].balls.Length; a++)
            {
                // Only balls active in the hierarchy move and count toward the wait.
                if (ballSets[i].balls[a].gameObject.activeInHierarchy)
                {
                    // Ball a of set i flies to ball a of the matching inside set, starting 0.417s
                    // after the ball before it, so ballSetsInside and ballSetsOutside must mirror
                    // ballSets ball for ball.
                    ballSets[i].balls[a].transform.DOMove(ballSetsInside[i].balls[a].transform.position, 0.417f).SetEase(Ease.Linear).SetDelay(0.417f * a);
                    // The squash starts as the ball lands; its two yoyo loops of 0.2085s take
                    // 0.417s together.
                    ballSets[i].balls[a].transform.DOScaleY(0.7f, 0.2085f).SetDelay(0.417f* (a+1)).SetLoops(2, LoopType.Yoyo);
                    // max ends as the latest landing time: a set with 3 active balls lands its
                    // last one at 0.417 × 3 ≈ 1.25s, so the frame appears then.
                    if (max <= 0.417f * (a + 1))
                    {
                        max = 0.417f * (a + 1);
                    }
                }
            }
        }

        Invoke("WaitToLoadFrame", max);
    }

    void PutBallOutside()
    {
        for (int i = 0; i < ballSets.Length; i++)
        {
            for (int a = 0; a < ballSets[i].balls.Length; a++)
            {
                // Balls are snapped, not tweened, to the outside positions, so each question's
                // slide starts from the same place.
                ballSets[i].balls[a].transform.position = ballSetsOutside[i].balls[a].transform.position;
            }
        }
    }

    void WaitToLoadFrame()
    {
        
        LoadFrame();
        Invoke("WaitToCanClick", 0.5f);
    }

    void WaitToCanClick()
    {
        canClick = true;
    }
}
