using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>Словарь сообщений и подписей окна адресов моста.</summary>
[LocalizationEnum("BridgeRelayLocalizationDictionary")]
public enum BridgeRelayLocalizationDictionary
{
    /// <summary>Сообщение в журнал после успешного открытия доступа по адресу.</summary>
    [DefaultLocalizeValue("Мост для ИИ включён. Адрес MCP для ИИ-клиента: {0}")]
    МостДляИИВключёнПоАдресу_0,

    /// <summary>Сообщение в журнал об ошибке с указанием файла, где записана причина.</summary>
    [DefaultLocalizeValue("Мост для ИИ включён, но адрес MCP для ИИ-клиентов не открылся. Причина записана в {0}")]
    АдресДляИИНеОткрылся_0,

    /// <summary>Заголовок окна с адресами моста.</summary>
    [DefaultLocalizeValue("Адреса моста для ИИ")]
    АдресаМостаДляИИ,

    /// <summary>Пояснение внутри окна: как подключить ИИ-клиент.</summary>
    [DefaultLocalizeValue(
	    "Укажите адрес в настройках MCP вашего ИИ-клиента. Адреса работают только на этом "
		+ "компьютере и не меняются между запусками evviVel. Если адрес изменится, "
		+ "это окно откроется снова.")]
    КакПодключитьИИКлиент,

    /// <summary>Подпись поля с адресом Streamable HTTP.</summary>
    [DefaultLocalizeValue("Streamable HTTP")]
    АдресStreamableHttp,

    /// <summary>Подпись поля с адресом SSE.</summary>
    [DefaultLocalizeValue("SSE, если клиент не поддерживает Streamable HTTP")]
    АдресSse,

    /// <summary>Подпись поля с командой для клиентов с транспортом <c>stdio</c>.</summary>
    [DefaultLocalizeValue("Команда для клиентов stdio")]
    КомандаДляStdio,

    /// <summary>Подсказка после копирования адреса в буфер обмена.</summary>
    [DefaultLocalizeValue("Скопировано")]
    Скопировано,
    [DefaultLocalizeValue("Http")]
    Http,
    [DefaultLocalizeValue("Sse")]
    Sse,
    [DefaultLocalizeValue("Stdio")]
    Stdio,
    [DefaultLocalizeValue("URL")]
    URL,
    [DefaultLocalizeValue("URL sse")]
    URLSse,
    [DefaultLocalizeValue("Запустить cmd")]
    ЗапуститьCmd,
}
