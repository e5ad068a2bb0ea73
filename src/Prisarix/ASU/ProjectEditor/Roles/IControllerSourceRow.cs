using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Roles
{
    /// <summary>
    /// Источник для перетягивания контроллера.
    /// </summary>
    public interface IControllerSourceRow : IProjectRow, IKeyedRow<TreeRowKey>
    {
        /// <summary>
        /// Узел в корзине, который можно добавить в шкаф.
        /// </summary>
        DbAsuNodeInstance? NodeToPlace => null;

        /// <summary>
        /// Устройство в шкафу, которое можно перенести в другой шкаф.
        /// </summary>
        DbAsuCabinetDevice? DeviceToMove => null;
    }
}
