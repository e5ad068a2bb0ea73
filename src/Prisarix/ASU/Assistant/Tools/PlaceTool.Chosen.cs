using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.Assistant.Tools;

public static partial class PlaceTool
{
    /// <summary>
    /// The pile to place: the placeables the names or the element of the arguments choose among the unplaced ones. A
    /// name of what stands on a plan already, or of what belongs to another building than the level's, is refused, as
    /// is a choice that leaves nothing to place.
    /// </summary>
    private static ImmutableArray<IAsuPlaceable> Chosen(
        AsuProjectModel model, DbSpatialLevel level, PlaceArgs args, IEnumerable<IAsuPlaceable> unplaced)
    {
        var waiting = unplaced.ToImmutableArray();
        var keys = waiting.Select(placeable => placeable.Key).ToImmutableHashSet();
        var chosen = PlaceableNames.Chosen(model, args.Names, args.Element, waiting);

        // Names are found among everything that can stand on a plan, so one already standing is
        // caught here rather than placed twice.
        if (chosen.FirstOrDefault(placeable => !keys.Contains(placeable.Key)) is { } placed)
        {
            throw new ToolFailure("refused", placed.Label + " stands on a plan already: unplace it first to place it anew");
        }

        // A level of a building takes only what belongs to that building; a level of no building
        // takes anything.
        var building = model.Territories.ElementOf(new RowRef(level.BuildingTable, level.BuildingId));
        if (building is not null &&
            chosen.FirstOrDefault(placeable => !model.Territories.Encloses(building, placeable.TreeElementOf())) is { } foreign)
        {
            throw new ToolFailure("refused", foreign.Label + " belongs to another building than the level " + level.Name +
                                             ": take a plan of its own building");
        }

        if (chosen.IsEmpty)
        {
            throw new ToolFailure("refused", "Nothing of that waits to be placed: every device and cabinet of it stands on a plan");
        }

        return chosen;
    }
}
