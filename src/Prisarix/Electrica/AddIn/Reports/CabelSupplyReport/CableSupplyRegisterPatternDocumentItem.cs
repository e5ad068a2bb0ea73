/*
 * Serializable pattern item for the cable supply register. It fixes the page format and the
 * per-page counts, and it resolves template file names against the folder that holds the report's
 * configuration file.
 */
using System.IO;

using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica.AddIn.Reports.CabelSupplyReport;

[ItemSerializable]
public sealed class CableSupplyRegisterPatternDocumentItem : CaeWordCadPatternDocumentItem
{
    public CableSupplyRegisterPatternDocumentItem()
    {
        PageFormat = "ISO_A3_(420.00_x_297.00_MM)";
        PerStartPage = 18;
        PerNextPage = 22;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
        string? configFullPath = ElCableSupplyRegisterReport.ConfigPath;
        string? configDirectory = Path.GetDirectoryName(configFullPath);
        // ElCableSupplyRegisterReport.ConfigPath must be set first: if it is null,
        // GetDirectoryName yields null and GetFullPath throws.
        string configurationFolder = Path.GetFullPath(configDirectory!);
        return PathCombiner.Combine(configurationFolder, fName);
    }
}
