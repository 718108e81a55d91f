/*
 * Specialises the generic grid and array types to EnemyCell, giving a serializable grid of enemy
 * cells.
 */
using EduUtils.Common;
using EduUtils.GameUtil;
using UnityEngine;


[System.Serializable]
public class MonsterGridArray : MultiDimensionalArray<EnemyCell>
{ 
    public MonsterGridArray(int size) : base(size)
    {
        
    }
}

public class MonsterGrid : GridRepGenereic<EnemyCell, MonsterGridArray>
{
    
}
