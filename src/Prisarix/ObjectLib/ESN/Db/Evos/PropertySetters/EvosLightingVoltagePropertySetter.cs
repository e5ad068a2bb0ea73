/*
 * Maps a non-negative double, read as volts, onto the rated operating voltage Un of the AC power
 * consumer family. The class supplies only the target description and the volt-to-Voltage
 * conversion to NonNegativeDoublePropertySetter.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters
{
    /// <summary>
    /// Установщик свойств СБАП "напряжение" реализованный с учетом ограничений модели данных.
    /// </summary>
    public sealed class EvosLightingVoltagePropertySetter : NonNegativeDoublePropertySetter<Voltage>
    {
        protected override IExchangePropertyDescription<Voltage> PropertyDescription
        {
            get
            {
                return CommonFamilies.КаталогЭлектроприемникПеременногоТока.НоминальноеРабочееНапряжениеUn;
            }
        }

        protected override bool TryCreatePropertyValue(double propertyValue, out Voltage evosPropertyValue)
        {
            // No scaling is applied, so 230 is passed on as 230 V, and Voltage.TryCreate decides
            // success.
            return Voltage.TryCreate(ValueObjectsAccess.Volt.FromVolt(propertyValue), out evosPropertyValue);
        }
    }
}
