using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ObjectLib.Spatial.Capture;

/// <summary>
/// The base of a plan as an element of the log: the point and turn at which the sheet lies on its level.
/// Its pose is kept in sheet terms, so moving it moves the whole sheet over the level.
/// </summary>
internal sealed class BaseSubject : PlanSubject
{
    public BaseSubject(SpatialKey key) : base(key)
    {
    }

    /// <summary>
    /// The base goes first: every other element's pose is turned from the sheet into the level through
    /// the base, so it must stand where it will before they are written.
    /// </summary>
    public override int Order => 0;

    public override PlanPose? PoseIn(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        return PlanTransform.Of(plan).Base;
    }

    /// <summary>The base is logged as it lies on the sheet, not turned into the level.</summary>
    public override PlanPose Logged(DbSpatialPlan plan, PlanPose sheetPose)
    {
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        return sheetPose;
    }

    public override bool Move(SpatialModel model, DbSpatialPlan plan, PlanPose pose)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        // The scale stays; only the base point and the turn follow the pose.
        var transform = PlanTransform.Of(plan) with { BaseX = pose.X, BaseY = pose.Y, Rotation = pose.Rotation };
        return model.Plans.MoveBase(plan, transform);
    }

    /// <summary>A plan keeps its base; deleting it on the sheet is not written.</summary>
    public override bool Remove(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        return false;
    }

    /// <summary>Puts the base back where the log has it.</summary>
    public override bool Restore(SpatialModel model, DbSpatialPlan plan, PlanPose pose) => Move(model, plan, pose);
}
