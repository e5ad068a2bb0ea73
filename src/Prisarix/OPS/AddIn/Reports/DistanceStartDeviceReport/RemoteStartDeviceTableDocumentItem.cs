/*
 * Word document item for the remote start device report. It sets an A4 page format, PerStartPage
 * 26 and PerNextPage 28.
 */
using Prisarix.CAE;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;
using System.IO;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report;
using static Prisarix.OS;

namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    [ItemSerializable]
    public sealed class RemoteStartDeviceTableDocumentItem : CaeWordCadPatternDocumentItem
    {
        /// <summary>
        /// Создает экземпляр объекта <see cref="RemoteStartDeviceTableDocumentItem"/>.
        /// </summary>
        public RemoteStartDeviceTableDocumentItem()
        {
            PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
            PerStartPage = 26;
            PerNextPage = 28;
        }
        public override string GetDocTemplateFullPath(string fName)
        {
            // Templates are looked up in the full directory of RemoteStartDeviceReport.ConfigPath
            // and combined with fName; a null directory, for example from a null ConfigPath,
            // throws.
            var directoryName = Path.GetDirectoryName(GetConfigPath());
            Guard.ThrowIf.Postcondition.Failed(directoryName != null, nameof(directoryName));
            var fullPath = Path.GetFullPath(directoryName);
            return PathCombiner.Combine(fullPath, fName);
        }

        private string GetConfigPath()
        {
            return RemoteStartDeviceReport.ConfigPath;
        }
    }
}
