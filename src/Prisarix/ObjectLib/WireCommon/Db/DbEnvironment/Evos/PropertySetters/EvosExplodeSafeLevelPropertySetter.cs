using System;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.CommonValueObjects;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.Guard;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;

/// <inheritdoc />
public sealed class EvosExplodeSafeLevelPropertySetter : EvosPropertySetter<ExplodeSafeLevel>
{
    /// <inheritdoc />
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, ExplodeSafeLevel propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

        // A null record disables the concept instead of leaving it unassigned.
        if (propertyValue == null)
        {
            return SettingPropertyResult.EmptyPropertyWasNotFilledIn;
        }

        // All five properties are written on every call, and the result is OK even when a value
        // resolves to null. Enum values that resolve to null are written as empty strings.
        SetExplosionType(evosProperties, propertyValue.ExplType);
        SetCategoryExplosiveMixture(evosProperties, propertyValue.ExplMixCategory);
        SetMarkingOfExplosionProtection(evosProperties, propertyValue.SafeLevelName);
        SetGroupExplosiveMixture(evosProperties, propertyValue.ExplGroup);
        SetExplosionProtectionLevel(evosProperties, propertyValue.ExplLevel);
        return SettingPropertyResult.Success;
    }

    /// <summary>
    ///     Задает значение свойства
    /// </summary>
    /// <param name="cdsPropertyValues">Значения свойства ЦедСистемы для установки новых значений</param>
    /// <param name="value">Значение свойства</param>
    private static void SetExplosionType(IExchangePropertyValues cdsPropertyValues, EnvExplosionTypeEnum value)
    {
        string lpValue = EnumManager.GetStringValue(value);

        if (lpValue != null)
        {
            // Keeps only the text before the first space. For example, "x abc" becomes "x". A
            // string with no space is kept whole, and null stays null.
            int spaceIndex = lpValue.IndexOf(' ');
            lpValue = spaceIndex == -1 ? lpValue : lpValue.Substring(0, spaceIndex);
        }

        cdsPropertyValues.SetValue(CommonFamilies.КаталогВзрывозащита.ВидВзрывозащиты, new CustomEnumValue(lpValue ?? string.Empty));
    }

    /// <summary>
    ///     Задает значение свойства
    /// </summary>
    /// <param name="cdsPropertyValues">Значения свойства ЦедСистемы для установки новых значений</param>
    /// <param name="value">Значение свойства</param>
    private static void SetCategoryExplosiveMixture(IExchangePropertyValues cdsPropertyValues, EnvExplosionMixtureCategoryEnum value)
    {
        cdsPropertyValues.SetValue(CommonFamilies.КаталогВзрывозащита.ГруппаЭлектрооборудования, new CustomEnumValue(EnumManager.GetStringValue(value) ?? string.Empty));
    }

    /// <summary>
    ///     Задает значение свойства
    /// </summary>
    /// <param name="cdsPropertyValues">Значения свойства ЦедСистемы для установки новых значений</param>
    /// <param name="value">Значение свойства</param>
    private static void SetMarkingOfExplosionProtection(IExchangePropertyValues cdsPropertyValues, string value)
    {
        // The marking is passed as the raw string, not wrapped in CustomEnumValue, and may be
        // null.
        cdsPropertyValues.SetValue(CommonFamilies.КаталогВзрывозащита.МаркировкаВзрывозащиты, value);
    }

    /// <summary>
    ///     Задает значение свойства
    /// </summary>
    /// <param name="cdsPropertyValues">Значения свойства ЦедСистемы для установки новых значений</param>
    /// <param name="value">Значение свойства</param>
    private static void SetGroupExplosiveMixture(IExchangePropertyValues cdsPropertyValues, EnvExplosionMixtureGroupEnum value)
    {
        // Replaces the leading letter of "T1".."T6" with the first character of the catalog's
        // first valid temperature class. For example, if that value starts with "X", "T3" becomes
        // "X3". The catalog list must not be empty.
        string lpStr = ForceReplaceFirstLetter(
            EnumManager.GetStringValue(value),
            CommonFamilies.КаталогВзрывозащита.ТемпературныйКласс.RangeValidValues[0]);
        cdsPropertyValues.SetValue(CommonFamilies.КаталогВзрывозащита.ТемпературныйКласс, new CustomEnumValue(lpStr ?? string.Empty));
    }

    /// <summary>
    /// Returns the input unchanged when either string is null or empty. Only the first character is
    /// swapped, so a one-character input becomes just the reference letter.
    /// </summary>
    private static string? ForceReplaceFirstLetter(string? input, string reference)
    {
        if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(reference))
        {
            return input;
        }

        string firstLetter = reference[0].ToString();
        return firstLetter + input[1..];

    }

    /// <summary>
    ///     Задает значение свойства
    /// </summary>
    /// <param name="cdsPropertyValues">Значения свойства ЦедСистемы для установки новых значений</param>
    /// <param name="value">Значение свойства</param>
    private static void SetExplosionProtectionLevel(IExchangePropertyValues cdsPropertyValues, EnvExplosionLevelEnum value)
    {
        cdsPropertyValues.SetValue(CommonFamilies.КаталогВзрывозащита.УровеньВзрывозащиты, new CustomEnumValue(EnumManager.GetStringValue(value) ?? string.Empty));
    }
}
