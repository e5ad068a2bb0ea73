/*
 * Two-value enum whose attribute pairs each value with a localized label.
 */
namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

[global::Prisarix.Reflection.EnumAttribute(
    BoolEnum.True, PlatformLocalizationDictionary.Словарь_Истина,
    BoolEnum.False, PlatformLocalizationDictionary.Словарь_Ложь
)]
internal enum BoolEnum
{
    /// <summary>
    /// Declaration order gives False 0 and True 1.
    /// </summary>
    False,
    True
}
