using DG.Tweening;
using EduUtils.Animate;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Visual.FadeScreen;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the gift rounds, where the player picks the product shown by GiftQuestion. After toAsk
/// questions the game ends with die(1), and running out of lives ends it with die(0).
/// </summary>
public class GiftGameManager : CusomGameScript
{
    public LifeHUD life;

    public AudioClip goodFX;
    public AudioClip badFX;

    public ObjectSequence toy;
    public ObjectSequence gift;
    public GiftQuestion question;
    public GiftAnswer answers;
    public GiftTypeNumber[] answersNumber;
    public ParticleSystem starFX;

    public int goodNumber;
    [ReadOnly]
    public int asked;
    public int toAsk;
    private Randomizer giftRandom;
    private FadeScreen fadeScreen;
    private Randomizer toyRandom;
    private List<GiftTypeNumber> badClickList;
    private bool canClick;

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

        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        // Both randomizers last the whole game, so gifts and toys are drawn across questions
        // rather than per question.
        giftRandom = new Randomizer(gift.children);
        toyRandom = new Randomizer(toy.children);

        foreach (GiftTypeNumber answer in answersNumber)
        {
            answer.gameObject.AddComponent<GiftTypeNumberEvent>().MouseEvent += doAnswerCLick;
        }

        PutQuestion();
    }

    void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    //if dude click on a number
    private void doAnswerCLick(GiftTypeNumber target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_RELEASED)
        {
            //if he clicks and is allowed to click
            if (canClick)
            {
                //if the number clicked equal to the number good answer
                if(target.number == goodNumber)
                {
                    //disable click
                    canClick = false;
                    //play sound effect
                    sManager.Play(goodFXClip);
                    Debug.Log("Good");
                    //instantiate the star of the number
                    Instantiate(starFX, target.starPos.position, Quaternion.identity);
                    //load the next level
                    Invoke("LoadLevel", 1f);
                }
                //but if he is clicking a wrong number
                else
                {
                    //if the bad click list conatin this answer no need to continue the code
                    if (badClickList.Contains(target)) {
                        // A wrong answer already clicked in this question costs no more lives.
                        // PutQuestion rebuilds the list.
                        return;
                    }

                    //play sound effect
                    if (badSound != null)
                    {
                        // Stops the previous bad sound so misses do not overlap.
                        badSound.Stop();
                    }
                    badSound = sManager.Play(badFXClip);

                    //add it to the bad clock list
                    badClickList.Add(target);
                    
                    //make the wrong answer alpha
                    foreach (var item in target.transform.parent.GetComponentsInChildren<SpriteRenderer>())
                    {
                        // Fades every sprite under the answer's parent to 0.6, and PutQuestion
                        // restores white.
                        item.DOFade(0.6f, 0.5f).SetEase(Ease.Linear);
                    }
                    //take life
                    Debug.Log("Bad");
                    if (life.decreaseLifes() <= 0)
                    {
                        Debug.Log("End Game Bad");
                        //disable click because the game is over
                        canClick = false;
                        //send bad game over
                        die(0);
                    }
                }
            }
        }
    }

    //if the number of question asked is lower than the total number of question asked per level
    //then play fade animation
    //else send to a good game over
    private void LoadLevel()
    {
        // asked already counts the current question, including the first one put from Start.
        if(asked >= toAsk)
        {
            Debug.Log("End Game Good");
            die(1);
        }
        else
        {
            // The next question is put when the fade reports INVISIBLE, in doFadeScreen.
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }

    //put the new question
    private void PutQuestion()
    {
        // question.Question must run before answers.Answers, because Answers reads goodTotal and
        // the terms used for the bad totals.
        asked++;
        //put the color of the answer numebr to white (it was alpha first)
        badClickList = new List<GiftTypeNumber>();
        for (int i = 0; i < answersNumber.Length; i++)
        {
            foreach (var item in answersNumber[i].transform.parent.GetComponentsInChildren<SpriteRenderer>())
            {
                // White restores full alpha on answers that were faded after a wrong click.
                item.color = Color.white;
            }
        }

        //call the question script
        question.Question();

        //get the good answer number on screen
        goodNumber = question.goodTotal;
         
        //put the answer script
        //the method takes in parameter the toy random
        answers.Answers(toyRandom);

        //active the gift with random index
        gift.setCurrentChildIndex(giftRandom.getRandom());

        //allow click
        canClick = true;
    }
}
