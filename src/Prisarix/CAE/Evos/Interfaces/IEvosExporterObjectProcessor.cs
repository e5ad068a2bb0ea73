/*
 * Processes single exportable objects, and separately processes any deferred objects.
 */
using Prisarix.CAE.Evos.Models;

namespace Prisarix.CAE.Evos.Interfaces;

public interface IEvosExporterObjectProcessor
{
    void ProcessObject(EvosExportableObject exportableObject);
    void ProcessDeferredObjects();
}
