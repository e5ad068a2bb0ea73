/*
 * Adds a level to a building in the project's spatial model, optionally with a new CAD sheet bound
 * to it as its plan. Run resolves the building through Building, fills in a missing elevation and
 * height, and runs every location check before the first change, so a rejected argument changes
 * nothing. When asked for a plan, it names and creates the sheet, then adds the level, then binds
 * the sheet to it.
 */
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The project changes of 'add_level': one more level on a building.</summary>
public static class AddLevelTool
{
    /// <summary>Add the level, with its plan when asked.</summary>
    public static AddLevelResult Run(AssistantContext context, ICadPlans plans, AddLevelArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(plans);
        Guard.ThrowIf.Argument.IsNull(args);

        Prisarix.ASU.Core.ProjectModel.AsuProjectModel model = context.Model;
        string name = ToolArgs.Filled(args.Name, "name");
        // A null building leaves the level outside any block; the resulting row key then scopes
        // both the default elevation and the name check.
        var building = Building(model, args.Building);
        RowRef? buildingRow = building is null ? null : Prisarix.ASU.Core.ProjectModel.Tables.AsuSpatialKeys.Building(building);
        SpatialLevels levels = model.Spatial.Levels;
        double elevation = args.Elevation ?? levels.NextElevationIn(buildingRow);
        // Without a given elevation, the spatial model picks the next one among levels under the
        // same building row; a missing height becomes 3000.0.
        double height = args.Height ?? 3000.0;
        LocationChecks.Elevation(elevation);
        LocationChecks.Height(height);
        LocationChecks.LevelNameFree(model, buildingRow, name, null);

        string? planName = args.WithPlan ? NewSheets.NameFor(plans, name, building, null) : null;
        int? sheet = planName is null ? null : NewSheets.Create(plans, planName);
        Prisarix.ObjectLib.Spatial.Db.DbSpatialLevel level = levels.Add(name, elevation, height, buildingRow);
        if (sheet is { } plan)
        {
            model.Spatial.Plans.Bind(plan, level, PlanTransform.AtOrigin);
        }

        return new(level.Name, ElementNumbers.NumberOf(model, building), level.Elevation, level.Height, planName);
    }

    /// <summary>The block the level stands in, nothing in a project without territorial blocks.</summary>
    private static Prisarix.ObjectLib.ASU.Db.Project.DbAsuSystemElement? Building(Prisarix.ASU.Core.ProjectModel.AsuProjectModel model, string? number)
    {
        if (!string.IsNullOrWhiteSpace(number))
        {
            return TerritorialBlocks.Find(model, number, "a level stands in a building, a territorial block");
        }

        // With no building given, a project without territorial blocks gets a level outside any
        // block, while a project with blocks refuses as ambiguous and lists them as hints.
        return model.Territories.Buildings().IsEmpty ? null : throw new ToolFailure("ambiguous", "The project has territorial blocks: give building, the one the level is a floor of", TerritorialBlocks.Hints(model));
    }
}
