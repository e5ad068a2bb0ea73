/*
 * Writes a pole count into the AC equipment pole-count custom-enum property, using the socket pole
 * label without neutral or earth; for example, 3 is written as "3P".
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Converters;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.AcElectricalEquipment;

public sealed class EvosNumbersOfPolesPropertySetter : EvosPropertySetter<int>
{
    protected override SettingPropertyResult SetEvosProperty(
        IExchangePropertyValues evosProperties,
        int propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // Negative counts are refused with their own result. Zero passes this check and reaches
        // Represent, which turns it into an empty string.
        if (propertyValue < 0)
        {
            return SettingPropertyResult.NegativeValueWasNotFilledIn;
        }

        return SetCustomEnumPropertyValue(
            CommonFamilies.КаталогЭлектрооборудованиеПеременногоТока.КоличествоПолюсов,
            evosProperties,
            EvosSocketPolesPropertyStringRepresentation.Represent(propertyValue, false, false));
    }
}
