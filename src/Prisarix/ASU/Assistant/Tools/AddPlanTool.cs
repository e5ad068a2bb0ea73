/*
 * Adds another CAD sheet to an existing level and binds it as a plan of that level with the origin
 * transform. The level is looked up by name, optionally within a building. The sheet name is
 * derived from the level name and its building unless the caller gives one.
 */
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The project changes of 'add_plan': another CAD sheet for a level.</summary>
public static class AddPlanTool
{
    /// <summary>Create the sheet, bound to the level.</summary>
    public static AddPlanResult Run(AssistantContext context, ICadPlans plans, AddPlanArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(plans);
        Guard.ThrowIf.Argument.IsNull(args);

        Prisarix.ASU.Core.ProjectModel.AsuProjectModel model = context.Model;
        Prisarix.ObjectLib.Spatial.Db.DbSpatialLevel level = LevelNames.Find(model, ToolArgs.Filled(args.Level, "level"), args.Building);
        // An unnamed request is refused only when the level already has a sheet, so a first plan
        // needs no name but any further one must be named.
        if (string.IsNullOrWhiteSpace(args.Name) && ProjectPlans.All(model, plans).FirstOrDefault(plan => plan.Level.DbId == level.DbId) is { } existing)
        {
            throw new ToolFailure("refused", $"Level '{level.Name}' has plan '{existing.Name}' already: give name for another sheet");
        }

        // The building comes from the level itself, so the returned element number matches where
        // the level actually stands.
        var building = model.Territories.ElementOf(RowRef.BuildingOf(level));
        string name = NewSheets.NameFor(plans, level.Name, building, args.Name);
        model.Spatial.Plans.Bind(NewSheets.Create(plans, name), level, PlanTransform.AtOrigin);

        return new(name, level.Name, ElementNumbers.NumberOf(model, building));
    }
}
