using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    /// <summary>
    /// Строка, которая принадлежит центральному узлу или соединяющему оборудованию.
    /// </summary>
    public interface IModuleHostRow : IProjectRow, IKeyedRow<TreeRowKey>
    {
        /// <summary>
        /// Модуль, расположенных в одном из шкафов.
        /// </summary>
        IModulePlace ModulePlace { get; }
    }
}
