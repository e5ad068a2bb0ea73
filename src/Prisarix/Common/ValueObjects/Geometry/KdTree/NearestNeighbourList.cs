/*
 * Keeps up to a fixed number of items with the smallest distances, in a priority queue whose
 * highest priority is treated as the furthest kept distance.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

internal sealed class NearestNeighbourList<TItem> : INearestNeighbourList<TItem>
{
    private readonly PriorityQueue<TItem> _queue;
    private readonly int _neighbourCount;

    internal NearestNeighbourList(int neighbourCount)
    {
        Guard.ThrowIf.Argument.Negative(_neighbourCount, "_neighbourCount");

        _neighbourCount = neighbourCount;
        _queue = new PriorityQueue<TItem>(_neighbourCount);
    }

    /// <summary>
    /// A capacity of int.MaxValue makes the list effectively unbounded, so IsCapacityReached stays
    /// false in practice.
    /// </summary>
    internal NearestNeighbourList()
    {
        _neighbourCount = int.MaxValue;
        _queue = new PriorityQueue<TItem>(0);
    }

    /// <summary>
    /// Below capacity every item is kept; once full, a closer item evicts the furthest. Example
    /// with capacity 2 holding 1 and 4: adding 3 drops 4, while adding 5 is rejected.
    /// </summary>
    public bool Add(TItem item, double distance)
    {
        if (_queue.Count < _neighbourCount)
        {
            _queue.Enqueue(item, distance);
            return true;
        }

        if (_neighbourCount != 0 && distance < _queue.GetHighestPriority())
        {
            _queue.Dequeue();
            _queue.Enqueue(item, distance);
            return true;
        }

        return false;
    }

    public double GetFurtherestDistance() => _queue.GetHighestPriority();

    public IEnumerable<TItem?> GetOrderedItems() => _queue.GetOrderedItems();

    public bool IsCapacityReached => _queue.Count == _neighbourCount;
}
