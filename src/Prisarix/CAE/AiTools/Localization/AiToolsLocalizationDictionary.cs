using Prisarix.Platform.Localization;

namespace Prisarix.CAE.AiTools.Localization;

/// <summary>
/// The strings the project-wide tools' UI is localized through, with Russian
/// defaults.
/// </summary>
[LocalizationEnum (nameof (AiToolsLocalizationDictionary))]
public enum AiToolsLocalizationDictionary
{
    /// <summary>
    /// Прочитать проект.
    /// </summary>
    [DefaultLocalizeValue ("Прочитать проект")]
    ПрочитатьПроект,

    /// <summary>
    /// Проверить проект.
    /// </summary>
    [DefaultLocalizeValue ("Проверить проект")]
    ПроверитьПроект,

    /// <summary>
    /// Прочитать таблицы базы.
    /// </summary>
    [DefaultLocalizeValue ("Прочитать таблицы базы")]
    ПрочитатьТаблицыБазы,

    /// <summary>
    /// Найти в базах.
    /// </summary>
    [DefaultLocalizeValue ("Найти в базах")]
    НайтиВБазах,

    /// <summary>
    /// Прочитать запись или таблицу базы.
    /// </summary>
    [DefaultLocalizeValue ("Прочитать запись или таблицу базы")]
    ПрочитатьЗаписьИлиТаблицуБазы,

    /// <summary>
    /// Создать запись в базе.
    /// </summary>
    [DefaultLocalizeValue ("Создать запись в базе")]
    СоздатьЗаписьВБазе,

    /// <summary>
    /// Изменить запись в базе.
    /// </summary>
    [DefaultLocalizeValue ("Изменить запись в базе")]
    ИзменитьЗаписьВБазе,

    /// <summary>
    /// Записи в базе проекта.
    /// </summary>
    [DefaultLocalizeValue ("Записи в базе проекта")]
    ЧтоМодельДобавляет,

    /// <summary>
    /// Поля записей в базе проекта.
    /// </summary>
    [DefaultLocalizeValue ("Поля записей в базе проекта")]
    ЧтоМодельПравит,

    /// <summary>
    /// Пока ничего: удалять модель не умеет.
    /// </summary>
    [DefaultLocalizeValue ("Пока ничего: удалять модель не умеет")]
    ЧтоМодельУдаляет,
}
