/*
 * Serves as the template item for the sound alarm table. It fixes an A4 page with PerStartPage 26
 * and PerNextPage 28, and it resolves template file names in the folder of
 * OpsSoundAlarmReport.ConfigPath.
 */
using Prisarix.CAE.Report;
using System.IO;
using Prisarix.Studio.Reflection;
using static Prisarix.OS;

namespace Prisarix.OPS.Reports
{
    [ItemSerializable]
    public class OpsSoundTableDocumentItem : CaeWordCadPatternDocumentItem
    {
        public OpsSoundTableDocumentItem()
            : base()
        {
            PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
            PerStartPage = 26;
            PerNextPage = 28;
        }
        public override string GetDocTemplateFullPath(string fName)
        {
            // A null ConfigPath makes GetDirectoryName return null and GetFullPath throw
            // ArgumentNullException; a relative path is made absolute against the current
            // directory.
            var folder = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
            return PathCombiner.Combine(folder, fName);
        }
        /// <summary>
        /// Virtual, so a subclass can point templates at another configuration path.
        /// </summary>
        protected virtual string GetConfigPath()
        {
            return OpsSoundAlarmReport.ConfigPath;
        }
    }
}
