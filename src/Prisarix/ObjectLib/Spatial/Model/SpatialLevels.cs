using System.Collections.Immutable;
using System.Linq;
using Guard;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Store;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// The layout's storeys. A storey may belong to a building, named by
/// <c>RowRef.BuildingOf</c>; `null` is an unassigned storey.
/// </summary>
public sealed class SpatialLevels {
	/// <summary>The storey height to assume where a storey's own height is unknown.</summary>
	public const double DefaultHeight = 3000.0;

	/// <summary>
	/// Storeys whose elevations are within this distance of one another count as
	/// the same storey.
	/// </summary>
	public const double ElevationTolerance = 1.0;

	private readonly ISpatialStore _store;

	internal SpatialLevels (ISpatialStore store) {
		ThrowIf.Argument.IsNull (store);
		_store = store;
	}

	/// <summary>Every storey, bottom to top — by elevation, then sort order, then primary key.</summary>
	public ImmutableArray<DbSpatialLevel> InOrder =>
		[.. _store.Levels.OrderBy (level => level.Elevation).ThenBy (level => level.SortOrder)
			.ThenBy (level => level.DbId)];

	/// <summary>
	/// The elevation a storey added above the pile would stand at — the top of the topmost
	/// storey, `topLevel.Elevation + topLevel.Height`, and `0.0` for a layout with no storey at all.
	/// </summary>
	public double NextElevation => TopOf (InOrder);

	/// <summary>The elevation <see cref="NextElevation"/> computes, for one building's pile.</summary>
	public double NextElevationIn (RowRef? building) => TopOf (In (building));

	/// <summary>Every storey of one building, bottom to top.</summary>
	public ImmutableArray<DbSpatialLevel> In (RowRef? building) =>
		[.. InOrder.Where (level => RowRef.BuildingOf (level) == building)];

	/// <summary>The storey of <paramref name="levels"/> named <paramref name="name"/> and within the elevation tolerance of <paramref name="elevation"/>; else one within the tolerance, else none.</summary>
	public static DbSpatialLevel? At (ImmutableArray<DbSpatialLevel> levels, string name, double elevation) {
		ThrowIf.Argument.IsNull (name, nameof (name));

		DbSpatialLevel? sameElevation = null;

		// Only storeys within tolerance are considered. An exact ordinal name match wins at once.
		// Otherwise the first in the given order is kept as the fallback.
		foreach (var level in levels.Where (level => System.Math.Abs (level.Elevation - elevation) <= ElevationTolerance)) {
			if (string.Equals (level.Name, name, System.StringComparison.Ordinal))
				return level;

			// ??= keeps the earliest tolerance match, so later storeys never replace it.
			sameElevation ??= level;
		}

		return sameElevation;
	}

	/// <summary>The storey with a primary key, or <c>null</c>.</summary>
	public DbSpatialLevel? Find (int id) => _store.Levels.FirstOrDefault (level => level.DbId == id);

	/// <summary>
	/// A storey's floor number within its own building's pile. Storeys at or above ground
	/// (<c>elevation &gt;= 0.0</c>) count 1, 2, … upward; storeys below ground count
	/// -1, -2, … downward.
	/// </summary>
	public int FloorNumberOf (DbSpatialLevel level) {
		ThrowIf.Argument.IsNull (level);

		var siblings = InOrder
			.Where (other => RowRef.BuildingOf (other) == RowRef.BuildingOf (level)).ToList ();

		int below = siblings.Count (other => other.Elevation < 0.0);
		// The index counts within this building's pile in bottom-to-top order. It is -1 only when
		// the storey is not in the store.
		int index = siblings.FindIndex (other => other.DbId == level.DbId);

		// Worked example: storeys at -6000, -3000, 0, 3000 give below = 2, so index 0 is floor -2,
		// index 1 is floor -1, index 2 is floor 1 and index 3 is floor 2. There is no floor zero.
		return level.Elevation < 0.0 ? index - below : index - below + 1;
	}

