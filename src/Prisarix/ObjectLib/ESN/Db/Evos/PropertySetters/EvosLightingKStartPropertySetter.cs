/*
 * Writes the starting-to-rated current ratio Kstart of the AC power consumer family from an
 * integer, with three outcomes. Negative input is skipped, a value that NonNegativeScalar rejects
 * is an error, and anything else is set and reported OK.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    /// <summary>
    /// Установщик свойств СБАП "отношение пускового тока к номинальному" реализованный с учетом ограничений модели данных.
    /// </summary>
    public sealed class EvosLightingKStartPropertySetter : EvosPropertySetter<int>
    {
        protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, int propertyValue)
        {
            Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
            // A negative ratio leaves the property untouched and returns Skipped rather than
            // Error.
            if (propertyValue < 0)
            {
                return SettingPropertyResult.Skipped;
            }

            if (!ValueObjectsAccess.NonNegativeScalar.TryCreate(propertyValue, out var evosPropertyValue))
            {
                // This is reached only for input of zero or more, so an Error here means the
                // scalar factory itself refused the value.
                return SettingPropertyResult.Error;
            }

            evosProperties.SetValue(CommonFamilies.КаталогЭлектроприемникПеременногоТока.ОтношениеПусковогоТокаКНоминальномуKstart, evosPropertyValue);
            return SettingPropertyResult.OK;
        }
    }
}
