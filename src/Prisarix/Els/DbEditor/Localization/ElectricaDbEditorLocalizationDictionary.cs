namespace Prisarix.Els.DbEditor.Localization;

using Prisarix.Platform.Localization;

/// <summary>
/// Словарь локализации
/// </summary>
[LocalizationEnum(nameof(ElectricaDbEditorLocalizationDictionary))]
public enum ElectricaDbEditorLocalizationDictionary
{
    /// <summary>
    /// Путь в реестре с информацией об установке.
    /// </summary>
    [DefaultLocalizeValue(@"SOFTWARE\Prisarix\evviVel Электро. Редактор БД\21.0")]
    SOFTWARE_Prisarix_evviVelЭлектро_РедакторБД_4_5,
}
