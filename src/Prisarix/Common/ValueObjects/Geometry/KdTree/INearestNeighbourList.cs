using System.Collections.Generic;

namespace Prisarix.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// The nearest items found so far in a neighbour search, kept up to a capacity and ordered by
/// distance.
/// </summary>
internal interface INearestNeighbourList<TItem>
{
    /// <summary>
    /// Whether the list holds as many items as it can; a further item gets in only by being
    /// nearer than <see cref="GetFurtherestDistance"/>.
    /// </summary>
    bool IsCapacityReached { get; }

    /// <summary>
    /// Offers an item at a distance; returns whether it was kept.
    /// </summary>
    bool Add(TItem item, double distance);

    /// <summary>
    /// Distance of the furthest item kept.
    /// </summary>
    double GetFurtherestDistance();

    /// <summary>
    /// The items kept, nearest first.
    /// </summary>
    IEnumerable<TItem> GetOrderedItems();
}
