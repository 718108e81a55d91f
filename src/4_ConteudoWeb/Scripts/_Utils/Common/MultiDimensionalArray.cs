using System;

namespace EduUtils.Common
{
    // One row of a grid, serializable so the inspector can hold it.
    [Serializable]
    public class MultiDimensionalArray<T>
    {
        public T[] array;

        public MultiDimensionalArray(int size)
        {
            array = new T[size];
        }

        public T this[int i]
        {
            get { return array[i]; }
            set { array[i] = value; }
        }

        public int Length
        {
            get { return array.Length; }
        }
    }
}
