using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.Studio.Forms;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    /// <summary>
    /// Интерфейс по работе с коробками SCS
    /// </summary>
    public interface IScsWorkPlaceService
    {
        /// <summary>
        /// Список параметров коробок
        /// </summary>
        List<ScsWorkPlaceDbKit> WorkPlaceDbList { get; }

        /// <summary>
        /// Устанавливает коробки на объекты свода.
        /// </summary>
        /// <param name="ugoData">Данные обозначения на схеме.</param>
        List<IAcadNode> AddWorkPlaces(WoUgoData ugoData = default);

        /// <summary>
        /// Назначение коробки на выбранном плане SCS
        /// </summary>
        void InstanceOnPlanWpSelection(object sender, PropertyGridButtonEventArg propertyGridButtonEventArg);

        /// <summary>
        ///     Метод прекращения ожидания выбора.
        /// </summary>
        void BreakUserInput();
    }
}
