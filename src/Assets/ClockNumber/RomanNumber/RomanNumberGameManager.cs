/*
 * Runs a Roman-numeral quiz: a random Roman numeral is shown, and the player clicks the button
 * that shows the same value in digits. PutQuestion picks the numeral, sets goodNumber to its index
 * plus one and lets SetNumberOnButton fill the buttons with distinct values, exactly one of them
 * right. A correct click fades the other buttons, and two seconds later LoadFade either ends with
 * a full score or fades the screen, whose INVISIBLE event starts the next question. Each distinct
 * wrong button costs a life, and losing the last life ends the game with a zero score.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Sound;

public class RomanNumberGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX, badFX;
    public EduUtils.Visual.ObjectSequence romanNumbers;
    public ButtonNumber[] buttonsNumber;
    public ParticleSystem poofFX;
    public int toAsk;
    [ReadOnly]
    public int asked;
    [ReadOnly]
    public int goodNumber;
    Randomizer romanNumbersRandom;
    /// <summary>
    /// Wrong buttons for the current question; it is recreated in PutQuestion, so a button costs at
    /// most one life per question.
    /// </summary>
    List<ButtonNumber> badClick;
    EduUtils.Visual.FadeScreen.FadeScreen fadeScreen;
    bool canClick;
    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        fadeScreen = EduUtils.Visual.FadeScreen.FadeScreen.CreateFadeScreen(EduUtils.Visual.FadeScreen.FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;
        romanNumbersRandom = new Randomizer(romanNumbers.children,false);
        for (int i = 0; i < buttonsNumber.Length; i++)
        {
            buttonsNumber[i].gameObject.AddComponent<ButtonNumberEvent>().MouseEvent += doButtonNumberClick;
        }
        PutQuestion();
    }

    private void doButtonNumberClick(ButtonNumber target, EduUtils.Events.MouseEventType type)
    {
        if (type == EduUtils.Events.MouseEventType.DOWN && canClick)
        {
            if (target.buttonNumber == goodNumber)
            {
                // Clicks close at once, so no second click lands during the two-second wait before
                // LoadFade.
                canClick = false;
                Instantiate(poofFX, target.transform.position, Quaternion.identity);
                sManager.Play(goodFXClip);
                Debug.Log("Good");
                for (int i = 0; i < buttonsNumber.Length; i++)
                {
                    if (buttonsNumber[i] != target)
                    {
                        foreach (var item in buttonsNumber[i].GetComponentsInChildren<SpriteRenderer>())
                        {
                            item.DOFade(0, 1).SetEase(Ease.Linear);
                        }
                    }
                }
                Invoke("LoadFade",2);
            }
            else
            {
                // A repeated wrong click is ignored entirely: no sound, no dimming, no life lost.
                if(badClick.Contains(target))
                {
                    return;
                }
                badClick.Add(target);
                // badSound is null until the first wrong click; stopping the earlier sound keeps
                // quick wrong clicks from overlapping.
                if(badSound!=null)
                {
                    badSound.Stop();
                }
                badSound = sManager.Play(badFXClip);
                foreach (var item in target.GetComponentsInChildren<SpriteRenderer>())
                {
                    item.DOFade(0.6f, 0.5f).SetEase(Ease.Linear);
                }
                Debug.Log("Bad");
                if (life.decreaseLifes() <= 0)
                {
                    Debug.Log("End Game Bad");
                    canClick = false;
                    die(ECUS_SCORE.ZERO);
                }
            }

        }
    }

    AudibleSound badSound;

    void LoadFade()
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

    private void doFadeScreen(EduUtils.Visual.FadeScreen.FadeScreen target, EduUtils.Visual.FadeScreen.FadeState state)
    {
        if (state == EduUtils.Visual.FadeScreen.FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    void PutQuestion()
    {
        asked++;
        for (int i = 0; i < buttonsNumber.Length; i++)
        {
            foreach (var item in buttonsNumber[i].GetComponentsInChildren<SpriteRenderer>())
            {
                // Restores full opacity after the previous question's fade-out and 0.6 dimming.
                item.color = Color.white;
            }
        }
        int romanNumber = romanNumbersRandom.getRandom(false);
        romanNumbers.setCurrentChildIndex(romanNumber);
        // Button values are child index plus one, so numeral index 4 gives goodNumber 5.
        goodNumber = romanNumber + 1;
        SetNumberOnButton();
        badClick = new List<ButtonNumber>();
        // The first question accepts clicks at once; later ones wait 1.4 seconds.
        float delay = asked == 1 ? 0 : 1.4f;
        Invoke("WaitToCanClick", delay);
    }
    void SetNumberOnButton()
    {
        // Picks which button gets overwritten with the answer after the loop.
        Randomizer randomNumber = new Randomizer(buttonsNumber, false);
        List<int> allNumbers = new List<int>();
        int current;

        for (int i = 0; i < buttonsNumber.Length; i++)
        {
            current = buttonsNumber[i].SetNumber();
            // A draw is repeated while it duplicates an earlier button or matches the numeral's
            // index, so no random button carries goodNumber; with index 4 shown, a button drawing
            // index 4 (value 5) draws again. Each button's sequence needs enough children for this
            // to find distinct values.
            while (allNumbers.Contains(current) || romanNumbers.CurrentChildIndex == buttonsNumber[i].number.CurrentChildIndex)
            {
                current = buttonsNumber[i].SetNumber();
            }
            allNumbers.Add(current);
        }
        int indexAnswer = randomNumber.getRandom(false);
        // Because the other buttons were kept away from goodNumber, overwriting this one makes the
        // answer appear exactly once.
        buttonsNumber[indexAnswer].number.setCurrentChildIndex(goodNumber - 1);
        buttonsNumber[indexAnswer].buttonNumber = goodNumber;
    }

    void WaitToCanClick()
    {
        canClick = true;
    }
}
