/*
 * Lists the AI chat's localization keys, each with a Russian default text. The enum is registered
 * under the name AiChatLocalizationDictionary, and values become text through GetLocalizedString.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiChat.Localization;

[LocalizationEnum("AiChatLocalizationDictionary")]
public enum AiChatLocalizationDictionary
{
    [DefaultLocalizeValue("Чат с ИИ")]
    ЧатСИИ,

    [DefaultLocalizeValue("Права модели в проекте")]
    ПраваМоделиВПроекте,

    [DefaultLocalizeValue("Добавлять")]
    Добавлять,

    [DefaultLocalizeValue("Править")]
    Править,

    [DefaultLocalizeValue("Удалять")]
    Удалять,

    [DefaultLocalizeValue("Можно")]
    Можно,

    [DefaultLocalizeValue("Спрашивать")]
    Спрашивать,

    [DefaultLocalizeValue("Нельзя")]
    Нельзя,

    /// <summary>
    /// {0} receives the exception message from ExternalProgramsGroup.NotSaved.
    /// </summary>
    [DefaultLocalizeValue("Права не сохранились: {0}")]
    ПраваНеСохранились_0,

    [DefaultLocalizeValue("Внешние программы")]
    ВнешниеПрограммы,

    [DefaultLocalizeValue("Разрешить подключение")]
    РазрешитьПодключение,

    /// <summary>
    /// Shown as the description under the connection flag.
    /// </summary>
    [DefaultLocalizeValue("Claude Desktop, Cursor и другие программы с MCP. Права выше действуют и для них")]
    КакиеПрограммыПодключаются,
    [DefaultLocalizeValue("Не сохранено {0}")]
    НеСохранено,
}
