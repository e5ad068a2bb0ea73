using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using LevelRow = Prisarix.ObjectLib.Spatial.Db.DbSpatialLevel;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The copy_level tool (<see href="_docs/prompts/designer/tools/COPY_LEVEL.md">COPY_LEVEL</see>), which asks the
/// spatial model for a copy of the floor with its rooms and tells what it made.</summary>
public static class CopyLevelTool
{
    /// <summary>Copies a level of the spatial model under a new name, elevation and height, and names the copy.</summary>
    /// <exception cref="ToolFailure">The level stands nowhere, the name is taken, or a location is unusable.</exception>
    public static CopyLevelResult Run(AssistantContext context, CopyLevelArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;
        var level = LevelNames.Find(model, ToolArgs.Filled(args.Level, "level"), args.Building);
        var name = ToolArgs.Filled(args.Name, "name");

        // The drawing of the level's building is the scope both for the default elevation and for
        // the name check.
        var drawing = RowRef.BuildingOf(level);
        // With no elevation given, the copy takes the next free elevation in that building rather
        // than the source's.
        var elevation = args.Elevation ?? model.Spatial.Levels.NextElevationIn(drawing);
        var height    = args.Height ?? level.Height;

        // All three checks come before CopyLevel, so a refused call leaves the spatial model
        // untouched.
        LocationChecks.Elevation(elevation);
        LocationChecks.Height(height);
        // The null passes no level to leave out of the name check, since the copy is new.
        LocationChecks.LevelNameFree(model, drawing, name, null);

        var copy = model.Spatial.CopyLevel(level, name, elevation, height);

        return new CopyLevelResult(copy.Name,
                                   ElementNumbers.NumberOf(model, model.Territories.ElementOf(drawing)),
                                   copy.Elevation,
                                   copy.Height,
                                   model.Spatial.Rooms.On(copy).Length);
    }
}
