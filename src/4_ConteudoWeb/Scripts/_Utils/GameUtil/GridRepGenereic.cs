using System.Collections;
using System.Collections.Generic;
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.GameUtil
{
    // A grid of cells filled in the inspector: rows[x][y] is the cell at row x (0 at the top), column y (0 at the left).
    public class GridRepGenereic<TCell, TArray> : MonoBehaviour, IEnumerable<TCell>
        where TCell : Component
        where TArray : MultiDimensionalArray<TCell>
    {
        public TArray[] rows;

        public TArray this[int i]
        {
            get { return rows[i]; }
        }

        public int cols
        {
            get { return rows[0].Length; }
        }

        // The cell at p, or null outside the grid.
        public TCell getChild(GridPoint p)
        {
            if (p.x < 0 || p.x >= rows.Length || p.y < 0 || p.y >= rows[p.x].Length)
            {
                return null;
            }
            return rows[p.x][p.y];
        }

        public TCell getAbove(GridPoint p)
        {
            return getChild(new GridPoint(p.x - 1, p.y));
        }

        public TCell getBelow(GridPoint p)
        {
            return getChild(new GridPoint(p.x + 1, p.y));
        }

        public TCell getToLeft(GridPoint p)
        {
            return getChild(new GridPoint(p.x, p.y - 1));
        }

        public TCell getToRight(GridPoint p)
        {
            return getChild(new GridPoint(p.x, p.y + 1));
        }

        public bool hasBelow(GridPoint p)
        {
            return getBelow(p) != null;
        }

        public bool hasBelow(TCell cell)
        {
            return hasBelow(getPositionOfDirectChild(cell));
        }

        public GridPoint getPositionBelow(TCell cell)
        {
            return getPositionOfDirectChild(cell) + new GridPoint(1, 0);
        }

        // Where the cell sits in the grid, or null when it is not one of its cells.
        public GridPoint getPositionOfDirectChild(TCell cell)
        {
            for (int x = 0; x < rows.Length; x++)
            {
                for (int y = 0; y < rows[x].Length; y++)
                {
                    if (rows[x][y] == cell)
                    {
                        return new GridPoint(x, y);
                    }
                }
            }
            return null;
        }

        // The positions above, below, left and right of p that are in the grid.
        public GridPoint[] getNeighbors(GridPoint p)
        {
            List<GridPoint> neighbors = new List<GridPoint>();
            GridPoint[] around = { new GridPoint(p.x - 1, p.y), new GridPoint(p.x + 1, p.y), new GridPoint(p.x, p.y - 1), new GridPoint(p.x, p.y + 1) };
            foreach (GridPoint n in around)
            {
                if (getChild(n) != null)
                {
                    neighbors.Add(n);
                }
            }
            return neighbors.ToArray();
        }

        // Row by row, left to right.
        public IEnumerator<TCell> GetEnumerator()
        {
            foreach (TArray row in rows)
            {
                for (int y = 0; y < row.Length; y++)
                {
                    yield return row[y];
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
