/*
 * Runs a quiz where each round shows a random question text and a random subject city, and the
 * player must click the city linked to it. Text variant 0 asks for the subject's OrasAproape, any
 * other variant for its OrasDeparte. A right click plays a sound and schedules the next round;
 * each wrong click costs a life and locks that city for the round, ending the level as a failure
 * at zero lives. After toAsk rounds the level ends as a success.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;


public class CityDistanceGameManager : CusomGameScript
{
    private SoundManager sManager;
    public AudioClip goodFX;
    SoundClip goodFXClip;
    public AudioClip badFX;
    SoundClip badFXClip;

    public LifeHUD life;

    public Transform questionInitPos;
    public Transform questionMidPos;

    public ObjectSequence textQuestion;
    public ObjectSequence city;
    public CityDistanceQuestion question;
    

    public CityDistanceCity[] citys;

    Randomizer randomCity;
    List<CityDistanceCity> badClicks;

    [ReadOnly]
    public CityDistanceCity cityToClick;
    
    public int toAsk = 0;

    [ReadOnly]
    public int asked = 0;

    bool canClick = false;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // citys and the city sequence's children are parallel: one index picks both the shown city
        // and its entry in citys.
        randomCity = new Randomizer(city.children);

        foreach (var c in citys)
        {
            c.gameObject.AddComponent<CityDistanceCityEvent>().MouseEvent += doCityClick;
        }
        
        MouseEventProccessor.Instance.captureMouseMouveEvents = true;
        PutQuestion();
    }

    private void doCityClick(CityDistanceCity target, MouseEventType type)
    {
        if (type == MouseEventType.DOWN && canClick)
        {
            // Clicking the subject city itself does nothing.
            if (System.Array.IndexOf(citys, target) == city.CurrentChildIndex) return;
            if (badClicks.Contains(target)) return;
            if (target == cityToClick)
            {
                canClick = false;
                target.SetHover(false);

                target.transform.DOScale(Vector3.one * 1.5f, 0.75f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
                question.transform.DOMove(questionInitPos.transform.position, 1f).SetEase(Ease.Linear).SetDelay(0.50f);

                sManager.Play(goodFXClip);

                Debug.Log("Good");
                // The delay matches the 0.75-second grow and shrink of the yoyo tween.
                Invoke("PutQuestion",1.5f);
            }
            else
            {
                target.SetHover(false);
                // The shrink marks a wrong city; PutQuestion scales every city back to 1.
                target.transform.DOScale(Vector3.one * 0.7f, 0.4f * 1f).SetEase(Ease.Linear);
                badClicks.Add(target);

                sManager.Play(badFXClip);

                Debug.Log("Bad");

                if (life.decreaseLifes() <= 0)
                {
                    Debug.Log("End Game Bad");
                    canClick = false;
                    die(LevelResult.Failure);
                }
            }
        }

        if(type == MouseEventType.OVER && canClick && !badClicks.Contains(target))
        {
            target.SetHover(true);
        }

        if(type == MouseEventType.EXIT && canClick)
        {
            target.SetHover(false);
        }
    }

    private void PutQuestion()
    {
        // asked counts from 1, so with toAsk 3 the first three calls ask and the fourth ends the
        // level.
        asked++;
        if (asked > toAsk)
        {
            Debug.Log("End Game Good");
            die(LevelResult.Success);
            return;
        }

        badClicks = new List<CityDistanceCity>();

        textQuestion.setCurrentChildIndex(Random.Range(0, textQuestion.children.Length));
                
        // Once every city has been used, the rule is reset so cities can repeat.
        if (!randomCity.randomRule.hasNumbersLeft())
        {
            randomCity.randomRule.Reset();
        }

        city.setCurrentChildIndex(randomCity.getRandom());

        question.ArrangeText();

        // Only the first question snaps to the start point; later ones are already there after the
        // correct-answer tween.
        if (asked == 1)
            question.transform.position = questionInitPos.transform.position;

        cityToClick = textQuestion.CurrentChildIndex == 0 ? citys[city.CurrentChildIndex].OrasAproape : citys[city.CurrentChildIndex].OrasDeparte;


        foreach (var c in citys)
        {
            c.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
        }

        // Clicks stay disabled until the question has moved into place.
        question.transform.DOMove(questionMidPos.transform.position, 1f).SetEase(Ease.Linear).OnComplete(WaitToCanClick);
    }

    private void WaitToCanClick()
    {
        canClick = true;
    }
}
