using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Запросы к модели проекта о размещении объектов на планах.
/// </summary>
internal static class PlacedRows
{
    /// <summary>
    /// Ключ объекта, размещаемого на планах, — <c>null</c>, если такого объекта в модели нет.
    /// </summary>
    public static SpatialKey? PlaceableOf(this AsuProjectModel model, SpatialKey key)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        // Returns the model's own key for the found placeable, not the argument, so the result is
        // null whenever the key is unknown to the model.
        return model.Placeables.Find(key)?.Key;
    }

    /// <summary>
    /// Уровень, на котором поставлен объект «На планах», — <c>null</c>, если размещения нет.
    /// </summary>
    public static DbSpatialLevel? LevelOf(this AsuProjectModel model, SpatialKey? placeable)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        // A null placeable key short-circuits to null without querying the places.
        return placeable is { } key ? model.Spatial.Places.Of(key)?.Level : null;
    }
}
