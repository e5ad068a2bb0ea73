/*
 * Splits a climate designation string at its first digit and writes the two halves to two catalog
 * properties of the exchange record. For example, "AB12" gives "AB" for the climate version and
 * "12" for the placement category.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.CommonValueObjects;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;

/// <inheritdoc />
public sealed class EvosClimateMakingPropertySetter : EvosPropertySetter<ClimateTable>
{
    /// <inheritdoc />
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, ClimateTable propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

        // A null object or an empty Climate returns EmptyPropertyWasNotFilledIn, and neither
        // property is touched.
        if (propertyValue == null || string.IsNullOrEmpty(propertyValue.Climate))
        {
            return SettingPropertyResult.EmptyPropertyWasNotFilledIn;
        }

        string input = propertyValue.Climate;
        // After the loop this is the index of the first digit, or input.Length when there is none;
        // for "AB12" it ends at 2.
        int numberStartIndex = 0;

        // Поиск начала числовой части строки
        while (numberStartIndex < input.Length && !char.IsDigit(input[numberStartIndex]))
        {
            numberStartIndex++;
        }

        string letterPart = input.Substring(0, numberStartIndex);
        // Takes everything from the first digit on, not only digits, so "AB1.5" gives "1.5". It is
        // empty when the string has no digit, and the letter part is empty when the string starts
        // with a digit.
        string numberPart = input[numberStartIndex..];

        evosProperties.SetValue(CommonFamilies.КаталогКлиматическоеИсполнение.КлиматическоеИсполнение, new CustomEnumValue(letterPart ?? string.Empty));
        evosProperties.SetValue(CommonFamilies.КаталогКлиматическоеИсполнение.КатегорияРазмещения, new CustomEnumValue(numberPart ?? string.Empty));
        return SettingPropertyResult.Success;
    }
}
