/*
 * Writes a read-only list of checks to the named file.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.ChecksLib;

public interface IChecksResultSerializer
{
    void SerializeChecksToFile(string fileName, IReadOnlyList<CaeBaseCheck> checks);
}
