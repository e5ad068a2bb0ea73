using Prisarix.Studio.Tree;
using Prisarix.Studio.Core;
using Prisarix.Acad;

namespace Prisarix.CAE.Composer
{
    /// <summary>
    /// Сервис для работы с объектами коспозера
    /// </summary>
    public interface ICaeComposeService
    {
        /// <summary>
        /// Добавляет в контейнер выбранный в данный момент объект
        /// </summary>
        /// <param name="objParent">Контейнер (объект его представляющий), в который будет добавлен объект</param>
        void AddDevice(IAcadObject objParent);
        /// <summary>
        /// Удаляет выбранный объект
        /// </summary>
        /// <param name="objParent">Контейнер (объект его представляющий), из которого производится удаление</param>
        bool DeleteDevice(IAcadObject objParent);
        /// <summary>
        /// Moves the object one position within its container.
        /// </summary>
        void UpItem(IAcadObject acadObject);
        void DownItem(IAcadObject acadObject);
    }
}
