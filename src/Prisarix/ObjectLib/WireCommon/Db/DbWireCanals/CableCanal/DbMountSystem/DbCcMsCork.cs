/*
 * Defines the cork part of a mount set. It differs from DbCcMsPart only in its localized category
 * and display text.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Тип набора крепления «Заглушка».
    /// </summary>
    [ItemSerializable]
    public class DbCcMsCork : DbCcMsPart
    {
        /// <summary>
        /// Категория для группировки в свойствах.
        /// </summary>
        public override string Category
        {
            // Uses the same connector-element category as the angle and tee parts.
            get { return LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.КомплектацияСоединительныхЭлементов); }
        }

        /// <inheritdoc />
        public override string Text
        {
            // Takes the text from the Cork entry through Localize, and evaluates it on each read.
            get { return LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Cork); }
        }
    }
}
