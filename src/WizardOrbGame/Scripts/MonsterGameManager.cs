/*
 * Runs a round-based volley game. Each round spawns the next pattern's enemies in grid row 0, then
 * MoveMonsters shifts every enemy one row down. An enemy with no row below is destroyed and costs
 * the wizard life. The wizard's ShootStarted resets the combo, and ShootDone or the destroy button
 * starts the next round, so rounds advance once per volley. Projectile hits deal combo-scaled
 * damage, add points that set the background speed, and can grant bonuses. FixedUpdate declares a
 * win when no enemies and no bullets remain, and the wizard's death event ends the game as a loss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class MonsterGameManager : CusomGameScript
{
    public enum BonusType
    {
        ONEPROJECTILE,
        TWOPROJECTILE,
        LIFE
    }

    public AudioClip PopFX;
    public AudioClip swishFX;
    public AudioClip puffFX;
    public ParticleSystemCleaner explosionFX;

    public Transform DestroyButton;

    public Transform HitNumber;

    public ScrolingBg bg;

    public ObjectSequenceNumberDisplay ComboCounterSequence;
    public ObjectSequenceNumberDisplay ProjectileCountSequence;

    public ObjectSequence BonusSequence;

    public int projectileStartCount;
    public float points;
    public int bonusPoint;
    [ReadOnly]
    public int currentBonus;
    public Wizard wizard;

    public MonsterGrid Grid;

    public NormalEnemy[] EnemiesPrefabs;
    public RoundPatternDefinition[] Rounds;
    public int comboCounter;
    /// <summary>
    /// With these defaults the combo barely changes damage: a 20-hit combo gives round(10 + 10 × 20
    /// × 0.00001) = round(10.002) = 10.
    /// </summary>
    public float comboMultiplier = 0.00001f;
    public float pointsMultiplier = 0.1f;
    public float playerDamage = 10;
    public float enemyDamage = 10f;
    /// <summary>
    /// Hit-count thresholds for bonuses; bonusType is read at the same index, so it needs at least
    /// as many entries.
    /// </summary>
    public int[] bonusArr = new int[0];
    private int roundIndex;

    private SoundManager sManager;
    private SoundClip puffFXClip;
    private SoundClip swishFXClip;
    private SoundClip PopFXClip;

    public BonusType[] bonusType;

    [ReadOnly]
    public List<NormalEnemy> AllEnemies = new List<NormalEnemy>();
    [ReadOnly]
    public bool gameDone;
    /// <summary>
    /// Taken in Start before any combo scaling so FixedUpdate can restore the counter's size.
    /// </summary>
    private Vector3 comboOriginalScale;


    void Start()
    {
        // The sound manager is reset before its instance is taken. Each clip is registered once
        // under "SFX" and later played through its handle.
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        puffFXClip = sManager.addSound(puffFX, "SFX");
        swishFXClip = sManager.addSound(swishFX, "SFX");
        PopFXClip = sManager.addSound(PopFX, "SFX");
        wizard.ShootStarted += Wizard_ShootStarted;
        wizard.ShootDone += Wizard_ShootDone;
        wizard.PlayerDeathEvent += Wizard_PlayerDeathEvent;
        DestroyButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += DestroyOnClick;
        comboOriginalScale = ComboCounterSequence.transform.localScale;
        ProjectileCountSequence.setNumber( projectileStartCount);
        StartRound();
    }

    public void DoBadSound()
    {
        sManager.Play(puffFXClip);
    }

    private void Wizard_PlayerDeathEvent()
    {
        gameDone=true;
        wizard.gameObject.SetActive(false);
        GameEnd(false);
    }

    /// <summary>
    /// Ends a volley early. Clearing launched before calling Wizard_ShootDone keeps Wizard.Update
    /// from also raising ShootDone for the same volley, so only one round starts.
    /// </summary>
    private void DestroyOnClick(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.PRESSED && wizard.canDestroy)
        {
            wizard.canDestroy =false;
            wizard.DestroyAllBullets();
            wizard.launched=false;
            Wizard_ShootDone();
        }
    }

    private void Wizard_ShootDone()
    {
        StartRound();
    }

    private void Wizard_ShootStarted()
    {
        comboCounter=0;
    }

    private void FixedUpdate()
    {
        if(gameDone)
        {
            return;
        }
        if(wizard.canDestroy)
        {
            DestroyButton.gameObject.SetActive(true);
        }
        else
        {
             DestroyButton.gameObject.SetActive(false);
        }

        // The counter's second digit object sits at x 0 below 10 and is shifted right from 10
        // upward.
        if(ProjectileCountSequence.currentNumber < 10)
        {
            ProjectileCountSequence.numbers[1].transform.localPosition = new Vector3(0,-0.612f,0);
        }
        else
        {
            ProjectileCountSequence.numbers[1].transform.localPosition = new Vector3(0.1939998f,-0.612f,0);
        }

        // A win needs an empty enemy list, no live bullet and life above 0; gameDone then stops
        // every later pass.
        if(NoMoreEnemies() && !wizard.hasBullet && wizard.currentLife > 0)
        {
            wizard.gameObject.SetActive(false);
            gameDone = true;
            GameEnd(true);
            return;
        }
        // Past 10 hits the counter shows and grows: at 20, each axis becomes 0.5 + 20/100 = 0.7.
        if(comboCounter > 10)
        {
            ComboCounterSequence.gameObject.SetActive(true);
            ComboCounterSequence.setNumber(comboCounter);
            Vector3 scale = ComboCounterSequence.transform.localScale;
            scale.x = 0.5f + comboCounter/100f;
            scale.y = 0.5f + comboCounter/100f;
            scale.z = 0.5f + comboCounter/100f;
            ComboCounterSequence.transform.localScale = scale;

           
        }
         else
        {
            ComboCounterSequence.transform.localScale = comboOriginalScale;
            ComboCounterSequence.gameObject.SetActive(false);
        }
    }

    bool NoMoreEnemies()
    {
        return AllEnemies.Count <=0;
    }

    void GameEnd(bool good)
    {
        Debug.Log(good ? "END GAME GOOD!"  : "END GAME BAD!");
        if (good)
        {
           
            die(1);
        }
        else
        {
            die(0);
        }
    }

    /// <summary>
    /// A null pattern still consumes its index but returns before MoveMonsters. Once Rounds is used
    /// up, only the existing enemies move.
    /// </summary>
    void StartRound()
    {
        if(roundIndex < Rounds.Length)
        {
            RoundPatternDefinition Round = Rounds[roundIndex];
            roundIndex ++;
            if(Round == null)
            {
                return;
            }

            // Only spawned rounds reset the volley size, so projectile bonuses last until the next
            // pattern spawns.
            wizard.maxBulletToShoot = projectileStartCount;
            foreach (MonsterDefinition monster in Round.Monsters)
            {
                // The type's int value indexes EnemiesPrefabs, so the prefab array must follow the
                // enum's order.
                NormalEnemy enemy = Instantiate(EnemiesPrefabs[(int) monster.monsterType], Grid[0][monster.spawnCell].
                transform.position, Quaternion.identity);
                ObjectSequence sequence = enemy.GetComponentInChildren<ObjectSequence>();

                int innerIndex = monster.monsterType == MonsterDefinition.MonsterType.NORMAL ? 0 : 1;
                sequence.setCurrentChildIndex(innerIndex);

                enemy.maxHP = (monster.hp);
                enemy.currentHp = monster.hp;
                enemy.isElite = monster.isElite;
                enemy.actionRate = monster.actionRate;
                enemy.actionOnSpawn = monster.DoActionOnSpawn;
                enemy.hasShield = monster.hasShield;
                // MoveMonsters finds an enemy's cell through its parent, so the enemy must be
                // parented to the cell it stands on.
                enemy.transform.SetParent(Grid[0][monster.spawnCell].transform);
                enemy.transform.localPosition = Vector3.zero;
                enemy.transform.DOScale (1f, 0.3f).SetEase(Ease.Linear);
                enemy.gridPosition = new GridPoint(0, monster.spawnCell);
                AllEnemies.Add(enemy);
                enemy.RemoveDone += Enemy_RemoveDone;
                enemy.gameObject.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += ProjectileHit;

                if(monster.isElite)
                {
                    enemy.ArrowHitDone += ShieldHit;
                    enemy.MakeThrewSound+= Enemy_MakeThrewSound;
                }
            }

        }
        StartCoroutine(MoveMonsters());
    }

    private void Enemy_MakeThrewSound()
    {
     sManager.Play(swishFXClip);
    }

    private void Enemy_RemoveDone(NormalEnemy enemy)
    {
        AllEnemies.Remove(enemy);
    }

    /// <summary>
    /// Damage is rounded once and used for both the hit and the floating number, so both show the
    /// same integer.
    /// </summary>
    private void ProjectileHit(ColliderEventSystem eventTarget, Collider2D other)
    {
        sManager.Play(PopFXClip);

        float damage = Mathf.Round(playerDamage + (playerDamage * (comboCounter * comboMultiplier)));
        eventTarget.gameObject.GetComponent<NormalEnemy>().DoHit(damage);

        comboCounter ++;

        // The number appears within 0.5 units of the enemy and pops to 0.7 scale in 0.15 s. It
        // shrinks to about 0.54 by 0.305 s and is destroyed at 0.32 s, after both tweens end.
        Vector3 originNumber = eventTarget.transform.position + (UnityEngine.Random.insideUnitSphere * 0.5f);
        Transform hitNumber = Instantiate(HitNumber, originNumber, Quaternion.identity);
        hitNumber.GetComponentInChildren<ObjectSequenceNumberDisplay>().setNumber((int) damage);

        hitNumber.DOScale (0.7f, 0.15f).SetEase(Ease.Linear);
        hitNumber.DOScale (0.5380653f, 0.15f).SetDelay(0.155f).SetEase(Ease.Linear);

        Destroy(hitNumber.gameObject, 0.32f);
        bonusPoint ++;
        // Beyond 10 combo hits, each hit earns 1 + pointsMultiplier (1.1 by default) instead of 1.
        // Only then is bonusPoint, which counts every hit of the game, checked against the next
        // bonusArr threshold.
        if(comboCounter > 10)
        {
            points += (1 + pointsMultiplier);
            if(currentBonus < bonusArr.Length && bonusPoint >= bonusArr[currentBonus])
            {
                GiveBonus();
                currentBonus++;
            }
        }
        else
        {
            points ++;
        }
    }

    /// <summary>
    /// Applies bonusType[currentBonus] to the wizard at once, so it must run before currentBonus
    /// advances. The icon falls from y 4 to y -4 in 1.5 s, and the projectile counter refreshes
    /// only when it lands.
    /// </summary>
    void GiveBonus()
    {
        ObjectSequence bonus = Instantiate(BonusSequence, new Vector3( bg.transform.position.x,4,-1),Quaternion.identity);
        bonus.setCurrentChildIndex((int) bonusType[currentBonus]);
        switch (bonusType[currentBonus])
        {
            case BonusType.ONEPROJECTILE:
                wizard.AddBonus(1,"");
            break;
            case BonusType.TWOPROJECTILE:
                wizard.AddBonus(2,"");
            break;
            case BonusType.LIFE:
                wizard.AddBonus(10,"life");
            break;
        }

        bonus.transform.DOMoveY(-4,1.5f, false).SetEase(Ease.Linear).OnComplete(() => {
             Destroy(bonus.gameObject);
            ProjectileCountSequence.setNumber(wizard.maxBulletToShoot);
        });
    }

    /// <summary>
    /// Shooting stays off for the whole move: a 0.3 s pause, the background speed set from points,
    /// 0.5 s tweens, then a 0.5 s wait before shooting reopens.
    /// </summary>
    IEnumerator MoveMonsters()
    {
        wizard.canShoot=false;

        yield return new WaitForSeconds(0.3f);
        bg.SetSpeed(points);

        foreach (NormalEnemy enemy in AllEnemies)
        {
            EnemyCell cell = enemy.transform.parent.GetComponent<EnemyCell>();
            // Elites act only after landing in the new cell, and the danger sign lights once that
            // cell has no row below.
            if(Grid.hasBelow(cell))
            {
                GridPoint bellowCell = Grid.getPositionBelow(cell);
                enemy.transform.DOMove(Grid[bellowCell.x][bellowCell.y].transform.position, 0.5f, false).SetEase(Ease.Linear).OnComplete(() => {
                enemy.gridPosition = bellowCell;
                enemy.transform.SetParent(Grid[bellowCell.x][bellowCell.y].transform);      

                if(enemy.isElite)
                {
                    enemy.RoundDone();
                }   
                cell = Grid[bellowCell.x][bellowCell.y].GetComponent<EnemyCell>();
                if(!Grid.hasBelow(cell))
                {
                   enemy.DangerSign.gameObject.SetActive(true);
                }
                });
                continue;
            }
            else
            {
                
                // With no row below, the enemy drops one local unit, then ShieldHit removes it and
                // damages the wizard.
                enemy.DangerSign.gameObject.SetActive(false);
                enemy.transform.DOLocalMoveY(-1, 0.5f, false).SetEase(Ease.Linear).OnComplete(() => {
                    ShieldHit(enemy.transform);
                });
            }
        }
        yield return new WaitForSeconds(0.5f);
        wizard.canShoot=true;
    }

    /// <summary>
    /// Handles elites' ArrowHitDone and enemies leaving the grid. It drops the target from
    /// AllEnemies when it is an enemy, explodes and destroys it, and costs the wizard enemyDamage
    /// truncated to int.
    /// </summary>
    void ShieldHit(Transform target)
    {
        if(target.GetComponent<NormalEnemy>())
        {
            AllEnemies.Remove(target.GetComponent<NormalEnemy>());
         }
        Instantiate(explosionFX, target.transform.position, Quaternion.identity);
        Destroy(target.gameObject);
        wizard.TakeLife((int)enemyDamage);
    }
}
