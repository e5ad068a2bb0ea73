/*
 * Maps a catalog AC load's installed power to the Evos Pinst property, going through the
 * non-negative base setter.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;

using Prisarix.CAE.Db.Evos;
using Prisarix.Common.ValueObjects.Electricity;

using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.ACLoads;

public sealed class EvosInstalledPowerPropertySetter : EvosPropertySetters.NonNegativeDoublePropertySetter<Power>
{
    protected override IExchangePropertyDescription<Power> PropertyDescription =>
        CommonFamilies.КаталогЭлектроприемникПеременногоТока.УстановленнаяМощностьPinst;

    protected override bool TryCreatePropertyValue(double propertyValue, out Power evosPropertyValue)
    {
        // The input is multiplied by 1000 before being taken as watts: 2.5 becomes 2500 W. The
        // result of Power.TryCreate is returned unchanged.
        return Power.TryCreate(Watt.FromWatt(propertyValue * 1000), out evosPropertyValue);
    }
}
