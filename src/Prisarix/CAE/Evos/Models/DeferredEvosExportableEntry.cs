/*
 * Holds an exportable object together with the publisher chosen for it, so publishing can run
 * later; the constructor throws on a null publisher or object, so both properties are always set.
 */
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Evos.Models
{
    internal sealed class DeferredEvosExportableEntry
    {
        public EvosExportableObject ExportableObject { get; }

        public IEvosProductInstancePublisher Publisher { get; }

        public DeferredEvosExportableEntry(EvosExportableObject exportableObject, IEvosProductInstancePublisher publisher)
        {
            Guard.ThrowIf.Argument.IsNull(publisher, nameof(publisher));
            Guard.ThrowIf.Argument.IsNull(exportableObject, nameof(exportableObject));

            ExportableObject = exportableObject;
            Publisher = publisher;
        }
    }
}
