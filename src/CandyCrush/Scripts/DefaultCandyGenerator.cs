/*
 * Hands out candy prefabs picked by a Randomizer with the SemiRandom rule and counts them; the
 * caller instantiates the returned prefab.
 */
using System;
using EduUtils.GameUtil;
using EduUtils.GameUtil.RandomizerRules;
using UnityEngine;

[Serializable]
public class DefaultCandyGenerator : ICandyGenerator
{
    const int toGiveBeforeSpecial = 5;
    public CandyCrushElement[] candiePrefabs;
    public int given = 0;
    Randomizer candyRandom;

    /// <summary>
    /// Must run before getElement, which uses candyRandom.
    /// </summary>
    public void Awake()
    {
        candyRandom = Randomizer.CreateRandomizer<SemiRandom>(candiePrefabs);
    }

    public override CandyCrushElement getElement()
    {
        given++;
        return candiePrefabs[candyRandom.getRandom()];
    }
}
