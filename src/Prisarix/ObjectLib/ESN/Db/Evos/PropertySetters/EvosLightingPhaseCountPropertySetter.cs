/*
 * Writes the phase count of the AC power consumer family as a custom enum value built from the
 * integer's decimal text, and skips negative counts.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Evos.CommonValueObjects;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    /// <summary>
    /// Установщик свойства состава ЭО для типа int в список значений ЭО "Количество фаз".
    /// </summary>
    public sealed class EvosLightingPhaseCountPropertySetter : EvosPropertySetter<int>
    {
        protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, int propertyValue)
        {
            Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
            if (propertyValue < 0)
            {
                return SettingPropertyResult.Skipped;
            }

            // For example, 3 becomes CustomEnumValue("3"). Zero is written too, since only values
            // below zero are skipped.
            evosProperties.SetValue(CommonFamilies.КаталогЭлектроприемникПеременногоТока.КоличествоФаз, new CustomEnumValue(propertyValue.ToString()));
            return SettingPropertyResult.OK;
        }
    }
}
