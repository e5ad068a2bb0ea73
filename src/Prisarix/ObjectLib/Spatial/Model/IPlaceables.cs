/*
 * Resolves a placeable by spatial key and exposes the full immutable set.
 */
using System.Collections.Immutable;

namespace Prisarix.ObjectLib.Spatial.Model;

public interface IPlaceables
{
    IPlaceable Of(SpatialKey key);
    ImmutableArray<IPlaceable> All { get; }
}
