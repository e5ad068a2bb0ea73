namespace Prisarix.Acad
{
    /// <summary>
    /// Интерфейс выполняет запуск всех проверок, которые реализованы
    /// внутри автотестов.
    /// Результат выполнения проверок попадает в файл резалта.
    /// </summary>
    public interface IAutoRunTestService
    {
        /// <summary>
        /// Запуск всех автотестов.
        /// </summary>
        void StartUpTests();

        /// <summary>
        /// Получает значение, указывающее, включен ли автоматический запуск автотестов.
        /// </summary>
        bool IsActiveAutoTests { get; }
    }
}
