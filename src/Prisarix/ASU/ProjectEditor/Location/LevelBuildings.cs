using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Какому зданию подчинён уровень.</summary>
internal static class LevelBuildings
{
    /// <summary>
    /// Здание, к которому привязан уровень, или <see langword="null"/>,
    /// если привязки нет или здание не найдено среди элементов систем.
    /// </summary>
    public static DbAsuSystemElement? BuildingOf(this AsuProjectModel model, DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        // A level without a building reference returns null before any search.
        if (RowRef.BuildingOf(level) is not { } building)
        {
            return null;
        }
        // The first element in system order whose building key matches wins; if none matches the
        // result is null, same as no reference.
        return model.Systems.ElementsInOrder
            .FirstOrDefault(element => AsuSpatialKeys.Building(element) == building);
    }
}
