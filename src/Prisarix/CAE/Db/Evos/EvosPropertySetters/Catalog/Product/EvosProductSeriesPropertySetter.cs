/*
 * Writes the product series string to the catalog product's series property through the inherited
 * string helper, which receives null or empty text unchanged.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;

public sealed class EvosProductSeriesPropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        return
            SetStringPropertyValue(CommonFamilies.КаталогИзделие.Серия, evosProperties, propertyValue);
    }
}
