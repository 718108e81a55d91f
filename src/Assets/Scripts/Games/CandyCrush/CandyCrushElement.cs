/*
 * A single candy that can be selected, with a looping scale pulse, or exploded. Explode hides the
 * sprite, spawns the effect, and after explosionLength seconds destroys the effect, clears
 * isExploding and raises ExplosionDone.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class CandyCrushElement : MonoBehaviour {
    public bool matchable;
    public bool movable;
    public int type;
    [ReadOnly]
    public bool isExploding = false;
    public SpriteRenderer sRenderer;
    public GameObject explodeEffectPrefab;

    public event UnityAction<CandyCrushElement> ExplosionDone;

    private Tween tween;

    private Vector3 originalScale;
    void Awake()
    {
        // Captured in Awake so UnSelect can restore the exact starting scale after the pulse.
        originalScale = transform.localScale;
    }
    public override string ToString()
    {
        return "Type=" + type;
    }

    public virtual void Explode()
    {
        // The guard keeps a second call during an explosion from spawning another effect or
        // raising a second event.
        if (isExploding) return;

        sRenderer.enabled = false;
        GameObject explosion = Instantiate(explodeEffectPrefab, transform.position, Quaternion.identity);
        StartCoroutine(delayDoneEvent(explosion));
        isExploding = true;
    }

    IEnumerator delayDoneEvent(GameObject explosion)
    {
        yield return new WaitForSeconds(CandyCrushConfig.getInstance().explosionLength);
        Destroy(explosion);
        isExploding = false;
        if (ExplosionDone!=null) ExplosionDone(this);
    }

    public virtual void Select()
    {
        tween = transform.DOScale(CandyCrushConfig.getInstance().selectedScale, CandyCrushConfig.getInstance().selectedAnimLength).SetEase(Ease.Linear).SetLoops(-1,LoopType.Yoyo);
    }

    public virtual void UnSelect()
    {
        // Killing the tween leaves the scale mid-pulse, so it is reset explicitly.
        tween.Kill();
        transform.localScale = originalScale;
    }
}
