namespace Prisarix.Data.Forms
{
    /// <summary>
    /// Интерфейс для провайдера фильтров для контролов регистрации
    /// </summary>
    public interface IFilterControlProvider
    {
        /// <summary>
        /// Фильтровать
        /// </summary>
        /// <param name="customControl">Контрол регистраци</param>
        /// <param name="dbObject">Объект</param>
        void Filter(IDbPropertyCustomControl customControl, object dbObject);
    }
}
