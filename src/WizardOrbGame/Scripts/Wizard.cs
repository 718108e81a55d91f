/*
 * Fires volleys at the tracer's circle when the mouse is released and tracks them until none
 * remain, then raises ShootDone so the manager starts the next round. It also holds life, takes
 * bonuses and damage, and raises PlayerDeathEvent once the displayed life reaches zero.
 */
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class Wizard : MonoBehaviour
{
    public MonsterGameManager manager;

    public ObjectSequenceNumberDisplay CurrentLife;
    public ObjectSequenceNumberDisplay EffectiveLife;

    public int currentLife;

    public ProjectileTracer projectile;
    public Transform BulletPrefab;
    public Transform LaunchPoint;

    Transform bullet;

    public float vel;

    public bool launched;
    public int maxBulletToShoot;
    public float shootDecay;

     [ReadOnly]
     public bool hasBullet = true;
     [ReadOnly]
    public bool canDestroy = false;
    [ReadOnly]
    public List<GameObject> Bullets;
         [ReadOnly]
    public bool canShoot;

    private Vector3 goTo=Vector3.zero;
    public event UnityAction ShootStarted;
    public event UnityAction ShootDone;
    public event UnityAction PlayerDeathEvent;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        CurrentLife.setNumber(currentLife);
        EffectiveLife.setNumber(currentLife);
    }

    void Shoot(Vector3 target)
    {
        bullet = Instantiate(BulletPrefab, LaunchPoint.position, Quaternion.identity);
        EduUtils.Visual.Geom.launchObj(bullet.gameObject, LaunchPoint.position, target, vel);
        Bullets.Add(bullet.gameObject);
    }

    void Update()
    {
        // canShoot is opened and closed by the manager's MoveMonsters and cleared on death, which
        // also stops the death event from repeating.
        if(!canShoot) {return;}
        if (Input.GetMouseButtonUp(0) && projectile.canShoot && !launched)
        {
            if(ShootStarted!=null)
            {
                 ShootStarted();
            }
            goTo = projectile.circle.position;
            launched = true;
            StartCoroutine(ShootBullet(maxBulletToShoot));
        }

        // Destroyed bullets compare equal to null, so a volley ends when every spawned bullet is
        // gone.
        hasBullet = hasBullets();
        if (!hasBullet && launched)
        {
            if(ShootDone !=null)
            {
                ShootDone();
            }
            launched = false;
            Bullets.Clear();

        }

        // canDestroy follows whether the whole volley has spawned, overriding the value
        // ShootBullet sets at its end.
        if(Bullets.Count >= maxBulletToShoot)
        {
            canDestroy = true;
        }
        else
        {
            canDestroy = false;
        }
        // Death is read from the life display, which TakeLife clamps at 0.
        if(CurrentLife.currentNumber <= 0)
        {
            if(PlayerDeathEvent!=null)
            {
                PlayerDeathEvent();
            }
           canShoot = false;
        }

    }

    public void DestroyAllBullets()
    {
        foreach (GameObject bullet in Bullets)
        {
            if(bullet != null)
            {
                Destroy(bullet.gameObject);
            }
        }
        Bullets.Clear();
    }

    bool hasBullets()
    {
        for (int i = 0; i < Bullets.Count; i++)
        {
            if(Bullets[i] != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Spawns maxShoots bullets shootDecay apart, then waits another third of that time: 6 bullets
    /// at 0.1 s take 0.6 s plus 0.2 s.
    /// </summary>
    System.Collections.IEnumerator ShootBullet(int maxShoots)
    {
        Bullets = new List<GameObject>();
        for (int i = 0; i < maxShoots; i++)
        {
            Shoot(goTo);
             yield return new WaitForSeconds(shootDecay);
        }

        yield return new WaitForSeconds(shootDecay * maxShoots/3f);
        canDestroy = true;
    }
    /// <summary>
    /// Only the "life" type adds life and updates its display; any other string adds to the volley
    /// size.
    /// </summary>
    public void AddBonus(int bonus, string type)
    {
        if(type == "life")
        {
            currentLife += bonus;
            CurrentLife.setNumber(currentLife);
        }
        else
        {
            maxBulletToShoot +=bonus;
        }
    }

    /// <summary>
    /// The field may go negative but the display stops at 0: 5 life taking 10 leaves −5, shown as
    /// 0.
    /// </summary>
    public void TakeLife(int lifeDamage)
    {
        manager.DoBadSound();
        currentLife -= lifeDamage;
        if(currentLife < 0 )
        {
            CurrentLife.setNumber(0);
        }
        else
        {
            CurrentLife.setNumber(currentLife);
        }

    }
}
