using Prisarix.Acad;

namespace Prisarix.CAE.Composer
{
    /// <summary>
    /// Интерфейс, который предоставляет доступ к методам и свойствам, необходимым для встраивания объекта в композер
    /// </summary>
    public interface IComposeDevice
    {
        /// <summary>
        /// Добавляет переданный объект в контейнер
        /// </summary>
        /// <param name="obj">Добавляемый объект</param>
        void AddDevice(IAcadObject obj);
        /// <summary>
        /// Удаляет переданный объект
        /// </summary>
        /// <param name="obj">Объект, предназначенный к удалению</param>
        /// <returns>false в случае отмены операции</returns>
        bool DeleteDevice(IAcadObject obj);
        /// <summary>
        /// Replaces the matching item in the container with obj.
        /// </summary>
        void ReplaceItem(IAcadObject obj);
        /// <summary>
        /// Tells whether this container accepts obj; check it before AddDevice.
        /// </summary>
        bool IsSupportingObject(IAcadObject obj);
        /// <summary>
        /// Shifts obj by one place in the order.
        /// </summary>
        void UpItem(IAcadObject obj);
        void DownItem(IAcadObject obj);
    }
}
