/*
 * Serves as the sealed template item for the train table. It fixes an A4 page with PerStartPage 26
 * and PerNextPage 28, and it resolves template file names in the folder of
 * OpsTrainTableReport.ConfigPath.
 */
using Prisarix.CAE.Report;
using Prisarix.Studio.Reflection;
using System.IO;
using static Prisarix.OS;

namespace Prisarix.OPS.Reports
{
    [ItemSerializable]
    public sealed class OpsTrainTableDocumentItem : CaeWordCadPatternDocumentItem
    {
        public OpsTrainTableDocumentItem()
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
        /// Private, unlike the virtual version in the other items, because the class is sealed.
        /// </summary>
        private string GetConfigPath()
        {
            return OpsTrainTableReport.ConfigPath;
        }
    }
}
