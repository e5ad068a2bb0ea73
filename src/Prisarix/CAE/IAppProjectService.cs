using Prisarix.Studio.Solution;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс предоставляет доступ к методам для работы с проектами.
    /// </summary>
    public interface IAppProjectService
    {
        /// <summary>
        /// Загрузка проекта по полному пути к папке проекта с расширением.
        /// </summary>
        void LoadData(string fullPath);

        /// <summary>
        /// Сохранение проекта.
        /// </summary>
        void SaveData(string fullPath);

        /// <summary>
        /// Создать параметры конфигурации для нового проекта.
        /// </summary>
        void CreateDefaultConfiguration(string fullPath);
    }
}
