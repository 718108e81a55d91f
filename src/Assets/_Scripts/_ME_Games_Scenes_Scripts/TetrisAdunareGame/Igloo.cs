/*
 * Fills an igloo picture step by step: each ShowShape raises the current shape's alpha by
 * fadeIndex, moves to the next shape once it is opaque, and fires GameDone once after the last
 * shape.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Igloo : MonoBehaviour
{
    public SpriteRenderer[] shapeRenders;
    public int shapeIndex = 0;

    [Range(0, 1)]
    public float fadeIndex = 0.25f;

    bool done;

    public event UnityAction GameDone;

    public void ShowShape()
    {
        shapeRenders[shapeIndex].DOKill(true);
        var alpha = GetFadeIndex(shapeIndex);

        // With fadeIndex 0.25 a shape goes 0.25, 0.5, 0.75, 1; the next call sees 1.25 and moves
        // on.
        if (alpha > 1)
        {
            ++shapeIndex;
            ShowShape();
        }
        else
        {
            shapeRenders[shapeIndex].DOFade(alpha, 0.5f).SetEase(Ease.InQuad).OnComplete(CheckIglooShapes);
        }
    }

    private void CheckIglooShapes()
    {
        if (shapeIndex >= shapeRenders.Length -1 && done == false)
        {
            done = true;
            DOTween.KillAll();

            GameDone?.Invoke();
        }
    }

    public float GetFadeIndex(int shapeIndex)
    {
        return shapeRenders[shapeIndex].color.a + fadeIndex;
    }
}
