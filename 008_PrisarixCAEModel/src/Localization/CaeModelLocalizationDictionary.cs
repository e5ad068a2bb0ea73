using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Model.Localization {
  /// <summary>
  /// Default texts; "{0}" and "{1}" are filled in with string.Format, so keep the placeholders when
  /// editing a text.
  /// </summary>
  [LocalizationEnum("CaeModelLocalizationDictionary")]
  public enum CaeModelLocalizationDictionary {
    [DefaultLocalizeValue("Описание в спецификации или короткое имя")]
    ОписаниеВСпецификацииИлиКороткоеИмя = 0,
    [DefaultLocalizeValue("Общее")]
    Общее,
    [DefaultLocalizeValue("Другой")]
    Другой,
    [DefaultLocalizeValue("Другое")]
    Другое,
    [DefaultLocalizeValue("Коэффициент запаса")]
    КоэффициентЗапаса,

    [DefaultLocalizeValue("Водоснабжение")]
    Водоснабжение,
    [DefaultLocalizeValue("Неизвестное оборудование")]
    НеизвестноеОборудование,

    [DefaultLocalizeValue("Комплектация")]
    Комплектация,
    [DefaultLocalizeValue("Обозначение узла установки")]
    ОбозначениеУзлаУстановки,
    [DefaultLocalizeValue("Позволяет разбить оборудование по разделам")]
    ПозволяетРазбитьОборудованиеПоРазделам,
    [DefaultLocalizeValue("Список комплектующих")]
    СписокКомплектующих,
    [DefaultLocalizeValue("Комплектующие")]
    Комплектующие,
    [DefaultLocalizeValue("{0} ({1} шт.)")]
    _0___1_Шт__,

    [DefaultLocalizeValue("Удалить элемент {0}?")]
    УдалитьЭлемент_0__,

    [DefaultLocalizeValue("Описание таблицы")]
    ОписаниеТаблицы,
    [DefaultLocalizeValue("Имя таблицы:")]
    ИмяТаблицы_,
    [DefaultLocalizeValue("Описание:")]
    Описание_,
    [DefaultLocalizeValue("Редактирование таблиц")]
    РедактированиеТаблиц,
    [DefaultLocalizeValue("Редактирование таблицы")]
    РедактированиеТаблицы,
    [DefaultLocalizeValue("Установить по умолчанию")]
    УстановитьПоУмолчанию,
    [DefaultLocalizeValue("Загрузка таблиц TableServiceBase")]
    ЗагрузкаТаблицTableServiceBase,
    [DefaultLocalizeValue("Невозможно считать файл:{0}")]
    НевозможноСчитатьФайл__0_,

    /// <summary>
    /// "{0}" receives the full file path in TableServiceBase.Activate.
    /// </summary>
    [DefaultLocalizeValue("Таблица \"{0}\" не может быть пустой. Попробуйте переустановить приложение или заполнить таблицу.")]
    Таблица__0__НеМожетБытьПустой_ПопробуйтеПереустановитьПриложениеИлиЗаполнитьТаблицу_,
    [DefaultLocalizeValue("Без имени")]
    БезИмени,
    [DefaultLocalizeValue("Схема")]
    Схема,
    [DefaultLocalizeValue("Сеть")]
    Сеть,
    [DefaultLocalizeValue("Устройства")]
    Устройства,
    [DefaultLocalizeValue("ОK")]
    ОK,
    [DefaultLocalizeValue("Список параметров")]
    СписокПараметров,
    [DefaultLocalizeValue("Авт. марк")]
    Авт_Марк,
    [DefaultLocalizeValue("Без формата")]
    PrefixNumberNo,
    [DefaultLocalizeValue("01")]
    PrefixNumberD2,
    [DefaultLocalizeValue("001")]
    PrefixNumberD3,
    [DefaultLocalizeValue("0001")]
    PrefixNumberD4,
    [DefaultLocalizeValue("00001")]
    PrefixNumberD5,

    [DefaultLocalizeValue("Сборочные единицы")]
    СборочныеЕдиницы,
    [DefaultLocalizeValue("Сборные модели")]
    СборныеМодели,

    [DefaultLocalizeValue("Редактировать на плане")]
    РедактироватьНаПлане,
    [DefaultLocalizeValue("Введите смещение, мм")]
    ВведитеСмещение_мм,
    [DefaultLocalizeValue("Нет выделенных объектов для операции")]
    НетВыделенныхОбъектовДляОперации,
    [DefaultLocalizeValue("Сборки проходок")]
    СборкиПроходок,
    [DefaultLocalizeValue("Проходки")]
    Проходки,
    [DefaultLocalizeValue("Проходка (отверстие закладное)")]
    Проходка_ОтверстиеЗакладное_,
    [DefaultLocalizeValue("Проходка (отверстие по месту)")]
    Проходка_ОтверстиеПоМесту_,
    [DefaultLocalizeValue("Отверстия")]
    Отверстия,
    [DefaultLocalizeValue("Форма")]
    Форма,
    [DefaultLocalizeValue("Круглая")]
    Круглая,
    [DefaultLocalizeValue("Прямоугольная")]
    Прямоугольная,

    [DefaultLocalizeValue("Проходка")]
    Проходка,
    [DefaultLocalizeValue("Комплектующие проходок")]
    КомплектующиеПроходок,
    [DefaultLocalizeValue("Кол-во")]
    Кол_во,

    [DefaultLocalizeValue("Файл схемы")]
    ФайлСхемы,
    [DefaultLocalizeValue("Схемы подключений")]
    СхемыПодключений,

    [DefaultLocalizeValue("{0} dwg")]
    _0_dwg,

    [DefaultLocalizeValue("Разместить на плане автоматически")]
    РазместитьНаПланеАвтоматически,
    [DefaultLocalizeValue("Пустая трасса")]
    ПустаяТрасса,
    [DefaultLocalizeValue("Каталожные")]
    Каталожные,
    [DefaultLocalizeValue("Изделия")]
    Изделия,
    [DefaultLocalizeValue("Проверка электрического освещения\nна соответствие программе")]
    ПроверкаЭлектроСнабженияНаСоответствиеПрограмме,

    [DefaultLocalizeValue("ЭОМ")]
    ЭОМ,
    [DefaultLocalizeValue("СКС")]
    СКС,
    [DefaultLocalizeValue("ОПС")]
    ОПС,
    [DefaultLocalizeValue("ВК")]
    ВК,
    [DefaultLocalizeValue("О")]
    Отопление,

    [DefaultLocalizeValue("Повторитель")]
    Повторитель,
    [DefaultLocalizeValue("Территория")]
    Территория,
    [DefaultLocalizeValue("Зона")]
    Зона,
    [DefaultLocalizeValue("Здание")]
    Здание,
    [DefaultLocalizeValue("Сборочная единица")]
    СборочнаяЕдиница,
    
    /// <summary>
    /// Takes three arguments: the object, the size name and the size in mm.
    /// </summary>
    [DefaultLocalizeValue("Линейный объект БД {0}: размер сечения {1} = {2} мм, а должен быть больше нуля")]
    ЛинейныйОбъектБд_0__РазмерСечения_1_____2__Мм_АДолженБытьБольшеНуля
  }
}
