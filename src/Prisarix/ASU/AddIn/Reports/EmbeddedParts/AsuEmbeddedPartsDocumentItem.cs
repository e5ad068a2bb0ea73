/*
 * Document item for the embedded parts report that starts with an A3 page format and resolves
 * template file names against the report's shared template folder.
 */
using System.IO;
using Prisarix.CAE.Report;
using Prisarix.Common.Guard;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

[ItemSerializable]
public sealed class AsuEmbeddedPartsDocumentItem : CaeWordCadPatternDocumentItem
{
    private const string ASU_ISO_A3_Page = "ISO_A3_(420.00_x_297.00_MM)";

    public AsuEmbeddedPartsDocumentItem()
    {
        PageFormat = ASU_ISO_A3_Page;
    }
    public override string GetDocTemplateFullPath(string fileName)
    {
        Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));
        // TemplateFolder comes from the static ConfigPath, so until that path is set the folder is
        // empty and Path.Combine returns the bare file name.
        return Path.Combine(AsuEmbeddedPartsReport.TemplateFolder, fileName);
    }
}
