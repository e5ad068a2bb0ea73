using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Plans;

namespace Prisarix.ObjectLib.Spatial.Capture;

/// <summary>Журнал правок плана, сделанных на листе.</summary>
/// <remarks>
/// Каждая правка хранит позу элемента до и после неё в координатах уровня,
/// чтобы правку можно было отменить.
/// </remarks>
public sealed class PlanEditLog
{
    /// <summary>
    /// Edits stay in the order they were recorded; Logged walks this list backwards, so the latest
    /// edit of an element is met first.
    /// </summary>
    private readonly List<PlanEdit> _edits = new();

    /// <summary>Позиции носителей, уже доведённые до базы, по одной на каждый — <c>null</c>, когда носителя не было.</summary>
    /// <remarks>Держится вне <see cref="_edits"/>, чтобы <see cref="ForgetChangedElsewhere"/> свериться без перебора журнала.</remarks>
    private readonly Dictionary<SpatialKey, PlanPose?> _written = new();

    /// <summary>Ключи элементов, которых коснулись правки — каждый один раз.</summary>
    public ImmutableArray<SpatialKey> Keys => _edits.Select(edit => edit.Key).Distinct().ToImmutableArray();

    /// <summary>Доводит до базы переносы носителей, дошедшие с бумаги.</summary>
    /// <returns><c>true</c>, когда хоть один перенос дошёл до базы.</returns>
    public bool Moved(SpatialModel model, DbSpatialPlan plan, ImmutableArray<SheetState> states)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        if (plan.Level is null || PlanTransform.Of(plan).IsValid is false)
            return false;

        var edits = new List<PlanEdit>();

        foreach (var (subject, state) in Subjects(model, plan, states))
        {
            // Skipped when the sheet shows no pose, the element is no longer on the plan, or the
            // move fails. No edit is logged then, so undo never sees a move that never happened.
            if (state.Pose is not { } sheetPose || subject.PoseIn(model, plan) is not { } pose
                || subject.Move(model, plan, subject.Logged(plan, sheetPose)) is false)
                continue;

            // The pose is read again after the move, so the logged After is what the database
            // actually kept rather than the requested pose.
            edits.Add(new PlanEdit(pose, subject.PoseIn(model, plan), subject));
        }

