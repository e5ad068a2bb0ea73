/*
 * Pattern document item for the cable register report. It sets an A3 page format of 420 x 297 mm,
 * with a start-page value of 18 and a next-page value of 22, and it looks up template file names
 * in the folder that holds ElCableRegisterReport.ConfigPath.
 */
using System.IO;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica.Reports
{
    [ItemSerializable]
    public sealed class CableRegisterPatternDocumentItem : Prisarix.CAE.Report.CaeWordCadPatternDocumentItem
    {
        public CableRegisterPatternDocumentItem()
        {
            PageFormat = @"ISO_A3_(420.00_x_297.00_MM)";
            PerStartPage = 18;
            PerNextPage = 22;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // ConfigPath must be assigned before this runs: a null path makes
            // Path.GetDirectoryName return null, and Path.GetFullPath then throws.
            var reportDir = Path.GetFullPath(Path.GetDirectoryName(ElCableRegisterReport.ConfigPath));
            return PathCombiner.Combine(reportDir, fName);
        }
    }
}
