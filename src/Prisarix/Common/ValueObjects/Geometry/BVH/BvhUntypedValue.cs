/*
 * Pairs a value with its bounding box and gives the midpoint of that box on axis 0, 1 or 2, the
 * form in which split code reads a center coordinate.
 */
#nullable enable
using System;
using System.Runtime.CompilerServices;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

internal readonly struct BvhUntypedValue<T>
{
   internal readonly T Value;
   
   internal readonly UntypedBoundingBox BoundingBox;
   
   internal UntypedPosition Center => BoundingBox.Center();

   /// <summary>
   /// Axis 0, 1 and 2 pick X, Y and Z; with Min.X 2 and Max.X 6, axis 0 gives 4. Any other axis
   /// throws.
   /// </summary>
   internal double CenterAt(int axis) =>
      axis switch
      {
         0 => (BoundingBox.Min.X + BoundingBox.Max.X) / 2,
         1 => (BoundingBox.Min.Y + BoundingBox.Max.Y) / 2,
         2 => (BoundingBox.Min.Z + BoundingBox.Max.Z) / 2,
         _ => throw new ArgumentOutOfRangeException()
      };
   
   public BvhUntypedValue(T value, in UntypedBoundingBox boundingBox)
   {
      Guard.ThrowIf.Argument.IsNull(value);
      Value = value;
      BoundingBox = boundingBox;
   }
}
