using System;

using Prisarix.Cad.DataContainers;

namespace Prisarix.Cad
{
    /// <summary>
    /// Предоставляет интерфейс доступа к фабрике контейнеров ассоциированных данных.
    /// </summary>
    public interface ICadDataFactory
    {
        /// <summary>
        /// Создание нового экземпляра контроллера связей
        /// </summary>
        /// <param name="cadObj">Объект для которого создается контроллер связей</param>
        /// <param name="gcHandle">true - контроллер данных будет привязан к объекту coclr Gc. Использовать если знаешь что делаешь</param>
        /// <returns>Возвращает контроллер связей</returns>
        IWoController CreateWoController(ICadCliEntity cadObj, bool gcHandle = false);
        /// <summary>
        /// Создание данных объекта
        /// </summary>
        /// <param name="cadObj">объект</param>
        /// <param name="gcHandle">true - данные адресуемые из coclr будут привязаны к объекту clr gc. Использовать если знаешь что делаешь </param>
        /// <returns></returns>
        IDsData CreateDsData(ICadCliObject cadObj, bool gcHandle);
        /// <summary>
        /// Освобождает объект данных и делает зависимые объекты доступными для сборщика мусора
        /// </summary>
        /// <param name="woDataPtr"></param>
        void ReleaseObject(IntPtr woDataPtr);
    }
}
