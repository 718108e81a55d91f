/*
 * An enemy with hit points, a life bar and a grid position: DoHit lowers its health and removes
 * it, and RoundDone makes it throw.
 */
using EduUtils;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class NormalEnemy : AgresiveEnemy
{
    public GridPoint gridPosition;
     public ScalingBar lifeBar;
    public float maxHP = 50;
    public float currentHp;

    [ReadOnly]
    public bool isElite;

    [ReadOnly]
    public bool readyToShoot;

    [ReadOnly]
    public bool hasShield;

    public event UnityAction<NormalEnemy> RemoveDone;
    /// <summary>
    /// Hits after death are ignored. Removal follows the bar percentage, and RemoveDone fires
    /// before Destroy so listeners drop the enemy first.
    /// </summary>
    public void DoHit(float enemyDamage)
    {
        if(currentHp <= 0)
        {
            return;
        }
        currentHp -= enemyDamage;
        lifeBar.precentage = ScalingBar.calculatePrecentage(currentHp, maxHP);
        if(lifeBar.precentage <= 0)
        {
            if(RemoveDone !=null)
            {
                RemoveDone(this);
            }
             Destroy(gameObject);
        }
    }

    public virtual void RoundDone()
    {
        AgresiveEnemyThrow();
    }
}
