using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    /// <summary>
    /// Место контроллера -- одна из целей для перетягивания.
    /// </summary>
    public interface IControllerPlaceRow : IProjectRow, IKeyedRow<TreeRowKey>
    {
        /// <summary>
        /// Само место. Для корневой строки -- <see langword="null"/>.
        /// </summary>
        ControllerPlace? ControllerPlace { get; }
    }
}
