/*
 * Defines the partition part of a mount set. It changes only the localized category and display
 * text of DbCcMsPart.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Тип набора крепления «Перегородка».
    /// </summary>
    [ItemSerializable]
    public class DbCcMsPartition : DbCcMsPart
    {
        /// <summary>
        /// Категория для группировки в свойствах.
        /// </summary>
        public override string Category
        {
            // Groups the part with the straight-section parts, not with the connector elements.
            get { return LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.КомплектацияПрямойСекции); }
        }

        /// <inheritdoc/>
        public override string Text
        {
            // The text comes from the Partition entry through Localize, evaluated on each read.
            get { return LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Partition); }
        }
    }
}
