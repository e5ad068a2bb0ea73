/*
 * Supplies the target property and the number-to-Voltage conversion for the inherited
 * NonNegativeDoublePropertySetter flow. The value is read as volts, and Voltage.TryCreate decides
 * whether it is accepted, reporting a rejection through its false return.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;

public sealed class EvosAcEquipmentVoltagePropertySetter : NonNegativeDoublePropertySetter<Voltage>
{
    protected override IExchangePropertyDescription<Voltage> PropertyDescription
        => CommonFamilies.КаталогЭлектрооборудованиеПеременногоТока.НоминальноеРабочееНапряжениеUn;

    protected override bool TryCreatePropertyValue(double propertyValue, out Voltage evosPropertyValue) =>
        Voltage.TryCreate(ValueObjectsAccess.Volt.FromVolt(propertyValue), out evosPropertyValue);
}
