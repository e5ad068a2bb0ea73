using System.Collections.Generic;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// A k-d tree of values at positions in space.
/// </summary>
public interface IKdTree<TValue>
{
    /// <summary>
    /// Adds a value at a position; what happens at a taken position depends on the tree's
    /// <see cref="AddDuplicateBehavior"/>.
    /// </summary>
    bool Add(in Position3D position, TValue value);

    bool TryFindValueAt(in Position3D position, out TValue value);

    TValue FindValueAt(in Position3D position);

    void RemoveAt(in Position3D position);

    /// <summary>
    /// Up to <paramref name="count"/> nodes within <paramref name="radius"/>, nearest first.
    /// </summary>
    IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position3D position, in Meter radius, int count);

    /// <summary>
    /// All nodes within <paramref name="radius"/>, nearest first.
    /// </summary>
    IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position3D center, in Meter radius);

    /// <summary>
    /// Up to <paramref name="count"/> nearest nodes, nearest first.
    /// </summary>
    IEnumerable<KdTreeNode<TValue>> GetNearestNeighbours(in Position3D position, int count = int.MaxValue);

    bool TryGetNearestNeighbour(in Position3D position, out KdTreeNode<TValue> nearestNeighbour);

    bool TryGetNearestNeighbour(in Position3D position, in Meter radius, out KdTreeNode<TValue> nearestNeighbour);
}
