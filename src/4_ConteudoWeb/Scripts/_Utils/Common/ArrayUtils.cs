/*
 * Shuffles an array in place: each position from the end swaps with a random position at or before
 * it.
 */
using UnityEngine;

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        // Shuffles the array in place.
        public static void randomize<T>(ref T[] array)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                // Integer Random.Range excludes its max, so j can equal i.
                int j = Random.Range(0, i + 1);
                T aux = array[i];
                array[i] = array[j];
                array[j] = aux;
            }
        }
    }
}
