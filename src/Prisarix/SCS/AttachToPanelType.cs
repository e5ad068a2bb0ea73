using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.SCS
{
    /// <summary>
    /// Способ подключения к панелям
    /// </summary>
    [Enum(ATTACH_ALL, ObjectLibScsLocalizationDictionary.AttachAll,
        ATTACH_SELECTABLE, ObjectLibScsLocalizationDictionary.AttachSelectable)]
    public enum AttachToPanelType
    {
        /// <summary>
        /// Подключение ко всем панелям
        /// </summary>
        ATTACH_ALL,
        /// <summary>
        /// Подключение к выбранным панелям
        /// </summary>
        ATTACH_SELECTABLE,

        // Members the callers name beyond the ones above.
        ToOrNew,
    }
}
