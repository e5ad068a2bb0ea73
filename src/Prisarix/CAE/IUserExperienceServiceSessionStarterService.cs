namespace Prisarix.CAE
{
    /// <summary>
    /// Задаёт логику запуска и останова сессии по сбору статистики использования программы
    /// </summary>
    public interface IUserExperienceServiceSessionStarterService
    {
        /// <summary>
        /// Subscribes to the events that start and stop the usage-statistics session.
        /// </summary>
        void HookEvents();
    }
}
