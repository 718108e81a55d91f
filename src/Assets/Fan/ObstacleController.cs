/*
 * Places the object at one of two endpoints, chosen by switchPos. If moving is set, it travels
 * back and forth between them forever with linear tweens. Each round trip picks a new random time
 * of 6 to 9 seconds for its legs, which replaces the inspector value, and flips localScale.x to
 * face the direction of travel.
 */
using UnityEngine;
using DG.Tweening;

public class ObstacleController : MonoBehaviour
{
    public Transform Left, Right;
    public bool switchPos;
    public float time,delay;
    public bool moving = true;
    void Start()
    {
        transform.position = switchPos ? Left.position : Right.position;
        if(moving)
            Move();
    }

    void Move()
    {
        time = Random.Range(6.0f, 9.0f);
        Vector3 lScale = transform.localScale;
        lScale.x = switchPos ? -1 : 1;
        transform.localScale = lScale;
        transform.DOMove(switchPos ? Right.position : Left.position, time).SetEase(Ease.Linear).OnComplete(() => {
            lScale.x = switchPos ? 1 : -1;
            transform.localScale = lScale;
            transform.DOMove(switchPos ? Left.position : Right.position, time).SetEase(Ease.Linear).OnComplete(Move);
        });
    }
}
