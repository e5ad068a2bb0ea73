/*
 * Document item for the address table. It fixes the A4 page format and reads template files from
 * the folder that holds the report configuration. The configuration path comes from the static
 * OpsAddressTableReport.ConfigPath through a virtual hook.
 */
using System.IO;
using System.Xml.Serialization;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports;

[ItemSerializable]
public class OpsAddressTableDocumentItem : CaeWordCadPatternDocumentItem
{
    public OpsAddressTableDocumentItem()
    {
        PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
        PerStartPage = 26;
        PerNextPage = 28;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
        // For example, with ConfigPath "cfg/addr.xml" and fName "t.docx", this gives the full path
        // of "cfg" joined with "t.docx". A relative ConfigPath resolves against the current
        // working directory. ConfigPath must be set first, because a null ConfigPath makes
        // Path.GetFullPath throw.
        string dir = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
        return PathCombiner.Combine(dir, fName);
    }

    /// <summary>
    /// Virtual so that a derived item can take its templates from another configuration.
    /// </summary>
    protected virtual string GetConfigPath()
    {
        return OpsAddressTableReport.ConfigPath;
    }
}
