/*
 * Moves the object from its position to PointB, then back to PointA after a delay of one leg's
 * duration. Move is called again on completion, so the cycle repeats. The leg duration comes once,
 * in Start, from a TimeCalculator built with distance. IsPaused pauses or resumes both tweens.
 * OnDestroy kills the object's tweens.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;

public class SpecialCircleControl : MonoBehaviour
{
    public Transform PointA, PointB;

    private Tweener moveTweenA, moveTweenB;
    public float distance;
    private TimeCalculator Tcalc;
    private bool isPaused;
    private float duration;

    public bool IsPaused
    {
        get
        {
            return isPaused;
        }
        set
        {
            isPaused = value;
            if(this.moveTweenA != null && this.moveTweenB != null)
            {
                if (isPaused)
                {
                    moveTweenA.Pause();
                    moveTweenB.Pause();
                }
                else
                {
                    moveTweenA.Play();
                    moveTweenB.Play();
                }
            }
            else
            {
                // Without tweens, which happens after Move ran while paused, unpausing starts a
                // new cycle.
                if(!isPaused)
                    Move();
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        Tcalc = new TimeCalculator(distance, 1);
        duration = Tcalc.calcTime(PointA.position, PointB.position);
        Move();
    }

    void Move()
    {
        if(isPaused)
        {
            // A cycle that ends while paused drops its tweens, so the IsPaused setter restarts
            // through Move.
            moveTweenA = null;
            moveTweenB = null;
            return;
        }
        moveTweenA = transform.DOMove(PointB.position, duration).SetEase(Ease.Linear);

        moveTweenB = transform.DOMove(PointA.position, duration).SetDelay(duration).SetEase(Ease.Linear).OnComplete(Move);
    }

    private void OnDestroy()
    {
        transform.DOKill();
    }
}
