using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ObjectLib.Spatial.Import;

/// <summary>
/// A building read from a source file, as its storeys in the order given.
/// </summary>
public sealed class SourceBuilding
{
    private SourceBuilding(ImmutableArray<SourceStorey> storeys)
    {
        Storeys = storeys;
    }

    /// <summary>The storeys of the building.</summary>
    public ImmutableArray<SourceStorey> Storeys { get; }

    /// <summary>Whether any storey has a room.</summary>
    public bool HasRooms => Storeys.Any(storey => !storey.Rooms.IsEmpty);

    /// <summary>
    /// The building of the storeys <paramref name="storeys"/>, kept in their order.
    /// </summary>
    /// <param name="storeys">The storeys read from the source.</param>
    public static SourceBuilding Of(IEnumerable<SourceStorey> storeys)
    {
        Guard.ThrowIf.Argument.IsNull(storeys);
        return new SourceBuilding(storeys.ToImmutableArray());
    }
}
