/*
 * Defines the plain-angle part of a mount set, which adds only a localized category and text. It
 * is serialized under the name DbCcMsBend, which is the class name of the vertical-angle part.
 * That part is itself serialized as DbCcMsVerticalBend.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Тип набора крепления «Угол».
    /// </summary>
    [ItemSerializable(Name = "DbCcMsBend")]
    public class DbCcMsPlainBend : DbCcMsPart
    {
        /// <summary>
        /// Категория для группировки в свойствах.
        /// </summary>
        public override string Category
        {
            // Shares the connector-element category with the other fitting parts.
            get { return LocalizationManager.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.КомплектацияСоединительныхЭлементов); }
        }

        /// <inheritdoc />
        public override string Text
        {
            // The text comes from the Bend entry through Localize, evaluated on each read.
            get { return LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Bend); }
        }
    }
}
