/*
 * Lists UI message keys, pairing each enum member with its default text in a DefaultLocalizeValue
 * attribute. The mostly Russian texts cover memory warnings, update checks, command and memory
 * statistics, error reports and feedback.
 */
namespace Prisarix.Platform.UI.Localization;

using Prisarix.Platform.Localization;

/// <summary>
/// nameof keeps this attribute's string equal to the enum's name, so renaming the enum changes both
/// together.
/// </summary>
[LocalizationEnum(nameof(PlatformUILocalizationDictionary))]
public enum PlatformUILocalizationDictionary
{
  /// <summary>
  /// Values run from 0x0 to 0x38 with no gaps or repeats, so a member appended after
  /// ПоделитесьСвоейИстороной would take 0x39. Member names mostly spell out the default text, with
  /// punctuation and spaces turned into underscores or dropped. For example, Внимание_ stands for a
  /// text ending in an exclamation mark.
  /// </summary>
  [DefaultLocalizeValue("Внимание!")]
  Внимание_=
    0x0,   
  
  /// <summary>
  /// 0x1 to 0x4 hold out-of-memory and low-memory texts, including advice for 32-bit systems
  /// without extended application memory.
  /// </summary>
  [DefaultLocalizeValue("Недостаточно памяти для завершения операции!")]
  OutOfMemory=
    0x1,
  
  [DefaultLocalizeValue("Заканчивается доступный объем памяти для приложения. Рекомендуем сохранить проект и перезапустить приложение.")]
  ЗаканчиваетсяДоступныйОбъемПамятиДляПриложения_РекомендуемСохранитьПроектИПерезапуститьПриложение_=
    0x2,
  
  [DefaultLocalizeValue("Используется 32-разрядная операционная система без включенной поддержки расширения оперативной памяти приложения до 3 Гб")]
  Используется32_разряднаяОперационнаяСистемаБезВключеннойПоддержкиРасширенияОперативнойПамятиПриложенияДо3Гб=
    0x3,
  
  [DefaultLocalizeValue("Рекомендуем включить поддержку расширения доступной оперативной памяти.")]
  РекомендуемВключитьПоддержкуРасширенияДоступнойОперативнойПамяти_=
    0x4,
  
  [DefaultLocalizeValue("Не показывать больше")]
  НеПоказыватьБольше=
    0x5,
  
  [DefaultLocalizeValue("Проверка что минимальный размер у окон задан не прошла")]
  ПроверкаЧтоМинимальныйРазмерУОконЗаданНеПрошла=
    0x6,
  
  /// <summary>
  /// 0x7 and 0x9 carry almost the same text, but 0x9 ends in a space that shows up in any output
  /// built from it.
  /// </summary>
  [DefaultLocalizeValue("Вы используете последнюю версию программы")]
  ВыИспользуетеПоследнююВерсиюПрограммы=
    0x7,
  
  [DefaultLocalizeValue("Ошибка обновления")]
  ОшибкаОбновления=
    0x8,
  
  [DefaultLocalizeValue("Вы используете последнюю версию приложения ")]
  ВыИспользуетеПоследнююВерсиюПриложения=
    0x9,
  
  /// <summary>
  /// The {0} placeholder is filled only when the text goes through a format call with one argument;
  /// otherwise the braces appear literally.
  /// </summary>
  [DefaultLocalizeValue("Проверка наличия обновлений {0}")]
  ПроверкаНаличияОбновлений_0_=
    0xA,
  
  /// <summary>
  /// 0xB to 0x21 are labels for a statistics view: per-command averages, launch counts, WoObject
  /// and DoObject counts, memory use in megabytes, weak-reference counts, a filter and a clear
  /// action.
  /// </summary>
  [DefaultLocalizeValue("Статистика")]
  Статистика=
    0xB,
  
  [DefaultLocalizeValue("Усредненные данные по командам")]
  УсредненныеДанныеПоКомандам=
    0xC,
  
  [DefaultLocalizeValue("Имя команды")]
  ИмяКоманды=
    0xD,
  
  [DefaultLocalizeValue("Количество запусков")]
  КоличествоЗапусков=
    0xE,
  
  [DefaultLocalizeValue("Создано WoObject")]
  СозданоWoObject=
    0xF,
  
  [DefaultLocalizeValue("Удалено WoObject")]
  УдаленоWoObject=
    0x10,
  
  [DefaultLocalizeValue("Создано DoObject")]
  СозданоDoObject=
    0x11,
  
  [DefaultLocalizeValue("Удалено DoObject")]
  УдаленоDoObject=
    0x12,
  
  [DefaultLocalizeValue("Использовано памяти (Всего), Мб")]
  ИспользованоПамяти_Всего__Мб=
    0x13,
  
  [DefaultLocalizeValue("Использовано памяти (Мин), Мб")]
  ИспользованоПамяти_Мин__Мб=
    0x14,
  
  [DefaultLocalizeValue("Использовано памяти (Макс), Мб")]
  ИспользованоПамяти_Макс__Мб=
    0x15,
  
  [DefaultLocalizeValue("Использовано памяти (Ср), Мб")]
  ИспользованоПамяти_Ср__Мб=
    0x16,
  
  [DefaultLocalizeValue("Использовано managed памяти (Ср), Мб")]
  ИспользованоManagedПамяти_Ср__Мб=
    0x17,
  
  [DefaultLocalizeValue("Использовано unmanaged памяти (Ср), Мб")]
  ИспользованоUnmanagedПамяти_Ср__Мб=
    0x18,
  
