/*
 * Document item for the box-connection table, with the A4 page format. It resolves templates next
 * to the file in OpsBoxConnectionReport.ConfigPath, which is returned by a virtual hook.
 */
using System.IO;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports
{
    [ItemSerializable]
    public class OpsBoxConnectionTableDocumentItem : CaeWordCadPatternDocumentItem
    {
        public OpsBoxConnectionTableDocumentItem()
        {
            PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
            PerStartPage = 26;
            PerNextPage = 28;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // That ConfigPath must be set, because with null the directory is null and
            // Path.GetFullPath throws.
            string configDir = Path.GetDirectoryName(GetConfigPath());
            return PathCombiner.Combine(Path.GetFullPath(configDir), fName);
        }

        protected virtual string GetConfigPath()
        {
            return OpsBoxConnectionReport.ConfigPath;
        }
    }
}
