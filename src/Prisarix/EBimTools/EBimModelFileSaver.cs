/*
 * Writes the serialized text to the given path, replacing any file already there.
 */
using File = System.IO.File;

namespace Prisarix.EBimTools;

public sealed class EBimModelFileSaver
{
    public void Save(string filePath, string data)
    {
        Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));
        File.WriteAllText(filePath, data);
    }
}
