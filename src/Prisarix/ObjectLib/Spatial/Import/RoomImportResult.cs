using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Import;

/// <summary>
/// What a room import did.
/// </summary>
/// <param name="Levels">The levels the storeys were loaded to, in the order of the loads.</param>
/// <param name="Skipped">The source rooms not loaded, having no valid contour.</param>
/// <param name="Removed">The project rooms loaded earlier from the source and no longer in it, now removed.</param>
public sealed record RoomImportResult(
    ImmutableArray<DbSpatialLevel> Levels,
    ImmutableArray<SourceRoom> Skipped,
    ImmutableArray<DbSpatialRoom> Removed);
