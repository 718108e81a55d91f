/*
 * A serializable array of TrainCell used as TrainGrid's row type.
 */
using EduUtils.Common;
using System;

[Serializable]
public class TrainCellArray : MultiDimensionalArray<TrainCell>
{
    public TrainCellArray(int size) : base(size)
    {
    }
}
