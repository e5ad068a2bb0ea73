namespace Prisarix.Data.ExportModel
{
    /// <summary>
    /// Интерфейс сервиса для выполнения экспорта ограниченной модели данных
    /// </summary>
    public interface IExportDbModelService
    {
        /// <summary>
        /// Выполнить экспорт
        /// </summary>
        void Export();
    }
}
