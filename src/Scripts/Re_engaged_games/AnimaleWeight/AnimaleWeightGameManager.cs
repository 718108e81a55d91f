/*
 * Runs a round-based quiz: an animal walks in and the player picks the label whose unit matches
 * that animal. PutQuestion draws the animal and the label texts, then tweens the animal to the
 * middle and enables clicks, and doLabelClick judges each click. A correct click sends the animal
 * off, and LoadLevel then either ends the game or fades the screen; the fade's INVISIBLE event
 * calls PutQuestion again. The game ends after toAsk questions are answered, or when lives run
 * out.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Visual.FadeScreen;
using EduUtils.Sound;

public class AnimaleWeightGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX, badFX;
    public Transform left, middle, right;
    public AnimalWeightLabel[] labels;
    public ObjectSequence text, animal;
    public ParticleSystem bubbleFX;
    public Transform bubblePos;
    private Randomizer animalRandom, textRandom;
    /// <summary>
    /// Start positions, stored in the same order as labels and restored at each question.
    /// </summary>
    private List<Vector3> labelInitPos = new List<Vector3>();
    private AnimaleWeightAnimal animalScript;
    private AnimalWeightLabel goodLabel;
    private FadeScreen fadeScreen;
    /// <summary>
    /// Wrong labels clicked in this question. PutQuestion recreates the list, and clicks on these
    /// labels are ignored.
    /// </summary>
    private List<AnimalWeightLabel> badClickList;

    public int toAsk;
    [ReadOnly] public int asked;

    /// <summary>
    /// False while the animal walks in or out and after the game ends. WaitToCanClick sets it when
    /// the animal reaches the middle.
    /// </summary>
    bool canClick;

    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;

    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        foreach (var item in labels)
        {
            this.labelInitPos.Add(item.transform.position);
            item.gameObject.AddComponent<AnimalWeightLabelEvent>().MouseEvent += doLabelClick;

        }
        this.animalRandom = new Randomizer(this.animal.children, false);
        this.PutQuestion();
    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if(state == FadeState.INVISIBLE)
        {
            this.PutQuestion();
        }
    }

    private void doLabelClick(AnimalWeightLabel target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick)
            {
                if (badClickList.Contains(target))
                    return;

                if (target.good)
                {
                    canClick = false;
                    for (int i = 0; i < labels.Length; i++)
                    {
                        if(labels[i] != target)
                        {
                            labels[i].DoFadeBadButton();
                        }
                    }
                    sManager.Play(goodFXClip);
                    Debug.Log("Good");
                    Instantiate(bubbleFX, bubblePos.position, Quaternion.identity);
                    target.good = false;
                    // After a one-second delay the animal walks toward the side opposite its
                    // start, so animals starting on the right leave to the left. LoadLevel runs
                    // when it arrives.
                    animal.transform.DOMove(animalScript.right ? left.transform.position : right.transform.position, 1).SetEase(Ease.Linear).SetDelay(1).OnComplete(LoadLevel);
                }
                else
                {
                    badClickList.Add(target);
                    sManager.Play(badFXClip);
                    Debug.Log("Bad");
                    // decreaseLifes returns the lives left. At zero or below the game ends as
                    // lost, before the label drops.
                    if (life.decreaseLifes() <= 0)
                    {
                        Debug.Log("End Game Bad");
                        canClick = false;
                        this.die(0);
                        return;
                    }
                    // The wrong label drops to world y -8 until PutQuestion moves it back.
                    target.transform.DOMoveY(-8, 0.5f).SetEase(Ease.Linear);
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
        // Incremented before setup, so asked is the number of the current question and LoadLevel
        // checks it after that question is answered.
        asked++;

        badClickList = new List<AnimalWeightLabel>();

        this.animal.setCurrentChildIndex(this.animalRandom.getRandom(false));
        this.animalScript = this.animal.GetCurrentSavedComponent<AnimaleWeightAnimal>();

        this.textRandom = new Randomizer(this.text.children, false);

        int animalWeight = animalScript.weight;

        this.animal.transform.position = animalScript.right ? right.transform.position : left.transform.position;

        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].transform.position = labelInitPos[i];
            labels[i].ResetButton();
            labels[i].text.setCurrentChildIndex(this.textRandom.getRandom(false));
            // Every label shows the same weight; only the unit text differs.
            labels[i].SetNumber(animalWeight);
        }

        SetGoodLabel();
        float delay = .0f;
        // The first question starts at once; later ones wait 0.7 s before the animal walks in.
        if(asked != 1)
        {
            delay = .7f;
        }
        this.animal.transform.DOMove(middle.transform.position, 1).SetEase(Ease.Linear).SetDelay(delay).OnComplete(WaitToCanClick);
    }

    void WaitToCanClick()
    {
        canClick = true;
    }

    void SetGoodLabel()
    {
        // Unit flags are checked in the order g, kg, t. An animal with none set is treated as
        // index 0.
        int label = 0;

        if (animalScript.g)
        {
            label = 0;
        }
        else if (animalScript.kg)
        {
            label = 1;
        }
        else if(animalScript.t)
        {
            label = 2;
        }

        // Every label whose text index matches gets marked. This method only sets flags; a good
        // flag is cleared only when that label is clicked correctly.
        for (int i = 0; i < labels.Length; i++)
        {
            if(labels[i].text.CurrentChildIndex == label)
            {
                labels[i].good = true;
            }
        }
    }
}
