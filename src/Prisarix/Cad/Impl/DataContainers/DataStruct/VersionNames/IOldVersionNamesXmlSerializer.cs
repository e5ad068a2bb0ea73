using System.Collections.Generic;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Reads the table of old data names and their current names from an XML file.
    /// </summary>
    public interface IOldVersionNamesXmlSerializer
    {
        Dictionary<string, string> LoadConversionData(string fileName);
    }
}
