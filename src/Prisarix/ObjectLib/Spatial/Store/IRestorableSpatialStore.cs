/*
 * Extends the store so levels, places and plans can be recreated under a given id, each with a
 * fill callback.
 */
using System;

using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ObjectLib.Spatial.Store;

public interface IRestorableSpatialStore : ISpatialStore
{
    DbSpatialLevel RestoreLevel(int id, Action<DbSpatialLevel> fill);
    DbSpatialPlace RestorePlace(int id, Action<DbSpatialPlace> fill);
    DbSpatialPlan RestorePlan(int id, Action<DbSpatialPlan> fill);
}
