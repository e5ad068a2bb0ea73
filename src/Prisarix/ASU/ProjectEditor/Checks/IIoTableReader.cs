/*
 * Reads an IO table from a path string into a ReconciliationReading.
 */
namespace Prisarix.ASU.ProjectEditor.Checks;

public interface IIoTableReader
{
    ReconciliationReading ReadIoTable(string path);
}
