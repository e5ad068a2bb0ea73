using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Guard;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Store;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Objects placed on storeys. Each object keeps one placed row; a write drops the object's
/// older rows, rows without a storey, and rows whose object the adapter no longer locates.
/// </summary>
public sealed class SpatialPlaces {
	private const double HeightTolerance = 1E-3;

	private readonly ISpatialStore _store;
	private readonly IPlaceables _placeables;

	internal SpatialPlaces (ISpatialStore store, IPlaceables placeables) {
		ThrowIf.Argument.IsNull (store);
		ThrowIf.Argument.IsNull (placeables);

		_store = store;
		_placeables = placeables;
	}

	/// <summary>Objects the adapter reports that no storey has placed yet.</summary>
	public ImmutableArray<IPlaceable> Unplaced {
		get {
			var placed = FirstRows ();
			return [.. _placeables.All.Where (placeable => !placed.ContainsKey (placeable.Key))];
		}
	}

	/// <summary>The object's one row — the first written for its key — or <c>null</c>.</summary>
	public DbSpatialPlace? Of (SpatialKey key) =>
		_placeables.Of (key) is null ? null : RowsOf (key).FirstOrDefault ();

	/// <summary>Every object placed on the storey, in the adapter's order; keys the adapter no
	/// longer locates have no object left and are skipped.</summary>
	public ImmutableArray<DbSpatialPlace> On (DbSpatialLevel level) {
		ThrowIf.Argument.IsNull (level);

		var placed = FirstRows ();
		return [.. _placeables.All
			.Select (placeable => placed.TryGetValue (placeable.Key, out var place) ? place : null)
			.OfType<DbSpatialPlace> ()
			.Where (place => place.Level?.DbId == level.DbId)];
	}

	/// <summary>
	/// Place the object on the storey at the pose, `false` when it is already placed there
	/// with the same sign and no pose this far off. <paramref name="height"/> is the height
	/// the caller computed for the object there.
	/// </summary>
	public bool Place (SpatialKey key, DbSpatialLevel level, PlanPose pose, double height, string? sign = null) {
		ThrowIf.Argument.IsNull (level);

		// A key the adapter no longer locates is refused, as are a non-finite pose or height.
		// Nothing is written in those cases.
		if (_placeables.Of (key) is null || !pose.IsFinite || !double.IsFinite (height))
			return false;

		var normalized = Normalized (pose);

		// The oldest placed row is the object's one row. It is picked before RemoveStale so the
		// row kept and the row updated are the same.
		var existing = RowsOf (key).FirstOrDefault ();

		// A null sign means "keep the current sign", so it never forces a write by itself.
		if (
			existing?.Level?.DbId == level.DbId &&
			Stands (existing, normalized, height) &&
			(sign is null || existing.Sign == sign)
		)
			return false;

		// Every write cleans up duplicates first. RemoveStale keeps the oldest row, which is the
		// existing row being updated here.
		RemoveStale (key);

		if (existing is null) {
			_store.AddPlace (place => {
				key.WriteTo (place);
				place.Level = level;
				Put (place, normalized, height);
				// A new row with no sign stores an empty string rather than null.
				place.Sign = sign ?? string.Empty;
			});

			return true;
		}

		existing.Level = level;
		Put (existing, normalized, height);
		// On update, a null sign leaves the stored sign as it was.
		existing.Sign = sign ?? existing.Sign;
		_store.Save (existing);
		return true;
	}

	/// <summary>Move a placed object's pose, `false` when it is not placed or already there.</summary>
	public bool Move (SpatialKey key, PlanPose pose) {
		var place = Of (key);

		if (place is null || !pose.IsFinite)
			return false;

		var normalized = Normalized (pose);

		// Move compares against the stored height, so only a pose change beyond IsNear counts.
		if (Stands (place, normalized, place.Height))
			return false;

		RemoveStale (key);
		Put (place, normalized, place.Height);
		_store.Save (place);
		return true;
	}

	/// <summary>Re-height a placed object — the <paramref name="height"/> the caller computed
	/// for it where it stands — `false` when it is not placed or unchanged.</summary>
	public bool SetHeight (SpatialKey key, double height) {
		var place = Of (key);

		// A change within HeightTolerance (0.001) of the stored height is treated as unchanged and
		// not saved.
		if (place is null || !double.IsFinite (height) || System.Math.Abs (place.Height - height) <= HeightTolerance)
			return false;

		RemoveStale (key);
		place.Height = height;
		_store.Save (place);
		return true;
	}

