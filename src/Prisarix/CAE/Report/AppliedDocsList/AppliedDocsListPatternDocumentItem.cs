/*
 * Serializable pattern document item that defaults PerStartPage to 26, PerNextPage to 28 and the
 * A4 page format, and resolves template names against the full directory of the applied-docs list
 * config path.
 */
using System.IO;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

namespace Prisarix.CAE.Report.AppliedDocsList;

[ItemSerializable]
public class AppliedDocsListPatternDocumentItem : CaeWordCadPatternDocumentItem
{
    public AppliedDocsListPatternDocumentItem()
    {
        PerStartPage = 26;
        PerNextPage = 28;
        PageFormat = A4_210x297;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
        string projectPath = Path.GetFullPath(Path.GetDirectoryName(CAE.AppliedDocsList.ConfigPath));
        return PathCombiner.Combine(projectPath, fName);
    }
}
