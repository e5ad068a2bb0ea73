/*
 * Picks run formatting for text put into a table cell. It tries the cell's first run, then its
 * first paragraph's mark formatting, then a fixed default.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using Prisarix.Extensions;
using System.Linq;

namespace Prisarix.ReportGenerator.Documents;

public static class OpenXmlHelper
{
    public static RunProperties? GetRunProperties(TableCell cell)
    {
        var run = cell.Descendants<Run>().FirstOrDefault();

        if (run?.RunProperties is not null)
        {
            return (RunProperties)run.RunProperties.CloneNode(true);
        }

        var paraProps = cell.Descendants<Paragraph>().FirstOrDefault()?.ParagraphProperties;
        var paraMarkProps = paraProps?.ParagraphMarkRunProperties;

        if (paraMarkProps is not null)
        {
            // Paragraph mark properties are a different element type, so their children are cloned
            // into a new RunProperties.
            var rp = new RunProperties();
            foreach (var child in paraMarkProps.Elements())
            {
                rp.Append(child.CloneNode(true));
            }
            return rp;
        }
        
        return GetDefaultRunProperties();
    }


    private static RunProperties GetDefaultRunProperties()
    {
        // FontSize counts half-points, so 24 is 12 pt.
        return new RunProperties(
            new RunFonts { Ascii = "Arial", HighAnsi = "Arial" },
            new FontSize { Val = "24" }
        );
    }
}
