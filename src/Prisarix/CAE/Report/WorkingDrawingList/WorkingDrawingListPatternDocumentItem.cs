/*
 * Pattern document item for the working drawings list, with an A4 page format, PerStartPage 26 and
 * PerNextPage 28.
 */
using System.IO;

using Prisarix.CAE.Report.WorkingDrawingList;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.WorkingDrawingList
{
    [ItemSerializable]
    public sealed class WorkingDrawingListPatternDocumentItem : CaeWordCadPatternDocumentItem
    {
        public WorkingDrawingListPatternDocumentItem()
        {
            PerStartPage = 26;
            PerNextPage = 28;
            PageFormat = A4_210x297;
        }

        public override string GetDocTemplateFullPath(string fName)
        {
            // Template names resolve against the absolute directory holding
            // CAE.WorkingDrawingsList.ConfigPath.
            string configPath = Path.GetFullPath(Path.GetDirectoryName(CAE.WorkingDrawingsList.ConfigPath));
            return PathCombiner.Combine(configPath, fName);
        }
    }
}
