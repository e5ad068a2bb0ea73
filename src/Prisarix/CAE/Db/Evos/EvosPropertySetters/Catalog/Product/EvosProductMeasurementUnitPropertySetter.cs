/*
 * Writes a measurement unit string as a custom enum value into the catalog product unit property.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.CommonValueObjects;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;

public sealed class EvosProductMeasurementUnitPropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // Only null is skipped as optional; an empty string passes through and is written as a
        // custom enum value.
        if (propertyValue == null)
        {
            return SettingPropertyResult.OptionalSkipped;
        }

        evosProperties.SetValue(
            CommonFamilies.КаталогИзделие.ЕдиницаИзмерения,
            new CustomEnumValue(propertyValue));

        return SettingPropertyResult.Success;
    }
}
