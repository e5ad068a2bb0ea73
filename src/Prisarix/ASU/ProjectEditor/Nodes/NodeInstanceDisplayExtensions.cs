using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>Однообразный вид узла в дереве и подсказках.</summary>
/// <remarks>Название берётся из шаблона узла, а без шаблона — из имени объекта каталога.</remarks>
public static class NodeInstanceDisplayExtensions
{
    public static string DisplayText(this DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        // A template title wins over the catalog object name; with neither, the bare instance name
        // is shown, e.g. "N1" or "N1 (Pump unit)".
        var title = node.Template?.DisplayTitle() ?? node.CatalogObject?.DbName;
        return title == null ? node.InstanceName : $"{node.InstanceName} ({title})";
    }

    /// <summary>Без ссылки на каталог — значок узла; иначе — значки объекта каталога.</summary>
    public static IEnumerable<Enum> Images(this DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // For a node referring to the catalog, a catalog object that is not an IItem yields no
        // images at all, not the generic node icon.
        return node.RefersToCatalog()
            ? (node.CatalogObject as Prisarix.Studio.Tree.IItem)?.Images ?? []
            : [NodeImages.Node];
    }
}
