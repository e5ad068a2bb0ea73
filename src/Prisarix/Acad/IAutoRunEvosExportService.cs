namespace Prisarix.Acad
{
    /// <summary>
    ///  Интерфейс выполняет автоматический экспорт в РБим.
    /// Подробное описание находится внутри реализации
    /// </summary>
    public interface IAutoRunEvosExportService
    {
        /// <summary>
        /// IsActiveEvosAutoTests suggests the export runs only when evos autotests are active.
        /// </summary>
        void RunAutoExport();

        bool IsActiveEvosAutoTests { get; }
    }
}
