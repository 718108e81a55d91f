/*
 * A serializable grid of TrainCell rows; Station reads cells as grid[x][y].
 */
using EduUtils.GameUtil;
using System;

[Serializable]
public class TrainGrid : GridRepGenereic<TrainCell, TrainCellArray>
{
}
