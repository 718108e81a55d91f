/*
 * Runs a matching game where each bottle, shown with a random kind and skin, must be paired with
 * the label of the same kind. The player selects a bottle and a label in either order; clicking a
 * selection again deselects it, and the last selected object blinks through DoHover. Once both are
 * chosen, CheckLevel compares their child indices. It either moves a matched label under its
 * bottle or costs a life, then clears the selection. When every bottle is matched, LoadLevel ends
 * the game or fades out, and the INVISIBLE fade event calls PutQuestion.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Visual.FadeScreen;
using EduUtils.Sound;

public class BottleVolumeGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX, badFX;
    public Transform[] labelsInitPos;
    public ObjectSequence[] labels, bottles;
    public ObjectSequence bottle;
    /// <summary>
    /// Counts matched pairs plus one. With three bottles the third match makes it 4, which is above
    /// bottles.Length, so the question finishes.
    /// </summary>
    [ReadOnly]
    public int currentQuestion = 1;
    [ReadOnly]
    public ObjectSequence tempLabel, tempBottle;
    /// <summary>
    /// The object currently blinking, or null.
    /// </summary>
    private ObjectSequence lastTweenTarget;
    /// <summary>
    /// Indexed by bottle child index, not by bottle slot: entry k randomizes the skins for kind k.
    /// </summary>
    private List<Randomizer> bottlesSkinList = new List<Randomizer>();
    private List<Randomizer> labelVolumeRandList = new List<Randomizer>();
    /// <summary>
    /// Matched bottles and labels. Clicks on them are ignored until PutQuestion recreates the list.
    /// </summary>
    private List<ObjectSequence> goodObjectClick;
    private List<Tween> hoverTweenList = new List<Tween>();
    private FadeScreen fadeScreen;
    public int toAsk;
    [ReadOnly]
    public int asked;
    bool canClick;

    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;


    // Start is called before the first frame update
    void Start()
    {
        fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "Foreground9");
        fadeScreen.FadeEvent += doFadeScreen;

        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        for (int i = 0; i < labels.Length; i++)
        {
            Randomizer r = new Randomizer(labels[0].children[i].GetComponent<BottleVolumeLabel>().number.children, false);
            labelVolumeRandList.Add(r);
        }

        // Assumes each bottle sequence has as many children as there are bottles, in the same
        // order, because child i of bottles[0] feeds entry i.
        for (int i = 0; i < bottles.Length; i++)
        {
            Randomizer r = new Randomizer(bottles[0].children[i].GetComponent<ObjectSequence>().children, false);
            bottlesSkinList.Add(r);
        }

        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doLabelClick;
        }

        for (int i = 0; i < bottles.Length; i++)
        {
            bottles[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += doBottleClick;
        }

        PutQuestion();

    }

    private void doFadeScreen(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            PutQuestion();
        }
    }

    private void doBottleClick(ObjectSequence target, MouseEventType type)

    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick)
            {
                if (goodObjectClick.Contains(target))
                    return;

                // Clicking the selected bottle again stops its blinking and clears the selection.
                if(tempBottle == target)
                {
                    DoHover(tempBottle);
                    tempBottle = null;
                    return;
                }

                tempBottle = target;
                DoHover(tempBottle);

                // The second pick triggers the check right away, so at most one bottle and one
                // label are ever selected.
                if (tempLabel != null)
                {
                    CheckLevel();
                }
            }
        }
    }

    private void doLabelClick(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick)
            {
                if (goodObjectClick.Contains(target))
                    return;

                if (tempLabel == target)
                {
                    
                    DoHover(tempLabel);
                    tempLabel = null;
                    return;
                }

                tempLabel = target;
                DoHover(tempLabel);


                if (tempBottle != null)
                {
                    CheckLevel();
                }
            }
        }
    }
    void CheckLevel()
    {
        // lastTweenTarget is the second pick, so this call stops its blinking.
        DoHover(lastTweenTarget);
        bool checkGood = false;

        if (tempBottle.CurrentChildIndex == tempLabel.CurrentChildIndex)
        {
            // Raising the sorting order with each match draws later labels above earlier ones.
            tempLabel.GetCurrentSavedComponent<BottleVolumeLabel>().SetOrderInLayer(currentQuestion);
            goodObjectClick.Add(tempBottle);
            goodObjectClick.Add(tempLabel);
            sManager.Play(goodFXClip);           

            // The label settles 0.2 units below the bottle. The two-argument Vector3 leaves z at
            // 0.
            Vector3 position = new Vector3(tempBottle.transform.position.x, tempBottle.transform.position.y - 0.2f);

            tempLabel.transform.DOMove(position, 1).SetEase(Ease.OutCirc);
            Debug.Log("Good");
            currentQuestion++;
            checkGood = true;
        }
        else
        {
            sManager.Play(badFXClip);
            Debug.Log("Bad");
            if (life.decreaseLifes() <= 0)
            {
                Debug.Log("End Game Bad");
                canClick = false;
                this.die(0);
                return;
            }
        }

        tempBottle = null;
        tempLabel = null;

        if(currentQuestion > bottles.Length)
        {
            canClick = false;
            // Clicks stay off, and the end or the next question follows 1.75 s later.
            Invoke("LoadLevel", 1.75f);
        }
        else
        {
            Invoke("WaitToCanClick", checkGood ? 1 : .0f);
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

    void WaitToCanClick()
    {
        canClick = true;
    }

    void PutQuestion()
    {

        asked++;

        currentQuestion = 1;

        goodObjectClick = new List<ObjectSequence>();

        Randomizer r = new Randomizer(bottles[0].children, false);


        for (int i = 0; i < bottles.Length; i++)
        {
            bottles[i].setCurrentChildIndex(r.getRandom(false));
            // The skin randomizer is chosen by the kind just drawn, so each kind keeps its own
            // skin set.
            bottles[i].GetCurrentSavedComponent<ObjectSequence>().setCurrentChildIndex(bottlesSkinList[bottles[i].CurrentChildIndex].getRandom(false));
        }

        Randomizer rLabel = new Randomizer(labels[0].children, false);

        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].transform.position = labelsInitPos[i].transform.position;
            labels[i].setCurrentChildIndex(rLabel.getRandom(false));
            BottleVolumeLabel auxLabel = labels[i].GetCurrentSavedComponent<BottleVolumeLabel>();
            auxLabel.number.setCurrentChildIndex(0);
            auxLabel.text.setCurrentChildIndex(0);
        }

        canClick = true;
    }

    /// <summary>
    /// Toggles blinking. The same target stops it; any other target stops the current blink and
    /// starts a looping yoyo fade on the new one, delayed until the old one has faded back.
    /// </summary>
    void DoHover(ObjectSequence target)
    {
        if (lastTweenTarget == target)
        {
            ChangeColor();
            lastTweenTarget = null;
            return;
        }

        float delay = ChangeColor(); 

        foreach (var item in target.GetComponentsInChildren<SpriteRenderer>())
        {
            Tween t = item.DOFade(.0f, 1).SetEase(Ease.Linear).SetDelay(delay).SetLoops(-1, LoopType.Yoyo);
            hoverTweenList.Add(t);
        }

        lastTweenTarget = target;
    }

    /// <summary>
    /// Kills the blink tweens and fades the blinking object back to full alpha at the blink's rate
    /// of one alpha unit per second. At alpha 0.4 that takes 0.6 s, and this time is returned from
    /// the last renderer visited. With no tweens it returns 0 and touches nothing.
    /// </summary>
    float ChangeColor()
    {
        float returnTime = 0;
        if (hoverTweenList.Count != 0)
        {
            foreach (var item in hoverTweenList)
            {
                item.Kill();
            }

            foreach (var item in lastTweenTarget.GetComponentsInChildren<SpriteRenderer>())
            {
                returnTime = 1 - item.color.a;
                item.DOFade(1, returnTime).SetEase(Ease.Linear);
            }
        }

        hoverTweenList.Clear();
        return returnTime;
    }
}
