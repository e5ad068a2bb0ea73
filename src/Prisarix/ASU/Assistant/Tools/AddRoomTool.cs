using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>The project changes of 'add_room': one more room on a level.</summary>
public static class AddRoomTool
{
    /// <summary>Add the room with its outline, naming and placing it as the arguments give.</summary>
    public static AddRoomResult Run(AssistantContext context, ICadPlans plans, AddRoomArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(plans);
        Guard.ThrowIf.Argument.IsNull(args);

        Prisarix.ASU.Core.ProjectModel.AsuProjectModel model = context.Model;
        // The room's level is the level of the plan the caller names.
        var level = ProjectPlans.Find(model, plans, args.Plan).Level;
        SpatialRooms rooms = model.Spatial.Rooms;

        // The contour and the number, height and territory are all checked before rooms.Add, so a
        // failure leaves no half-made room.
        RoomContour contour = ContourOf(model, level, args);
        string? number = ToolArgs.Optional(args.Number);
        if (number is not null)
        {
            LocationChecks.RoomNumberFree(model, level, number, null);
        }

        LocationChecks.Height(args.Height);
        Prisarix.ObjectLib.ASU.Db.Project.DbAsuSystemElement? territory = string.IsNullOrWhiteSpace(args.Territory) ? null : TerritorialBlocks.Find(model, args.Territory, "a room lies in a territorial block");

        Prisarix.ObjectLib.Spatial.Db.DbSpatialRoom row = rooms.Add(level, contour);
        if (number is not null)
        {
            rooms.SetNumber(row, number);
        }

        // A room without a name gets an empty name.
        rooms.SetName(row, args.Name ?? string.Empty);
        if (args.Height is { } height)
        {
            rooms.SetHeight(row, height);
        }

        if (territory is not null)
        {
            rooms.SetTerritory(row, Prisarix.ASU.Core.ProjectModel.Tables.AsuSpatialKeys.Building(territory));
        }

        return new(level.Name, new LocationViews(model, ImmutableArray<NamedPlan>.Empty).Room(row));
    }

    /// <summary>The asked contour, either the outline or the rectangle with the corner it hangs from, the room to the right of the level's rooms by default.</summary>
    /// <exception cref="ToolFailure">A figure is missing or nonsense, a point lies nowhere on the level, or both kinds of argument were given.</exception>
    private static RoomContour ContourOf(Prisarix.ASU.Core.ProjectModel.AsuProjectModel model, Prisarix.ObjectLib.Spatial.Db.DbSpatialLevel level, AddRoomArgs args)
    {
        // Any one of width, depth, x or y selects the rectangle form; giving both forms, or
        // neither, is refused.
        bool rectangle = args.Width is not null || args.Depth is not null || args.X is not null || args.Y is not null;
        bool outline = args.Points is { IsDefaultOrEmpty: false };
        if (rectangle == outline)
        {
            throw new ToolFailure("invalid_argument", "Give either width and depth, with x and y or without, or points");
        }

        if (args.Points is { IsDefaultOrEmpty: false } points)
        {
            // A null contour means the points make no room, for example fewer than three corners.
            return RoomContour.Of(points.Select(point => new PlanPoint(point.X, point.Y))) ?? throw new ToolFailure("invalid_argument", "The points make no room: give three corners or more, in their order around it");
        }

        if (args.Width is not { } width || args.Depth is not { } depth || !IsSide(width) || !IsSide(depth))
        {
            throw new ToolFailure("invalid_argument", "A rectangle needs width and depth, millimetres above zero");
        }

        // A corner needs both coordinates; giving only one of them is refused rather than
        // defaulted.
        if ((args.X is null) != (args.Y is null))
        {
            throw new ToolFailure("invalid_argument", "Give both x and y of the corner, or neither");
        }

        // Without a corner, the rectangle starts at the rightmost x of the level's rooms and at y
        // 0, so a new room lies beside the others. Example: with rooms reaching x 12000, a 4000 by
        // 3000 room spans x 12000..16000, y 0..3000.
        double x = args.X ?? RightOfRooms(model, level);
        double y = args.Y ?? 0.0;
        return RoomContour.Of(new PlanPoint[]
        {
            new PlanPoint(x, y),
            new PlanPoint(x + width, y),
            new PlanPoint(x + width, y + depth),
            new PlanPoint(x, y + depth),
        }) ?? throw new ToolFailure("invalid_argument", $"The corner {x}, {y} is no point of the level");
    }

    /// <summary>Whether a dimension is a millimetre above zero.</summary>
    private static bool IsSide(double millimetres) => double.IsFinite(millimetres) && millimetres > 0.0;

    /// <summary>The right edge of the rooms the level has already, zero on a level that has none.</summary>
    private static double RightOfRooms(Prisarix.ASU.Core.ProjectModel.AsuProjectModel model, Prisarix.ObjectLib.Spatial.Db.DbSpatialLevel level)
    {
        ImmutableArray<double> edges = model.Spatial.Rooms.On(level)
            .Select(SpatialRooms.ContourOf)
            .OfType<RoomContour>()
            .SelectMany(contour => contour.Points)
            .Select(point => point.X)
            .ToImmutableArray();
        return edges.IsEmpty ? 0.0 : edges.Max();
    }
}