	/// <summary>
	/// A storey's visual height — its own height, or the gap up to the next storey above it
	/// in the same building where that gap is larger.
	/// </summary>
	public double StoreyHeightOf (DbSpatialLevel level) {
		ThrowIf.Argument.IsNull (level);

		// This takes the first storey in the same building more than the tolerance above this one.
		// Storeys within tolerance count as the same storey and are skipped.
		var above = InOrder.FirstOrDefault (other =>
			RowRef.BuildingOf (other) == RowRef.BuildingOf (level) &&
			other.Elevation - level.Elevation > ElevationTolerance);

		// The result is never below the storey's own height. A storey 3000 high with the next
		// storey 4000 up reports 4000.
		return above is null ? level.Height : System.Math.Max (level.Height, above.Elevation - level.Elevation);
	}

	/// <summary>Add a storey at `elevation` to `building`'s pile, sorted after every existing storey.</summary>
	public DbSpatialLevel Add (string name, double elevation, double height, RowRef? building = null) {
		ThrowIf.Argument.IsNull (name, nameof (name));

		var levels = _store.Levels;
		// The sort order is one past the highest across every building, not just this one. That
		// keeps it ahead of all existing storeys, and it is 1 in an empty layout.
		int sortOrder = levels.IsEmpty ? 1 : levels.Max (level => level.SortOrder) + 1;

		return _store.AddLevel (level => {
			level.Name = name.Trim ();
			level.Elevation = elevation;
			level.Height = height;
			RowRef.WriteBuilding (level, building);
			level.SortOrder = sortOrder;
		});
	}

	/// <summary>Rename a storey; no-op if the name is unchanged or blank.</summary>
	public bool Rename (DbSpatialLevel level, string name) {
		ThrowIf.Argument.IsNull (level, nameof (level));
		ThrowIf.Argument.IsNull (name, nameof (name));

		string trimmed = name.Trim ();

		// The comparison uses the trimmed name, so a rename that differs only by surrounding
		// whitespace is a no-op.
		if (trimmed.Length == 0 || trimmed == level.Name)
			return false;

		level.Name = trimmed;
		_store.Save (level);
		return true;
	}

	/// <summary>Move a storey in elevation; no-op if unchanged or not finite.</summary>
	public bool SetElevation (DbSpatialLevel level, double elevation) {
		ThrowIf.Argument.IsNull (level, nameof (level));

		// Equals treats NaN as equal to itself, but the IsFinite check has already rejected NaN
		// and infinities.
		if (!double.IsFinite (elevation) || elevation.Equals (level.Elevation))
			return false;

		level.Elevation = elevation;
		_store.Save (level);
		return true;
	}

	/// <summary>Re-height a storey; no-op if unchanged or not positive-finite.</summary>
	public bool SetHeight (DbSpatialLevel level, double height) {
		ThrowIf.Argument.IsNull (level, nameof (level));

		if (!double.IsFinite (height) || height <= 0.0 || height.Equals (level.Height))
			return false;

		level.Height = height;
		_store.Save (level);
		return true;
	}

	/// <summary>
	/// Assign one storey to an existing building, or clear the assignment (`null`) — an
	/// unassigned storey lies outside every building.
	/// </summary>
	public bool SetBuilding (DbSpatialLevel level, RowRef? building) {
		ThrowIf.Argument.IsNull (level, nameof (level));

		RowRef? current = RowRef.BuildingOf (level);

		if (current == building)
			return false;

		RowRef.WriteBuilding (level, building);
		_store.Save (level);
		return true;
	}

	/// <summary>Remove a storey and everything on it: its placed objects, rooms and plans.</summary>
	public bool Remove (DbSpatialLevel level) {
		ThrowIf.Argument.IsNull (level, nameof (level));

		// Contents are removed before the storey, so no place, room or plan is left pointing at a
		// removed storey.
		foreach (var place in _store.Places.Where (place => place.Level?.DbId == level.DbId))
			_store.Remove (place);

		foreach (var room in _store.Rooms.Where (room => room.Level?.DbId == level.DbId))
			_store.Remove (room);

		foreach (var plan in _store.Plans.Where (plan => plan.Level?.DbId == level.DbId))
			_store.Remove (plan);

		// The result reflects only the storey's own removal, not its contents.
		return _store.Remove (level);
	}

	/// <summary>The top of a storey pile: the highest storey's elevation plus its height, or 0 for an empty pile.</summary>
	private static double TopOf (ImmutableArray<DbSpatialLevel> levels) =>
		levels.IsEmpty ? 0.0 : levels[^1].Elevation + levels[^1].Height;
}
