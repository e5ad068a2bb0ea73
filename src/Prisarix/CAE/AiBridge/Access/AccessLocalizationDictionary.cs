/*
 * Localized text for the call confirmation dialog: its title, a question taking the tool title as
 * {0}, an arguments label, allow and deny buttons, and a countdown taking the seconds left as {0}.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiBridge.Access;

[LocalizationEnum(nameof(AccessLocalizationDictionary))]
public enum AccessLocalizationDictionary
{
    [DefaultLocalizeValue("Подтвердите действие ИИ")]
    ПодтвердитеДействиеИИ,

    [DefaultLocalizeValue("Внешняя программа хочет: {0}")]
    ВнешняяПрограммаХочет_0,

    [DefaultLocalizeValue("Аргументы")]
    Аргументы,

    [DefaultLocalizeValue("Разрешить")]
    Разрешить,

    [DefaultLocalizeValue("Запретить")]
    Запретить,

    [DefaultLocalizeValue("Без ответа вызов отклонится через {0} с")]
    БезОтветаВызовОтклонитсяЧерез_0,
}
