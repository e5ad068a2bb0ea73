/*
 * Writes a phase count enum to the Evos catalog AC load's phase-count property as a custom enum
 * value.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;

using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.Reflection;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters.Catalog.ACLoads;

public sealed class EvosPhaseCountPropertySetter : EvosPropertySetters.EvosPropertySetter<PhaseCountEnum>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, PhaseCountEnum propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // The enum is turned into its string form by EnumManager.GetStringValue. That string is
        // the value written, so it must match an option the Evos property accepts. The base
        // helper's result is returned as is.
        return SetCustomEnumPropertyValue(CommonFamilies.КаталогЭлектроприемникПеременногоТока.КоличествоФаз,
                                          evosProperties, EnumManager.GetStringValue(propertyValue));
    }
}
