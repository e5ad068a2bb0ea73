/*
 * Sets up the cabling table document item. It lays out A4 pages and resolves template files in the
 * folder of OpsTableCablingReport.ConfigPath.
 */
using System.IO;
using System.Xml.Serialization;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports;

[ItemSerializable]
public class OpsTableCablingDocumentItem : CaeWordCadPatternDocumentItem
{
    public OpsTableCablingDocumentItem()
    {
        // Same layout as the other OPS items: 26 rows on the first page, 28 on each later one.
        PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
        PerStartPage = 26;
        PerNextPage = 28;
    }

    /// <summary>
    /// Templates are resolved next to OpsTableCablingReport.ConfigPath, so it must be set first.
    /// </summary>
    public override string GetDocTemplateFullPath(string fName)
    {
        // For example, a config path X/cfg.xml and fName t.docx give the full path of X joined
        // with t.docx.
        string dir = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
        return PathCombiner.Combine(dir, fName);
    }

    protected virtual string GetConfigPath()
    {
        return OpsTableCablingReport.ConfigPath;
    }
}
