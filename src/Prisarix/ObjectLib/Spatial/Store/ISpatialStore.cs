/*
 * Store of spatial levels, places, plans and rooms, exposed as immutable arrays along with a
 * version number and a Changed event. Records are created through fill callbacks, written back
 * with Save and deleted with Remove.
 */
using System;
using System.Collections.Immutable;

using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ObjectLib.Spatial.Store;

public interface ISpatialStore
{
    ImmutableArray<DbSpatialLevel> Levels { get; }
    ImmutableArray<DbSpatialPlace> Places { get; }
    ImmutableArray<DbSpatialPlan> Plans { get; }
    ImmutableArray<DbSpatialRoom> Rooms { get; }
    int Version { get; }

    DbSpatialLevel AddLevel(Action<DbSpatialLevel> fill);
    DbSpatialPlace AddPlace(Action<DbSpatialPlace> fill);
    DbSpatialPlan AddPlan(Action<DbSpatialPlan> fill);
    DbSpatialRoom AddRoom(Action<DbSpatialRoom> fill);
    event EventHandler? Changed;
    /// <summary>
    /// The bool from each Remove reports whether the removal took place.
    /// </summary>
    bool Remove(DbSpatialLevel level);
    bool Remove(DbSpatialPlace place);
    bool Remove(DbSpatialPlan plan);
    bool Remove(DbSpatialRoom room);
    /// <summary>
    /// Rooms can be restored by id on any store; the other kinds need IRestorableSpatialStore.
    /// </summary>
    DbSpatialRoom RestoreRoom(int id, Action<DbSpatialRoom> fill);
    void Save(DbSpatialLevel level);
    void Save(DbSpatialPlace place);
    void Save(DbSpatialPlan plan);
    void Save(DbSpatialRoom room);
}
