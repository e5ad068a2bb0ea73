/*
 * Deletes one thing from the project model and returns a text saying what went and what stayed
 * behind. Without a level, the choice among element, node, cabinet and device is handed to
 * ProjectTarget.Find, and the target found does the deleting and supplies the text. With a level,
 * none of those four may be given, and either the level or one named room on it is removed from
 * the spatial model. Building and room only narrow a level, so they are refused when no level is
 * given.
 */
using System.Linq;
using Prisarix.ASU.Assistant.Targets;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// Deletes an element, a node, a cabinet, a device, a level or a room.
/// </summary>
public static class DeleteTool
{
    public static DeleteResult Run(AssistantContext context, DeleteArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        Guard.ThrowIf.Argument.IsNull(args, nameof(args));

        var model = context.Model;

        // The level decides the branch first, because building and room only mean something
        // relative to a level.
        if (string.IsNullOrWhiteSpace(args.Level))
        {
            if (!string.IsNullOrWhiteSpace(args.Building) || !string.IsNullOrWhiteSpace(args.Room))
            {
                throw new ToolFailure(
                    "invalid_argument",
                    "Building and room go with the level they are of: give level");
            }

            // Choosing among element, node, cabinet and device is left to ProjectTarget.Find, and
            // the Delete of what it returns gives the text.
            return new DeleteResult(ProjectTarget.Find(
                model, args.Element, args.Node, args.Cabinet, args.Device).Delete());
        }

        // With a level, any of the other four targets would make a second target, so level "L1"
        // together with device "D3" is refused before anything is looked up.
        if (new[] { args.Element, args.Node, args.Cabinet, args.Device }
            .Any(target => !string.IsNullOrWhiteSpace(target)))
        {
            throw new ToolFailure(
                "invalid_argument",
                "Give exactly one of element, node, cabinet, device, level");
        }

        // The building, if given, goes into the lookup together with the level name.
        var level = LevelNames.Find(model, args.Level, args.Building);

        return new DeleteResult(string.IsNullOrWhiteSpace(args.Room)
            ? Level(model, level)
            : Room(model, level, args.Room));
    }

    /// <summary>
    /// A level goes with its rooms; what is placed on it waits for a place again.
    /// </summary>
    private static string Level(AsuProjectModel model, DbSpatialLevel level)
    {
        // Name and counts are read before Remove, since they describe what the removal takes with
        // it.
        var name = level.Name;
        var rooms = model.Spatial.Rooms.On(level).Length;
        var placed = model.Spatial.Places.On(level).Length;

        // A false return from Remove becomes a "refused" failure, and no text is returned.
        if (!model.Spatial.Levels.Remove(level))
        {
            throw new ToolFailure("refused",
                "The project's database did not let level " + name + " go");
        }

        return "Level " + name + " with its " + rooms + " rooms; the " + placed +
               " devices and cabinets on it wait for a place again, and the sheets of its plans " +
               "stay as drawings of no level";
    }

    private static string Room(AsuProjectModel model, DbSpatialLevel level, string name)
    {
        var room = RoomNames.Find(model, level, name);
        // The number is kept before Remove so the refusal and the result can still name the room.
        var number = room.Number;

        if (!model.Spatial.Rooms.Remove(room))
        {
            throw new ToolFailure("refused",
                "The project's database did not let room " + number + " go");
        }

        return "Room " + number + " of level " + level.Name + "; what stood in it stays on the level";
    }
}
