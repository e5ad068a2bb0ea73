namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс занимается инициализацией основных настроек пользователя
    /// для отчетов, таких как НП, список рабочих чертежей и т.д.
    /// </summary>
    public interface ICaeReportInitializer
    {
        /// <summary>
        /// Инициализация списка рабочих чертежей.
        /// </summary>
        void InitWorkingDrawingList();

        /// <summary>
        /// Инициализация списка прилагаемой документации.
        /// </summary>
        void InitAppliedDocsList();

        /// <summary>
        /// Инициализация области работ.
        /// </summary>
        void InitWorksScopeList();

        /// <summary>
        /// Инициализация настроек документации НП.
        /// </summary>
        void InitPenetrationReport();
    }
}