  [DefaultLocalizeValue("Стек комманд")]
  СтекКомманд=
    0x19,
  
  [DefaultLocalizeValue("Использовано памяти до запуска, Мб")]
  ИспользованоПамятиДоЗапуска_Мб=
    0x1A,
  
  [DefaultLocalizeValue("Использовано памяти после запуска, Мб")]
  ИспользованоПамятиПослеЗапуска_Мб=
    0x1B,
  
  [DefaultLocalizeValue("Использовано памяти, Мб")]
  ИспользованоПамяти_Мб=
    0x1C,
  
  [DefaultLocalizeValue("Использовано managed памяти, Мб")]
  ИспользованоManagedПамяти_Мб=
    0x1D,
  
  [DefaultLocalizeValue("Использовано unmanaged памяти, Мб")]
  ИспользованоUnmanagedПамяти_Мб=
    0x1E,
  
  [DefaultLocalizeValue("Количество слабых ссылок")]
  КоличествоСлабыхСсылок=
    0x1F,
  
  [DefaultLocalizeValue("Фильтр:")]
  Фильтр_=
    0x20,
  
  [DefaultLocalizeValue("Очистить ссылки")]
  ОчиститьСсылки=
    0x21,
  
  /// <summary>
  /// 0x22 and 0x23 repeat the low-memory warning as a caption and a body; the two leading spaces of
  /// 0x23 are part of its text.
  /// </summary>
  [DefaultLocalizeValue("Предупреждение: Заканчивается объем доступной памяти приложения")]
  Предупреждение_ЗаканчиваетсяОбъемДоступнойПамятиПриложения=
    0x22,
  
  [DefaultLocalizeValue("  Заканчивается объем доступной памяти приложения. Рекомендуем сохранить проект и перезапустить программу.")]
  ЗаканчиваетсяОбъемДоступнойПамятиПриложения_РекомендуемСохранитьПроектИПерезапуститьПрограмму_=
    0x23,
  
  /// <summary>
  /// 0x24 to 0x32 are texts for the error report form: sending the command stack, e-mail and
  /// comment fields, and viewing the report contents.
  /// </summary>
  [DefaultLocalizeValue("Отправить разработчикам стэк команд")]
  ОтправитьРазработчикамСтэкКоманд=
    0x24,
  
  [DefaultLocalizeValue("Отправка сообщения об ошибке")]
  ОтправкаСообщенияОбОшибке=
    0x25,
  
  [DefaultLocalizeValue("Ваш e-mail для обратной связи")]
  ВашE_mailДляОбратнойСвязи=
    0x26,
  
  [DefaultLocalizeValue("Комментарий к ошибке")]
  КомментарийКОшибке=
    0x27,
  
  [DefaultLocalizeValue("Отправить")]
  Отправить=
    0x28,
  
  [DefaultLocalizeValue("Отчет об ошибке")]
  ОтчетОбОшибке=
    0x29,
  
  /// <summary>
  /// This name uses a different verb form from its text, which shows that names act as keys and
  /// need not match the text.
  /// </summary>
  [DefaultLocalizeValue("Последние использовавшиеся конфигурации")]
  ПоследниеИспользуемыеКонфигурации=
    0x2A,
  
  [DefaultLocalizeValue("Пожелание или отзыв")]
  ПожеланиеИлиОтзыв=
    0x2B,
  
  [DefaultLocalizeValue("Отправить отзыв разработчикам")]
  ОтправитьОтзывРазработчикам=
    0x2C,
  
  /// <summary>
  /// The name drops the {0} placeholder, but the text still expects one format argument, the
  /// maximum length.
  /// </summary>
  [DefaultLocalizeValue("Максимальная длина отзыва {0} символов")]
  МаксимальнаяДлинаОтзыва_Символов=
    0x2D,
  
  [DefaultLocalizeValue("Отправить сообщение об ошибке разработчикам?")]
  ОтправитьСообщениеОбОшибкеРазработчикам_=
    0x2E,
  
  [DefaultLocalizeValue("В программе произошла ошибка. Приносим свои извинения.")]
  ВПрограммеПроизошлаОшибка_ПриносимСвоиИзвинения_=
    0x2F,
    
  [DefaultLocalizeValue("Вы можете оставить нам адрес своей электронной почты, чтобы мы могли сообщить вам о ходе работ над этой ошибкой, либо связаться с вами в случае если у нас возникнут вопросы к вам.")]  
  ВыМожетеОставитьНамАдресСвоейЭлектроннойПочты_=
    0x30,
  
  [DefaultLocalizeValue("Также вы можете дополнить сообщение об ошибке комментарием, например, порядок действий вызывающих эту ошибку.")]  
  ТакЖеВыМожетеДополнитьСообщение=
    0x31,
  
  [DefaultLocalizeValue("Показать содержимое отчета об ошибке")]
  ПоказатьСодержимоеОтчетаОбОшибке=
    0x32,
    /// <summary>
    /// 0x33 to 0x35 have English default texts, unlike most members.
    /// </summary>
    [DefaultLocalizeValue("Caption information")]
    Caption_Information = 0x33,
    [DefaultLocalizeValue("Error")]
    Error = 0x34,
    [DefaultLocalizeValue("Not enough memory")]
    NotEnoughMemory = 0x35,
    [DefaultLocalizeValue("_________")]
    _________ = 0x36,
    [DefaultLocalizeValue("Вы контактировали")]
    ВыКонтактировали = 0x37,
    [DefaultLocalizeValue("Поделитесь своей истороной")]
    ПоделитесьСвоейИстороной = 0x38,
}
