/*
 * Pattern document item for the works scope list, with an A4 page format, PerStartPage 26 and
 * PerNextPage 28.
 */
using System.IO;

using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.WorksScopeList
{
    [ItemSerializable]
    public class WorksScopeListPatternDocumentItem : CaeWordCadPatternDocumentItem
    {
        public WorksScopeListPatternDocumentItem()
        {
            PerStartPage = 26;
            PerNextPage = 28;
            PageFormat = A4_210x297;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // Reads the static WorksScopeList.ConfigPath, which must be set before templates are
            // resolved.
            string configPath = Path.GetFullPath(Path.GetDirectoryName(WorksScopeList.ConfigPath));
            return PathCombiner.Combine(configPath, fName);
        }
    }
}