	/// <summary>Restyle a placed object's sign, `false` when it is not placed, the sign is
	/// blank, or it is unchanged.</summary>
	public bool SetSign (SpatialKey key, string sign) {
		ThrowIf.Argument.IsNull (sign);

		var place = Of (key);

		if (place is null || sign.Length == 0 || place.Sign == sign)
			return false;

		RemoveStale (key);
		place.Sign = sign;
		_store.Save (place);
		return true;
	}

	/// <summary>The rotation, height and sign the object is drawn with on its storey; empty when unplaced.</summary>
	public PlaceStand StandOf (SpatialKey key) {
		var place = Of (key);

		return place is null
			? new PlaceStand (0.0, 0.0, string.Empty)
			: new PlaceStand (place.Rotation, place.Height, place.Sign);
	}

	/// <summary>
	/// The sign flavour the chooser offers: none when the object is placed with a sign,
	/// else the object's own.
	/// </summary>
	public int? SignTypeToChoose (SpatialKey key) {
		var place = Of (key);

		// Any non-empty sign suppresses the chooser. An unplaced object, or one placed with an
		// empty sign, falls back to the adapter's sign type, which is null if the adapter no
		// longer locates it.
		return place is { Sign.Length: > 0 } ? null : _placeables.Of (key)?.SignType;
	}

	/// <summary>Remove the object from its storey — `false` when it is not placed.</summary>
	public bool Unplace (SpatialKey key) {
		var place = Of (key);

		if (place is null)
			return false;

		// RemoveStale keeps this oldest row, so removing it afterwards leaves no row for the key.
		RemoveStale (key);
		return _store.Remove (place);
	}

	private static PlanPose Normalized(PlanPose pose) {
		var normalized = pose;
		// Rotation is normalised before comparing and storing, so equivalent angles compare as
		// near and are stored in one form.
		normalized = normalized with { Rotation = PlanPose.Normalize(pose.Rotation) };
		return normalized;
	}

	private static bool Stands (DbSpatialPlace place, PlanPose pose, double height) =>
		new PlanPose (place.X, place.Y, place.Rotation).IsNear (pose) &&
		System.Math.Abs (place.Height - height) <= HeightTolerance;

	private static void Put (DbSpatialPlace place, PlanPose pose, double height) {
		place.X = pose.X;
		place.Y = pose.Y;
		place.Rotation = pose.Rotation;
		place.Height = height;
	}

	/// <summary>The object's placed rows, oldest first.</summary>
	private IEnumerable<DbSpatialPlace> RowsOf (SpatialKey key) =>
		_store.Places.Where (place => place.Level is not null && SpatialKey.Of (place) == key)
			.OrderBy (place => place.DbId);

	/// <summary>The placed rows the adapter still locates, oldest first, one per key.</summary>
	private Dictionary<SpatialKey, DbSpatialPlace> FirstRows () {
		var rows = new Dictionary<SpatialKey, DbSpatialPlace> ();

		// Rows are visited oldest first, so the first row per key wins. Keys the adapter no longer
		// locates are left out.
		foreach (var place in _store.Places.Where (place => place.Level is not null).OrderBy (place => place.DbId)) {
			var key = SpatialKey.Of (place);

			if (!rows.ContainsKey (key) && _placeables.Of (key) is not null)
				rows.Add (key, place);
		}

		return rows;
	}

	/// <summary>Drops the written object's rows other than its first placed one, every row
	/// without a storey, and every row whose key the adapter no longer locates.</summary>
	private void RemoveStale (SpatialKey written) {
		// The row to keep is picked before the loop starts, so removals inside the loop cannot
		// change which row survives.
		var kept = RowsOf (written).FirstOrDefault ();

		foreach (var place in _store.Places) {
			var key = SpatialKey.Of (place);

			// Whether orphan rows are removed depends on the adapter at the moment of the write,
			// so cleanup also affects other objects' rows.
			if (place.Level is null || _placeables.Of (key) is null || (key == written && place != kept))
				_store.Remove (place);
		}
	}
}
