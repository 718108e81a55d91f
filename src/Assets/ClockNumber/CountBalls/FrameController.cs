/*
 * Drives one answer frame. Init takes its ball set's count as the answer, selects the numeral
 * child at that index and starts an endless fade loop on the frame sprite. End reveals the numeral
 * and replaces the loop with a single fade-out, and ResetFrame hides the numeral and makes the
 * frame opaque again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FrameController : MonoBehaviour
{
    public BallSet ballSet;
    public SpriteRenderer gameObjectRenderer;
    public EduUtils.Visual.ObjectSequence numberSequence;
    [ReadOnly]
    public int numberAsked;
    Tween colorTween;
    void ChangeColor(bool changeColor)
    {
        if (changeColor)
        {
            colorTween = gameObjectRenderer.DOFade(0, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }
        if (!changeColor)
        {
            // colorTween is only assigned in Init, so End must come after Init.
            colorTween.Kill();
            gameObjectRenderer.DOFade(0, 0.5f).SetEase(Ease.Linear);
        }
    }

    public void Init()
    {
        numberAsked = ballSet.currentBalls;
        numberSequence.setCurrentChildIndex(numberAsked);
        ChangeColor(true);
    }

    public void End()
    {
        numberSequence.GetCurrentSavedComponent<SpriteRenderer>().DOFade(1, 0.5f).SetEase(Ease.Linear);
        ChangeColor(false);
    }

    public void ResetFrame()
    {
        numberSequence.GetCurrentSavedComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        gameObjectRenderer.color = Color.white;
    }
}
