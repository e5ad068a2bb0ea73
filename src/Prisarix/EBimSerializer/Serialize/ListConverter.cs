/*
 * Turns a read-only or enumerable sequence into a List<T> and reuses the same instance when the
 * argument already is one.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.EBimSerializer.Serialize
{
    public static class ListConverter
    {
        public static List<T> ConvertFrom<T>(IReadOnlyList<T> readOnlyList)
        {
            Guard.ThrowIf.Argument.IsNull(readOnlyList, nameof(readOnlyList));
            // No copy is made for a List<T> input, so changes to the result also change the
            // caller's list. Any other input is copied into a new list.
            return readOnlyList is List<T> list
                ? list
                : new List<T>(readOnlyList);
        }

        public static List<T> ConvertFrom<T>(IEnumerable<T> enumerableList)
        {
            Guard.ThrowIf.Argument.IsNull(enumerableList, nameof(enumerableList));
            return enumerableList is List<T> list
                ? list
                : new List<T>(enumerableList);
        }
    }
}
