/*
 * Supplies the localized caption for a gutter accessory unit's difference property. The caption
 * key is picked from the unit's AccessorySelectType each time Text is read.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.PropertyBuilder
{
    public class PropertyBuilder
    {
        public PropertyBuilder()
        {
        }

        /// <summary>
        /// Localized "Pass Width"
        /// </summary>
        public sealed class PassWidthText : ITextPropertyBuilder
        {
            private readonly IDbScsGcAccessoryUnit _unit;

            public PassWidthText(IDbScsGcAccessoryUnit unit)
            {
                // The unit is stored as given and is first read when Text is requested.
                _unit = unit;
            }

            public string Text
            {
                get 
                {
                    // SEL_DELH_W selects the height-difference key and SEL_DELW_H the
                    // width-difference key. Every other selection type falls back to the generic
                    // Перепад_Мм caption.
                    if (_unit.AccessorySelectType == DbGcMsAcceesorySelectType.SEL_DELH_W)
                    {
                        return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ПерепадВысотыЛотка_Мм);
                    }
                    else if (_unit.AccessorySelectType == DbGcMsAcceesorySelectType.SEL_DELW_H)
                    {
                        return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ПерепадШириныЛотка_Мм);
                    }
                    else
                    {
                        return LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Перепад_Мм);
                    }
                }
            }
        }        
    }
}
