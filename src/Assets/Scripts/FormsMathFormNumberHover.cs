/*
 * Blinks a hover sprite. Turning it on starts one endless linear yoyo fade toward alpha zero, one
 * second per leg; turning it off kills that tween and restores opaque white.
 */
using UnityEngine;
using DG.Tweening;

public class FormsMathFormNumberHover : MonoBehaviour
{
    public SpriteRenderer hoverRenderer;
    public GameObject numberHovering;
    public bool canBeEdit = true;
    public int askedNumber;
    public Tween colorTween;

    public void HoverChangeColor(bool active)
    {
        if (active)
        {
            // The null check keeps repeated calls from stacking several fades.
            if (colorTween == null)
            {
                colorTween = hoverRenderer.DOFade(0, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
        }
        else
        {
            if (colorTween != null)
            {
                colorTween.Kill();
                colorTween = null;
            }
            hoverRenderer.color = Color.white ;
        }
    }
}
