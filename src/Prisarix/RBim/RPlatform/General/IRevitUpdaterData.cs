/*
 * Input to IRevitUpdater.Execute: separate collections of added, deleted and modified element ids,
 * plus the document and service access.
 */
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.Application;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitUpdaterData
    {
        ICollection<RevitElementId> GetAddedElementIds();

        ICollection<RevitElementId> GetDeletedElementIds();

        ICollection<RevitElementId> GetModifiedElementIds();

        IRevitDocument Document { get; }

        IRevitServices RevitServices { get; }
    }
}
