/*
 * Finds the room that holds a place or a plan point. The constructor pairs each room with its
 * contour, drops rooms that lack a level or a contour, and sorts them by contour area from
 * smallest up, then by DbId. Because of this order, the linear scan in RoomAt returns the smallest
 * matching room, and ties are broken by id. RoomOf reads a place's level and coordinates and hands
 * them to RoomAt.
 */
using Guard;
using Prisarix.ObjectLib.Spatial.Db;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>
/// Определение помещения по координатам какого-либо места.
/// </summary>
public sealed class RoomLocator
{
    readonly ImmutableArray<LocatedRoom> _rooms;

    internal RoomLocator(IEnumerable<DbSpatialRoom> rooms)
    {
        ThrowIf.Argument.IsNull(rooms, nameof(rooms));
        _rooms = rooms
            .Select(room => new LocatedRoom(room, SpatialRooms.ContourOf(room)))
            .Where(located => located.Room.Level is not null && located.Contour is not null)
            .OrderBy(located => located.Contour?.Area ?? 0)
            .ThenBy(located => located.Room.DbId)
            .ToImmutableArray();
    }

    /// <summary>
    /// Определяет помещение, в котором располагается данное место.
    /// </summary>
    public DbSpatialRoom? RoomOf(DbSpatialPlace place)
    {
        ThrowIf.Argument.IsNull(place, nameof(place));
        var level = place.Level;
        // A place with no level yields null without scanning any rooms.
        return level is null ? null : RoomAt(level, new PlanPoint(place.X, place.Y));
    }

    /// <summary>
    /// Определяет помещение этажа, которому принадлежит указанная точка.
    /// </summary>
    public DbSpatialRoom? RoomAt(DbSpatialLevel level, PlanPoint point)
    {
        ThrowIf.Argument.IsNull(level, nameof(level));
        foreach (var (room, contour) in _rooms)
        {
            // Levels are matched by DbId, so a room matches when its level has the same id as the
            // given level, even if it is a different instance.
            if (room.Level?.DbId == level.DbId && contour is not null && contour.Contains(point))
            {
                return room;
            }
        }

        // Null means no room on that level contains the point.
        return null;
    }

    readonly record struct LocatedRoom(DbSpatialRoom Room, RoomContour? Contour);
}
