/*
 * Parses a kilogram string into a Weight and writes it to the catalog unit-mass property.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Converters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;

public sealed class EvosProductMassInKgPropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // Null, empty, unparsable and rejected values all collapse into
        // FailedCreationSpecialValue. Values below the minimum weight are written as that minimum
        // and succeed.
        if (!StringToWeightConverter.TryConvertFromKilogram(propertyValue, out var weightProductInKg))
        {
            return SettingPropertyResult.FailedCreationSpecialValue;
        }

        evosProperties.SetValue(CommonFamilies.КаталогИзделие.МассаЕдиницы, weightProductInKg);
        return SettingPropertyResult.Success;
    }
}
