using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    /// <summary>
    /// Строка, которая соединяет два узла между собой.
    /// </summary>
    public interface ILinkRow : IProjectRow, IKeyedRow<TreeRowKey>
    {
        /// <summary>
        /// Ключ строки, которая соответствует второму концу связанного узла, или
        /// <see langword="null"/>, если второго конца нет.
        /// </summary>
        TreeRowKey? OtherEnd { get; }
    }
}
