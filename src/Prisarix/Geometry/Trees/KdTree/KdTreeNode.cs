/*
 * A node of the k-d tree, holding its elements, the rectangle of space it covers and the axis it
 * splits on. It starts as a leaf. Split divides the elements at their mean coordinate into two
 * child nodes that cover the two halves of the rectangle, split on the other axis and sit one
 * level deeper. The elements stay on the node after splitting, though the search reads them only
 * on leaves.
 */
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Prisarix.Geometry.Trees.KdTree
{
    internal sealed class KdTreeNode<TPoint, TValue>
    {
        private readonly IPointOperations<TPoint> _pointOperations;

        public IReadOnlyList<KdTreeElement<TPoint, TValue>> Elements { get; }

        public KdTreeNode<TPoint, TValue> Left { get; private set; }

        public KdTreeNode<TPoint, TValue> Right { get; private set; }

        public SpaceRectangle<TPoint> SpaceRectangle { get; }

        public bool SplitByX { get; }

        public double SplitValue { get; private set; }

        public bool IsLeaf { get; private set; }

        public int Depth { get; }

        public KdTreeNode(
            IReadOnlyList<KdTreeElement<TPoint, TValue>> elements,
            SpaceRectangle<TPoint> spaceRectangle,
            IPointOperations<TPoint> pointOperations,
            bool splitByX,
            int depth
        )
        {
            Guard.ThrowIf.Argument.IsNull(elements, nameof(elements));
            Guard.ThrowIf.Argument.IsNull(spaceRectangle, nameof(spaceRectangle));
            Guard.ThrowIf.Argument.IsNull(pointOperations, nameof(pointOperations));

            SpaceRectangle = spaceRectangle;
            Elements = elements;
            SplitByX = splitByX;
            Depth = depth;

            IsLeaf = true;

            _pointOperations = pointOperations;
        }

        public void Split()
        {
            // minX accumulates the sum of the coordinates, and dividing by Count gives the mean.
            // For example, X values 1, 2 and 6 give a SplitValue of 3, putting 1 and 2 left and 6
            // right.
            double minX = 0;

            foreach (var element in Elements)
            {
                var value = GetCoordinate(element);
                minX += value;
            }

            var left = new List<KdTreeElement<TPoint, TValue>>();
            var right = new List<KdTreeElement<TPoint, TValue>>();

            SplitValue = minX / Elements.Count;

            foreach (var element in Elements)
            {
                // Only values strictly below the mean go left, so if all coordinates are equal
                // every element goes right and the left child is empty. An empty node gives 0 / 0
                // = NaN, every comparison is false, and both children are empty.
                if (GetCoordinate(element) < SplitValue)
                {
                    left.Add(element);
                }
                else
                {
                    right.Add(element);
                }
            }

            // The left child's rectangle is capped at SplitValue and the right child's starts
            // there, on this node's axis.
            Left = new KdTreeNode<TPoint, TValue>(
                left,
                SpaceRectangle.Split(SplitByX, false, SplitValue),
                _pointOperations,
                !SplitByX,
                Depth + 1
            );

            Right = new KdTreeNode<TPoint, TValue>(
                right,
                SpaceRectangle.Split(SplitByX, true, SplitValue),
                _pointOperations,
                !SplitByX,
                Depth + 1
            );

            IsLeaf = false;
        }

        [Pure]
        private double GetCoordinate(KdTreeElement<TPoint, TValue> element)
        {
            if (SplitByX)
            {
                return _pointOperations.GetCoordinate(element.Point, Axis.X);
            }

            return _pointOperations.GetCoordinate(element.Point, Axis.Y);
        }
    }
}
