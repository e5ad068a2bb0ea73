/*
 * Document item that lays out records on A4 pages and resolves template files from the folder of
 * the report's shared config path.
 */
using System.IO;
using Prisarix.CAE.Project;
using Prisarix.CAE.Report;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using static Prisarix.OS;

namespace Prisarix.OPS.AddIn.Reports.ManualFireAlarmReport;

[ItemSerializable]
public sealed class OpsManualFireAlarmTableDocumentItem : CaeWordCadPatternDocumentItem
{
    public OpsManualFireAlarmTableDocumentItem()
    {
        PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
        // 26 rows fit on the first page and 28 on each following page.
        PerStartPage = 26;
        PerNextPage = 28;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
        // ConfigPath must be set first, because Path.GetFullPath throws on the null that
        // GetDirectoryName returns for a null path. For example, <dir>/cfg.xml with t.docx gives
        // <dir>/t.docx.
        var folder = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
        return PathCombiner.Combine(folder, fName);
    }

    private string GetConfigPath()
    {
        return OpsManualFireAlarmReport.ConfigPath;
    }
}
