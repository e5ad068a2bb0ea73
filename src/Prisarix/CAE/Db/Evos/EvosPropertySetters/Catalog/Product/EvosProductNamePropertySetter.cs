/*
 * Writes the product name string to the predefined product-name property through the inherited
 * string helper, leaving the catalog part name untouched.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.Api.Model.PredefinedFamilies;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;

public sealed class EvosProductNamePropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        return
            SetStringPropertyValue(EvosFamilies.ProductName.Name, evosProperties, propertyValue);
    }
}
