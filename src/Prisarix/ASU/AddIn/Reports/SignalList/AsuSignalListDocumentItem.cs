/*
 * Document item for the signal list report: it starts with an A3 page format and resolves Word
 * template file names inside the report's template folder.
 */
using Prisarix.CAE.Report;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using System.IO;
using System.Text.Json.Serialization;
namespace Prisarix.ASU.AddIn.Reports.SignalList;

[ItemSerializable]
public sealed class AsuSignalListDocumentItem : CaeWordCadPatternDocumentItem
{
    public AsuSignalListDocumentItem()
    {
        PageFormat = "ISO_A3_(420.00_x_297.00_MM)"; // ISO A3 поворот на 90 градусов.
    }

    public override string GetDocTemplateFullPath(string fileName)
    {
        // A null name throws; otherwise the name is joined to the folder taken from the static
        // config path, so the installer must have set it first.
        Guard.ThrowIf.Argument.IsNull(fileName);
        return Path.Combine(AsuSignalListReport.TemplateFolder, fileName);
    }
}
