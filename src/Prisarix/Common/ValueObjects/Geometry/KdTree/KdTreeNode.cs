/*
 * A tree node holds a position, a value and two child links that only the tree code can change,
 * chosen by a comparison result.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

public sealed class KdTreeNode<TValue>
{
    internal KdTreeNode(in UntypedPosition position, TValue value)
    {
        UntypedPosition = position;
        Value = value;
    }

    internal UntypedPosition UntypedPosition { get; }

    public Position3D Position => UntypedPosition.ToPosition3D();

    /// <summary>
    /// The setter is internal so the tree's Update behaviour can replace the value in place.
    /// </summary>
    public TValue Value { get; internal set; }

    internal KdTreeNode<TValue>? LeftChild { get; private set; }

    internal KdTreeNode<TValue>? RightChild { get; private set; }

    /// <summary>
    /// A compare above zero selects the right child and zero or below selects the left, so ties on
    /// the split coordinate go left.
    /// </summary>
    internal KdTreeNode<TValue>? this[int compare]
    {
        get => compare > 0 ? RightChild : LeftChild;
        set
        {
            if (compare <= 0) LeftChild = value;
            else RightChild = value;
        }
    }

    internal bool IsLeaf => LeftChild == null && RightChild == null;
}
