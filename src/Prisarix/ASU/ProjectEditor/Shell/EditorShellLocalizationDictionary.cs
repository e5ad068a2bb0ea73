using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Тексты интерфейса редактора.
/// </summary>
[LocalizationEnum(nameof(EditorShellLocalizationDictionary))]
public enum EditorShellLocalizationDictionary
{
    /// <summary>
    /// Удалить
    /// </summary>
    [DefaultLocalizeValue("Удалить")]
    Удалить,

    /// <summary>
    /// Не удалось удалить «{0}»: на него есть ссылки
    /// </summary>
    [DefaultLocalizeValue("Не удалось удалить «{0}»: на него есть ссылки")]
    НеУдалосьУдалить,

    /// <summary>
    /// Удалить выбранное: {0}?
    /// </summary>
    [DefaultLocalizeValue("Удалить выбранное: {0}?")]
    УдалитьВыбранное_0,

    /// <summary>
    /// Удалить выбранное со всем содержимым: {0}?
    /// </summary>
    [DefaultLocalizeValue("Удалить выбранное со всем содержимым: {0}?")]
    УдалитьВыбранноеСоВсемСодержимым_0,

    /// <summary>
    /// и ещё {0}
    /// </summary>
    [DefaultLocalizeValue("и ещё {0}")]
    ИЕщё_0,

    /// <summary>
    /// Отменить
    /// </summary>
    [DefaultLocalizeValue("Отменить")]
    Отменить,

    /// <summary>
    /// Отменить последнее изменение проекта (Ctrl+Z)
    /// </summary>
    [DefaultLocalizeValue("Отменить последнее изменение проекта (Ctrl+Z)")]
    ОтменитьИзменение,

    /// <summary>
    /// Повторить
    /// </summary>
    [DefaultLocalizeValue("Повторить")]
    Повторить,

    /// <summary>
    /// Повторить отмененное изменение (Ctrl+Y)
    /// </summary>
    [DefaultLocalizeValue("Повторить отмененное изменение (Ctrl+Y)")]
    ПовторитьИзменение,

    /// <summary>
    /// Не удалось отменить или повторить изменение: проект изменился. История изменений очищена
    /// </summary>
    [DefaultLocalizeValue("Не удалось отменить или повторить изменение: проект изменился. История изменений очищена")]
    НеУдалосьОтменить,

    /// <summary>
    /// Выбрано: {0}
    /// </summary>
    [DefaultLocalizeValue("Выбрано: {0}")]
    Выбрано,

    /// <summary>
    /// Свойства
    /// </summary>
    [DefaultLocalizeValue("Свойства")]
    Свойства,

    /// <summary>
    /// Проверки
    /// </summary>
    [DefaultLocalizeValue("Проверки")]
    Проверки,

    /// <summary>
    /// Показать ошибки проекта
    /// </summary>
    [DefaultLocalizeValue("Показать ошибки проекта")]
    ПоказатьОшибкиПроекта,

    /// <summary>
    /// Что проверять
    /// </summary>
    [DefaultLocalizeValue("Что проверять")]
    ЧтоПроверять,

    /// <summary>
    /// Показать в базе
    /// </summary>
    [DefaultLocalizeValue("Показать в базе")]
    ПоказатьВБазе,

    /// <summary>
    /// Открыть запись базы, в которой исправляют ошибку
    /// </summary>
    [DefaultLocalizeValue("Открыть запись базы, в которой исправляют ошибку")]
    ОткрытьЗаписьБазыСОшибкой,

    /// <summary>
    /// Ошибок нет
    /// </summary>
    [DefaultLocalizeValue("Ошибок нет")]
    ОшибокНет,

    /// <summary>
    /// Все проверки выключены. Включите нужные в «Что проверять»
    /// </summary>
    [DefaultLocalizeValue("Все проверки выключены. Включите нужные в «Что проверять»")]
    ПроверкиВыключены,

