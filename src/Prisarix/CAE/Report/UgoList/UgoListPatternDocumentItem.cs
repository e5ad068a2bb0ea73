/*
 * Pattern document item with an A4 page format, PerStartPage 26 and PerNextPage 28.
 */
using System.IO;

using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.UgoList
{
    [ItemSerializable]
    public class UgoListPatternDocumentItem : CaeWordCadPatternDocumentItem
    {
        public UgoListPatternDocumentItem()
        {
            PerStartPage = 26;
            PerNextPage = 28;
            PageFormat = A4_210x297;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // Template names resolve against the absolute directory holding
            // CAE.UgoList.ConfigPath, not the file itself.
            string configPath = Path.GetFullPath(Path.GetDirectoryName(CAE.UgoList.ConfigPath));
            return PathCombiner.Combine(configPath, fName);
        }
    }
}
