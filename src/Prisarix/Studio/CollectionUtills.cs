/*
 * Sort helpers that reorder a list in place: they copy it out, sort the copy with MergedSort and
 * refill the list, so equal items keep their order. InsertionSortOfDifferentTypes handles lists of
 * mixed element types. It sorts each type family with its own generic comparison, reached through
 * reflection, and appends the groups.
 */
using Prisarix.Common.Guard;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.Studio
{
    public static class CollectionUtills
    {
        public static void InsertionSort<T>(this IList<T> list)
        {
            InsertionSort(list, Comparer<T>.Default);
        }

        public static void InsertionSortOfDifferentTypes<T>(this List<T> list)
        {
            Dictionary<Type, IList<T>> iComparableTList = new Dictionary<Type, IList<T>>();
            List<T> noIComparableTList = new List<T>();
            List<T> iComparableList = new List<T>();

            foreach (var v in list)
            {
                // GetInterface by name throws AmbiguousMatchException for a type that implements
                // IComparable<> more than once, and a null element throws here.
                var iCompInterface = v.GetType().GetInterface("IComparable`1");

                if (iCompInterface == null)
                {
                    if (v is IComparable)
                        iComparableList.Add(v);
                    else
                        noIComparableTList.Add(v);
                }
                else
                {
                    var genericType = iCompInterface.GetGenericArguments()[0];

                    if (!iComparableTList.ContainsKey(genericType))
                        iComparableTList.Add(genericType, new List<T>());

                    iComparableTList[genericType].Add(v);
                }
            }

            // Output order is each generic group in dictionary key order, then the non-generic
            // IComparable items sorted, then the rest unchanged. Example: [3, "b", obj, "a"]
            // becomes [3, "a", "b", obj].
            list.Clear();

            foreach (var sortedGroup in iComparableTList)
            {
                var invokeMethod = typeof(CollectionUtills)
                    .GetMethod("GenericCompare", BindingFlags.Static | BindingFlags.NonPublic)
                    ?.MakeGenericMethod(sortedGroup.Key);

                Guard.ThrowIf.Variable.IsNull(invokeMethod, nameof(invokeMethod));

                // Reflection runs on every comparison, so large groups pay for it on each call.
                sortedGroup.Value.InsertionSort((a, b) => (int)invokeMethod.Invoke(null, new object[] { a, b }));
                list.AddRange(sortedGroup.Value);
            }

            iComparableList.InsertionSort((a, b) => ((IComparable)a).CompareTo(b));
            list.AddRange(iComparableList);
            list.AddRange(noIComparableTList);
        }

        public static void InsertionSort<T>(this IList<T> list, Comparison<T> comparison)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));
            var array = new T[list.Count];

            for (var i = 0; i < list.Count; i++)
            {
                array[i] = list[i];
            }

            var sortArray = MergedSort.MergeSort(array, comparison);

            // The list must support Clear and Add; a fixed-size list such as an array throws
            // NotSupportedException here.
            list.Clear();

            for (var i = 0; i < sortArray.Length; i++)
            {
                list.Add(sortArray[i]);
            }
        }

        public static void InsertionSort<T>(this IList<T> list, IComparer<T> comparer)
        { InsertionSort(list, comparer.Compare); }

        /// <summary>
        /// If other is not a T, CompareTo receives the default value of T (null for reference types).
        /// </summary>
        private static int GenericCompare<T>(object obj, object other) => ((IComparable<T>)obj).CompareTo(other is T t ? t : default(T));
    }
}
