#nullable enable
using System;
using System.Collections.Generic;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// A run of at least one value of a list, which a tree build splits in two until each run holds one
/// value. Runs share the list: reordering a run reorders that part of the list.
/// </summary>
internal readonly struct NonEmptyBvhValuesListSegment2D<T> : IBvhValuesListSegment<BvhUntypedValue2D<T>>
{
   private readonly List<BvhUntypedValue2D<T>> _values;
   private readonly int _start;

   public NonEmptyBvhValuesListSegment2D(List<BvhUntypedValue2D<T>> values)
      : this(values, 0, values?.Count ?? 0)
   {
   }

   private NonEmptyBvhValuesListSegment2D(List<BvhUntypedValue2D<T>> values, int start, int count)
   {
      Guard.ThrowIf.Argument.IsNull(values);
      if (count < 1 || start < 0 || start + count > values.Count)
      {
         throw new ArgumentOutOfRangeException(nameof(count), "A segment holds at least one value of the list.");
      }

      _values = values;
      _start = start;
      Count = count;
   }

   public int Count { get; }

   public BvhUntypedValue2D<T> this[int index]
   {
      get
      {
         if ((uint)index >= (uint)Count)
         {
            throw new ArgumentOutOfRangeException(nameof(index));
         }

         return _values[_start + index];
      }
   }

   public void Swap(int first, int second)
   {
      if ((uint)first >= (uint)Count)
      {
         throw new ArgumentOutOfRangeException(nameof(first));
      }

      if ((uint)second >= (uint)Count)
      {
         throw new ArgumentOutOfRangeException(nameof(second));
      }

      (_values[_start + first], _values[_start + second]) = (_values[_start + second], _values[_start + first]);
   }

   /// <summary>
   /// The values before <paramref name="index"/> and those from it on; both must be non-empty.
   /// </summary>
   public (NonEmptyBvhValuesListSegment2D<T> First, NonEmptyBvhValuesListSegment2D<T> Second) SplitAt(int index)
   {
      if (index < 1 || index >= Count)
      {
         throw new ArgumentOutOfRangeException(nameof(index));
      }

      return (new NonEmptyBvhValuesListSegment2D<T>(_values, _start, index), new NonEmptyBvhValuesListSegment2D<T>(_values, _start + index, Count - index));
   }
}
