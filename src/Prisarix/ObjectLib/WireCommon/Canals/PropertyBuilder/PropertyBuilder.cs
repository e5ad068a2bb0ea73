/*
 * Supplies the localized count-per-package caption for any item that exposes a box measure unit.
 * Items packed IN_SEGMENTS are counted in pieces, and all others in metres.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.MeasureUnit;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder
{
    public class PropertyBuilder
    {
        public PropertyBuilder()
        {
        }

        /// <summary>
        /// Количество в упаковке
        /// </summary>
        public sealed class CountPerBoxText : ITextPropertyBuilder
        {
            private readonly IBoxMeasureUnit _unit;

            public CountPerBoxText(IBoxMeasureUnit unit)
            {
                // The unit is stored as given and is read on each access of Text.
                _unit = unit;
            }

            public string Text
            {
                get
                {
                    // The test is negative, so every unit except IN_SEGMENTS gets the М key, and
                    // only IN_SEGMENTS reaches the Шт key.
                    if (_unit.BoxMeasureUnit != ScsBoxMeasureUnit.IN_SEGMENTS)
                    {
                        return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Кол_воВУпаковке_М);
                    }
                    return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Кол_воВУпаковке_Шт); 
                }
            }

        }
    }
}
