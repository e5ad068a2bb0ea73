#nullable enable
using System;
using System.Linq;
using Prisarix.Common.ValueObjects.Geometry.Projection;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

internal static class BvhSplitAlgorithms<TSegment, TValue> where TSegment : struct, IBvhValuesListSegment<TValue>
{
   /// <summary>
   /// Splits the given BVH values along the greatest bounding box axis based on their centers.
   /// </summary>
   /// <param name="values">The values to be split.</param>
   /// <param name="getDivisionAxis">Determines the axis on which division should be performed</param>
   /// <param name="getCenterAtAxis">Gets a coordinate of the specified value at the specified axis</param>
   /// <returns>The index where the values are split.</returns>
   internal static int SplitCentersAlongGreatestAxis(in TSegment values,
                                                     GetDivisionAxisDelegate getDivisionAxis,
                                                     GetCenterAtAxisDelegate getCenterAtAxis)
   {
      // Hoare-style partition: entries with center below the median come first. The returned index
      // is the size of that front group.
      var axis = getDivisionAxis(in values);
      var divisionBoundary = GetDivisionBoundary(in values, axis, getCenterAtAxis);

      var front = 0;
      var back = values.Count - 1;
      // Example: centers 1,2,3,4 give boundary 3, so 1 and 2 are moved to the front and 2 is
      // returned.
      while (front <= back)
      {
         while (front <= back && getCenterAtAxis(values[front], axis) < divisionBoundary)
         {
            ++front;
         }

         while (front <= back && getCenterAtAxis(values[back], axis) >= divisionBoundary)
         {
            --back;
         }

         if (front <= back)
         {
            values.Swap(front++, back--);
         }
      }

      // Can be 0 or Count when many centers are equal; Bvh2D replaces those with a halving.
      return front;
   }

   private static double GetDivisionBoundary(in TSegment values, int axis, GetCenterAtAxisDelegate getCenterAtAxis)
   {
      var count = values.Count;
      using var valuesHandler = new NativeArray<double>(count);
      var centersAtAxis = valuesHandler.AsSpan();
      for (var i = 0; i < count; i++)
      {
         centersAtAxis[i] = getCenterAtAxis(values[i], axis);
      }
      centersAtAxis.Sort();
      // Upper median; for an even count of 4 this is the element at index 2 of the sorted centers.
      return centersAtAxis[count / 2];
   }

   internal delegate int GetDivisionAxisDelegate(in TSegment values);

   internal delegate double GetCenterAtAxisDelegate(in TValue value, int axis);
}
