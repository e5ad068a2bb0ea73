namespace Prisarix.Utils
{
    /// <summary>
    /// Журнал импорта или экспорта данных.
    /// </summary>
    public interface IImportExportLog
    {
        /// <summary>
        /// Файл, из которого или в который шёл обмен.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Добавляет запись об объекте.
        /// </summary>
        void AddEntry(ImportExportErrorCode errCode, string objName, string msg);

        /// <summary>
        /// Удаляет все записи.
        /// </summary>
        void Clear();
    }
}
