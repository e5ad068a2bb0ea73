/*
 * Maps a non-negative double, read as watts, onto the installed power Pinst of the AC power
 * consumer catalog family. The class supplies only the target description and the watt-to-Power
 * conversion to NonNegativeDoublePropertySetter.
 */
using Evos.Api.Common.Families;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Evos.Api.Model;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    /// <summary>
    /// Установщик свойств СБАП "установленная мощность" реализованный с учетом ограничений модели данных.
    /// </summary>
    public sealed class EvosLightingInstalledPowerPropertySetter : NonNegativeDoublePropertySetter<Power>
    {
        protected override IExchangePropertyDescription<Power> PropertyDescription
        {
            get
            {
                return CommonFamilies.КаталогЭлектроприемникПеременногоТока.УстановленнаяМощностьPinst;
            }
        }

        protected override bool TryCreatePropertyValue(double propertyValue, out Power evosPropertyValue)
        {
            // No scaling is applied, so 60 is passed on as 60 W; the return value is
            // Power.TryCreate's own success flag.
            return Power.TryCreate(ValueObjectsAccess.Watt.FromWatt(propertyValue), out evosPropertyValue);
        }
    }
}
