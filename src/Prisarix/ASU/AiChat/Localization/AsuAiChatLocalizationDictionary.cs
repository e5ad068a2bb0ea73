/*
 * Declares the chat's localizable strings as enum members, and each attribute gives the default
 * text stored under the dictionary key named on the enum.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AiChat.Localization;

[LocalizationEnum("AsuAiChatLocalizationDictionary")]
public enum AsuAiChatLocalizationDictionary
{
    [DefaultLocalizeValue("Чат с ИИ")]
    ЧатСИИ,

    [DefaultLocalizeValue("evviVel BIM АСУ")]
    НазваниеПродукта,

    /// <summary>
    /// Each rights entry pairs a short label with a member that describes it, and the same pattern
    /// repeats for adding, editing and deleting.
    /// </summary>
    [DefaultLocalizeValue("Права модели в проекте")]
    ПраваМоделиВПроекте,
    [DefaultLocalizeValue("Добавлять")]
    Добавлять,
    [DefaultLocalizeValue("Приборы, комплексы, шкафы, связи, уровни, планы, помещения и записи в базе")]
    ЧтоМодельДобавляет,
    [DefaultLocalizeValue("Править")]
    Править,
    [DefaultLocalizeValue("Переименование, перенос, замена прибора, порты, кабели и расстановка на плане")]
    ЧтоМодельПравит,
    [DefaultLocalizeValue("Удалять")]
    Удалять,
    [DefaultLocalizeValue("Удаление, отключение сигналов, разрыв связей и снятие с плана")]
    ЧтоМодельУдаляет,

    /// <summary>
    /// These three values are plain words with no placeholders, so they can be shown as they are.
    /// </summary>
    [DefaultLocalizeValue("Можно")]
    Можно,
    [DefaultLocalizeValue("Спрашивать")]
    Спрашивать,
    [DefaultLocalizeValue("Нельзя")]
    Нельзя,

    [DefaultLocalizeValue("Внешние программы")]
    ВнешниеПрограммы,
    [DefaultLocalizeValue("Разрешить подключение")]
    РазрешитьПодключение,
    [DefaultLocalizeValue("Claude Desktop, Cursor и другие программы с MCP. Права выше действуют и для них")]
    КакиеПрограммыПодключаются,
    /// <summary>
    /// The text holds a composite-format placeholder, so the caller must format it with exactly one
    /// argument, otherwise {0} stays in the output or formatting fails.
    /// </summary>
    [DefaultLocalizeValue("Права не сохранились: {0}")]
    ПраваНеСохранились_0,
}
