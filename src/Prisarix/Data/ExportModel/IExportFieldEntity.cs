namespace Prisarix.Data.ExportModel
{
    /// <summary>
    ///  Интерфейс для проверки является ли поле внешним
    /// </summary>
    public interface IExportFieldEntity
    {
        /// <summary>
        /// Внешнее
        /// </summary>
        bool IsReference { get; set; }
    }
}
