/*
 * Writes the part name string to the catalog product-name property through the inherited string
 * helper. The combined name setter writes this same property alongside the product name.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;

public sealed class EvosPartNamePropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        return
            SetStringPropertyValue(CommonFamilies.КаталогИзделие.НаименованиеИзделия, evosProperties, propertyValue);
    }
}
