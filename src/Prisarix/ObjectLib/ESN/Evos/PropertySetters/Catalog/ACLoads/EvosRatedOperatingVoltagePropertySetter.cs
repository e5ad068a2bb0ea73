/*
 * Turns a number into a Voltage and hands it to the shared property-setter base, which writes it
 * to the rated operating voltage property of the AC load catalog family.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;

using Prisarix.CAE.Db.Evos;
using Prisarix.Common.ValueObjects.Electricity;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.ACLoads;

public sealed class EvosRatedOperatingVoltagePropertySetter : EvosPropertySetters.NonNegativeDoublePropertySetter<Voltage>
{
    /// <summary>
    /// The base uses this to pick the target exchange property.
    /// </summary>
    protected override IExchangePropertyDescription<Voltage> PropertyDescription =>
        CommonFamilies.КаталогЭлектроприемникПеременногоТока.НоминальноеРабочееНапряжениеUn;

    /// <summary>
    /// A false result from Voltage.TryCreate is returned as is, so an invalid value reports failure
    /// instead of throwing.
    /// </summary>
    protected override bool TryCreatePropertyValue(double propertyValue, out Voltage evosPropertyValue)
    {
        // The value is taken as volts with no scaling, unlike installed power, which is scaled
        // from kilowatts.
        return Voltage.TryCreate(Volt.FromVolt(propertyValue), out evosPropertyValue);
    }
}
