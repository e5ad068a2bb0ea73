using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Подпись шаблона узла: наименование, а если оно пустое — имя.
/// </summary>
public static class NodeTemplateDisplayExtensions
{
    /// <summary>
    /// Whitespace-only naming counts as empty, so a blank naming falls back to the name. The name
    /// itself is returned as it stands, even if it is null.
    /// </summary>
    public static string DisplayTitle(this DbAsuNodeTemplate template)
    {
        Prisarix.Guard.ThrowIf.Argument.IsNull(template, nameof(template));

        return string.IsNullOrWhiteSpace(template.DbNaming) ? template.DbName : template.DbNaming;
    }
}
