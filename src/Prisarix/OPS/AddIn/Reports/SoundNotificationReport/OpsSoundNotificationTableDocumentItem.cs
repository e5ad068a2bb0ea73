/*
 * Sets an A3 page format with PerStartPage 26 and PerNextPage 28, and looks up templates in the
 * folder of OpsSoundNotificationReport.ConfigPath.
 */
using System.IO;
using Prisarix.CAE.Report;
using Prisarix.Studio.Reflection;
using static Prisarix.OS;

namespace Prisarix.OPS.AddIn.Reports.SoundNotificationReport
{
    [ItemSerializable]
    public sealed class OpsSoundNotificationTableDocumentItem : CaeWordCadPatternDocumentItem
	{
        public OpsSoundNotificationTableDocumentItem()
        {
            PageFormat = @"ISO_A3_(420.00_x_297.00_MM)";

            PerStartPage = 26;

            PerNextPage = 28;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // A relative ConfigPath resolves against the current directory; a null one makes
            // GetDirectoryName return null and GetFullPath throw.
            string fullPath = Path.GetFullPath(Path.GetDirectoryName(GetConfigPath()));
            return PathCombiner.Combine(fullPath, fName);
        }

        private static string GetConfigPath()
        {
            return OpsSoundNotificationReport.ConfigPath;
        }
    }
}
