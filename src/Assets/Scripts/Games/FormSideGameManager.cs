/*
 * Runs a shape-matching round in which a form with a random side count slides in and the player
 * presses the box with the matching side count. A correct press starts the MoveForm coroutine,
 * which flies the form onto the box and then calls PutQuestion. A wrong press marks the box bad
 * and costs a life. canClick and canMoveBox gate all input and are set again only when the form's
 * entry tween completes in WaitToCanClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;

public class FormSideGameManager : CusomGameScript
{
    public LifeHUD life;
    public AudioClip goodFX;
    public AudioClip badFX;
    public FormSideBox[] boxes;
    public Transform formInitialPos;
    public Transform formOutPos;
    public FormSideBox form;
    public ObjectSequence[] formSideTypes;
    public ParticleSystem starFX;
    public float boxYposOffset;
    public int toAsk;
    [ReadOnly]
    public int asked;
    private Randomizer formRandom;
    /// <summary>
    /// One randomizer per side-count option, picking which variant of that option's form is shown;
    /// Start needs formSideTypes to have an entry for each child of the form's sequence.
    /// </summary>
    private List<Randomizer> formSideRandomizer = new List<Randomizer>();
    private bool canClick;
    private bool canMoveBox;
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
        formRandom = new Randomizer(form.sideNumberSequence.children);
        for (int i = 0; i < form.sideNumberSequence.children.Length; i++)
        {
            Randomizer rand = new Randomizer(formSideTypes[i].children);
            formSideRandomizer.Add(rand);
        }
        foreach (FormSideBox box in boxes)
        {
            box.Init();
            box.gameObject.AddComponent<FormSideBoxEvent>().MouseEvent += doBoxClick;
        }
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        PutQuestion();
    }


    void doBoxClick(FormSideBox target, MouseEventType type)
    {

        if (type == MouseEventType.PRESS)
        {
            if (canClick)
            {
                // Boxes already pressed wrongly stay dead until PutQuestion clears bad for the
                // next question.
                if (target.bad) return;
                if (target.sideNumber == form.sideNumber)
                {
                    // A correct press drops the box to rest height and stops both hover and clicks
                    // until the next form has arrived.
                    canMoveBox = false;
                    Vector3 finalPos = new Vector3(target.transform.position.x, boxYposOffset);
                    target.transform.position = finalPos;
                    canClick = false;
                    sManager.Play(goodFXClip);
                    Debug.Log("Good");
                    Instantiate(starFX, target.transform.position, Quaternion.identity);
                    StartCoroutine(MoveForm(target.transform));
                }
                else
                {
                    sManager.Play(badFXClip);
                    // A wrong box shrinks to 0.7 scale and lowers; the round ends with die(0) once
                    // lives reach zero or below.
                    target.transform.DOScale(Vector3.one * 0.7f, 0.5f).SetEase(Ease.Linear);
                    Vector3 finalPos = new Vector3(target.transform.position.x, boxYposOffset);
                    target.transform.position = finalPos;
                    target.bad = true;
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

        // Hovering lifts a box by 0.7 and leaving puts it back at boxYposOffset; OVER lifts only a
        // box resting at exactly that height, so repeated OVER events raise it once.
        if (type == MouseEventType.ENTER && canClick && canMoveBox)
        {
            if (!target.bad)
            {
                Vector3 finalPos = new Vector3(target.transform.position.x, target.transform.position.y + 0.7f);
                target.transform.position = finalPos;
            }
        }

        if (type == MouseEventType.OVER && canClick && canMoveBox)
        {
            if (!target.bad)
            {
                if (target.transform.position.y == boxYposOffset)
                {
                    Vector3 finalPos = new Vector3(target.transform.position.x, target.transform.position.y + 0.7f);
                    target.transform.position = finalPos;
                }
            }
        }

        if (type == MouseEventType.EXIT && canClick && canMoveBox)
        {
            if (!target.bad)
            {
                Vector3 finalPos = new Vector3(target.transform.position.x, boxYposOffset);
                target.transform.position = finalPos;
            }
        }
    }

    IEnumerator MoveForm(Transform target)
    {

        // The form shrinks over 2 seconds while moving to the box's x in 1 second and then its y
        // in 1 second, so the next question starts as both finish.
        form.transform.DOScale(Vector3.one * 0.4f, 2).SetEase(Ease.Linear);
        form.transform.DOMoveX(target.transform.position.x, 1).SetEase(Ease.Linear);
        yield return new WaitForSeconds(1);
        form.transform.DOMoveY(target.transform.position.y, 1).SetEase(Ease.Linear);

        yield return new WaitForSeconds(1);
        PutQuestion();
    }

    private void PutQuestion()
    {
        // asked counts before the check, so with toAsk 5 the sixth call ends the round with die(1)
        // after five questions.
        asked++;
        if (asked > toAsk)
        {
            Debug.Log("End Game Good");
            die(1);
        }
        else
        {
            form.transform.localScale = Vector3.one;
            form.transform.position = formOutPos.transform.position;
            // Resetting the rule once it runs empty lets forms repeat only after the others have
            // been drawn.
            if (!formRandom.randomRule.hasNumbersLeft()) formRandom.randomRule.Reset();
            int formIndex = formRandom.getRandom();
            form.sideNumberSequence.setCurrentChildIndex(formIndex);
            formSideTypes[formIndex].setCurrentChildIndex(formSideRandomizer[formIndex].getRandom());
            // Init must follow setCurrentChildIndex so sideNumber matches the form just chosen.
            form.Init();
            float delay = 0;
            if (asked != 1)
            {
                delay = 0.7f;
                // From the second question on, boxes regain full size and lose bad, and the form
                // waits 0.7 seconds so the 0.5 second scale tween ends first.
                for (int i = 0; i < boxes.Length; i++)
                {
                    boxes[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
                    boxes[i].bad = false;
                }
            }

            form.transform.DOMove(formInitialPos.transform.position, 1).SetEase(Ease.Linear).SetDelay(delay).OnComplete(WaitToCanClick);

        }
    }
    private void WaitToCanClick()
    {
        canClick = true;
        canMoveBox = true;
    }

}
