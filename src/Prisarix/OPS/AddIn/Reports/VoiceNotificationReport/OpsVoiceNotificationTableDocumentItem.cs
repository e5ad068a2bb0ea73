/*
 * Sets an A4 page format with PerStartPage 26 and PerNextPage 28, and looks up templates in the
 * folder of OpsVoiceNotificationReport.ConfigPath.
 */
using System.IO;
using Prisarix.CAE.Report;
using Prisarix.Studio.Reflection;
using static Prisarix.OS;

namespace Prisarix.OPS.AddIn.Reports.VoiceNotificationReport
{
    [ItemSerializable]
    public sealed class OpsVoiceNotificationTableDocumentItem : CaeWordCadPatternDocumentItem
	{
        public OpsVoiceNotificationTableDocumentItem()
        {
            PageFormat = @"ISO_A4_(210.00_x_297.00_MM)";

            PerStartPage = 26;

            PerNextPage = 28;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // A relative ConfigPath resolves against the current directory; if it is null,
            // GetDirectoryName returns null and GetFullPath throws.
            string fullPath = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
            return PathCombiner.Combine(fullPath, fName);
        }

        private static string GetConfigPath()
        {
            return OpsVoiceNotificationReport.ConfigPath;
        }
    }
}
