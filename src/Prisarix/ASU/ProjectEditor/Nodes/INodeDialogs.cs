using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Выбор позиции из каталога.
/// </summary>
public interface INodeDialogs : IEditorDialogs
{
    /// <summary>
    /// Позиция из каталога.
    /// </summary>
    DbAsuNodeTemplate PickTemplate();
}
