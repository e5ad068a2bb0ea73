/*
 * Builds views of spatial levels and rooms for the assistant. A level view sorts the labels of the
 * level's places into its rooms, using the room locator, or into a list of labels outside any
 * room. It also carries the names of the plans kept for that level, the number of the building's
 * element and, when asked, a view of each room. A single room view finds its labels by scanning
 * the places on the room's level, and gives the room's bounding frame.
 */
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using System;
using System.Collections.Immutable;
using System.Linq;
using Point = Prisarix.ObjectLib.Spatial.Model.PlanPoint;

namespace Prisarix.ASU.Assistant;

internal sealed class LocationViews(AsuProjectModel model, ImmutableArray<NamedPlan> plans)
{
	private readonly AsuProjectModel _model = model.ThrowIfNull();
	private readonly RoomLocator _locator = model.Spatial.Rooms.Locate();
	private readonly ImmutableArray<NamedPlan> _plans = plans;

	public LevelView Level(DbSpatialLevel level, bool listed)
	{
		level.ThrowIfNull();
		ImmutableArray<DbSpatialRoom> rooms = _model.Spatial.Rooms.On(level);
		// One builder per room of this level, keyed by room id, so each place is sorted in a
		// single pass.
		var inRooms = rooms.ToDictionary(room => room.DbId, _ => ImmutableArray.CreateBuilder<string>());
		ImmutableArray<string>.Builder outright = ImmutableArray.CreateBuilder<string>();
		foreach (DbSpatialPlace place in _model.Spatial.Places.On(level))
		{
			var label = LabelOf(place);
			if (label is not null)
			{
				DbSpatialRoom? room = _locator.RoomOf(place);
				(room is not null && inRooms.TryGetValue(room.DbId, out ImmutableArray<string>.Builder? builder) ? builder : outright).Add(label);
			}
		}
		ImmutableArray<RoomView> roomViews = listed ? [.. rooms.Select(room => Room(room, inRooms[room.DbId].ToImmutable()))] : [];
		// The room count is given only when rooms are not listed and there are some: with three
		// rooms and listed false it is 3; when listed it is null, since the rooms are given in
		// full.
		return new(level.Name, ElementNumbers.NumberOf(_model, _model.Territories.ElementOf(RowRef.BuildingOf(level))), level.Elevation, level.Height, [.. _plans.Where(plan => plan.Level.DbId == level.DbId).Select(plan => plan.Name)], roomViews, outright.ToImmutable(), listed || rooms.IsEmpty ? null : rooms.Length);
	}

	public RoomView Room(DbSpatialRoom room)
	{
		room.ThrowIfNull();
		DbSpatialLevel? level = room.Level;
		// A room with no level gets no labels; places without a label drop out through OfType.
		ImmutableArray<string> placed = level is null ? [] : _model.Spatial.Places.On(level).Where(place => _locator.RoomOf(place)?.DbId == room.DbId).Select(LabelOf).OfType<string>().ToImmutableArray();
		return Room(room, placed);
	}

	private RoomView Room(DbSpatialRoom room, ImmutableArray<string> placed) => new(room.Number, room.Name, ElementNumbers.NumberOf(_model, _model.Territories.OwnTerritoryOf(room)), FrameOf(room), placed);

	/// <summary>
	/// Null when no placeable matches the place's spatial key.
	/// </summary>
	private string? LabelOf(DbSpatialPlace place) => ((IPlaceable?)_model.Placeables.Find(SpatialKey.Of(place)))?.Label;

	/// <summary>
	/// Null without a contour; otherwise the contour's bounding box as its lower-left corner plus
	/// width and height. Points (1000, 2000), (4500.04, 5000) give corner 1000, 2000, width 3500
	/// and height 3000 after rounding.
	/// </summary>
	private static RoomFrame? FrameOf(DbSpatialRoom room)
	{
		RoomContour? contour = SpatialRooms.ContourOf(room);
		if (contour is null)
		{
			return null;
		}
		ImmutableArray<Point> points = contour.Points;
		var (left, bottom, right, top) = (points.Min(point => point.X), points.Min(point => point.Y), points.Max(point => point.X), points.Max(point => point.Y));
		return new(Shown(left), Shown(bottom), Shown(right - left), Shown(top - bottom));
	}

	/// <summary>
	/// Rounds to one decimal place, with Math.Round's default rounding of midpoints to even.
	/// </summary>
	private static double Shown(double millimetres) => Math.Round(millimetres, 1);
}
