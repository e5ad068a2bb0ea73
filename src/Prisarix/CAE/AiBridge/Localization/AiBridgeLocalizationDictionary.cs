/*
 * Localized status messages for the AI bridge: switched on for an extension given as {0}, switched
 * off, already on in another window, on but with an MCP address that failed for the reason in {0},
 * and program started or failed to start, with {0}.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiBridge.Localization;

[LocalizationEnum(nameof(AiBridgeLocalizationDictionary))]
public enum AiBridgeLocalizationDictionary
{
    [DefaultLocalizeValue("Мост для ИИ включён: расширение {0} в Claude может работать с открытым проектом")]
    МостДляИИВключёнДляРасширения_0,

    [DefaultLocalizeValue("Мост для ИИ выключен")]
    МостДляИИВыключен,

    [DefaultLocalizeValue("Мост для ИИ уже включён в другом окне evviVel")]
    МостДляИИУжеВключёнВДругомОкне,

    [DefaultLocalizeValue("Мост для ИИ включён, но адрес MCP для ИИ-клиентов не открылся: {0}")]
    АдресДляИИНеОткрылсяИзЗа_0,
    [DefaultLocalizeValue("Программа запущена")]
    ПрограммаЗапущена,
    [DefaultLocalizeValue("Программа не запустилась {0}")]
    ПрограммаНеЗапустилась,
}
