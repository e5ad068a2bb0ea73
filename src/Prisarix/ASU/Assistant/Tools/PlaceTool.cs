using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.Assistant.Tools;

/// <summary>
/// <c>place</c> sets every piece of equipment waiting in an unplaced pile on a chosen level: spread over the contour of a
/// named room, or by hand to one point.
/// </summary>
public static partial class PlaceTool
{
    /// <summary>Places the pile upon the level of the plan the arguments name.</summary>
    public static PlaceResult Run(AssistantContext context, ICadPlans plans, PlaceArgs args)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(plans);
        Guard.ThrowIf.Argument.IsNull(args);

        var model = context.Model;
        // The level comes from the plan the arguments name, so every device in the pile lands on
        // that one level.
        var level = ProjectPlans.Find(model, plans, args.Plan).Level;

        // Only unplaced entries whose key finds an IAsuPlaceable take part; the chosen array fixes
        // the order that spots and signs are paired in by index.
        var chosen = Chosen(
            model,
            level,
            args,
            model.Spatial.Places.Unplaced
                .Select(placeable => model.Placeables.Find(placeable.Key))
                .OfType<IAsuPlaceable>());

        // Rotation and height are checked before anything is placed, so a non-finite value refuses
        // the whole call with nothing moved.
        var rotation = Finite(args.Rotation, "rotation");
        var height = Finite(args.Height, "height");
        // Spot returns exactly chosen.Length points, or throws, so spots[at] is in range for every
        // device.
        var (room, spots) = Spot(model, level, args, chosen.Length);
        // A default signs array is passed on as empty rather than left uninitialised.
        var signs = PlaceSigns.Of(model, plans, chosen, args.Signs is { IsDefault: false } given ? given : ImmutableArray<string>.Empty);

        for (var at = 0; at < chosen.Length; at++)
        {
            var key = chosen[at].Key;
            var stand = model.Spatial.Places.StandOf(key);

            // A rotation or height that was left out keeps the device's current stand value
            // instead of resetting it.
            model.Spatial.Places.Place(key, level, new PlanPose(spots[at].X, spots[at].Y, rotation ?? stand.Rotation), height ?? stand.Height, signs[at]);
        }

        return new PlaceResult(level.Name, room?.Number, chosen.Select(placeable => placeable.Label).ToImmutableArray());
    }

    /// <summary>The points the devices stand in: spread over a named room's contour, or the one point given by hand.</summary>
    private static (DbSpatialRoom? Room, ImmutableArray<PlanPoint> Spots) Spot(AsuProjectModel model, DbSpatialLevel level, PlaceArgs args, int count)
    {
        // Giving either coordinate alone counts as by hand, so a lone x or y is refused rather
        // than ignored.
        var byHand = args.X.HasValue || args.Y.HasValue;

        if (string.IsNullOrWhiteSpace(args.Room))
        {
            return byHand ? AtPoint(model, level, args, count) : throw NotOneSpot();
        }

        // Room and a point together are refused: the caller must pick one way.
        if (byHand)
        {
            throw NotOneSpot();
        }

        var room = RoomNames.FindInPhrase(model, level, args.Room);
        // A room without a usable contour cannot spread devices, so the refusal points the caller
        // to x and y instead.
        var contour = SpatialRooms.ContourOf(room)
            ?? throw new ToolFailure("refused", "The contour of room " + room.Number + " is broken: place at x and y in it");

        return (room, contour.Spread(count));
    }

    /// <summary>The one point the coordinates put the devices at: for one device or one cabinet alone.</summary>
    private static (DbSpatialRoom? Room, ImmutableArray<PlanPoint> Spots) AtPoint(AsuProjectModel model, DbSpatialLevel level, PlaceArgs args, int count)
    {
        // Both coordinates must be present and finite; NaN or infinity is refused like a missing
        // value.
        if (args.X is not double x || args.Y is not double y || !double.IsFinite(x) || !double.IsFinite(y))
        {
            throw new ToolFailure("invalid_argument", "A point needs both x and y, millimetres of the level");
        }

        // With count 0 nothing is refused here, and the repeat below yields no spots.
        if (count > 1)
        {
            throw new ToolFailure("invalid_argument", "A point takes one device or cabinet: give room to place the " + count + " in rows over it");
        }

        var point = new PlanPoint(x, y);
        // The room is only looked up for the result; it may be null when the point lies in no
        // room.
        var room = model.Spatial.Rooms.Locate().RoomAt(level, point);

        return (Room: room, Spots: Enumerable.Repeat(point, count).ToImmutableArray());
    }

    /// <summary>The value given as is, or nothing when it was left out; a refusal when it is no number.</summary>
    private static double? Finite(double? value, string name)
    {
        // Null passes through unchanged, meaning keep the current value.
        return value is null || double.IsFinite(value.Value) ? value : throw new ToolFailure("invalid_argument", "The argument '" + name + "' is no number");
    }

    private static ToolFailure NotOneSpot() =>
        new("invalid_argument", "Give either room, or x and y of a point");
}
