#nullable enable
using Prisarix.Common.ValueObjects.Common;
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// A value to keep in a <see cref="Bvh{T}"/> with the box that bounds it.
/// </summary>
public readonly struct BvhValue<T>
{
   public BvhValue(T value, BoundingBox3D boundingBox)
   {
      Value = value;
      BoundingBox = boundingBox;
   }

   public T Value { get; }

   public BoundingBox3D BoundingBox { get; }

   public void Deconstruct(out T value, out BoundingBox3D boundingBox)
   {
      value = Value;
      boundingBox = BoundingBox;
   }
}
