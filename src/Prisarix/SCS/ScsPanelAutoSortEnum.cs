using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Значение параметра автоматической сортировки панелей
    /// </summary>
    [Enum(AUTO_PANEL_SORT, ObjectLibScsLocalizationDictionary.SortingByPanel,
        AUTO_MULTY_PANEL_SORT, ObjectLibScsLocalizationDictionary.SortingByPanelMultiple,
        MANUAL_SORT, ObjectLibScsLocalizationDictionary.SortingByHand)]
    public enum ScsPanelAutoSortEnum
    {
        /// <summary>
        /// Сортировка панелей САЕ
        /// </summary>
        AUTO_PANEL_SORT,
        /// <summary>
        /// Сортировка группой панелей
        /// </summary>
        AUTO_MULTY_PANEL_SORT,
        /// <summary>
        /// Ручная сортировка
        /// </summary>
        MANUAL_SORT
    }
}
