#nullable enable
namespace Prisarix.Common.ValueObjects.Geometry.BVH;

/// <summary>
/// A run of the values being split while a tree is built: read by position and reordered in place.
/// </summary>
internal interface IBvhValuesListSegment<TValue>
{
   int Count { get; }

   TValue this[int index] { get; }

   /// <summary>
   /// Exchanges the values at two positions of the run (and so of the list under it).
   /// </summary>
   void Swap(int first, int second);
}
