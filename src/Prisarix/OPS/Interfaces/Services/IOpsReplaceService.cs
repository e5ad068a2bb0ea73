/*
 * Declares updating a list of database-id objects under a given synchronization strategy.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Platform.DbSyncronization;

namespace Prisarix.OPS.Interfaces.Services;
public interface IOpsReplaceService
{
    void UpdateItem(List<IAcadDbIdObject> devices, IDbItemSyncStrategy syncStrategy);
}
