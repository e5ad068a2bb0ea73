/*
 * Moves one spatial level into another building through the project model: Changes compares the
 * level's current building reference with the target, and To asks the model's level collection to
 * reassign it and returns that call's result.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Перемещение уровня в другое здание.
/// </summary>
internal sealed class LevelTerritoryMove : ITerritoryMove
{
    private readonly AsuProjectModel _model;
    private readonly DbSpatialLevel _level;

    public LevelTerritoryMove(AsuProjectModel model, DbSpatialLevel level)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        _model = model;
        _level = level;
    }

    /// <inheritdoc/>
    public bool Changes(RowRef? territory)
    {
        return RowRef.BuildingOf(_level) != territory;
    }

    /// <inheritdoc/>
    public bool To(RowRef? territory)
    {
        // To does not call Changes first.
        return _model.Spatial.Levels.SetBuilding(_level, territory);
    }
}
