using System;

namespace EduUtils.GameUtil
{
    // A cell position in a grid: x = row (0 at the top), y = column (0 at the left).
    [Serializable]
    public class GridPoint
    {
        public int x;
        public int y;

        public GridPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static GridPoint operator +(GridPoint a, GridPoint b)
        {
            return new GridPoint(a.x + b.x, a.y + b.y);
        }

        public override bool Equals(object obj)
        {
            GridPoint p = obj as GridPoint;
            return p != null && p.x == x && p.y == y;
        }

        public override int GetHashCode()
        {
            return x * 397 ^ y;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }
}
