/*
 * Change handler run through Execute with the changed element ids, and identified by a Guid, a
 * name and a RevitChangePriority.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitUpdater
    {
        void Execute(IRevitUpdaterData data);
        Guid GetUpdaterId();
        RevitChangePriority GetChangePriority();
        string GetUpdaterName();
        string GetAdditionalInformation();
    }
}
