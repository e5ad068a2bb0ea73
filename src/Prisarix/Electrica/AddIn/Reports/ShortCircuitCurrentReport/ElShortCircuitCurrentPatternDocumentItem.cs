/*
 * A serializable report document item. The constructor sets the A3 page format, PerStartPage to
 * 18, PerNextPage to 22 and a custom row filter. The override looks for template files in the
 * folder of the report's configuration file.
 */
using System.IO;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
    [ItemSerializable]
    public sealed class ElShortCircuitCurrentPatternDocumentItem : CaeWordCadPatternDocumentItem
    {
        #region Constructors
        public ElShortCircuitCurrentPatternDocumentItem()
        {
            PageFormat = "ISO_A3_(420.00_x_297.00_MM)";
            PerStartPage = 18;
            PerNextPage = 22;
            CustomRowsFilter = new ElShortCircuitDocRowsFilter();
        }

        #endregion
        /// <summary>
        /// Переопределен для получения файла шаблона из другой папки
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override string GetDocTemplateFullPath(string fileName)
        {
            // ConfigPath is reduced to its folder and made absolute. For example, with ConfigPath
            // Cfg\r.xml, the file name t.docx becomes the full path of Cfg\t.docx.
            var folder = Path.GetFullPath(Path.GetDirectoryName(ElShortCircuitCurrentReport.ConfigPath)!);
            return PathCombiner.Combine(folder, fileName);
        }
    }
}
