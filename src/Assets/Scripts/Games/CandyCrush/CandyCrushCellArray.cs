/*
 * Non-generic, serializable subtype of the generic grid array, holding cells.
 */
using UnityEngine;
using EduUtils.Common;
using System;

[Serializable]
public class CandyCrushCellArray : MultiDimensionalArray<CandyCrushCell>
{
    public CandyCrushCellArray(int size) : base(size)
    {
    }
}
