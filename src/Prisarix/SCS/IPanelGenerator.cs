using Prisarix.Acad;

namespace Prisarix.SCS
{
    /// <summary>
    /// Интерфейс для панельных генераторов
    /// </summary>
    public interface IPanelGenerator
    {
        /// <summary>
        /// Для проставления панелей для конкретной группы панелей
        /// </summary>
        void GeneratePanels(ScsGroupPanel groupPanel);
    }
}
