/*
 * Runs a money game. Each question shows a random toy and a random price on completedLabel, and
 * the player clicks coins and notes to build the same amount on toCompleteLabel. A money click
 * adds to lei or bani with carry and caps. CheckBani then dims every denomination that would push
 * its part over the limit, and dimmed ones ignore clicks. The check button compares the two
 * labels. A match fades the toy and, after one second, LoadLevel either ends the game or fades
 * out. PutQuestion then sets up the next question when the fade becomes invisible. A wrong check
 * costs a life, at most once for each distinct amount.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual.FadeScreen;
using DG.Tweening;
using EduUtils.Events;

public class ShopGameManager : CusomGameScript
{
    public LifeHUD life;
    public ParticleSystem confetiFX;
    public AudioClip clickFX;
    public AudioClip goodFX;
    public AudioClip badFX;
    public EduUtils.Visual.ObjectSequence toys;
    public ShopMoney[] money;
    public GameObject reloadButton;
    public GameObject checkButton;
    public ShopLabel completedLabel, toCompleteLabel;
    /// <summary>
    /// Number of questions in a game.
    /// </summary>
    public int toAsk;
    [ReadOnly]
    public int asked;
    /// <summary>
    /// Stays false until PutQuestion has set up the first question.
    /// </summary>
    bool canClick = false;
    public Randomizer randomToys;
    FadeScreen fadeScreen;
    SoundManager sManager;
    SoundClip clickFXClip, goodFXClip, badFXClip;
    AudibleSound badSound, clickSound;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        foreach(ShopMoney m in money)
        {
            m.gameObject.AddComponent<ShopMoneyEvent>().MouseEvent += doMoneyClick;
        }

        reloadButton.AddComponent<MouseEventSystem>().MouseEvent += doReloadClick;
        checkButton.AddComponent<MouseEventSystem>().MouseEvent += doCheckClick;

        randomToys = new Randomizer(toys.children, false);

        PutQuestion();
        
    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        switch(state)
        {
            case FadeState.INVISIBLE:
                PutQuestion();
                break;
            default: break;

        }
    }

    private void doCheckClick(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.DOWN:
                if (canClick)
                {
                    
                    // The amounts match only when both lei and bani are equal.
                    if ((completedLabel.bani == toCompleteLabel.bani) && (completedLabel.lei == toCompleteLabel.lei))
                    {
                        canClick = false;
                        sManager.Play(goodFXClip);
                        Debug.Log("Good");
                        Instantiate(confetiFX, Vector3.zero, Quaternion.identity);
                        foreach (SpriteRenderer r in toys.CurrentChild.GetComponentsInChildren<SpriteRenderer>())
                        {
                            r.DOFade(0, 0.75f).SetEase(Ease.Linear);
                        }
                        // canClick stays false during the one-second wait, so no input lands while
                        // the toy fades and the confetti plays.
                        Invoke("LoadLevel", 1);
                        return;
                    }

                    // No life is lost for an amount of zero or for the amount last judged wrong.
                    // For example, checking 3 lei 50 bani twice costs one life.
                    if (((lastBani == toCompleteLabel.bani) && (lastLei == toCompleteLabel.lei)) || ((toCompleteLabel.bani == 0) && (toCompleteLabel.lei == 0)) )
                    {
                        return;
                    }

                    lastBani = toCompleteLabel.bani;
                    lastLei = toCompleteLabel.lei;

                    // The previous error sound is stopped so that sounds do not stack.
                    if (badSound != null)
                    {
                        badSound.Stop();
                    }
                    badSound = sManager.Play(badFXClip);
                    Debug.Log("Bad");
                    if (life.decreaseLifes() <= 0)
                    {
                        canClick = false;
                        Debug.Log("End Game Bad");
                        die(0);
                        return;
                    }

                }
                break;
            default: break;
        }
    }

    private void LoadLevel()
    {
        // asked includes the current question, so with toAsk 5 the game ends after the fifth
        // correct answer.
        if (asked >= toAsk)
        {
            Debug.Log("End Game Good");
            die(1);
            return;
        }

        fadeScreen.FadeInOut(0.7f, 0.5f);
    }

    private void doReloadClick(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.DOWN:
                if (canClick)
                {
                    if(clickSound != null)
                    {
                        clickSound.Stop();
                    }
                    clickSound = sManager.Play(clickFXClip);
                    // Clears the built amount and re-enables the money. lastLei and lastBani are
                    // kept.
                    toCompleteLabel.ResetLabel();
                    CheckBani();
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// The amount last checked and judged wrong; zero at start.
    /// </summary>
    int lastLei = 0, lastBani = 0;

    private void doMoneyClick(ShopMoney target, MouseEventType type)
    {
        switch(type)
        {
            case MouseEventType.DOWN:
                if (canClick)
                {
                    
                    // An alpha other than 1 marks a denomination that CheckBani has dimmed.
                    if(target.GetComponent<SpriteRenderer>().color.a != 1)
                    {
                        return;
                    }

                    if(clickSound != null)
                    {
                        clickSound.Stop();
                    }
                    clickSound = sManager.Play(clickFXClip);

                    if (target.bani)
                    {
                        int currentBani = toCompleteLabel.bani;
                        currentBani += target.value;
                        // Carry: 80 bani plus 50 gives 130, which becomes 30 bani and one more
                        // lei. If that would make 1000 lei, bani is set to 99, lei is left
                        // unchanged, and the method returns before CheckBani.
                        if(currentBani >= 100)
                        {
                            currentBani = currentBani - 100;
                            int currentLei = toCompleteLabel.lei + 1;
                            if(currentLei >= 1000)
                            {
                                Debug.Log("Suma prea mare");
                                currentBani = 99;
                                toCompleteLabel.SetNumberBani(currentBani);
                                
                                return;
                            }
                            toCompleteLabel.SetNumberLei(currentLei);
                        }
                        toCompleteLabel.SetNumberBani(currentBani);

                    }

                    if (target.lei)
                    {
                        int currentLei = toCompleteLabel.lei;
                        currentLei += target.value;
                        // Lei is capped at 999, the most the three-digit layout can show.
                        if (currentLei >= 1000)
                        {
                            Debug.Log("Suma prea mare");
                            currentLei = 999;
                        }
                        toCompleteLabel.SetNumberLei(currentLei);
                    }
                    CheckBani();
                }
                break;
            default: break;
        }
    }

    void CheckBani()
    {
        for(int i = 0; i < money.Length; i++)
        {
            if(money[i].lei)
            {
                // A note is dimmed when adding it would reach 1000 lei, and a coin when adding it
                // would reach 100 bani. For example, at 60 bani a 50-bani coin is dimmed because
                // 110 ≥ 100.
                if(((money[i].value + toCompleteLabel.lei) >= 1000))
                {
                    money[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
                }
                else
                {
                    money[i].GetComponent<SpriteRenderer>().color = Color.white;
                }
            }
            if(money[i].bani)
            {
                if (((money[i].value + toCompleteLabel.bani) >= 100))
                {
                    money[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
                }
                else
                {
                    money[i].GetComponent<SpriteRenderer>().color = Color.white;
                }
            }
        }
    }

    void PutQuestion()
    {
        asked++;
        toys.setCurrentChildIndex(randomToys.getRandom(false));
        toCompleteLabel.ResetLabel();
        completedLabel.ResetLabel();
        // Random.Range with ints excludes the upper bound, so lei is 1–999 and bani is 1–99; both
        // fit the label layouts.
        int lei = Random.Range(1, 1000);
        int bani = Random.Range(1, 100);
        completedLabel.SetNumberLei(lei);
        completedLabel.SetNumberBani(bani);
        CheckBani();
        canClick = true;
    }
}