    /// <summary>
    /// Найти
    /// </summary>
    [DefaultLocalizeValue("Найти")]
    Найти,

    /// <summary>
    /// Найти строку по тексту, в свёрнутых ветвях тоже (Ctrl+F). Esc — очистить
    /// </summary>
    [DefaultLocalizeValue("Найти строку по тексту, в свёрнутых ветвях тоже (Ctrl+F). Esc — очистить")]
    НайтиСтрокуПоТексту,

    /// <summary>
    /// Предыдущее совпадение (Shift+Enter)
    /// </summary>
    [DefaultLocalizeValue("Предыдущее совпадение (Shift+Enter)")]
    ПредыдущееСовпадение,

    /// <summary>
    /// Следующее совпадение (Enter)
    /// </summary>
    [DefaultLocalizeValue("Следующее совпадение (Enter)")]
    СледующееСовпадение,

    /// <summary>
    /// {0} из {1}
    /// </summary>
    [DefaultLocalizeValue("{0} из {1}")]
    НомерИз_0_1,

    /// <summary>
    /// Найдено: {0}
    /// </summary>
    [DefaultLocalizeValue("Найдено: {0}")]
    Найдено_0,

    /// <summary>
    /// Не найдено
    /// </summary>
    [DefaultLocalizeValue("Не найдено")]
    НеНайдено,

    /// <summary>
    /// Подсказки
    /// </summary>
    [DefaultLocalizeValue("Подсказки")]
    Подсказки,

    /// <summary>
    /// Подсказки по окну и порядку работы
    /// </summary>
    [DefaultLocalizeValue("Подсказки по окну и порядку работы")]
    ПоказатьПодсказки,

    /// <summary>
    /// Порядок работы
    /// </summary>
    [DefaultLocalizeValue("Порядок работы")]
    ПорядокРаботы,

    /// <summary>
    /// Проект заполняют по вкладкам слева направо. Вкладка меняет дерево, центр окна и кнопки
    /// </summary>
    [DefaultLocalizeValue("Проект заполняют по вкладкам слева направо. Вкладка меняет дерево, центр окна и кнопки")]
    ПодсказкаВкладок,

    /// <summary>
    /// Команды
    /// </summary>
    [DefaultLocalizeValue("Команды")]
    Команды,

    /// <summary>
    /// Кнопки вкладки. Многие работают со строкой, выбранной в дереве, и есть в ее меню по правой кнопке мыши
    /// </summary>
    [DefaultLocalizeValue("Кнопки вкладки. Многие работают со строкой, выбранной в дереве, и есть в ее меню по правой кнопке мыши")]
    ПодсказкаКоманд,

    /// <summary>
    /// Ошибки проекта. Щелчок по ошибке ведет к ее строке. Посмотрите их перед выпуском документов
    /// </summary>
    [DefaultLocalizeValue("Ошибки проекта. Щелчок по ошибке ведет к ее строке. Посмотрите их перед выпуском документов")]
    ПодсказкаПроверок,

    /// <summary>
    /// Свойства выбранной строки. Значения меняют прямо здесь
    /// </summary>
    [DefaultLocalizeValue("Свойства выбранной строки. Значения меняют прямо здесь")]
    ПодсказкаСвойств,

    /// <summary>
    /// Щелкните по вкладке, чтобы увидеть ее подсказки. Щелчок в другом месте или Esc закроет их
    /// </summary>
    [DefaultLocalizeValue("Щелкните по вкладке, чтобы увидеть ее подсказки. Щелчок в другом месте или Esc закроет их")]
    КакЗакрытьПодсказки,
    [DefaultLocalizeValue("Заданных проверок нет")]
    ЗаданныхПроверокНет,
    [DefaultLocalizeValue("Ничего не найдено")]
    НичегоНеНайдено,
    [DefaultLocalizeValue("Удалить записи")]
    УдалитьЗаписи,
    [DefaultLocalizeValue("Удалить позиции")]
    УдалитьПозиции,
}
