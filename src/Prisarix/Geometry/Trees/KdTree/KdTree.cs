/*
 * Indexes points for k-nearest-neighbour queries with a k-d tree that splits only on the X and Y
 * coordinates supplied by IPointOperations. The constructor builds the levels breadth-first.
 * GetNearestPoints then walks the tree best-first, using a min-heap of nodes ordered by their
 * rectangle's squared distance to the query. Results go into a max-heap whose top is the farthest
 * element kept. SplitNode picks the child of a node that holds the query point, using the same
 * strict-less rule KdTreeNode.Split uses to place elements.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.Heap;

namespace Prisarix.Geometry.Trees.KdTree
{
    [PublicAPI]
    public sealed class KdTree<TPoint, TValue>
    {
        private readonly IPointOperations<TPoint> _pointOperations;

        private readonly KdTreeNode<TPoint, TValue> _root;

        public KdTree(
            IReadOnlyList<KdTreeElement<TPoint, TValue>> elements,
            IPointOperations<TPoint> pointOperations
        )
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(elements, nameof(elements));
            Guard.ThrowIf.Argument.IsNull(pointOperations, nameof(pointOperations));

            _pointOperations = pointOperations;

            // The natural logarithm of the element count bounds the depth. With 100 elements it is
            // about 4.6, so nodes at depths 1 to 4 split and depth-5 nodes stay leaves; a single
            // element gives 0, leaving the root as the only leaf.
            var maxDepth = Math.Log(elements.Count);

            _root = new KdTreeNode<TPoint, TValue>(
                elements,
                new SpaceRectangle<TPoint>(pointOperations),
                pointOperations,
                true,
                1
            );

            var queue = new Queue<KdTreeNode<TPoint, TValue>>();

            queue.Enqueue(_root);

            while (queue.Any())
            {
                var current = queue.Dequeue();

                if (current.Depth > maxDepth)
                {
                    continue;
                }

                current.Split();

                Guard.ThrowIf.Precondition.Failed(current.Right != null, "current.Right == null");
                Guard.ThrowIf.Precondition.Failed(current.Left != null, "current.Left == null");

                queue.Enqueue(current.Right);
                queue.Enqueue(current.Left);
            }
        }

        [PublicAPI]
        [Pure]
        public MaxHeap<KdTreeElement<TPoint, TValue>> GetNearestPoints(
            TPoint point,
            int pointsCount
        )
        {
            // Squared distances are used throughout; they order nodes and elements the same as
            // true distances without needing square roots.
            var toSearchHeap = new MinHeap<KdTreeNode<TPoint, TValue>>();
            var searchResultHeap = new MaxHeap<KdTreeElement<TPoint, TValue>>();

            toSearchHeap.Add(0, _root);

            while (toSearchHeap.Size > 0)
            {
                var current = toSearchHeap.ExtractDominating();

                // Descends to the leaf on the query's side. Each sibling is deferred if fewer than
                // pointsCount results exist or if its region could still hold something closer
                // than the current farthest result. Deferred nodes are not rechecked when popped.
                while (!current.IsLeaf)
                {
                    SplitNode(current, point, out current, out var opposite);

                    var oppositeMinPossibleDistance = opposite.SpaceRectangle.SquareDistanceTo(point);

                    if (searchResultHeap.Size < pointsCount
                        || oppositeMinPossibleDistance
                        < _pointOperations.SquareDistanceBetween(
                            searchResultHeap.GetDominating().Point,
                            point
                        )
                    )
                    {
                        toSearchHeap.Add(oppositeMinPossibleDistance, opposite);
                    }
                }

                for (var i = 0; i < current.Elements.Count; i++)
                {
                    var newItem = current.Elements[i];

                    var distance = _pointOperations.SquareDistanceBetween(newItem.Point, point);

                    // Every element is added until pointsCount results are held. After that, a
                    // closer element replaces the farthest one, so the heap keeps the pointsCount
                    // closest elements seen so far.
                    if (searchResultHeap.Size < pointsCount)
                    {
                        searchResultHeap.Add(distance, newItem);
                    }
                    else if (distance
                             < _pointOperations.SquareDistanceBetween(
                                 searchResultHeap.GetDominating().Point,
                                 point
                             )
                    )
                    {
                        searchResultHeap.ExtractDominating();
                        searchResultHeap.Add(distance, newItem);
                    }
                }
            }

            // Holds at most pointsCount elements, fewer when the tree has fewer, with the farthest
            // on top.
            return searchResultHeap;
        }

        private void SplitNode(
            KdTreeNode<TPoint, TValue> node,
            TPoint point,
            out KdTreeNode<TPoint, TValue> current,
            out KdTreeNode<TPoint, TValue> opposite
        )
        {
            bool inLeftSide;

            if (node.SplitByX)
            {
                // A coordinate equal to SplitValue goes right, matching how Split placed elements.
                inLeftSide = _pointOperations.GetCoordinate(point, Axis.X) < node.SplitValue;
            }
            else
            {
                inLeftSide = _pointOperations.GetCoordinate(point, Axis.Y) < node.SplitValue;
            }

            Guard.ThrowIf.Precondition.Failed(node.Right != null, "node.Right == null");
            Guard.ThrowIf.Precondition.Failed(node.Left != null, "node.Left == null");

            if (inLeftSide)
            {
                current = node.Left;
                opposite = node.Right;
            }
            else
            {
                current = node.Right;
                opposite = node.Left;
            }
        }
    }
}
