namespace Prisarix.Data
{
    /// <summary>
    /// Import profile settings that column strategies can read.
    /// </summary>
    public interface IImportProfileBase
    {

        /// <summary>
        /// Путь к файлу Excel
        /// </summary>
        string ExcelFilePath { get; }

        /// <summary>
        /// Только редактировать
        /// </summary>
        bool OnlyEditTemplateMode { get; }
    }
}
