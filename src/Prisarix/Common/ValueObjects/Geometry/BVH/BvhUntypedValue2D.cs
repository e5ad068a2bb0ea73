/*
 * Pairs a value with its tolerance-expanded 2D box for the bulk build of Bvh2D, which sorts and
 * partitions these values by their box centers.
 */
#nullable enable
using System;
using System.Runtime.CompilerServices;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

internal readonly struct BvhUntypedValue2D<T>
{
   internal readonly T Value;
   
   internal readonly UntypedBoundingBox2D BoundingBox;
   
   internal UntypedPosition2D Center => BoundingBox.Center();

   /// <summary>
   /// Axes 0 and 1 match the results of GetDivisionAxis; with Min.Y 1 and Max.Y 5, axis 1 gives 3.
   /// </summary>
   internal double CenterAt(int axis) =>
      axis switch
      {
         0 => (BoundingBox.Min.X + BoundingBox.Max.X) / 2,
         1 => (BoundingBox.Min.Y + BoundingBox.Max.Y) / 2,
         _ => throw new ArgumentOutOfRangeException()
      };
   
   public BvhUntypedValue2D(T value, in UntypedBoundingBox2D boundingBox)
   {
      Guard.ThrowIf.Argument.IsNull(value);
      Value = value;
      BoundingBox = boundingBox;
   }
}
