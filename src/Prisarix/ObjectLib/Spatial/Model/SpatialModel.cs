using Guard;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Store;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// The layout's entry point: it owns the working <see cref="ISpatialStore"/> and exposes
/// the four layout groups as members — <see cref="Levels"/>, <see cref="Plans"/>,
/// <see cref="Places"/>, <see cref="Rooms"/> — plus the two adapters they work with
/// (<see cref="Placeables"/>, <see cref="Buildings"/>).
/// </summary>
public sealed class SpatialModel {
	private readonly ISpatialStore _store;

	/// <param name="placeables">The adapter that locates one object's own data in the host's model.</param>
	/// <param name="buildings">The host's building repository.</param>
	public SpatialModel (ISpatialStore store, IPlaceables placeables, ILevelBuildings buildings) {
		ThrowIf.Argument.IsNull (store);
		ThrowIf.Argument.IsNull (placeables);
		ThrowIf.Argument.IsNull (buildings);

		_store = store;
		Placeables = placeables;
		Buildings = buildings;
		// All four groups share the one store, so a write through any of them is seen by the
		// others.
		Levels = new SpatialLevels (store);
		Plans = new SpatialPlans (store);
		Places = new SpatialPlaces (store, placeables);
		Rooms = new SpatialRooms (store);
	}

	/// <summary>The layout's storeys — add, rename, reassign, remove.</summary>
	public SpatialLevels Levels { get; }

	/// <summary>Blueprint images set against storeys.</summary>
	public SpatialPlans Plans { get; }

	/// <summary>Objects placed on storeys — place, move, restyle, remove.</summary>
	public SpatialPlaces Places { get; }

	/// <summary>Rooms outlined on storeys.</summary>
	public SpatialRooms Rooms { get; }

	/// <summary>Where an object's own data lives in the host's model.</summary>
	public IPlaceables Placeables { get; }

	/// <summary>The host's building repository.</summary>
	public ILevelBuildings Buildings { get; }

	/// <summary>The working store's version.</summary>
	public int Version => _store.Version;

	/// <summary>Duplicate <paramref name="level"/> as a new storey in the same building, with
	/// copies of its rooms.</summary>
	public DbSpatialLevel CopyLevel (DbSpatialLevel level, string name, double elevation, double height) {
		ThrowIf.Argument.IsNull (level);
		ThrowIf.Argument.IsNull (name);

		// The copy joins the original's building and sorts after every existing storey. Placed
		// objects and plans are not copied, only rooms.
		var copy = Levels.Add (name, elevation, height, RowRef.BuildingOf (level));

		// Rooms are read from the original storey before copying. The copies go onto the new
		// storey, so this loop does not see them.
		foreach (var room in Rooms.On (level))
			Rooms.CopyTo (room, copy);

		return copy;
	}
}
