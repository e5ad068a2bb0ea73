/*
 * Writes one name string to two properties, the predefined product name and the catalog part name,
 * so that both always carry the same text.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.Api.Model.PredefinedFamilies;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;

public sealed class EvosProductNameAndPartNamePropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // Null or empty text sets neither property. Otherwise both are set in turn with the same
        // value.
        if (string.IsNullOrEmpty(propertyValue))
        {
            return SettingPropertyResult.EmptyPropertyWasNotFilledIn;
        }

        evosProperties.SetValue(EvosFamilies.ProductName.Name, propertyValue);
        evosProperties.SetValue(CommonFamilies.КаталогИзделие.НаименованиеИзделия, propertyValue);

        return SettingPropertyResult.Success;
    }
}
