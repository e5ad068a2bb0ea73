/*
 * Pairs a point with the value stored for it; the k-d tree indexes elements by Point and returns
 * them whole.
 */
using JetBrains.Annotations;

namespace Prisarix.Geometry.Trees.KdTree
{
    [PublicAPI]
    public sealed class KdTreeElement<TPoint, TValue>
    {
        public TPoint Point { get; }

        [PublicAPI]
        public TValue Value { get; }

        public KdTreeElement(TPoint point, TValue value)
        {
            Point = point;
            Value = value;
        }
    }
}
