/*
 * Writes an opening form enum value as text into the graphic opening-form custom-enum property,
 * using the inherited custom-enum helper.
 */
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Db.DbDevice.Opening;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;

public sealed class EvosOpeningFormPropertySetter : EvosPropertySetter<OpeningForm>
{
    protected override SettingPropertyResult SetEvosProperty(
        IExchangePropertyValues evosProperties,
        OpeningForm propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // The member name from ToString() is used only when the enum lookup returns null, so
        // members without an attached string value are still written.
        var valueToConvert = Reflection.EnumManager.GetStringValue(propertyValue) // Из описания
                     ?? propertyValue.ToString(); // Из названия

        return SetCustomEnumPropertyValue(
            GraphicFamilies.OpeningFormDefinition.ФормаПроходки,
            evosProperties,
            valueToConvert);
    }
}
