#nullable enable
using Prisarix.Common.ValueObjects.Common;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// A value to keep in a <see cref="Bvh2D{T}"/> with the rectangle that bounds it.
/// </summary>
public readonly struct BvhValue2D<T>
{
   public BvhValue2D(T value, BoundingBox2D boundingBox)
   {
      Value = value;
      BoundingBox = boundingBox;
   }

   public T Value { get; }

   public BoundingBox2D BoundingBox { get; }

   public void Deconstruct(out T value, out BoundingBox2D boundingBox)
   {
      value = Value;
      boundingBox = BoundingBox;
   }
}
