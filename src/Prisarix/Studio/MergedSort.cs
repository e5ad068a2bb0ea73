/*
 * Stable top-down merge sort that returns a new sorted array and leaves the input unchanged; an
 * array shorter than two comes back as the same instance.
 */
using System;

namespace Prisarix.Studio
{
    public class MergedSort
    {
        /// <summary>
        /// метод устойчивой сортировки
        /// </summary>
        /// <param name="array">входной массив</param>
        /// <param name="comparison">метод сравнения элементов</param>
        public static T[] MergeSort<T>(T[] array, Comparison<T> comparison)
        {
            if (array.Length < 2)
                return array;
            // The left half takes floor(n/2) items. Example: [3, 1, 2] splits into [3] and [1, 2],
            // which merge to [1, 2, 3].
            var leftArray = new T[array.Length / 2];
            for (int i = 0; i < leftArray.Length; i++)
            {
                leftArray[i] = array[i];
            }
            var rightArray = new T[array.Length - leftArray.Length];
            for (int i = 0; i < rightArray.Length; i++)
            {
                rightArray[i] = array[leftArray.Length + i];
            }

            var leftResultArray = MergeSort(leftArray, comparison);
            var rightResultArray = MergeSort(rightArray, comparison);
            return MergeArrays(leftResultArray, rightResultArray, comparison);
        }

        private static T[] MergeArrays<T>(T[] array1, T[] array2,
            Comparison<T> comparison)
        {
            var resultArray = new T[array1.Length + array2.Length];
            for (int i = 0, j = 0; i + j < resultArray.Length;)
            {
                // On a tie the left item goes first (<= 0), which keeps equal items in input
                // order; once one side is used up, the other is copied.
                if (j == array2.Length || (i < array1.Length && comparison(array1[i], array2[j]) <= 0))
                {
                    resultArray[i + j] = array1[i];
                    i++;
                }
                else
                {
                    resultArray[i + j] = array2[j];
                    j++;
                }
            }
            return resultArray;
        }
    }
}
