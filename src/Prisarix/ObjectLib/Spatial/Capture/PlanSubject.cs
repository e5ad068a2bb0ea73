using System.Collections.Generic;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;

namespace Prisarix.ObjectLib.Spatial.Capture;

/// <summary>Элемент носителя, о котором плану есть что знать: он известен базе.</summary>
internal abstract class PlanSubject
{
    /// <summary>
    /// The key identifies the element in the log; edits and _written entries are grouped by it.
    /// </summary>
    protected PlanSubject(SpatialKey key) => Key = key;

    public SpatialKey Key { get; }

    /// <summary>Порядок доведения правок: меньшие идут раньше.</summary>
    public virtual int Order => 1;

    /// <summary>Где носитель стоит на живом плане; <c>null</c>, если его здесь уже нет.</summary>
    public abstract PlanPose? PoseIn(SpatialModel model, DbSpatialPlan plan);

    /// <summary>Переводит позу с бумаги в табличные координаты уровня.</summary>
    public abstract PlanPose Logged(DbSpatialPlan plan, PlanPose sheetPose);

    /// <summary>Доводит до базы перенос; <c>false</c>, когда носитель на плане не виден или удалён.</summary>
    public abstract bool Move(SpatialModel model, DbSpatialPlan plan, PlanPose pose);

    /// <summary>Доводит до базы удаление; <c>false</c>, когда носитель уже отключён.</summary>
    public abstract bool Remove(SpatialModel model, DbSpatialPlan plan);

    /// <summary>Возвращает позу из журнала или поднимает снятый элемент; <c>false</c>, когда деть его некуда.</summary>
    public abstract bool Restore(SpatialModel model, DbSpatialPlan plan, PlanPose pose);

    /// <summary>Узнаёт, чем выбранный на плане элемент является в носителях журнала.</summary>
    public static PlanSubject Of(SpatialModel model, DbSpatialPlan plan, SpatialKey key)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        // The plan's base is checked before the table name, so the base key never resolves to a
        // room or place.
        if (key == PlanContent.BaseKeyOf(plan))
            return new BaseSubject(key);

        return key.Table == "SpatialRoom"
            ? RoomSubject.Of(model, key)
            : PlaceSubject.Of(model, key);
    }

    /// <summary>Позы всех элементов плана так, как их держит база.</summary>
    /// <remarks>Сначала база плана, затем комнаты и носители его уровня.</remarks>
    public static IEnumerable<(SpatialKey Key, PlanPose Pose)> PosesOn(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        // The base pose comes before any level check, so it is listed even for a plan with no
        // level.
        yield return (PlanContent.BaseKeyOf(plan), PlanTransform.Of(plan).Base);

        if (plan.Level is not { } level)
            yield break;

        foreach (var room in model.Rooms.On(level))
            yield return (SpatialRooms.KeyOf(room), SpatialRooms.AnchorOf(room));

        foreach (var place in model.Places.On(level))
            yield return (SpatialKey.Of(place), PlaceSubject.PoseOf(place));
    }
}

/// <summary>Комната плана как элемент журнала.</summary>
internal sealed class RoomSubject : PlanSubject
{
    private readonly RoomImage? _image;

    private RoomSubject(SpatialKey key, RoomImage? image) : base(key) => _image = image;

    public static RoomSubject Of(SpatialModel model, SpatialKey key)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));

        // The room image is captured here, when the subject is created. It stays null if the room
        // cannot be found, and such a subject can never be restored.
        return new RoomSubject(key, model.Rooms.Find(key.Id) is { } room ? SpatialRooms.ImageOf(room) : null);
    }

    public override PlanPose? PoseIn(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        return RoomOn(model, plan) is { } room ? SpatialRooms.AnchorOf(room) : null;
    }

    public override PlanPose Logged(DbSpatialPlan plan, PlanPose sheetPose)
    {
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        return PlanTransform.Of(plan).ToLevel(sheetPose);
    }

    public override bool Move(SpatialModel model, DbSpatialPlan plan, PlanPose pose)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        return RoomOn(model, plan) is { } room && model.Rooms.Move(room, pose);
    }

    public override bool Remove(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        return RoomOn(model, plan) is { } room && model.Rooms.Remove(room);
    }

    public override bool Restore(SpatialModel model, DbSpatialPlan plan, PlanPose pose)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        // Restore refuses when the captured image belongs to another level, so a room is never
        // raised on a plan it did not come from. The anchor is replaced with the pose requested.
        return _image is not null && _image.LevelId == plan.Level?.DbId
            && model.Rooms.Restore(_image with { Anchor = pose }) is not null;
    }

    /// <summary>Комната, если она стоит на уровне этого плана.</summary>
    private DbSpatialRoom? RoomOn(SpatialModel model, DbSpatialPlan plan)
        => model.Rooms.Find(Key.Id) is { } room && room.Level?.DbId == plan.Level?.DbId ? room : null;
}
