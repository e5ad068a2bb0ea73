/*
 * Supplies the target property and the number-to-Current conversion for the inherited
 * NonNegativeDoublePropertySetter flow. The value is read as amperes, and Current.TryCreate
 * decides whether it is accepted, reporting a rejection through its false return.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Electricity;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;

public sealed class EvosAcEquipmentRatedCurrentPropertySetter : NonNegativeDoublePropertySetter<Current>
{
    protected override IExchangePropertyDescription<Current> PropertyDescription
        => CommonFamilies.КаталогЭлектрооборудованиеПеременногоТока.НоминальныйТокIn;

    protected override bool TryCreatePropertyValue(double propertyValue, out Current evosPropertyValue) =>
        Current.TryCreate(ValueObjectsAccess.Ampere.FromAmpere(propertyValue), out evosPropertyValue);
}
