/*
 * Moves a room into another building (territory) by placing it on a matching level there, while
 * keeping its position in project coordinates. Changes reports whether a move would do anything,
 * and To performs the move.
 */
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.Guard;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Перенос помещения на территорию</summary>
internal sealed class RoomTerritoryMove : ITerritoryMove
{
    private readonly AsuProjectModel _model;
    private readonly DbSpatialRoom _room;

    /// <summary>Создает перенос помещения</summary>
    /// <param name="model">Модель проекта</param>
    /// <param name="room">Помещение</param>
    public RoomTerritoryMove(AsuProjectModel model, DbSpatialRoom room)
    {
        ThrowIf.Argument.IsNull(model);
        ThrowIf.Argument.IsNull(room);
        _model = model;
        _room = room;
    }

    /// <inheritdoc />
    public bool Changes(RowRef? territory) => _room.Level is { } level && RowRef.BuildingOf(level) != territory;

    /// <inheritdoc />
    public bool To(RowRef? territory)
    {
        // A room with no level, or one already in the requested building, is left alone and the
        // method returns false. This is the same test as Changes.
        if (_room.Level is not { } level || RowRef.BuildingOf(level) == territory)
            return false;
        SpatialLevels levels = _model.Spatial.Levels;
        // An existing level in the target with the same name and elevation is reused. Otherwise a
        // new level is added there, copying the name, elevation and height.
        DbSpatialLevel target = SpatialLevels.At(levels.In(territory), level.Name, level.Elevation) ?? levels.Add(level.Name, level.Elevation, level.Height, territory);
        ILevelBuildings buildings = _model.Spatial.Buildings;
        // The room's anchor is converted from the old building's origin to project coordinates. It
        // is then converted into the target building's level coordinates, so the room keeps its
        // place on the project plan.
        PlanPose pose = BuildingOrigin.Of(buildings, RowRef.BuildingOf(level)).ToProject(SpatialRooms.AnchorOf(_room));
        _model.Spatial.Rooms.Move(_room, BuildingOrigin.Of(buildings, territory).ToLevel(pose));
        // After the room is moved, its own territory is cleared before the level is reassigned.
        // The method returns the result of SetLevel.
        _model.Spatial.Rooms.SetTerritory(_room, null);
        return _model.Spatial.Rooms.SetLevel(_room, target);
    }
}
