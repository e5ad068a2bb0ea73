/*
 * Defines the vertical-angle part of a mount set. It adds only a localized category and display
 * text to DbCcMsPart. It is serialized under the name DbCcMsVerticalBend rather than under its
 * class name.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Тип набора крепления «Вертикальный угол».
    /// </summary>
    [ItemSerializable(Name = "DbCcMsVerticalBend")]
    public class DbCcMsBend : DbCcMsPart
    {
        /// <summary>
        /// Категория для группировки в свойствах.
        /// </summary>
        public override string Category
        {
            // Places the part with the other connector-element parts when properties are grouped.
            get { return LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.КомплектацияСоединительныхЭлементов); }
        }

        /// <inheritdoc />
        public override string Text
        {
            // The display text is computed on each read rather than stored.
            get { return LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.ВертикальныйУгол); }
        }
    }
}
