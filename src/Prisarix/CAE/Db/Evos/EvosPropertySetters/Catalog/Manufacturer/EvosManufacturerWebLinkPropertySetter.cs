/*
 * Writes a manufacturer web link into the catalog description-page link property, wrapping it as a
 * UrlString first.
 */
using Prisarix.CAE.Db.Evos.Models;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.CommonValueObjects;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;

public sealed class EvosManufacturerWebLinkPropertySetter : EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // Null or empty text is skipped with its own result before any URL parsing. Text that
        // UrlString.TryCreate rejects returns FailedCreationSpecialValue and leaves the property
        // unset.
        if (string.IsNullOrEmpty(propertyValue))
        {
            return SettingPropertyResult.EmptyPropertyWasNotFilledIn;
        }

        if (!UrlString.TryCreate(propertyValue, out var webLink))
        {
            return SettingPropertyResult.FailedCreationSpecialValue;
        }

        evosProperties.SetValue(CommonFamilies.КаталогПроизводитель.WebСсылкаНаСтраницуСОписанием, webLink);

        return SettingPropertyResult.Success;
    }
}
