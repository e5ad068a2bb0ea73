namespace Prisarix.Data.Forms
{
    /// <summary>
    /// Интерфейс менеджера для провайдеров фильтров контролов регистрации
    /// </summary>
    public interface IFilterControlManager
    {
        /// <summary>
        /// Определяет необходимость показываать контрол регистрации данных для данного типа данных
        /// </summary>
        /// <param name="obj">Тип данных</param>
        /// <returns>Провайдер фильтра</returns>
        IFilterControlProvider GetFilter(object obj);
    }
}