        // Edits join the log only after the whole loop. A failure partway through therefore leaves
        // the log without half a batch.
        edits.ForEach(Add);
        return edits.Count > 0;
    }

    /// <summary>Доводит до базы стирание элементов с бумаги.</summary>
    /// <remarks>Элемент, которого на плане уже нет, пропускается.</remarks>
    /// <returns><c>true</c>, когда хоть один элемент был из базы снят.</returns>
    public bool Erased(SpatialModel model, DbSpatialPlan plan, ImmutableArray<SpatialKey> keys)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        if (plan.Level is null)
            return false;

        var edits = new List<PlanEdit>();

        // Distinct keeps a key listed twice from being removed, and logged, a second time.
        foreach (var key in keys.Distinct())
        {
            var subject = PlanSubject.Of(model, plan, key);
            if (subject.PoseIn(model, plan) is not { } pose || subject.Remove(model, plan) is false)
                continue;

            edits.Add(new PlanEdit(pose, null, subject));
        }

        edits.ForEach(Add);
        return edits.Count > 0;
    }

    /// <summary>Доводит до базы постановку носителя помещения.</summary>
    /// <returns><c>false</c>, когда у плана нет уровня, его перевод негоден или постановка не удалась.</returns>
    public bool Placed(SpatialModel model, DbSpatialPlan plan, Placing placing, PlanPoint sheetPoint)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));
        Guard.ThrowIf.Argument.IsNull(placing, nameof(placing));

        var transform = PlanTransform.Of(plan);

        return plan.Level is { } level
            && transform.IsValid
            && Place(model, plan, level, placing, transform.ToLevel(sheetPoint));
    }

    /// <summary>Расставляет носители по контуру комнаты, на которую указали на бумаге.</summary>
    /// <returns>Число поставленных носителей; <c>null</c>, когда под точкой нет комнаты с контуром или план отключён.</returns>
    public int? PlacedInRoom(SpatialModel model, DbSpatialPlan plan, ImmutableArray<Placing> placings, PlanPoint sheetPoint)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        var transform = PlanTransform.Of(plan);
        if (plan.Level is not { } level || transform.IsValid is false
            || model.Rooms.Locate().RoomAt(level, transform.ToLevel(sheetPoint)) is not { } room
            || SpatialRooms.ContourOf(room) is not { } contour)
            return null;

        // Spread yields one point per placing, and placings[i] goes to points[i]. Failed placings
        // are still given their point but are not counted.
        var points = contour.Spread(placings.Length);
        var placed = 0;

        for (var index = 0; index < placings.Length; index++)
            if (Place(model, plan, level, placings[index], points[index]))
                placed++;

        return placed;
    }

    /// <summary>Доводит до базы комнату, нарисованную на бумаге.</summary>
    /// <returns><c>null</c>, когда контур на бумаге не сомкнулся в фигуру или план отключён.</returns>
    public DbSpatialRoom? Created(SpatialModel model, DbSpatialPlan plan, ImmutableArray<PlanPoint> sheetVertices)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        var transform = PlanTransform.Of(plan);
        if (plan.Level is not { } level || transform.IsValid is false)
            return null;

        var contour = RoomContour.Of(sheetVertices.Select(vertex => transform.ToLevel(vertex)));
        if (contour is null)
            return null;

        var room = model.Rooms.Add(level, contour);
        var subject = RoomSubject.Of(model, SpatialRooms.KeyOf(room));

        // Before is null because the room did not exist. Undoing to an empty sheet state then
        // matches Knows(null) and removes the room.
        Add(new PlanEdit(null, subject.PoseIn(model, plan), subject));
        return room;
    }

    /// <summary>Возвращает элементы в позы, которые показывает бумага после отмены.</summary>
    /// <returns><c>true</c>, когда хоть один элемент был возвращён.</returns>
    public bool Undone(SpatialModel model, DbSpatialPlan plan, ImmutableArray<SheetState> states)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        if (plan.Level is null || PlanTransform.Of(plan).IsValid is false)
            return false;

        var undone = false;

        foreach (var (subject, state) in Subjects(model, plan, states))
        {
            // On success the current database pose is written back, so ForgetChangedElsewhere does
            // not read the undo itself as a change made elsewhere.
            if (Restore(model, plan, subject, state) is false)
                continue;

            _written[subject.Key] = subject.PoseIn(model, plan);
            undone = true;
        }

        return undone;
    }

    /// <summary>Забывает правки элементов, изменённых в обход журнала.</summary>
    /// <remarks>
    /// Сверяет позы, записанные журналом, с теми, что сейчас стоят на плане;
    /// элемент, чья поза разошлась, забывается вместе со всеми его правками.
    /// </remarks>
    public void ForgetChangedElsewhere(SpatialModel model, DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));

        if (_written.Count is 0)
            return;

        // Poses as the database now holds them. An element missing from the plan counts as a null
        // pose, so a key written as null still matches when nothing came back.
        var restored = new Dictionary<SpatialKey, PlanPose?>();
        foreach (var (key, pose) in PlanSubject.PosesOn(model, plan))
            restored[key] = pose;

        // Iterates over a copy because keys are removed from _written inside the loop.
        foreach (var (key, pose) in _written.ToList())
        {
            // When the pose no longer matches, the element is forgotten along with every one of
            // its edits. Later undos cannot return it to a pose the log recorded.
            if (PlanEdit.Matches(pose, restored.TryGetValue(key, out var now) ? now : null))
                continue;

            _written.Remove(key);
            _edits.RemoveAll(edit => edit.Key == key);
        }
    }

    /// <summary>
    /// Only the first state per key is kept. Pairs are sorted by Order, so lower-order subjects are
    /// applied first.
    /// </summary>
    private static ImmutableArray<(PlanSubject, SheetState)> Subjects(
        SpatialModel model,
        DbSpatialPlan plan,
        ImmutableArray<SheetState> states)
        => states
            .GroupBy(state => state.Key)
            .Select(group => group.First())
            .Select(state => (PlanSubject.Of(model, plan, state.Key), state))
            .OrderBy(pair => pair.Item1.Order)
            .ToImmutableArray();

    private bool Place(
        SpatialModel model,
        DbSpatialPlan plan,
        DbSpatialLevel level,
        Placing placing,
        PlanPoint levelPoint)
    {
        var key = placing.Key;
        var stand = model.Places.StandOf(key);
        var sign = placing.Sign ?? stand.Sign;
        var subject = PlaceSubject.Placing(key, stand.Height, sign);

        // Read before placing; null when the item was not on the plan, which makes the edit read
        // as a fresh placement.
        var from = subject.PoseIn(model, plan);
        var on = new PlanPose(levelPoint.X, levelPoint.Y, stand.Rotation);

        // If the placement is accepted but the item is then not seen on the plan, the placement is
        // still reported as failed and nothing is logged.
        if (model.Places.Place(key, level, on, stand.Height, sign) is false
            || subject.PoseIn(model, plan) is not { } to)
            return false;

        Add(new PlanEdit(from, to, subject));
        return true;
    }

    private void Add(PlanEdit edit)
    {
        _edits.Add(edit);
        // _written always holds the After of the latest edit for each key.
        _written[edit.Key] = edit.After;
    }

    /// <summary>Ставит элемент в позу с бумаги, если журнал её знает.</summary>
    private bool Restore(SpatialModel model, DbSpatialPlan plan, PlanSubject subject, SheetState state)
    {
        var logged = Logged(subject.Key);
        var wasIn = subject.PoseIn(model, plan) is not null;

        if (state.Pose is not { } poseOnSheet)
        {
            // An element is removed only if some edit of it knows an absent pose, meaning it was
            // once created or erased through this log.
            if (!wasIn || !logged.Any(edit => edit.Knows(null)) || !subject.Remove(model, plan))
                return false;

            // Swaps in the subject as it is now, so a later Restore raises the element from its
            // state at removal time.
            Keep(subject);
            return true;
        }

        var wantedPose = subject.Logged(plan, poseOnSheet);

        // The latest edit whose pose matches is chosen; its Subject carries the image used to
        // raise the element again.
        if (logged.FirstOrDefault(edit => edit.Knows(wantedPose)) is not { } known)
            return false;

        // An element still on the plan is moved. One that is gone is raised from the known edit's
        // subject.
        return wasIn ? subject.Move(model, plan, wantedPose) : known.Subject.Restore(model, plan, wantedPose);
    }

    /// <summary>Подменяет элемент во всех его правках только что снятым.</summary>
    private void Keep(PlanSubject subject)
    {
        for (var index = 0; index < _edits.Count; index++)
            if (_edits[index].Key == subject.Key)
                _edits[index] = _edits[index] with { Subject = subject };
    }

    /// <summary>Правки элемента: от поздних к ранним.</summary>
    private IEnumerable<PlanEdit> Logged(SpatialKey key)
    {
        for (var index = _edits.Count - 1; index >= 0; index--)
            if (_edits[index].Key == key)
                yield return _edits[index];
    }
}
