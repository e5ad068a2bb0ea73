/*
 * Writes the manufacturer name string to the catalog manufacturer property through the inherited
 * string helper, which receives null or empty text unchanged.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;

public sealed class EvosManufacturerPropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        return
            SetStringPropertyValue(CommonFamilies.КаталогПроизводитель.Производитель, evosProperties, propertyValue);
    }
}
