using Prisarix.Utils;
using Prisarix.Acad;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс PortSlave.
    /// </summary>
    public interface IPortSlave : IPortMasterSlave, IAcadObject
    {
        /// <summary>
        /// Строка названия Раба.
        /// </summary>
        string SlaveName
        {
            // SlaveName is for display; SlaveDbName holds the name used in the database.
            get;
        }

        /// <summary>
        /// Строка правильного Бд-шного имени.
        /// </summary>
        string SlaveDbName
        {
            get;
        }

        /// <summary>
        /// Принадлежность.
        /// </summary>
        object SlaveOwner
        {
            // Typed as object, so callers have to cast it themselves.
            get;
        }

        /// <summary>
        /// Цвет для задачи на уровне нетто.
        /// </summary>
        CwColor TextColor
        {
            get;
        }

        /// <summary>
        /// Изображение для дерева.
        /// </summary>
        System.Enum Image
        {
            // Also declared on IPort, so a type implementing both shares one Image property.
            get;
        }
    }
}
