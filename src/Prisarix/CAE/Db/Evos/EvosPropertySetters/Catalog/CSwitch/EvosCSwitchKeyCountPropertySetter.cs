/*
 * Writes a switch's key count to the catalog key-count property through the inherited
 * unsigned-integer helper, passing the int unchanged, so that helper handles any negative value.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.CSwitch;

public sealed class EvosCSwitchKeyCountPropertySetter : EvosPropertySetter<int>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, int propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        return SetUIntPropertyValue(CommonFamilies.КаталогПереключатель.КоличествоКлавишПереключателя, evosProperties, propertyValue);
    }
}
