using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Import;

/// <summary>
/// Loads the rooms of source storeys onto project levels: a room already loaded from the source is
/// reloaded, a new one is added, and a room loaded earlier that the storey no longer has is removed.
/// </summary>
public sealed class RoomImport
{
    private readonly SpatialModel _model;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="model">The spatial model the rooms are loaded into.</param>
    public RoomImport(SpatialModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        _model = model;
    }

    /// <summary>
    /// Loads the storeys <paramref name="loads"/> of <paramref name="source"/>.
    /// </summary>
    /// <param name="source">The building read from the source.</param>
    /// <param name="building">The project building new levels are made in; null for none.</param>
    /// <param name="loads">The storeys to load and their levels.</param>
    public RoomImportResult Run(SourceBuilding source, RowRef? building, ImmutableArray<StoreyLoad> loads)
    {
        Guard.ThrowIf.Argument.IsNull(source);

        var levels = ImmutableArray.CreateBuilder<DbSpatialLevel>();
        var skipped = ImmutableArray.CreateBuilder<SourceRoom>();
        var removed = ImmutableArray.CreateBuilder<DbSpatialRoom>();
        foreach (var load in loads)
        {
            var storey = load.Storey;
            // A storey without a chosen level gets a new one at its own elevation in the building.
            var level = load.Level
                ?? _model.Levels.Add(storey.Name ?? string.Empty, storey.Elevation, SpatialLevels.DefaultHeight, building);
            levels.Add(level);

            // Only rooms that came from a source are matched, so rooms drawn by hand stay as they are.
            var loaded = _model.Rooms.On(level)
                .Where(room => !string.IsNullOrEmpty(room.SourceId))
                .GroupBy(room => room.SourceId)
                .ToDictionary(group => group.Key, group => group.First());
            var kept = new System.Collections.Generic.HashSet<string>();
            foreach (var room in storey.Rooms)
            {
                if (RoomContour.Of(room.Outline) is not { } contour)
                {
                    skipped.Add(room);
                    continue;
                }

                var id = room.SourceId ?? string.Empty;
                if (id.Length > 0 && loaded.TryGetValue(id, out var existing))
                {
                    _model.Rooms.Reload(existing, level, room, contour);
                    kept.Add(id);
                }
                else
                {
                    _model.Rooms.Load(level, room, contour);
                    if (id.Length > 0)
                        kept.Add(id);
                }
            }

            // A room loaded earlier that the storey no longer gives is removed with the reload.
            foreach (var pair in loaded.Where(pair => !kept.Contains(pair.Key)))
            {
                if (_model.Rooms.Remove(pair.Value))
                    removed.Add(pair.Value);
            }
        }

        return new RoomImportResult(levels.ToImmutable(), skipped.ToImmutable(), removed.ToImmutable());
    }
}
