using Prisarix.Platform.Localization;

namespace Prisarix.EBimTools;

/// <summary>
/// Словарь локализации.
/// </summary>
[LocalizationEnum("PrisarixEBimToolsLocalizationDictionary")]
public enum PrisarixEBimToolsLocalizationDictionary
{
    /// <summary>
    /// Ошибка создания объекта.
    /// </summary>
    [DefaultLocalizeValue("Ошибка создания объекта")]
    ОшибкаСозданияОбъекта,

    /// <summary>
    /// Создание модели отменено.
    /// </summary>
    [DefaultLocalizeValue("Создание модели отменено")]
    СозданиеМоделиОтменено,

    /// <summary>
    /// Создание Bim.
    /// </summary>
    [DefaultLocalizeValue("Создание Bim модели")]
    СозданиеBimМодели,

    /// <summary>
    /// Отправка Bim.
    /// </summary>
    [DefaultLocalizeValue("Отправка Bim модели")]
    ОтправкаBimМодели,

    /// <summary>
    /// Модель не будет выгружена.
    /// </summary>
    [DefaultLocalizeValue("Модель не будет выгружена. В проекте не обнаружены подходящие элементы.")]
    МодельНеБудетВыгружена,

    /// <summary>
    /// Ошибки, обнаруженные при создании файла.
    /// </summary>
    [DefaultLocalizeValue("В процессе создания файла были обнаружены следующие ошибки")]
    ВпроцессеСозданияФайлаБылиОбнаруженыСледующиеОшибки,

    /// <summary>
    /// Файл не может быть создан.
    /// </summary>
    [DefaultLocalizeValue("Файл не может быть создан")]
    ФайлНеМожетБытьСоздан
}
