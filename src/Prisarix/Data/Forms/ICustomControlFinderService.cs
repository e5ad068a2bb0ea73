using Prisarix.Reflection;

namespace Prisarix.Data.Forms
{
    /// <summary>
    /// Интерфейс для получения необходимых кастомных контролов
    /// </summary>
    internal interface ICustomControlFinderService
    {
        /// <summary>
        /// Получить контрол менеджера
        /// </summary>
        /// <param name="itemObject">Объект менеджера</param>
        /// <returns></returns>
        IDbPropertyCustomControl GetCustomControl(IItemObject itemObject);
    }
}
