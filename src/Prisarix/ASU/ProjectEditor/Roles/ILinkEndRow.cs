using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    /// <summary>
    /// Строка, которая соответствует концу связанного узла в проекте.
    /// </summary>
    public interface ILinkEndRow : IProjectRow, IKeyedRow<TreeRowKey>
    {
        /// <summary>
        /// Конец связанного узла.
        /// </summary>
        LinkEnd? LinkEnd { get; }
    }
}
