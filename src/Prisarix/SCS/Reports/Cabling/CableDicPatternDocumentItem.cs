/*
 * Base for the cabling report document items: it sets an A4 page with 26 rows on the first page
 * and 28 on each later page, and looks for templates in the folder of the subclass's config file.
 */
using System.IO;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS.Reports.Cabling;

public abstract class CableDicPatternDocumentItem : CaeWordCadPatternDocumentItem
{
    protected abstract string GetConfigPath();

    protected CableDicPatternDocumentItem()
    {
        PageFormat = "ISO_A4_(210.00_x_297.00_MM)";

        PerStartPage = 26;
        PerNextPage = 28;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
        string? directoryName = Path.GetDirectoryName(GetConfigPath());
        // With a null config path, GetDirectoryName returns null and Path.GetFullPath throws.
        return PathCombiner.Combine(Path.GetFullPath(directoryName),fName);
    }

}
