using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Import;

/// <summary>
/// A storey read from a source file: its name, its elevation and its rooms.
/// </summary>
/// <param name="Name">The storey's name in the source.</param>
/// <param name="Elevation">The elevation of the storey's floor.</param>
/// <param name="Rooms">The rooms of the storey.</param>
public sealed record SourceStorey(string Name, double Elevation, ImmutableArray<SourceRoom> Rooms)
{
    /// <summary>
    /// The level of <paramref name="levels"/> that stands for this storey: one of the same name within the elevation
    /// tolerance, else any one within it; null when none is.
    /// </summary>
    /// <param name="levels">The project levels to look in.</param>
    public DbSpatialLevel? LevelIn(ImmutableArray<DbSpatialLevel> levels)
        => SpatialLevels.At(levels, Name ?? string.Empty, Elevation);
}
