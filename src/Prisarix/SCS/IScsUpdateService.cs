namespace Prisarix.SCS
{
    /// <summary>
    /// Сервсис обновления объектов
    /// </summary>
    public interface IScsUpdateService
    {
        /// <summary>
        /// Обновление объектов
        /// </summary>
        void Update();
    }
}
