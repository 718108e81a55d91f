using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Visual.FadeScreen;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the chair rounds. The player pairs a chair with a button showing the same number, and two
/// correct pairs finish a question. toAsk questions end with die(1), and running out of lives ends
/// with die(0).
/// </summary>
public class ChairCalculationGameManager : CusomGameScript
{
    //LifeHUD
    public LifeHUD life;

    public AudioClip clickFX;
    public AudioClip goodFX;
    public AudioClip badFX;

    //Particle Spawn
    public Transform starSpawnPos;
    public ParticleSystem starsFX;

    //chairs buttons with sign
    public ChairButtonController[] buttons;

    //buttons to click good answer
    public ObjectSequence questionType;

    //Current chair Selected
    [ReadOnly]
    public ChairButtonController tempChair;

    //Current button Selected
    [ReadOnly]
    public ChairButtonController tempTasta;

    //Current answer
    private int goodAnswer;

    //Current index of question
    [ReadOnly]
    public int asked;

    //How many questions left
    public int toAsk;

    //Screen to fade in and out the questions
    private FadeScreen fadeScreen;

    //If the player can click
    private bool canClick;

    //The good chair that are clicked
    private List<ChairButtonController> goodChairClick = new List<ChairButtonController>();

    // Sound manager to handle all the audio files
    SoundManager sManager;

    //Click Sound clip that represent click FX Audio
    SoundClip clickFXClip;

    //Good Sound clip that represent good FX Audio 
    SoundClip goodFXClip;

    //Bad Sound clip that represent bad FX Audio 
    SoundClip badFXClip;

    //Sound from Sound Clip that will be play
    AudibleSound clickSound;

    void Start()
    {
        //Hard reset the Sound Manager
        SoundManager.reset();

        //init sound manager
        sManager = SoundManager.getInstance();

        //add clips to Sound Manager and put it into a list
        clickFXClip = sManager.addSound(clickFX, "SFX");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        //create the fade screen
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        //for each chair
        foreach (ChairButtonController button in buttons)
        {
            // One event type serves chairs and buttons alike; target.chair and target.button tell
            // them apart.
            button.gameObject.AddComponent<ChairButtonEvent>().MouseEvent += doChairButtonClick;
        }

        //put question
        PutQuestion();

    }

    //When the screen is invisible put new question
    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if(state == FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    //When mouse is clicked on chair button
    private void doChairButtonClick(ChairButtonController target, MouseEventType type)
    {

        // if mouse button is released
        if (type == MouseEventType.MOUSE_RELEASED)
        {
            // if the player can click
            if (canClick)
            {
                // if the answer was already put in asnwer
                //then player cant click
                if (goodChairClick.Contains(target))
                {
                    // A chair already matched cannot be picked again until PutQuestion empties
                    // goodChairClick.
                    return;
                }


                //else if the current selected chair or button are the same
                //unselect the current selected chair or button
                if (target == tempChair || target == tempTasta)
                {
                    if (clickSound != null) { clickSound.Stop(); }
                    clickSound = sManager.Play(clickFXClip);
                    target.Hover(false);
                    // Clicking a selected chair or button again drops both selections, not only
                    // the clicked one.
                    tempChair = null;
                    tempTasta = null;
                    return;
                }

                //mark this chair or button as clicked 
                //so that no other chair or button will be selected while this one is not used
                target.Hover(true);

                //if we are dealing with chair
                if (target.chair)
                {
                    // Only one chair is selected at a time, and the previous one loses its
                    // highlight.
                    if (tempChair != null)
                    {
                        tempChair.Hover(false);
                    }
                    tempChair = target;
                }

                //if we are dealing with button
                if (target.button)
                {

                    if (tempTasta != null)
                    {
                        tempTasta.Hover(false);
                    }

                    tempTasta = target;
                }


                //if both button and chair are selected
                //start the check to see if this give a good answer
                if (tempChair != null && tempTasta != null)
                {
                    // Check plays its own good or bad sound, so the click sound is played only
                    // while a pair is incomplete.
                    Check();
                }
                else
                {
                    if (clickSound != null)
                    {
                        clickSound.Stop();
                    }
                    clickSound = sManager.Play(clickFXClip);

                }

            }
        }

        return;
    }
    //Check if the chair and button makes a good answer
    private void Check()
    {
        //make boolean can click false
        canClick = false;

        //unselect chair and button
        tempChair.Hover(false);
        tempTasta.Hover(false);

        //if the chair index and button index are same meaning they got a good answer
        if (tempChair.number.CurrentChildIndex == tempTasta.number.CurrentChildIndex)
        {
            // A pair is correct when the chair's and button's number sprites show the same child
            // index.
            sManager.Play(goodFXClip);
            //show the number of the chair for a good answer
            Debug.Log("Good");
            tempChair.number.gameObject.SetActive(true);
            // Recording the chair makes later clicks on it return early.
            goodChairClick.Add(tempChair);
            goodAnswer++;

        }
        else
        {
            sManager.Play(badFXClip);
            Debug.Log("Bad");
            if (life.decreaseLifes() <= 0)
            {
                Debug.Log("End Game Bad");
                die(0);
                // Returns before the selections are cleared; canClick stays false after die(0).
                return;
            }
        }

        tempChair = null;
        tempTasta = null;

        // Two correct pairs finish a question. A miss costs a life but does not reset goodAnswer,
        // which only PutQuestion zeroes.
        if (goodAnswer >= 2)
        {
            Instantiate(starsFX, starSpawnPos.transform.position, Quaternion.identity);
            // canClick stays false for the 2 s before LoadLevel.
            Invoke("LoadLevel", 2f);
        }
        else
        {
            canClick = true;
        }
    }
    //Load next level or stage
    private void LoadLevel()
    {
        // asked already counts the current question, since PutQuestion increments it.
        if (asked >= toAsk)
        {
            Debug.Log("End game good");
            die(1);
        }
        //or put next question in the same stage
        else
        {
            fadeScreen.FadeInOut(0.7f, 0.5f);
        }
    }
    //Put next random question
    private void PutQuestion()
    {
        asked++;
        goodAnswer = 0;
        goodChairClick.Clear();
        // The random child of questionType is the layout, and its ChairQuestionType fills in the
        // numbers and chairs.
        questionType.setRandomCurrentChildIndex();
        questionType.CurrentChild.GetComponent<ChairQuestionType>().Question();
        canClick = true;
    }
}
