/*
 * Three export outcomes: failed, exported, or exported without any changes.
 */
namespace Prisarix.CAE.Evos.Models;

internal enum EvosExportOutcome
{
    Failed,
    Exported,
    ExportedWithoutChanges
}
