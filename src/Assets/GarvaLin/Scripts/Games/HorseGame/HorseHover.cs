/*
 * Shows one answer slot: a looping alpha blink marks it as selected, a child sequence shows the
 * normal or bad state, and an AppleNumber displays the digit placed in it.
 */
using DG.Tweening.Plugins.Options;
using DG.Tweening;
using DG.Tweening.Core;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Visual.UGUI;
using UnityEngine;

public class HorseHover : MonoBehaviour
{
    public ObjectSequence sequence;
    public AppleNumber number;
    public SpriteRenderer hoverRenderer;

    private Tween hoverTween;

    [ReadOnly]
    public int hoverNumber;
    [ReadOnly] 
    public int hoverUnitateNumber;
    public bool zecimala;
    public bool unitate;
    public HorseHover neighborHover;

    public void DoFadeHover(bool active)
    {
        sequence.setCurrentChildIndex(0);
        if (active)
        {
            // The null check keeps repeated selections from stacking blink tweens.
            if (hoverTween == null)
            {
                hoverTween =
                    hoverRenderer.DOFade(0, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
        }
        else
        {
            if (hoverTween != null)
            {
                hoverTween.Kill();
                hoverTween = null;
                // Fades back at the blink's rate: alpha 0.4 leaves 0.6 to recover, so the fade
                // takes 0.3 s.
                float length = 1 - hoverRenderer.color.a;
                hoverRenderer.DOFade(1, length/2).SetEase(Ease.Linear);
            }
        }
        
    }

    public void SetNumber(int numberToSet)
    {
        // Stops blinking first, so a slot that receives a digit never stays visually selected.
        DoFadeHover(false);
        hoverNumber = numberToSet;
        number.number.setCurrentChildIndex(numberToSet);
        number.gameObject.SetActive(true);
    }

    public void SetHoverBad()
    {
        sequence.setCurrentChildIndex(1);
    }
}
