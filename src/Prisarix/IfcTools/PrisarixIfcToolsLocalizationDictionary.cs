using Prisarix.Platform.Localization;

namespace Prisarix.IfcTools
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("PrisarixIfcToolsLocalizationDictionary")]
    public enum PrisarixIfcToolsLocalizationDictionary
    {
        [DefaultLocalizeValue("Впроцессе создания файла были обнаружены следующие ошибки")]
        ВпроцессеСозданияФайлаБылиОбнаруженыСледующиеОшибки,
        [DefaultLocalizeValue("Не удалось открыть файл попробуйте сделать это вручную")]
        НеУдалосьОткрытьФайл_ПопробуйтеСделатьЭтоВручную,
        [DefaultLocalizeValue("Не удалось создать модель")]
        НеУдалосьСоздатьМодель,
        [DefaultLocalizeValue("Не удалось сохранить модель по указанному пути")]
        НеУдалосьСохранитьМодельПоУказанномуПути,
        [DefaultLocalizeValue("Открыть созданный файл программой по умолчанию")]
        ОткрытьСозданныйФайлПрограммойПоУмолчанию_,
        [DefaultLocalizeValue("Ошибка создания здания")]
        ОшибкаСозданияЗдания,
        [DefaultLocalizeValue("Ошибка создания объекта")]
        ОшибкаСозданияОбъекта,
        [DefaultLocalizeValue("Ошибка создания свойств объекта")]
        ОшибкаСозданияСвойствОбъекта,
        [DefaultLocalizeValue("Создание IFC модели")]
        СозданиеIFCМодели,
        [DefaultLocalizeValue("Создание модели отменено")]
        СозданиеМоделиОтменено,
        [DefaultLocalizeValue("Территория")]
        Территория,
        [DefaultLocalizeValue("Файл не может быть создан")]
        ФайлНеМожетБытьСоздан,
    }
}
