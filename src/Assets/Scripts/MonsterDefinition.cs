/*
 * Serializable per-monster settings whose base stats can be reset from a static table of per-type
 * defaults, keyed by MonsterType.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class MonsterDefinition
{
    public MonsterType monsterType;
    public int spawnCell;
    public bool isElite;
    public bool hasShield;
    public float hp;
    public int actionRate;
    public bool DoActionOnSpawn;

    float eliteModifier;

    [ReadOnly]
    public bool initialized;

    public enum MonsterType
    {
        NORMAL,
        SHIELDED,
        AGRESIVE
    }

    static Dictionary<MonsterType, MonsterDefinition> Defaults;

    /// <summary>
    /// Each of the three MonsterType values gets an entry; fields left unset, like actionRate for
    /// NORMAL and SHIELDED, stay 0.
    /// </summary>
    static MonsterDefinition()
    {
        Defaults = new Dictionary<MonsterType, MonsterDefinition>();
        MonsterDefinition normal = new MonsterDefinition();
        normal.hp = 50;
        normal.eliteModifier = 0.75f;
        Defaults.Add(MonsterType.NORMAL, normal);

        MonsterDefinition shielded = new MonsterDefinition();
        shielded.hp = 60;
        shielded.eliteModifier = 0.75f;
        Defaults.Add(MonsterType.SHIELDED, shielded);

        MonsterDefinition agresive = new MonsterDefinition();
        agresive.hp = 40;
        agresive.eliteModifier = 0.75f;
        agresive.actionRate = 3;
        agresive.DoActionOnSpawn = false;
        Defaults.Add(MonsterType.AGRESIVE, agresive);
    }

    /// <summary>
    /// Overwrites hp, actionRate, DoActionOnSpawn and the modifier, but keeps spawnCell, isElite
    /// and hasShield. Elite hp grows by the modifier, so 50 becomes 50+37.5=87.5, and calling it
    /// again doesn't compound because hp is reset first.
    /// </summary>
    public void ApplyDefaults()
    {
        hp = Defaults[monsterType].hp;
        actionRate = Defaults[monsterType].actionRate;
        DoActionOnSpawn = Defaults[monsterType].DoActionOnSpawn;
        eliteModifier = Defaults[monsterType].eliteModifier;

        initialized = true;

        if (isElite)
        {
            hp += hp * eliteModifier;
        }
    }
}
