using System.Linq;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

#nullable enable

namespace Prisarix.ObjectLib.Spatial.Capture
{
  /// <summary>
  /// The edit seam for <c>DbSpatialPlace</c> — a position on a level's plan. A place lives on a
  /// single level, so its pose is in and out of that level's sheet frame, and its existence is
  /// checked against that level alone.
  /// </summary>
  internal sealed class PlaceSubject : PlanSubject
  {
    // Height and sign are captured so that a restore puts a removed place back with them,
    // not with its pose alone.

    private readonly double _height;
    private readonly string _sign;

    #region constructors

    private PlaceSubject(SpatialKey key, double height, string sign) : base(key)
    {
      _height = height;
      _sign = sign;
    }

    /// <summary>Captures the place a loaded model holds at <paramref name="key"/>, so a
    /// remove can put its height and sign back as well as the pose.</summary>
    /// <remarks>A key with no place at all yields zeroes and an empty sign.</remarks>
    public static PlaceSubject Of(SpatialModel model, SpatialKey key)
    {
      Guard.ThrowIf.Argument.IsNull(model);

      var place = model.Places.Of(key);

      // A missing place captures height 0 and an empty sign, so a later restore of it places those
      // values.
      return new PlaceSubject(key, place?.Height ?? 0d, place?.Sign ?? string.Empty);
    }

    /// <summary>A subject for a place being given a height and sign rather than captured from a
    /// loaded model. Restoring it places a place carrying exactly these values.
    /// </summary>
    public static PlaceSubject Placing(SpatialKey key, double height, string sign)
    {
      // Sign must not be null here, though it may be empty.
      Guard.ThrowIf.Argument.IsNull(sign);

      return new PlaceSubject(key, height, sign);
    }

    /// <summary>The pose a stored place sits at, read off its own geometry.</summary>
    public static PlanPose PoseOf(DbSpatialPlace place)
    {
      Guard.ThrowIf.Argument.IsNull(place);

      return new PlanPose(place.X, place.Y, place.Rotation);
    }

    #endregion

    #region subject

    /// <inheritdoc />
    public override PlanPose? PoseIn(SpatialModel model, DbSpatialPlan plan)
    {
      Guard.ThrowIf.Argument.IsNull(model);
      Guard.ThrowIf.Argument.IsNull(plan);

      var place = model.Places.Of(Key);

      // A place on another level counts as absent from this plan, and so does a place with no
      // level when the plan has one; two null levels compare equal and match.
      return place is not null && place.Level?.DbId == plan.Level?.DbId ? PoseOf(place) : null;
    }

    /// <inheritdoc />
    public override PlanPose Logged(DbSpatialPlan plan, PlanPose sheetPose)
    {
      Guard.ThrowIf.Argument.IsNull(plan);

      // The sheet pose is turned into the level's frame, so edits are logged in level coordinates
      // whatever sheet the change came through.
      return PlanTransform.Of(plan).ToLevel(sheetPose);
    }

    /// <inheritdoc />
    public override bool Move(SpatialModel model, DbSpatialPlan plan, PlanPose pose)
    {
      Guard.ThrowIf.Argument.IsNull(model);

      return model.Places.Move(Key, pose);
    }

    /// <inheritdoc />
    public override bool Remove(SpatialModel model, DbSpatialPlan plan)
    {
      Guard.ThrowIf.Argument.IsNull(model);

      return model.Places.Unplace(Key);
    }

    /// <inheritdoc />
    public override bool Restore(SpatialModel model, DbSpatialPlan plan, PlanPose pose)
    {
      Guard.ThrowIf.Argument.IsNull(model);
      Guard.ThrowIf.Argument.IsNull(plan);

      // Restore only recreates a place that is absent; if one already exists under the key, or the
      // plan has no level to put it on, nothing is placed and false comes back, so a redo can't
      // duplicate a place.
      return model.Places.Of(Key) is null && plan.Level is { } level
        ? model.Places.Place(Key, level, pose, _height, _sign)
        : false;
    }

    #endregion
  }
}
