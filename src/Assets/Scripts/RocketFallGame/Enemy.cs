/*
 * Moves an object between random points inside a fixed rectangle by chaining DOTween moves, each
 * with a duration taken from TimeCalculator for that distance. While its 1-unit overlap circle
 * touches any collider tagged neither "racheta" nor "enemy", it picks a new point on every frame.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class Enemy : MonoBehaviour {

    public float tSpeed;
    TimeCalculator tCalc;

	// Use this for initialization
	void Start () {
        tCalc = new TimeCalculator(1, tSpeed);
		MoveEnemy();
    }
	
	// Update is called once per frame
	void Update () {
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 1f);
        foreach (Collider2D col in cols)
        {
            if (col.tag != "racheta" && col.tag != "enemy")
            {
                MoveEnemy();
            }
        }
	}

	void MoveEnemy()
    {
		// The running move is killed first, so a redirect never leaves two moves acting on the
		// transform.
		transform.DOKill();
		Vector3 nextPoint = GetPoint();
		float mTime = tCalc.calcTime(transform.position,nextPoint);
		// OnComplete calls MoveEnemy again, so movement continues without end.
		transform.DOMove(nextPoint,mTime).SetEase(Ease.Linear).OnComplete(MoveEnemy);
    }

    Vector3 GetPoint()
    {
        // x is drawn from −9 to 9 and y from −5 to 5, with z kept at 0.
        return new Vector3(Random.Range(-9f, 9f), Random.Range(-5f, 5f), 0);
    }
}
