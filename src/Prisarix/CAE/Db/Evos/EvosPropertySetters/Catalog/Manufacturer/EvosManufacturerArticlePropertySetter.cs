/*
 * Writes the manufacturer article string to the catalog manufacturer-article property through the
 * inherited string helper, which receives null or empty text unchanged.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;

public sealed class EvosManufacturerArticlePropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        return
            SetStringPropertyValue(CommonFamilies.КаталогПроизводитель.АртикулПроизводителя, evosProperties, propertyValue);
    }
}
