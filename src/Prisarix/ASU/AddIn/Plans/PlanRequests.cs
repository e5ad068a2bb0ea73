/*
 * Holds deferred plan command requests, one slot per kind. A setter overwrites any request not yet
 * taken, so only the latest of each kind survives. Each Take method returns the stored value and
 * clears the slot, so an immediate second Take gets null or an empty array.
 */
using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Отложенные запросы команд плана: каждый запрос хранится до однократного
/// получения соответствующим методом <c>Take</c>.
/// </summary>
[Component]
public sealed class PlanRequests : IPlanRequests
{
    /// <summary>
    /// A null slot means no request of that kind is pending.
    /// </summary>
    private SpatialKey? _show;
    /// <summary>
    /// Starts as, and is reset to, Empty instead of a default ImmutableArray, so TakeChooseSign
    /// hands back a usable empty array when nothing is pending.
    /// </summary>
    private ImmutableArray<SpatialKey> _chooseSign = ImmutableArray<SpatialKey>.Empty;
    private int? _openPlan;
    private RoomsRequest? _rooms;
    private int? _floorTransition;
    private int? _createPlan;
    private int? _attachPlans;

    /// <summary>
    /// Place and PlaceInRoom share this one slot: calling Place then PlaceInRoom leaves only the
    /// in-room request. Reading the property does not clear it, only TakePlace does.
    /// </summary>
    public PlaceRequest PendingPlace { get; private set; }

    public void Place(ImmutableArray<SpatialKey> keys, int paperId)
    {
        PendingPlace = PlaceRequest.ByPoints(keys, paperId);
    }

    public void PlaceInRoom(ImmutableArray<SpatialKey> keys, int paperId)
    {
        PendingPlace = PlaceRequest.InRoom(keys, paperId);
    }

    /// <summary>
    /// Example: after Place(keys, 5), the first TakePlace returns the by-points request for paper 5
    /// and the next one returns null.
    /// </summary>
    public PlaceRequest TakePlace()
    {
        var request = PendingPlace;
        PendingPlace = null;
        return request;
    }

    public void Show(SpatialKey key)
    {
        _show = key;
    }

    public SpatialKey? TakeShow()
    {
        var key = _show;
        _show = null;
        return key;
    }

    public void ChooseSign(ImmutableArray<SpatialKey> keys)
    {
        _chooseSign = keys;
    }

    public ImmutableArray<SpatialKey> TakeChooseSign()
    {
        var keys = _chooseSign;
        _chooseSign = ImmutableArray<SpatialKey>.Empty;
        return keys;
    }

    public void OpenPlan(int paperId)
    {
        _openPlan = paperId;
    }

    public int? TakeOpenPlan()
    {
        var paperId = _openPlan;
        _openPlan = null;
        return paperId;
    }

    public void AddRooms(RoomsRequest request)
    {
        _rooms = request;
    }

    public RoomsRequest? TakeRooms()
    {
        var request = _rooms;
        _rooms = null;
        return request;
    }

    public void AddFloorTransition(int paperId)
    {
        _floorTransition = paperId;
    }

    public int? TakeFloorTransition()
    {
        var paperId = _floorTransition;
        _floorTransition = null;
        return paperId;
    }

    /// <summary>
    /// Like PendingPlace, it can be read without being consumed; TakeBind clears it.
    /// </summary>
    public BindRequest? PendingBind { get; private set; }

    public void CreatePlan(int levelId)
    {
        _createPlan = levelId;
    }

    public int? TakeCreatePlan()
    {
        var levelId = _createPlan;
        _createPlan = null;
        return levelId;
    }

    public void AttachPlans(int levelId)
    {
        _attachPlans = levelId;
    }

    public int? TakeAttachPlans()
    {
        var levelId = _attachPlans;
        _attachPlans = null;
        return levelId;
    }

    public void Bind(ImmutableArray<int> paperIds, int levelId)
    {
        PendingBind = new BindRequest(paperIds, levelId);
    }

    public BindRequest? TakeBind()
    {
        var request = PendingBind;
        PendingBind = null;
        return request;
    }
}

/// <summary>
/// Запрос на добавление комнат: лист плана и команда.
/// </summary>
public readonly record struct RoomsRequest(int PaperId, string Command);
