/*
 * Defines the tee part of a mount set. It overrides only the localized category and display text
 * of DbCcMsPart.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Тип набора крепления «Тройник».
    /// </summary>
    [ItemSerializable]
    public class DbCcMsTriple : DbCcMsPart
    {
        /// <summary>
        /// Категория для группировки в свойствах.
        /// </summary>
        public override string Category
        {
            // Groups the part with the other connector-element parts in the property view.
            get { return LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.КомплектацияСоединительныхЭлементов); }
        }

        /// <inheritdoc />
        public override string Text
        {
            // The text comes from the Triples entry through Localize, evaluated on each read.
            get { return LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Triples); }
        }
    }
}
