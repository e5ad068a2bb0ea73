/*
 * Updates a list of database-id drawing objects using the given synchronization strategy.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Platform.DbSyncronization;

namespace Prisarix.ObjectLib.WireCommon.Module;

public interface IBusSetterBase
{
    void UpdateItem(List<IAcadDbIdObject> objList, IDbItemSyncStrategy syncStrategy);
}
