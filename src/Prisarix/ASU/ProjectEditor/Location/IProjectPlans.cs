using System.Collections.Immutable;
using Prisarix.ObjectLib.Spatial;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Работа с планами этапа «Расположение».
/// </summary>
public interface IProjectPlans : ISignChoice
{
    /// <summary>
    /// Id открытого плана; null, если ни один не открыт.
    /// </summary>
    int? ActivePlanPaper { get; }

    /// <summary>
    /// Имя плана по его Id.
    /// </summary>
    string PaperName(int paperId);

    /// <summary>
    /// Ставит устройства на план.
    /// </summary>
    void Place(ImmutableArray<SpatialKey> keys, int paperId);

    /// <summary>
    /// Ставит устройства на план в помещение.
    /// </summary>
    void PlaceInRoom(ImmutableArray<SpatialKey> keys, int paperId);

    /// <summary>
    /// Показывает устройство на плане.
    /// </summary>
    void Show(SpatialKey key);

    /// <summary>
    /// Открывает план.
    /// </summary>
    void OpenPlan(int paperId);

    /// <summary>
    /// Строит модель по планам.
    /// </summary>
    void BuildModel();

    /// <summary>
    /// Планы, не привязанные к этажу.
    /// </summary>
    ImmutableArray<string> SheetsWithoutFloor();

    /// <summary>
    /// Добавляет помещения на план.
    /// </summary>
    void AddRooms(int paperId);

    /// <summary>
    /// Создает помещения по плану.
    /// </summary>
    void CreateRooms(int paperId);

    /// <summary>
    /// Добавляет переход между этажами на план.
    /// </summary>
    void AddFloorTransition(int paperId);

    /// <summary>
    /// Создает план для этажа.
    /// </summary>
    void CreatePlan(int levelId);

    /// <summary>
    /// Привязывает планы к этажу.
    /// </summary>
    void AttachPlans(int levelId);
}
