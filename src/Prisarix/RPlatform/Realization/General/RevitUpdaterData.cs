/*
 * Wraps the change data Revit passes to an updater. It converts added, deleted and modified
 * element ids into platform-neutral ids and carries the service provider alongside them.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitUpdaterData : IRevitUpdaterData
    {
        private readonly UpdaterData _updaterData;

        public RevitUpdaterData(UpdaterData updaterData, Prisarix.RBim.RPlatform.Application.IRevitServices revitServices)
        {
            // Both arguments are checked so that Document and RevitServices never hand back null
            // wrappers.
            Common.Guard.ThrowIf.Argument.IsNull(updaterData, nameof(updaterData));
            Common.Guard.ThrowIf.Argument.IsNull(revitServices, nameof(revitServices));

            _updaterData = updaterData;
            RevitServices = revitServices;
        }

        public ICollection<RevitElementId> GetAddedElementIds()
        {
            // Each call converts the ids and builds a new list with ToList. The result is a
            // separate collection the caller may change.
            return _updaterData.GetAddedElementIds().Select(id => id.ToPrisarixId()).ToList();
        }

        public ICollection<RevitElementId> GetDeletedElementIds()
        {
            return _updaterData.GetDeletedElementIds().Select(id => id.ToPrisarixId()).ToList();
        }

        public ICollection<RevitElementId> GetModifiedElementIds()
        {
            return _updaterData.GetModifiedElementIds().Select(id => id.ToPrisarixId()).ToList();
        }

        /// <inheritdoc />
        public IRevitDocument Document => new RevitDocument(_updaterData.GetDocument());

        /// <inheritdoc />
        public Prisarix.RBim.RPlatform.Application.IRevitServices RevitServices { get; }
    }
}
