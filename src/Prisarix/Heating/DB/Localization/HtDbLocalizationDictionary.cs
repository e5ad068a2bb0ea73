using Prisarix.Platform.Localization;

namespace Prisarix.Heating.DB.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("HtDbLocalizationDictionary")]
    public enum HtDbLocalizationDictionary
    {
        [DefaultLocalizeValue("Boiler localization dict number")]
        BoilerLocalizationDictNumber,
        [DefaultLocalizeValue("Boiler name")]
        BoilerName,
        [DefaultLocalizeValue("DEL depth shift")]
        DELDepthShift,
        [DefaultLocalizeValue("DEL len from bottom")]
        DELLenFromBottom,
        [DefaultLocalizeValue("DEL len from left")]
        DELLenFromLeft,
        [DefaultLocalizeValue("First choke")]
        FirstChoke,
        [DefaultLocalizeValue("Hot device")]
        HotDevice,
        [DefaultLocalizeValue("Hot device kit")]
        HotDeviceKit,
        [DefaultLocalizeValue("Hot device mount kit localization dict number")]
        HotDeviceMountKitLocalizationDictNumber,
        [DefaultLocalizeValue("Length")]
        Length,
        [DefaultLocalizeValue("Length to radiator")]
        LengthToRadiator,
        [DefaultLocalizeValue("Second choke")]
        SecondChoke,
        [DefaultLocalizeValue("Tap position")]
        TapPosition,
        [DefaultLocalizeValue("000035")]
        _000035,
        [DefaultLocalizeValue("000036")]
        _000036,
        [DefaultLocalizeValue("Верхний")]
        _Верхний,
        [DefaultLocalizeValue("Нижний")]
        _Нижний,
        [DefaultLocalizeValue("Class bypass properties подба обрат труба")]
        class_Bypass_Properties_ПодбаОбратТруба,
        [DefaultLocalizeValue("Верхнее подключение задний")]
        ВерхнееПодключениеЗадний,
        [DefaultLocalizeValue("Верхнее подключение передний")]
        ВерхнееПодключениеПередний,
        [DefaultLocalizeValue("Вид регистра")]
        ВидРегистра,
        [DefaultLocalizeValue("Вид со справочного материала")]
        ВидСоСправочногоМатериала,
        [DefaultLocalizeValue("Второй штуцер")]
        ВторойШтуцер,
        [DefaultLocalizeValue("Длина")]
        Длина,
        [DefaultLocalizeValue("Имя проекта")]
        ИмяПроекта,
        [DefaultLocalizeValue("Количество")]
        Количество,
        [DefaultLocalizeValue("Конвектор")]
        Конвектор,
        [DefaultLocalizeValue("Корпус")]
        Корпус,
        [DefaultLocalizeValue("Левое верхнее подключение")]
        ЛевоеВерхнееПодключение,
        [DefaultLocalizeValue("Левое нижнее подключение")]
        ЛевоеНижнееПодключение,
        [DefaultLocalizeValue("Название")]
        Название,
        [DefaultLocalizeValue("Нижнее подключение задний")]
        НижнееПодключениеЗадний,
        [DefaultLocalizeValue("Нижнее подключение передний")]
        НижнееПодключениеПередний,
        [DefaultLocalizeValue("Номер проекта")]
        НомерПроекта,
        [DefaultLocalizeValue("Отопительный прибор тип")]
        ОтопительныйПриборТип,
        [DefaultLocalizeValue("Первый штуцер")]
        ПервыйШтуцер,
        [DefaultLocalizeValue("Поле длина штуцера")]
        Поле_ДлинаШтуцера,
        [DefaultLocalizeValue("Поле имя проекта")]
        Поле_ИмяПроекта,
        [DefaultLocalizeValue("Правое верхнее подключение")]
        ПравоеВерхнееПодключение,
        [DefaultLocalizeValue("Правое нижнее подключение")]
        ПравоеНижнееПодключение,
        [DefaultLocalizeValue("Радиатор")]
        Радиатор,
        [DefaultLocalizeValue("Число секций")]
        ЧислоСекций,
    }
}
