namespace Prisarix.SCS
{
    /// <summary>
    ///     Интерфейс задания последовательности рабочих мест.
    /// </summary>
    public interface IScsWpRoomOrderService
    {
        /// <summary>
        ///     Установка выбранной пользователем последовательности РМ.
        /// </summary>
        void SelectWpOrderByUser();
    }
}
