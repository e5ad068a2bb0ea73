/*
 * Acts as the base for the cable register template items. It fixes the page format to A4 and sets
 * PerStartPage to 26 and PerNextPage to 28. Template file names are resolved inside the folder of
 * the configuration path that a subclass returns.
 */
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports
{
    [ItemSerializable]
    public class OpsCableDicPatternDocumentItem: CaeWordCadPatternDocumentItem
    {
        public OpsCableDicPatternDocumentItem()
            : base()
        {
            PageFormat = "ISO_A4_(210.00_x_297.00_MM)";
            PerStartPage = 26;
            PerNextPage = 28;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // Example: a config path Cfg/pattern.xml and fName t.docx give the absolute form of
            // Cfg joined with t.docx; a null config path makes GetDirectoryName return null and
            // GetFullPath throw ArgumentNullException.
            var folder = System.IO.Path.GetFullPath(System.IO.Path.GetDirectoryName(GetConfigPath()));
            return PathCombiner.Combine(folder, fName);
        }

        /// <summary>
        /// Throws unless overridden, so each concrete item must return its own report's ConfigPath.
        /// </summary>
        protected virtual string GetConfigPath()
        {
            throw new System.Exception("Not implemented");
        }
    }
}
