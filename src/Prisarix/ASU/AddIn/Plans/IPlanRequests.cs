using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Заявки к плану из окна проекта.
/// </summary>
public interface IPlanRequests
{
    /// <summary>
    /// Ожидающая заявка расстановки.
    /// </summary>
    PlaceRequest? PendingPlace { get; }

    /// <summary>
    /// Заказывает расстановку на листе.
    /// </summary>
    void Place(ImmutableArray<SpatialKey> keys, int paperId);

    /// <summary>
    /// Заказывает расстановку в комнате на листе.
    /// </summary>
    void PlaceInRoom(ImmutableArray<SpatialKey> keys, int paperId);

    /// <summary>
    /// Забирает заявку расстановки.
    /// </summary>
    PlaceRequest? TakePlace();

    /// <summary>
    /// Заказывает показ объекта.
    /// </summary>
    void Show(SpatialKey key);

    /// <summary>
    /// Забирает ключ объекта к показу.
    /// </summary>
    SpatialKey? TakeShow();

    /// <summary>
    /// Заказывает выбор условных обозначений.
    /// </summary>
    void ChooseSign(ImmutableArray<SpatialKey> keys);

    /// <summary>
    /// Забирает ключи к выбору условных обозначений.
    /// </summary>
    ImmutableArray<SpatialKey> TakeChooseSign();

    /// <summary>
    /// Заказывает открытие плана по номеру листа.
    /// </summary>
    void OpenPlan(int paperId);

    /// <summary>
    /// Забирает номер листа для открытия плана.
    /// </summary>
    int? TakeOpenPlan();

    /// <summary>
    /// Заказывает добавление комнат.
    /// </summary>
    void AddRooms(RoomsRequest request);

    /// <summary>
    /// Забирает заявку комнат.
    /// </summary>
    RoomsRequest? TakeRooms();

    /// <summary>
    /// Заказывает добавление перехода между этажами на листе.
    /// </summary>
    void AddFloorTransition(int paperId);

    /// <summary>
    /// Забирает лист для добавления перехода.
    /// </summary>
    int? TakeFloorTransition();

    /// <summary>
    /// Заказывает создание плана на уровне здания.
    /// </summary>
    void CreatePlan(int levelId);

    /// <summary>
    /// Забирает уровень здания для создания плана.
    /// </summary>
    int? TakeCreatePlan();

    /// <summary>
    /// Заказывает прикрепление планов к уровню здания.
    /// </summary>
    void AttachPlans(int levelId);

    /// <summary>
    /// Забирает уровень здания для прикрепления планов.
    /// </summary>
    int? TakeAttachPlans();

    /// <summary>
    /// Ожидающая заявка привязки листов.
    /// </summary>
    BindRequest? PendingBind { get; }

    /// <summary>
    /// Заказывает привязку листов к уровню.
    /// </summary>
    void Bind(ImmutableArray<int> paperIds, int levelId);

    /// <summary>
    /// Забирает заявку привязки листов к уровню.
    /// </summary>
    BindRequest? TakeBind();
}
