/*
 * Stores values at unique 3D positions in a binary tree whose split axis cycles through x, y and z
 * with depth. At each node a comparison result of zero or below goes left and above zero goes
 * right. Add, RemoveAt and TryFindValueAt walk that path from the root, moving to the next axis at
 * each level. Removal detaches the found node and re-inserts every node beneath it through Add.
 * All nearest-neighbour queries share one recursive descent that carries a narrowing bounding box
 * per subtree and a collector that decides which nodes to keep.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// Represents a k-d tree (short for k-dimensional tree) is a space-partitioning
/// data structure for organizing points in a k-dimensional space.
/// </summary>
/// <remarks>
/// k-d trees are a useful data structure for several applications, such as searches
/// involving a multidimensional search key (e.g. range searches and nearest neighbor
/// searches).
/// </remarks>
public sealed class KdTree<TValue> : IKdTree<TValue>
{
    /// <summary>
    /// Number of axes the split axis cycles through; the modulo steps rely on it matching the x, y
    /// and z of a position.
    /// </summary>
    private const int Dimension = 3;

    /// <summary>
    /// Null while the tree is empty; the first added node becomes the root, and removing the root
    /// lets another node become the root.
    /// </summary>
    private KdTreeNode<TValue>? _root;

    /// <summary>
    /// Count starts at zero; the duplicate policy is fixed for the tree's lifetime since the
    /// property has no setter.
    /// </summary>
    public KdTree(AddDuplicateBehavior addDuplicateBehavior = AddDuplicateBehavior.Error)
    {
        Count = 0;
        AddDuplicateBehavior = addDuplicateBehavior;
    }

    public AddDuplicateBehavior AddDuplicateBehavior { get; }

    public bool Add(in Position3D position, TValue value) => Add(new UntypedPosition(in position), value);

    /// <summary>
    /// Descends from the root until the child slot on the new position's side is empty, then links
    /// the node there. The axis counter starts at -1, so the root is compared on x, its child on y,
    /// the next on z, and the fourth node on the path on x again, since (2 + 1) mod 3 = 0. Returns
    /// false only when a duplicate is skipped.
    /// </summary>
    private bool Add(in UntypedPosition position, TValue value)
    {
        if (_root == null)
        {
            _root = new KdTreeNode<TValue>(in position, value);
            Count++;
            return true;
        }

        // The node is built before the walk, so a duplicate under Skip or Error discards it and
        // leaves the tree unchanged.
        var newNode = new KdTreeNode<TValue>(in position, value);

        var dimension = -1;
        var currentNode = _root;

        while (true)
        {
            // when dimension = 0, comparison is based on the x-coordinate
            // when dimension = 1, comparison is based on the y-coordinate
            // when dimension = 2, comparison is based on the z-coordinate
            dimension = (dimension + 1) % Dimension;

            // when dimensions of both nodes are identical, then they are considered as duplicated
            if (position.Equals(currentNode.UntypedPosition))
            {
                // Equality is tested on the full position of each node along the path, before the
                // axis comparison.
                switch (AddDuplicateBehavior)
                {
                    case AddDuplicateBehavior.Skip:
                        return false;

                    case AddDuplicateBehavior.Error:
                        throw new DuplicateNodeException();

                    // Update keeps the existing node and its links in place, so neither Count nor
                    // the tree shape changes.
                    case AddDuplicateBehavior.Update:
                        // new value is set to existing node
                        currentNode.Value = value;
                        return true;

                    default:
                        // Reached only for an enum value outside the three named members, such as
                        // one cast from an integer.
                        throw new ArgumentOutOfRangeException(nameof(AddDuplicateBehavior), AddDuplicateBehavior, "");
                }
            }

            // compare the dimension of new node to the dimension of existing node
            var compare = position.Compare(currentNode.UntypedPosition, dimension);

            // get nested node based on comparison result, it can be the left or right child
            var nestedNode = currentNode[compare];

            // set new node to empty place, if there is no left or right child
            if (nestedNode == null)
            {
                // Linking into the chosen slot is the only structural change, so the new node is
                // always a leaf.
                currentNode[compare] = newNode;
                break;
            }

            // otherwise, process the left or right child
            currentNode = nestedNode;
        }

        // Only the attach path reaches this increment; the duplicate branches return or throw
        // before it.
        Count++;

        return true;
    }

    /// <summary>
    /// Re-inserts every descendant of a detached node. A breadth-first pass collects them and
    /// clears each visited node's child links. Each one is then added again from the root as a
    /// fresh node, so the old node objects leave the tree.
    /// </summary>
    private void ReadChildNodes(KdTreeNode<TValue> removedNode)
    {
        // A leaf has nothing beneath it, so the removed node simply stays detached.
        if (removedNode.IsLeaf)
            return;

        var nodesToBeAdded = new Queue<KdTreeNode<TValue>>();
        var nodesToBeRead = new Queue<KdTreeNode<TValue>>();

        if (removedNode.LeftChild != null)
            nodesToBeRead.Enqueue(removedNode.LeftChild);

        if (removedNode.RightChild != null)
            nodesToBeRead.Enqueue(removedNode.RightChild);

        while (nodesToBeRead.Count > 0)
        {
            var currentNode = nodesToBeRead.Dequeue();

            nodesToBeAdded.Enqueue(currentNode);

            // Steps compare through -1 and 1, which the node indexer maps to the left and right
            // child.
            for (var compare = -1; compare <= 1; compare += 2)
            {
                var childNode = currentNode[compare];

                if (childNode == null)
                    continue;

                nodesToBeRead.Enqueue(childNode);

                // The child is already queued for reading, so clearing the link stops a collected
                // node from still holding its old subtree.
                currentNode[compare] = null;
            }
        }

        while (nodesToBeAdded.Count > 0)
        {
            var node = nodesToBeAdded.Dequeue();

            // Add increments Count again on success, so each re-inserted node leaves the total
            // unchanged.
            Count--;

            Add(node.UntypedPosition, node.Value);
        }
    }

    public void RemoveAt(in Position3D position) => RemoveAt(new UntypedPosition(in position));

    /// <summary>
    /// Finds the node by walking the same axis-cycling path as Add; an empty slot on the path means
    /// the position is absent and nothing changes. A found node is cut from its parent and its
    /// subtree is re-inserted through ReadChildNodes.
    /// </summary>
    private void RemoveAt(in UntypedPosition position)
    {
        if (_root == null) return;

        var removedNode = _root;

        // Removing the root empties the tree first, so re-insertion rebuilds it and the first
        // descendant in breadth-first order becomes the new root.
        if (position.Equals(_root.UntypedPosition))
        {
            _root = null;

            Count--;

            ReadChildNodes(removedNode);

            return;
        }

        // The axis counter follows the same sequence as in Add, so the walk picks the same child
        // at each level.
        var dimension = -1;
        var parentNode = removedNode;

        while (true)
        {
            dimension = (dimension + 1) % Dimension;

            var compare = position.Compare(parentNode.UntypedPosition, dimension);

            var currentNode = parentNode[compare];

            if (currentNode == null)
                return;

            if (position.Equals(currentNode.UntypedPosition))
            {
                // After detaching, the loop continues from the same parent and ends only when it
                // meets an empty slot.
                removedNode = currentNode;
                // remove node reference from the tree
                parentNode[compare] = null;

                Count--;

                ReadChildNodes(removedNode);
            }
            else
            {
                // Descends one level; the parent is tracked so its child slot can be cleared on a
                // match.
                parentNode = currentNode;
            }
        }
    }

    /// <summary>
    /// Limits the search only by count, using the largest Meter as the radius.
    /// </summary>
    public IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position3D position, int count)
        => GetNearestNeighbours(in position, Meter.MaxValue, count);

    public bool TryGetNearestNeighbour(in Position3D position, [MaybeNullWhen(false)] out KdTreeNode<TValue> nearestNeighbour)
        => TryGetNearestNeighbour(in position, Meter.MaxValue, out nearestNeighbour);

    /// <summary>
    /// Returns false on an empty tree without searching, and also when the collector reports its
    /// capacity not reached after the search.
    /// </summary>
    public bool TryGetNearestNeighbour(in Position3D position, in Meter radius, [MaybeNullWhen(false)] out KdTreeNode<TValue> nearestNeighbour)
    {
        if (Count == 0)
        {
            nearestNeighbour = null;
            return false;
        }

        var nearestNeighbours = new SingleNearestNeighbour<KdTreeNode<TValue>>();

        // Distances are compared squared throughout, so the radius is squared once here and no
        // square root is taken per node.
        var maxSearchRadiusSquared = GetRadiusSquared(in radius);

        // The search starts at depth 0 with an unbounded box, which each level narrows along its
        // split axis.
        AddNearestNeighbours(_root, new UntypedPosition(in position), UntypedBoundingBox.Infinite(), 0, nearestNeighbours, maxSearchRadiusSquared);

        if (!nearestNeighbours.IsCapacityReached)
        {
            nearestNeighbour = null;
            return false;
        }

        nearestNeighbour = nearestNeighbours.GetNearestNeighbour();
        return true;
    }

    /// <summary>
    /// Recursive branch-and-bound search. It first descends into the child on the target's side. It
    /// visits the other child only if the closest point of that child's box lies within the radius
    /// and, once the collector is full, closer than the collector's furthest entry. The node itself
    /// is offered last, when within the radius. Each child's box is the parent box with the node's
    /// coordinate as its new maximum (left) or minimum (right) on the split axis.
    /// </summary>
    private static void AddNearestNeighbours(KdTreeNode<TValue>? node,
        in UntypedPosition target,
        in UntypedBoundingBox rect,
        int depth,
        INearestNeighbourList<KdTreeNode<TValue>> nearestNeighbours,
        double maxSearchRadiusSquared)
    {
        if (node == null) return;

        // Depth mod 3 equals the axis Add compared on at the same depth, so the box split matches
        // how nodes were placed.
        var dimension = depth % Dimension;

        var leftRect = rect.ChangeMaxPosition(node.UntypedPosition, dimension);
        var rightRect = rect.ChangeMinPosition(node.UntypedPosition, dimension);

        UntypedBoundingBox nearerRect;
        UntypedBoundingBox furtherRect;

        KdTreeNode<TValue>? nearerNode;
        KdTreeNode<TValue>? furtherNode;

        // A result of zero or below takes the left side, matching the node indexer's rule that
        // ties go left.
        var compare = target.Compare(node.UntypedPosition, dimension);

        if (compare <= 0)
        {
            nearerRect = leftRect;
            furtherRect = rightRect;

            nearerNode = node.LeftChild;
            furtherNode = node.RightChild;
        }
        else
        {
            nearerRect = rightRect;
            furtherRect = leftRect;

            nearerNode = node.RightChild;
            furtherNode = node.LeftChild;
        }

        if (nearerNode != null)
        {
            AddNearestNeighbours(nearerNode, in target, in nearerRect, depth + 1, nearestNeighbours, maxSearchRadiusSquared);
        }

        // The closest point of the other box gives the smallest possible distance to anything in
        // that subtree, so a larger value proves nothing there can be closer. Example: with the
        // target at x = 2 and the other box starting at x = 5, and y and z inside the box, the
        // squared distance is 9.
        var point = furtherRect.GetClosestPoint(in target);
        var nodeDistanceSquared = target.DistanceSquare(in point);

        if (nodeDistanceSquared <= maxSearchRadiusSquared)
        {
            // While the collector is not full, any node within the radius is still wanted, so the
            // other side is searched without the furthest-distance test.
            if (nearestNeighbours.IsCapacityReached)
            {
                if (nodeDistanceSquared < nearestNeighbours.GetFurtherestDistance())
                {
                    AddNearestNeighbours(furtherNode, in target, in furtherRect, depth + 1, nearestNeighbours, maxSearchRadiusSquared);
                }
            }
            else
            {
                AddNearestNeighbours(furtherNode, in target, in furtherRect, depth + 1, nearestNeighbours, maxSearchRadiusSquared);
            }
        }

        // Computed after both subtrees, so the furthest-distance bound used for pruning above does
        // not yet include this node.
        nodeDistanceSquared = target.DistanceSquare(node.UntypedPosition);

        // The collector decides whether a node within the radius is kept or displaces its furthest
        // entry.
        if (nodeDistanceSquared <= maxSearchRadiusSquared)
            nearestNeighbours.Add(node, nodeDistanceSquared);
    }

    /// <summary>
    /// Collects every node within the radius; the unbounded list does not reach capacity in
    /// practice, so no subtree is pruned by the furthest-distance test.
    /// </summary>
    public IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position3D center, in Meter radius)
    {
        var nearestNeighbours = new NearestNeighbourList<KdTreeNode<TValue>>();

        return RadialSearch(in center, in radius, nearestNeighbours);
    }

    public IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position3D center, in Meter radius, int count)
    {
        // Negative counts are rejected before any search.
        Guard.ThrowIf.Argument.Negative(count, nameof(count));

        // Clamping to Count means an oversized request, such as int.MaxValue from the interface
        // default, sizes the list to the tree; on an empty tree the count becomes zero.
        if (count > Count) count = Count;

        INearestNeighbourList<KdTreeNode<TValue>> nearestNeighbours;
        
        switch (count)
        {
            // Nothing can be returned, so the traversal is skipped.
            case 0:
                return Array.Empty<KdTreeNode<TValue>>();
            
            // A count of one uses the single-item collector instead of the list.
            case 1:
                nearestNeighbours = new SingleNearestNeighbour<KdTreeNode<TValue>>();
                break;
            
            default:
                nearestNeighbours = new NearestNeighbourList<KdTreeNode<TValue>>(count);
                break;
        }

        return RadialSearch(in center, in radius, nearestNeighbours);
    }

    /// <summary>
    /// Search within a radius
    /// </summary>
    private IEnumerable<KdTreeNode<TValue>> RadialSearch(in Position3D center,
        in Meter radius,
        INearestNeighbourList<KdTreeNode<TValue>> nearestNeighbours)
    {
        var maxSearchRadiusSquared = GetRadiusSquared(in radius);
        
        AddNearestNeighbours(_root, new UntypedPosition(in center), UntypedBoundingBox.Infinite(), 0,
            nearestNeighbours, maxSearchRadiusSquared);
        
        // Items come back in the order the collector's GetOrderedItems yields.
        return nearestNeighbours.GetOrderedItems();
    }
    
    /// <summary>
    /// Converts through the Meter access layer to a plain number of meters and squares it, so 3 m
    /// gives 9.
    /// </summary>
    private static double GetRadiusSquared(in Meter radius)
    {
        var maxSearchRadius = ValueObjectsAccess.Meter.ValueInMeter(radius);

        return maxSearchRadius * maxSearchRadius;
    }

    public int Count { get; private set; }

    /// <summary>
    /// Follows the insertion path and returns the value on an exact position match; an empty slot
    /// on the path means the position is not stored.
    /// </summary>
    public bool TryFindValueAt(in Position3D position, [MaybeNullWhen(false)] out TValue value)
    {
        var currentNode = _root;
        var dimension = -1;
        var untypedPosition = new UntypedPosition(in position);

        while (true)
        {
            if (currentNode == null)
            {
                value = default;
                return false;
            }

            if (untypedPosition.Equals(currentNode.UntypedPosition))
            {
                value = currentNode.Value;
                return true;
            }

            // The axis moves on after the equality test here, but it still gives axis 0 at the
            // root, as in Add.
            dimension = (dimension + 1) % Dimension;

            var compare = untypedPosition.Compare(currentNode.UntypedPosition, dimension);

            currentNode = currentNode[compare];
        }
    }

    /// <summary>
    /// Throws InvalidOperationException when no node holds the position.
    /// </summary>
    public TValue FindValueAt(in Position3D position)
    {
        if (TryFindValueAt(in position, out var value))
            return value;

        throw new InvalidOperationException();
    }

    /// <summary>
    /// Searches by value, so the tree order does not help and nodes are visited breadth-first until
    /// one matches. With several equal values, the first in level order from the root is returned.
    /// </summary>
    public bool TryFindValue(TValue value, out Position3D position)
    {
        if (_root == null)
        {
            position = default;
            return false;
        }

        var queue = new Queue<KdTreeNode<TValue>>();
        queue.Enqueue(_root);

        while (queue.Count > 0)
        {
            var node = queue.Dequeue();

            // The static object.Equals accepts null values and otherwise uses the value's own
            // Equals.
            if (Equals(node.Value, value))
            {
                position = node.Position;
                return true;
            }

            for (var compare = -1; compare <= 1; compare += 2)
            {
                var currentNode = node[compare];

                if (currentNode == null)
                    continue;

                queue.Enqueue(currentNode);
            }
        }

        position = default;

        return false;
    }

    /// <summary>
    /// Throws InvalidOperationException when no node holds an equal value.
    /// </summary>
    public Position3D FindValue(TValue value)
    {
        if (TryFindValue(value, out var position))
            return position;

        throw new InvalidOperationException();
    }

    /// <summary>
    /// These explicit interface members forward to the public overloads of the same name.
    /// </summary>
    bool IKdTree<TValue>.Add(in Position3D position, TValue value) => Add(in position, value);

    bool IKdTree<TValue>.TryFindValueAt(in Position3D position, out TValue? value)
        => TryFindValueAt(in position, out value);

    TValue IKdTree<TValue>.FindValueAt(in Position3D position) => FindValueAt(in position);

    IEnumerable<KdTreeNode<TValue>> IKdTree<TValue>.GetNearestNeighbours(in Position3D position, in Meter radius, int count)
        => GetNearestNeighbours(in position, in radius, count);

    IEnumerable<KdTreeNode<TValue>> IKdTree<TValue>.GetNearestNeighbours(in Position3D center, in Meter radius)
        => GetNearestNeighbours(in center, in radius);

    void IKdTree<TValue>.RemoveAt(in Position3D position) => RemoveAt(in position);

    IEnumerable<KdTreeNode<TValue>> IKdTree<TValue>.GetNearestNeighbours(in Position3D position, int count = int.MaxValue)
        => GetNearestNeighbours(in position, count);

    bool IKdTree<TValue>.TryGetNearestNeighbour(in Position3D position, out KdTreeNode<TValue>? nearestNeighbour)
        => TryGetNearestNeighbour(in position, out nearestNeighbour);

    bool IKdTree<TValue>.TryGetNearestNeighbour(in Position3D position, in Meter radius, out KdTreeNode<TValue>? nearestNeighbour) 
        => TryGetNearestNeighbour(in position, in radius, out nearestNeighbour);
}
