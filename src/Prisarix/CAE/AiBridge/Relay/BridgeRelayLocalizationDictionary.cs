/*
 * Localized text about the relay's MCP addresses. It covers notices that the bridge is on at an
 * address, or that the address failed with the log location as {0}. It also covers the address
 * window's title and instructions, labels for the Streamable HTTP, SSE and stdio entries, a copied
 * notice, and short labels for the HTTP address and the stdio command.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiBridge.Relay;

[LocalizationEnum(nameof(BridgeRelayLocalizationDictionary))]
public enum BridgeRelayLocalizationDictionary
{
    [DefaultLocalizeValue("Мост для ИИ включён. Адрес MCP для ИИ-клиента: {0}")]
    МостДляИИВключёнПоАдресу_0,

    [DefaultLocalizeValue("Мост для ИИ включён, но адрес MCP для ИИ-клиентов не открылся. Причина записана в {0}")]
    АдресДляИИНеОткрылся_0,

    [DefaultLocalizeValue("Адреса моста для ИИ")]
    АдресаМостаДляИИ,

    [DefaultLocalizeValue("Укажите адрес в настройках MCP вашего ИИ-клиента. Адреса работают только на этом компьютере и не меняются между запусками evviVel. Если адрес изменится, это окно откроется снова.")]
    КакПодключитьИИКлиент,

    [DefaultLocalizeValue("Streamable HTTP")]
    АдресStreamableHttp,

    [DefaultLocalizeValue("SSE, если клиент не поддерживает Streamable HTTP")]
    АдресSse,

    [DefaultLocalizeValue("Команда для клиентов stdio")]
    КомандаДляStdio,

    [DefaultLocalizeValue("Скопировано")]
    Скопировано,
    [DefaultLocalizeValue("Адрес http")]
    АдресHttp,
    [DefaultLocalizeValue("Команда stdio")]
    КомандаStdio,
}
