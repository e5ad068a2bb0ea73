using Prisarix.ASU.Core.ProjectModel.Spatial;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Ключи строк локационного дерева (<see cref="TreeRowKey"/>) — одно определение для всех,
/// кто строит строки или ищет их по ключу.
/// </summary>
internal static class LocationRowKeys
{
    /// <summary>
    /// Строка неразмещённых объектов.
    /// </summary>
    public static TreeRowKey Unplaced => new ProjectRowKey(typeof(UnplacedTreeItem), 0);

    /// <summary>
    /// Расположение.
    /// </summary>
    public static TreeRowKey Of(DbAsuSystemElement building)
    {
        Guard.ThrowIf.Argument.IsNull(building);
        // Buildings are keyed by the tree item type rather than the record type, so they differ
        // from unplaced rows of the same element.
        return new ProjectRowKey(typeof(BuildingTreeItem), building.DbId);
    }

    /// <summary>
    /// Неразмещённый объект расположения.
    /// </summary>
    public static TreeRowKey UnplacedOf(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        return new ProjectRowKey(typeof(UnplacedElementTreeItem), element.DbId);
    }

    /// <summary>
    /// Уровень.
    /// </summary>
    public static TreeRowKey Of(DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(level);
        return new ProjectRowKey(typeof(DbSpatialLevel), level.DbId);
    }

    /// <summary>
    /// План.
    /// </summary>
    public static TreeRowKey Of(DbSpatialPlan plan)
    {
        Guard.ThrowIf.Argument.IsNull(plan);
        return new ProjectRowKey(typeof(DbSpatialPlan), plan.DbId);
    }

    /// <summary>
    /// Помещение.
    /// </summary>
    public static TreeRowKey Of(DbSpatialRoom room)
    {
        Guard.ThrowIf.Argument.IsNull(room);
        return new ProjectRowKey(typeof(DbSpatialRoom), room.DbId);
    }

    /// <summary>
    /// Строка размещённого объекта — ключ его источника, показанный на планах.
    /// </summary>
    public static TreeRowKey Of(IAsuPlaceable placeable)
    {
        Guard.ThrowIf.Argument.IsNull(placeable);
        // The key comes from the object's source, so rows for the same source share one key on
        // every plan.
        return OnPlans(placeable.Accept(PlaceableSource.Reader).Key);
    }

    /// <summary>
    /// Папка прибора внутри родительской строки: ключ папки — детализация
    /// (<see cref="TreeRowKey.Detail"/>) ключа родителя.
    /// </summary>
    public static TreeRowKey Of(TreeRowKey parent, LocationFolder folder)
    {
        // Parent keys are not checked because TreeRowKey is a value passed by copy here.
        Guard.ThrowIf.Argument.IsNull(folder);
        var key = parent;
        // TreeRowKey is modified on a copy, so the caller's parent key keeps its own Detail; if
        // the type were a class this would change the parent.
        key = key with { Detail = folder.Key };
        return key;
    }

    /// <summary>
    /// Ключ строки, показанной на планах: детализация
    /// (<see cref="TreeRowKey.Detail"/>) — размещение.
    /// </summary>
    public static TreeRowKey OnPlans(TreeRowKey row)
    {
        // Every row shown on plans gets the same DbSpatialPlace detail, so it differs from a row
        // built from the bare source key.
        var key = row;
        key = key with { Detail = new ProjectRowKey(typeof(DbSpatialPlace), 0) };
        return key;
    }
}
