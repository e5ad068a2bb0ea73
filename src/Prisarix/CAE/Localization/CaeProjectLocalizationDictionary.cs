using Prisarix.Platform.Localization;
namespace Prisarix.CAE.Localization;

/// <summary>
/// Словарь локализации модуля CaeProject
/// </summary>
[LocalizationEnum("CaeProjectLocalizationDictionary")]
public enum CaeProjectLocalizationDictionary
{
    /// <summary>Создать</summary>
    [DefaultLocalizeValue("Создать")]
    Создать,

    /// <summary>_Создать</summary>
    [DefaultLocalizeValue("_Создать")]
    _Создать,

    /// <summary>Создать новый план</summary>
    [DefaultLocalizeValue("Создать новый план")]
    СоздатьНовыйПлан,
    /// <summary>Отменить</summary>
    [DefaultLocalizeValue("Отменить")]
    Отменить,

    /// <summary>_Отмена</summary>
    [DefaultLocalizeValue("_Отмена")]
    _Отмена,

    /// <summary>Сверху</summary>
    [DefaultLocalizeValue("Сверху")]
    Сверху,

    /// <summary>Снизу</summary>
    [DefaultLocalizeValue("Снизу")]
    Снизу,

    /// <summary>Расчеты</summary>
    [DefaultLocalizeValue("Расчеты")]
    Расчеты,

    /// <summary>Другой</summary>
    [DefaultLocalizeValue("Другой")]
    Другой,

    /// <summary>Общее</summary>
    [DefaultLocalizeValue("Общее")]
    Общее,

    /// <summary>Контур этажа</summary>
    [DefaultLocalizeValue("Контур этажа")]
    КонтурЭтажа,

    /// <summary>Параметры этажа</summary>
    [DefaultLocalizeValue("Параметры этажа")]
    ПараметрыЭтажа,

    /// <summary>Номер этажа: {0}</summary>
    [DefaultLocalizeValue("Номер этажа: {0}")]
    НомерЭтажа__0_,

    /// <summary>Номер здания: {0}</summary>
    [DefaultLocalizeValue("Номер здания: {0}")]
    НомерЗдания__0_,

    /// <summary>Номер этажа</summary>
    [DefaultLocalizeValue("Номер этажа")]
    НомерЭтажа,

    /// <summary>Наименование этажа</summary>
    [DefaultLocalizeValue("Наименование этажа")]
    НаименованиеЭтажа,

    /// <summary>Надземный этаж</summary>
    [DefaultLocalizeValue("Надземный этаж")]
    НадземныйЭтаж,

    /// <summary>Базовый этаж</summary>
    [DefaultLocalizeValue("Базовый этаж")]
    БазовыйЭтаж,

    /// <summary>Система пожаротушения</summary>
    [DefaultLocalizeValue("Система пожаротушения")]
    СистемаПожаротушения,

    /// <summary>Наличие АУТП</summary>
    [DefaultLocalizeValue("Наличие АУТП")]
    НаличиеАУТП,

    /// <summary>Уровень комфорта</summary>
    [DefaultLocalizeValue("Уровень комфорта")]
    УровеньКомфорта,

    /// <summary>Крыло А, Секция А и т.п</summary>
    [DefaultLocalizeValue("Крыло А, Секция А и т.п")]
    КрылоА_СекцияАИТ_п,

    /// <summary>Высотная отметка этажа, мм</summary>
    [DefaultLocalizeValue("Высотная отметка этажа, мм")]
    ВысотнаяОтметкаЭтажа_Мм,

    /// <summary>Высотная отметка этажей, мм</summary>
    [DefaultLocalizeValue("Высотная отметка этажей, мм")]
    ВысотнаяОтметкаЭтажей_Мм,

    /// <summary>Высота этажа, мм</summary>
    [DefaultLocalizeValue("Высота этажа, мм")]
    ВысотаЭтажа_Мм,

    /// <summary>Высота помещений этажа, мм</summary>
    [DefaultLocalizeValue("Высота помещений этажа, мм")]
    ВысотаПомещенийЭтажа_Мм,

    /// <summary>Этаж: №{0} (отм. {1}){2}</summary>
    [DefaultLocalizeValue("Этаж: №{0} (отм. {1}){2}")]
    Этаж___0__отм__1___2_,

    /// <summary>Фитинг</summary>
    [DefaultLocalizeValue("Фитинг")]
    Фитинг,

    /// <summary>Коэффициент запаса</summary>
    [DefaultLocalizeValue("Коэффициент запаса")]
    КоэффициентЗапаса,

    /// <summary>Здание {0}.xml</summary>
    [DefaultLocalizeValue("Здание {0}.xml")]
    Здание_0__xml,

    /// <summary>Выбор здания</summary>
    [DefaultLocalizeValue("Выбор здания")]
    ВыборЗдания,

    /// <summary>Этажи</summary>
    [DefaultLocalizeValue("Этажи")]
    Этажи,

    /// <summary>Все этажи</summary>
    [DefaultLocalizeValue("Все этажи")]
    ВсеЭтажи,

    /// <summary>Все здания</summary>
    [DefaultLocalizeValue("Все здания")]
    ВсеЗдания,

    /// <summary>Все</summary>
    [DefaultLocalizeValue("Все")]
    Все,

    /// <summary>Не выбраны</summary>
    [DefaultLocalizeValue("Не выбраны")]
    НеВыбраны,

    /// <summary>Шаблон маркировки шлейфов</summary>
    [DefaultLocalizeValue("Шаблон маркировки шлейфов")]
    ШаблонМаркировки,

    /// <summary>Здание</summary>
    [DefaultLocalizeValue("Здание")]
    Здание_,

    /// <summary>Координаты</summary>
    [DefaultLocalizeValue("Координаты")]
    InsertionMatrix,

    /// <summary><Привязка к БД></summary>
    [DefaultLocalizeValue(@"<Привязка к БД>")]
    _ПривязкаКБД_,

    /// <summary>Расчет</summary>
    [DefaultLocalizeValue("Расчет")]
    Расчет,

    /// <summary>Высоты</summary>
    [DefaultLocalizeValue("Высоты")]
    Высоты,

    /// <summary>Проект</summary>
    [DefaultLocalizeValue("Проект")]
    Проект,

    /// <summary>Цвета карты освещенности</summary>
    [DefaultLocalizeValue("Цвета карты освещенности")]
    ЦветаКартыОсвещенности,

    /// <summary>Схема</summary>
    [DefaultLocalizeValue("Схема")]
    Схема,

    /// <summary>Текст выносок:</summary>
    [DefaultLocalizeValue("Текст выносок:")]
    ТекстВыносок_,

    /// <summary>Текст обозначения помещений:</summary>
    [DefaultLocalizeValue("Текст обозначения помещений:")]
    ТекстОбозначенияПомещений_,

    /// <summary>Текстовый элемент:</summary>
    [DefaultLocalizeValue("Текстовый элемент:")]
    ТекстовыйЭлемент_,

    /// <summary>Спецификация: Заголовок</summary>
    [DefaultLocalizeValue("Спецификация: Заголовок")]
    Спецификация_Заголовок,

    /// <summary>Спецификация: Содержание</summary>
    [DefaultLocalizeValue("Спецификация: Содержание")]
    Спецификация_Содержание,

    /// <summary>Ведомость ссылочных и прилагаемых документов: Заголовок</summary>
    [DefaultLocalizeValue("Ведомость ссылочных и прилагаемых документов: Заголовок")]
    ВедомостьСсылочныхИПрилагаемыхДокументов_Заголовок,

    /// <summary>Ведомость ссылочных и прилагаемых документов: Содержание</summary>
    [DefaultLocalizeValue("Ведомость ссылочных и прилагаемых документов: Содержание")]
    ВедомостьСсылочныхИПрилагаемыхДокументов_Содержание,

    /// <summary>Ведомость рабочих чертежей: Заголовок</summary>
    [DefaultLocalizeValue("Ведомость рабочих чертежей: Заголовок")]
    ВедомостьРабочихЧертежей_Заголовок,

    /// <summary>Ведомость рабочих чертежей: Содержание</summary>
    [DefaultLocalizeValue("Ведомость рабочих чертежей: Содержание")]
    ВедомостьРабочихЧертежей_Содержание,

    /// <summary>Итого</summary>
    [DefaultLocalizeValue("Итого")]
    Итого,

    /// <summary>Ошибка конвертирования</summary>
    [DefaultLocalizeValue("Ошибка конвертирования")]
    ОшибкаКонвертирования,

    /// <summary>Ошибка при конвертировании проекта</summary>
    [DefaultLocalizeValue("Ошибка при конвертировании проекта")]
    ОшибкаПриКонвертированииПроекта,

    /// <summary>Ошибка при конвертировании кабелей</summary>
    [DefaultLocalizeValue("Ошибка при конвертировании кабелей")]
    ОшибкаПриКонвертированииКабелей,

    /// <summary>Ошибка получения данных из документа: {0}</summary>
    [DefaultLocalizeValue("Ошибка получения данных из документа: {0}")]
    ОшибкаПолученияДанныхИзДокумента,

    /// <summary>Ошибка загрузки документа: {0}</summary>
    [DefaultLocalizeValue("Ошибка загрузки документа: {0}")]
    ОшибкаЗагрузкиДокумента,

    /// <summary>Имя помещения</summary>
    [DefaultLocalizeValue("Имя помещения")]
    ИмяПомещения,

    /// <summary>Ошибка расстановки</summary>
    [DefaultLocalizeValue("Ошибка расстановки")]
    ОшибкаРасстановки,

    /// <summary>Разное</summary>
    [DefaultLocalizeValue("Разное")]
    Разное,

    /// <summary>Другое</summary>
    [DefaultLocalizeValue("Другое")]
    Другое,

    /// <summary>Выберите точку</summary>
    [DefaultLocalizeValue("Выберите точку")]
    ВыберитеТочку,

    /// <summary>Не задано</summary>
    [DefaultLocalizeValue("Не задано")]
    НеЗадано,

    /// <summary>Не подобран диаметр. В БД проекта нет оборудования с подходящим диаметром.</summary>
    [DefaultLocalizeValue("Не подобран диаметр. В БД проекта нет оборудования с подходящим диаметром.")]
    НеПодобранДиаметрВБДПроектаНетОборудованияСПодходящимДиаметром,

    /// <summary>Диаметр менее допустимого: {0}мм</summary>
    [DefaultLocalizeValue("Диаметр менее допустимого: {0}мм")]
    ДиаметрМенееДопустимого_0_,

    /// <summary>Здание не задано</summary>
    [DefaultLocalizeValue("Здание не задано")]
    ЗданиеНеЗадано,

    /// <summary>Номер помещения</summary>
    [DefaultLocalizeValue("Номер помещения")]
    RoomName,

    /// <summary>Файл уже существует: {0}</summary>
    [DefaultLocalizeValue("Файл уже существует: {0}")]
    ФайлУжеСуществует__0_,

    /// <summary>Файл с таким именем уже существует</summary>
    [DefaultLocalizeValue("Файл с таким именем уже существует")]
    ФайлСТакимИменемУжеСуществует,

    /// <summary>Результат</summary>
    [DefaultLocalizeValue("Результат")]
    Результат,

    /// <summary>Наличие подходящих к объекту трасс</summary>
    [DefaultLocalizeValue("Наличие подходящих к объекту трасс")]
    НаличиеПодходящихКОбъектуТрасс,

    /// <summary>Проверка наличия трасс, подключенных к объекту</summary>
    [DefaultLocalizeValue("Проверка наличия трасс, подключенных к объекту")]
    ПроверкаНаличияТрасс_ПодключенныхКОбъекту,

    /// <summary>К объекту не подходит ни одна трасса: {0}</summary>
    [DefaultLocalizeValue("К объекту не подходит ни одна трасса: {0}")]
    КОбъектуНеПодходитНиОднаТрасса__0_,

    /// <summary>Вы действительно хотите удалить объект с плана?</summary>
    [DefaultLocalizeValue("Вы действительно хотите удалить объект с плана?")]
    ВыДействительноХотитеУдалитьОбъектСПлана_,

    /// <summary>Вы действительно хотите удалить объекты с плана?</summary>
    [DefaultLocalizeValue("Вы действительно хотите удалить объекты с плана?")]
    ВыДействительноХотитеУдалитьОбъектыСПлана_,

    /// <summary>Подтверждение удаления объекта</summary>
    [DefaultLocalizeValue("Подтверждение удаления объекта")]
    ПодтверждениеУдаленияОбъекта,

    /// <summary>Координаты объектов</summary>
    [DefaultLocalizeValue("Координаты объектов")]
    КоординатыОбъектов,

    /// <summary>Поиск объектов, которые не лежат в плоскости Z=0</summary>
    [DefaultLocalizeValue("Поиск объектов, которые не лежат в плоскости Z=0")]
    ПоискОбъектовКоторыеНеЛежатВПлоскостиZ_0,

    /// <summary>Контур '{0}' лежит не в плоскости Z=0</summary>
    [DefaultLocalizeValue("Контур '{0}' лежит не в плоскости Z=0")]
    Контур__0__ЛежитНеВПлоскостиZ_0,

    /// <summary>Трасса лежит не в плоскости Z=0</summary>
    [DefaultLocalizeValue("Трасса лежит не в плоскости Z=0")]
    ТрассаЛежитНеВПлоскостиZ_0,

    /// <summary>Объект лежит не в плоскости Z=0</summary>
    [DefaultLocalizeValue("Объект лежит не в плоскости Z=0")]
    ОбъектЛежитНеВПлоскостиZ_0,

    /// <summary>Геометрия трасс</summary>
    [DefaultLocalizeValue("Геометрия трасс")]
    ГеометрияТрасс,

    /// <summary>Поиск трасс в которых присутствует поворот на 180' или сегменты 0-ой длины</summary>
    [DefaultLocalizeValue("Поиск трасс в которых присутствует поворот на 180' или сегменты 0-ой длины")]
    ПоискТрассВКоторыхПрисутствуетПоворотНа180_ИлиСегменты0_ойДлины,

    /// <summary>Трасса имеет сегмент 0-й длины: {0}</summary>
    [DefaultLocalizeValue("Трасса имеет сегмент 0-й длины: {0}")]
    ТрассаИмеетСегмент0_йДлины__0_,

    /// <summary>Трасса имеет поворот близкий к 180': {0}</summary>
    [DefaultLocalizeValue("Трасса имеет поворот близкий к 180': {0}")]
    ТрассаИмеетПоворотБлизкийК180___0_,

    /// <summary>Целостность сети</summary>
    [DefaultLocalizeValue("Целостность сети")]
    ЦелостностьСети,

    /// <summary>Проверки целостности сети</summary>
    [DefaultLocalizeValue("Проверки целостности сети")]
    ПроверкиЦелостностиСети,

    /// <summary>Объект не подключен к сети: {0}</summary>
    [DefaultLocalizeValue("Объект не подключен к сети: {0}")]
    ОбъектНеПодключенКСети__0_,

    /// <summary>Без названия</summary>
    [DefaultLocalizeValue("Без названия")]
    БезНазвания,

    /// <summary>Описание проверки</summary>
    [DefaultLocalizeValue("Описание проверки")]
    ОписаниеПроверки,

    /// <summary>Кол-во не прошедших проверку объектов</summary>
    [DefaultLocalizeValue("Кол-во не прошедших проверку объектов")]
    Кол_воНеПрошедшихПроверкуОбъектов,

    /// <summary>Результаты</summary>
    [DefaultLocalizeValue("Результаты")]
    Результаты,

    /// <summary>Кол-во прошедших проверку объектов</summary>
    [DefaultLocalizeValue("Кол-во прошедших проверку объектов")]
    Кол_воПрошедшихПроверкуОбъектов,

    /// <summary>Кол-во ошибок</summary>
    [DefaultLocalizeValue("Кол-во ошибок")]
    Кол_воОшибок,

    /// <summary>Ошибка на '{0}' : </summary>
    [DefaultLocalizeValue("Ошибка на '{0}' : ")]
    ОшибкаНа__0___,

    /// <summary>Ошибка на '{0}' и на '{1}' : </summary>
    [DefaultLocalizeValue("Ошибка на '{0}' и на '{1}' : ")]
    ОшибкаНа__0__ИНа__1___,

    /// <summary>На другом плане уже открыто окно проверок.</summary>
    [DefaultLocalizeValue("На другом плане уже открыто окно проверок.")]
    НаДругомПланеУжеОткрытоОкноПроверок_,

    /// <summary>{0} (Узел)</summary>
    [DefaultLocalizeValue("{0} (Узел)")]
    _0__Узел_,

    /// <summary>Ребро ({0})</summary>
    [DefaultLocalizeValue("Ребро ({0})")]
    Ребро__0__,

    /// <summary>Перемычка дальней связи</summary>
    [DefaultLocalizeValue("Перемычка дальней связи")]
    ПеремычкаДальнейСвязи,

    /// <summary>Мастер отображения сети</summary>
    [DefaultLocalizeValue("Мастер отображения сети")]
    МастерОтображенияСети,

    /// <summary>Применить</summary>
    [DefaultLocalizeValue("Применить")]
    Применить,

    /// <summary>Введите имя новой конфигурации</summary>
    [DefaultLocalizeValue("Введите имя новой конфигурации")]
    ВведитеИмяНовойКонфигурации,

    /// <summary>Имя конфигурации рабочего места</summary>
    [DefaultLocalizeValue("Имя конфигурации рабочего места")]
    ИмяКонфигурацииРабочегоМеста,

    /// <summary>Подключить</summary>
    [DefaultLocalizeValue("Подключить")]
    Подключить,

    /// <summary>Отключить</summary>
    [DefaultLocalizeValue("Отключить")]
    Отключить,

    /// <summary>Отключить всё</summary>
    [DefaultLocalizeValue("Отключить всё")]
    ОтключитьВсё,

    /// <summary>Мастер подключения оборудования</summary>
    [DefaultLocalizeValue("Мастер подключения оборудования")]
    МастерПодключенияОборудования,

    /// <summary>Добавить индивидуальную комплектацию</summary>
    [DefaultLocalizeValue("Добавить индивидуальную комплектацию")]
    ДобавитьИндивидуальнуюКомплектацию,

    /// <summary>Мастер подключения</summary>
    [DefaultLocalizeValue("Мастер подключения")]
    МастерПодключения,

    /// <summary>Мастер подключения оборудования уже открыт на другом плане.</summary>
    [DefaultLocalizeValue("Мастер подключения оборудования уже открыт на другом плане.")]
    МастерПодключенияОборудованияУжеОткрытНаДругомПлане_,

    /// <summary>Укажите набор объектов для подключения</summary>
    [DefaultLocalizeValue("Укажите набор объектов для подключения")]
    УкажитеНаборОбъектовДляПодключения,

    /// <summary>Укажите набор объектов для отключения</summary>
    [DefaultLocalizeValue("Укажите набор объектов для отключения")]
    УкажитеНаборОбъектовДляОтключения,

    /// <summary>Укажите объект для выполнения подключений к нему</summary>
    [DefaultLocalizeValue("Укажите объект для выполнения подключений к нему")]
    УкажитеОбъектДляВыполненияПодключенийКНему,

    /// <summary>Для продолжения нажмите [Enter]:</summary>
    [DefaultLocalizeValue("Для продолжения нажмите [Enter]:")]
    ДляПродолженияНажмите_Enter__,

    /// <summary>Этаж не определен</summary>
    [DefaultLocalizeValue("Этаж не определен")]
    ЭтажНеОпределен,

    /// <summary>Вы действительно хотите раcсчитать абсолютные высоты всех этажей здания относительно выделенного этажа?</summary>
    [DefaultLocalizeValue("Вы действительно хотите раcсчитать абсолютные высоты всех этажей здания относительно выделенного этажа?")]
    ВыДействительноХотитеРаcсчитатьАбсолютныеВысотыВсехЭтажейЗданияОтносительноВыделенногоЭтажа_,

    /// <summary>Внимание</summary>
    [DefaultLocalizeValue("Внимание")]
    Внимание,

    /// <summary>Номер здания</summary>
    [DefaultLocalizeValue("Номер здания")]
    НомерЗдания,

    /// <summary>Параметры здания</summary>
    [DefaultLocalizeValue("Параметры здания")]
    ПараметрыЗдания,

    /// <summary>Наименование здания</summary>
    [DefaultLocalizeValue("Наименование здания")]
    НаименованиеЗдания,

    /// <summary>Степень огнестойкости здания</summary>
    [DefaultLocalizeValue("Степень огнестойкости здания")]
    СтепеньОгнестойкостиЗдания,

    /// <summary>Вид строительства</summary>
    [DefaultLocalizeValue("Вид строительства")]
    ВидСтроительства,

    /// <summary>Наименование секции</summary>
    [DefaultLocalizeValue("Наименование секции")]
    BuildingSection,

    /// <summary>Количество секций</summary>
    [DefaultLocalizeValue("Количество секций")]
    BuildingSectionsNumber,

    /// <summary>Модель объекта</summary>
    [DefaultLocalizeValue("Модель объекта")]
    МодельОбъекта,

    /// <summary>Построение модели</summary>
    [DefaultLocalizeValue("Построение модели")]
    ПостроениеМодели,

    /// <summary>Подготовка модели</summary>
    [DefaultLocalizeValue("Подготовка модели")]
    ПодготовкаМодели,

    /// <summary>Открытие IFC файла</summary>
    [DefaultLocalizeValue("Открытие IFC файла")]
    ОткрытиеIFC,

    /// <summary>Соединение трасс</summary>
    [DefaultLocalizeValue("Соединение трасс")]
    СоединениеТрасс,

    /// <summary>Невозможно записать файл '{0}'</summary>
    [DefaultLocalizeValue("Невозможно записать файл '{0}'")]
    НевозможноЗаписатьФайл__0__,

    /// <summary>Выборки</summary>
    [DefaultLocalizeValue("Выборки")]
    Выборки,

    /// <summary>Выбор объектов</summary>
    [DefaultLocalizeValue("Выбор объектов")]
    ВыборОбъектов,

    /// <summary>Код организации разработчика</summary>
    [DefaultLocalizeValue("Код организации разработчика")]
    КодОрганизацииРазработчика,

    /// <summary>Код организации разработчика - четырехбуквенный код</summary>
    [DefaultLocalizeValue("Код организации разработчика - четырехбуквенный код")]
    КодОрганизацииРазработчика_ЧетырехбуквенныйКод,

    /// <summary>Код классификационной характеристики изделия</summary>
    [DefaultLocalizeValue("Код классификационной характеристики изделия")]
    КодКлассификационнойХарактеристикиИзделия,

    /// <summary>Код классификационной характеристики изделия по Классификатору ЕСКД</summary>
    [DefaultLocalizeValue("Код классификационной характеристики изделия по Классификатору ЕСКД")]
    КодКлассификационнойХарактеристикиИзделияПоКлассификаторуЕСКД,

    /// <summary>Порядковый номер проекта</summary>
    [DefaultLocalizeValue("Порядковый номер проекта")]
    ПорядковыйНомерПроекта,

    /// <summary>Порядковый регистрационный номер проекта в организации исполнителе</summary>
    [DefaultLocalizeValue("Порядковый регистрационный номер проекта в организации исполнителе")]
    ПорядковыйРегистрационныйНомерПроектаВОрганизацииИсполнителе,

    /// <summary>Номер редакции проекта</summary>
    [DefaultLocalizeValue("Номер редакции проекта")]
    НомерРедакцииПроекта,

    /// <summary>Стадия проекта в номере</summary>
    [DefaultLocalizeValue("Стадия проекта в номере")]
    СтадияПроектаВНомере,

    /// <summary>Условное обозначение стадии проектирования в графе 6 по форме 3 ГОСТ 21.101-97</summary>
    [DefaultLocalizeValue("Условное обозначение стадии проектирования в графе 6 по форме 3 ГОСТ 21.101-97")]
    УсловноеОбозначениеСтадииПроектированияВГрафе6ПоФорме3ГОСТ21_101_97,

    /// <summary>Номер тома</summary>
    [DefaultLocalizeValue("Номер тома")]
    НомерТома,

    /// <summary>Марка основного комплекта</summary>
    [DefaultLocalizeValue("Марка основного комплекта")]
    МаркаОсновногоКомплекта,

    /// <summary>Номер договора (контракта)</summary>
    [DefaultLocalizeValue("Номер договора (контракта)")]
    НомерДоговораКонтракта,

    /// <summary>Номер договора</summary>
    [DefaultLocalizeValue("Номер договора")]
    НомерДоговора,

    /// <summary>Марка основного комплекта рабочих чертежей по ГОСТ 21.101-97, [BASIC_MARK]</summary>
    [DefaultLocalizeValue("Марка основного комплекта рабочих чертежей по ГОСТ 21.101-97, [BASIC_MARK]")]
    МаркаОсновногоКомплектаРабочихЧертежейПоГОСТ21_101_97__BASIC_MARK_,

    /// <summary>Наименование проекта</summary>
    [DefaultLocalizeValue("Наименование проекта")]
    НаименованиеПроекта,

    /// <summary>Свойства проекта</summary>
    [DefaultLocalizeValue("Свойства проекта")]
    СвойстваПроекта,

    /// <summary>Версия IFC</summary>
    [DefaultLocalizeValue("Версия IFC")]
    ВерсияIFC,

    /// <summary>Экспорт IFC</summary>
    [DefaultLocalizeValue("Экспорт IFC")]
    ЭкспортIFC,

    /// <summary>ID проекта</summary>
    [DefaultLocalizeValue("ID проекта")]
    IDПроекта,

    /// <summary>Экспертиза</summary>
    [DefaultLocalizeValue("Экспертиза")]
    Экспертиза,

    /// <summary>Наименование предприятия</summary>
    [DefaultLocalizeValue("Наименование предприятия")]
    НаименованиеПредприятия,

    /// <summary>[CUSTOMER_NAME] Наименование предприятия, жилищно-гражданского комплекса или другого объекта строительства, в состав которого входит здание (сооружение), или наименование микрорайона</summary>
    [DefaultLocalizeValue("[CUSTOMER_NAME] Наименование предприятия, жилищно-гражданского комплекса или другого объекта строительства, в состав которого входит здание (сооружение), или наименование микрорайона")]
    _CUSTOMER_NAME_НаименованиеПредприятия_Жилищно_гражданскогоКомплексаИлиДругогоОбъектаСтроительства_ВСоставКоторогоВходитЗдание_сооружение__ИлиНаименованиеМикрорайона,

    /// <summary>Адрес организации заказчика</summary>
    [DefaultLocalizeValue("Адрес организации заказчика")]
    АдресОрганизацииЗаказчика,

    /// <summary>Адрес объекта строительства</summary>
    [DefaultLocalizeValue("Адрес объекта строительства")]
    АдресОбъектаСтроительства,

    /// <summary>Заказчик</summary>
    [DefaultLocalizeValue("Заказчик")]
    Заказчик,

    /// <summary>Назначение объекта</summary>
    [DefaultLocalizeValue("Назначение объекта")]
    НазначениеОбъекта,

    /// <summary>Отметка нуля проекта в БСВ, мм</summary>
    [DefaultLocalizeValue("Отметка нуля проекта в БСВ, мм")]
    ОтметкаНуляПроекта,

    /// <summary>Организация исполнитель проекта</summary>
    [DefaultLocalizeValue("Организация исполнитель проекта")]
    ОрганизацияИсполнительПроекта,

    /// <summary>Стадия проекта</summary>
    [DefaultLocalizeValue("Стадия проекта")]
    СтадияПроекта,

    /// <summary>Раздел проекта</summary>
    [DefaultLocalizeValue("Раздел проекта")]
    РазделПроекта,

    /// <summary><Код организации разработчика>-<Код классификационной характеристики изделия>-<Порядковый номер проекта>-<Номер редакции проекта>-<Стадия проекта в номере>-<Номер тома>-<Обозначение документа></summary>
    [DefaultLocalizeValue("<Код организации разработчика>-<Код классификационной характеристики изделия>-<Порядковый номер проекта>-<Номер редакции проекта>-<Стадия проекта в номере>-<Номер тома>-<Обозначение документа>")]
    _КодОрганизацииРазработчика___КодКлассификационнойХарактеристикиИзделия___ПорядковыйНомерПроекта___НомерРедакцииПроекта___СтадияПроектаВНомере___НомерТома___ОбозначениеДокумента_,

    /// <summary>OK</summary>
    [DefaultLocalizeValue("ОK")]
    ОK,

    /// <summary>Список параметров</summary>
    [DefaultLocalizeValue("Список параметров")]
    СписокПараметров,

    /// <summary>Невозможно загрузить файл настроек штампа</summary>
    [DefaultLocalizeValue("Невозможно загрузить файл настроек штампа")]
    НевозможноЗагрузитьФайлНастроекШтампа,

    /// <summary>Невозможно загрузить файл настроек штампа. Будут использованы настройки штампа по умолчанию.</summary>
    [DefaultLocalizeValue("Невозможно загрузить файл настроек штампа. Будут использованы настройки штампа по умолчанию.")]
    НевозможноЗагрузитьФайлНастроекШтампаБудутИспользованыНастройкиШтампаПоУмолчанию,

    /// <summary>Невозможно сохранить файл настроек штампа</summary>
    [DefaultLocalizeValue("Невозможно сохранить файл настроек штампа ")]
    НевозможноСохранитьФайлНастроекШтампа,

    /// <summary>Информация о проекте</summary>
    [DefaultLocalizeValue("Информация о проекте")]
    ИнформацияОПроекте,

    /// <summary>Выбор типа узла</summary>
    [DefaultLocalizeValue("Выбор типа узла")]
    ВыборТипаУзла,

    /// <summary>Укажите новую вершину\n</summary>
    [DefaultLocalizeValue("Укажите новую вершину\n")]
    УкажитеНовуюВершину,

    /// <summary>Укажите вершины для удаления\n</summary>
    [DefaultLocalizeValue("Укажите вершины для удаления\n")]
    УкажитеВершиныДляУдаления,

    /// <summary>Файл не сохранен в формате .dwg</summary>
    [DefaultLocalizeValue("Файл не сохранен в формате .dwg")]
    ФайлНеСохраненВФормате_dwg,

    /// <summary>Команда не выполнена</summary>
    [DefaultLocalizeValue("Команда не выполнена")]
    КомандаНеВыполнена,

    /// <summary>Файл {0} уже открыт.\nЗакройте файл и повторите команду.</summary>
    [DefaultLocalizeValue("Файл {0} уже открыт.\nЗакройте файл и повторите команду.")]
    Файл_0_УжеОткрыт_ЗакройтеФайлИПовторитеКоманду_,

    /// <summary>Открыть взорванный план?\n{0}</summary>
    [DefaultLocalizeValue("Открыть взорванный план?\n{0}")]
    ОткрытьВзорванныйПлан__0_,

    /// <summary>Не найден файл '{0}'</summary>
    [DefaultLocalizeValue("Не найден файл '{0}'")]
    НеНайденФайл__0__,

    /// <summary>Не удалось записать файл \n{0}\n exception\n{1}</summary>
    [DefaultLocalizeValue("Не удалось записать файл \n{0}\n exception\n{1}")]
    НеУдалосьЗаписатьФайл_0_Exception_1_,

    /// <summary>Файл не может быть открыт\n{0}\n{1}</summary>
    [DefaultLocalizeValue("Файл не может быть открыт\n{0}\n{1}")]
    ФайлНеМожетБытьОткрыт_0__1_,

    /// <summary>Не удалось загрузить \n{0}\n{1}</summary>
    [DefaultLocalizeValue("Не удалось загрузить \n{0}\n{1}")]
    НеУдалосьЗагрузить_0__1_,

    /// <summary>Укажите набор объектов</summary>
    [DefaultLocalizeValue("Укажите набор объектов")]
    УкажитеНаборОбъектов,

    /// <summary>Укажите объект</summary>
    [DefaultLocalizeValue("Укажите объект")]
    УкажитеОбъект,

    /// <summary>Превышено ограничение на количество выносок на плане в незарегистрированной версии. Зарегистрируйте продукт.</summary>
    [DefaultLocalizeValue("Превышено ограничение на количество выносок на плане в незарегистрированной версии. Зарегистрируйте продукт.")]
    ПревышеноОграничениеНаКоличествоВыносокНаПланеВНезарегистрированнойВерсии_ЗарегистрируйтеПродукт_,

    /// <summary>Спец. выноска</summary>
    [DefaultLocalizeValue("Спец. выноска")]
    Спец_Выноска,

    /// <summary>Укажите следующий объект для установки выноски. Отмена[ESC]</summary>
    [DefaultLocalizeValue("Укажите следующий объект для установки выноски. Отмена[ESC]")]
    УкажитеСледующийОбъектДляУстановкиВыноски_Отмена_ESC_,

    /// <summary>Шаблон для выносок '{0}' определен некорректно</summary>
    [DefaultLocalizeValue("Шаблон для выносок '{0}' определен некорректно")]
    ШаблонДляВыносок__0__ОпределенНекорректно,

    /// <summary>Ошибка шаблона</summary>
    [DefaultLocalizeValue("Ошибка шаблона")]
    ОшибкаШаблона,

    /// <summary>Скопировать выбранные файлы в папку проекта?</summary>
    [DefaultLocalizeValue("Скопировать выбранные файлы в папку проекта?")]
    СкопироватьВыбранныеФайлыВПапкуПроекта_,

    /// <summary>Добавление файла в проект</summary>
    [DefaultLocalizeValue("Добавление файла в проект")]
    ДобавлениеФайлаВПроект,

    /// <summary>Во время копирования файла произошла ошибка</summary>
    [DefaultLocalizeValue("Во время копирования файла произошла ошибка")]
    ВоВремяКопированияФайлаПроизошлаОшибка,

    /// <summary>Документ " {0}"  уже существует.</summary>
    [DefaultLocalizeValue("Документ \" {0}\"  уже существует.")]
    Документ__0__УжеСуществует_,

    /// <summary>Файл "{0}"  уже существует в папке проекта.\n {1}</summary>
    [DefaultLocalizeValue("Файл \"{0}\"  уже существует в папке проекта.\n {1}")]
    Файл__0__УжеСуществуетВПапкеПроекта__1_,

    /// <summary>Ошибка копирования</summary>
    [DefaultLocalizeValue("Ошибка копирования")]
    ОшибкаКопирования,

    /// <summary>Свойства плана</summary>
    [DefaultLocalizeValue("Свойства плана")]
    СвойстваПлана,

    /// <summary>Масштаб документа 1:</summary>
    [DefaultLocalizeValue("Масштаб документа 1:")]
    МасштабДокумента1_,

    /// <summary>Масштаб документа 1 к ...</summary>
    [DefaultLocalizeValue("Масштаб документа 1 к ...")]
    МасштабДокумента1К___,

    /// <summary>Масштаб модели 1:</summary>
    [DefaultLocalizeValue("Масштаб модели 1:")]
    МасштабМодели1_,

    /// <summary>Масштаб модели</summary>
    [DefaultLocalizeValue("Масштаб модели")]
    МасштабМодели,

    /// <summary>Масштаб документа</summary>
    [DefaultLocalizeValue("Масштаб документа")]
    МасштабДокумента,

    /// <summary>Количество миллиметров в одной единице чертежа</summary>
    [DefaultLocalizeValue("Количество миллиметров в одной единице чертежа")]
    КоличествоМиллиметровВОднойЕдиницеЧертежа,

    /// <summary>Неверный формат числа " {0}" </summary>
    [DefaultLocalizeValue("Неверный формат числа \" {0}\" ")]
    НеверныйФорматЧисла__0__,

    /// <summary>Масштаб документа   1:</summary>
    [DefaultLocalizeValue("Масштаб документа   1:")]
    МасштабДокумента1_0,

    /// <summary>Масштаб модели        1:</summary>
    [DefaultLocalizeValue("Масштаб модели        1:")]
    МасштабМодели1_0,

    /// <summary>Формат чертежа</summary>
    [DefaultLocalizeValue("Формат чертежа")]
    ФорматЧертежа,

    /// <summary>План.</summary>
    [DefaultLocalizeValue("План.")]
    План_,

    /// <summary>Конструктор КНС</summary>
    [DefaultLocalizeValue("Конструктор КНС")]
    КонструкторКНС,

    /// <summary>Создание объектов возможно только в пространстве модели</summary>
    [DefaultLocalizeValue("Создание объектов возможно только в пространстве модели")]
    СозданиеОбъектовВозможноТолькоВПространствеМодели,

    /// <summary>Создание объектов</summary>
    [DefaultLocalizeValue("Создание объектов")]
    СозданиеОбъектов,

    /// <summary>Шифр комплекта документации</summary>
    [DefaultLocalizeValue("Шифр комплекта документации")]
    ШифрКомплектаДокументации,

    /// <summary>Обозначение (шифр) документов</summary>
    [DefaultLocalizeValue("Обозначение (шифр) документов")]
    Обозначение_шифр_Документов,

    /// <summary>Марка основного комплекта рабочих чертежей по ГОСТ 21.101-97\n [BASIC_MARK]</summary>
    [DefaultLocalizeValue("Марка основного комплекта рабочих чертежей по ГОСТ 21.101-97\n [BASIC_MARK]")]
    МаркаОсновногоКомплектаРабочихЧертежейПоГОСТ21_101_97_BASIC_MARK_,

    /// <summary>Руководитель группы/отделения</summary>
    [DefaultLocalizeValue("Руководитель группы/отделения")]
    РуководительГруппы_отделения,

    /// <summary>Начальник отдела</summary>
    [DefaultLocalizeValue("Начальник отдела")]
    НачальникОтдела,

    /// <summary>ГИП</summary>
    [DefaultLocalizeValue("ГИП")]
    ГИП,

    /// <summary>Должность 1</summary>
    [DefaultLocalizeValue("Должность 1")]
    AgrPosition1,

    /// <summary>Должность 2</summary>
    [DefaultLocalizeValue("Должность 2")]
    AgrPosition2,

    /// <summary>Фамилия 1</summary>
    [DefaultLocalizeValue("Фамилия 1")]
    AgrName1,

    /// <summary>Фамилия 2</summary>
    [DefaultLocalizeValue("Фамилия 2")]
    AgrName2,

    /// <summary>Экспликация помещений</summary>
    [DefaultLocalizeValue("Экспликация помещений")]
    ЭкспликацияПомещений,

    /// <summary>Сеть</summary>
    [DefaultLocalizeValue("Сеть")]
    Сеть,

    /// <summary>Расчетные данные</summary>
    [DefaultLocalizeValue("Расчетные данные")]
    РасчетныеДанные,

    /// <summary>Условные обозначения</summary>
    [DefaultLocalizeValue("Условные обозначения")]
    УсловныеОбозначения,

    /// <summary>Рабочие места</summary>
    [DefaultLocalizeValue("Рабочие места")]
    РабочиеМеста,

    /// <summary>Кабельный журнал (ЛВС)</summary>
    [DefaultLocalizeValue("Кабельный журнал (ЛВС)")]
    КабельныйЖурнал_ЛВС_,

    /// <summary>Кабельный журнал (Магистр. соединения)</summary>
    [DefaultLocalizeValue("Кабельный журнал (Магистр. соединения)")]
    КабельныйЖурнал_Магистр_Соединения_,

    /// <summary>Кабельный журнал (Телефония)</summary>
    [DefaultLocalizeValue("Кабельный журнал (Телефония)")]
    КабельныйЖурнал_Телефония_,

    /// <summary>Структурная схема</summary>
    [DefaultLocalizeValue("Структурная схема")]
    СтруктурнаяСхема,

    /// <summary>Таблица прокладки кабелей (Магистр.)</summary>
    [DefaultLocalizeValue("Таблица прокладки кабелей (Магистр.)")]
    ТаблицаПрокладкиКабелей_Магистр__,

    /// <summary>Таблица прокладки кабелей (Телефония)</summary>
    [DefaultLocalizeValue("Таблица прокладки кабелей (Телефония)")]
    ТаблицаПрокладкиКабелей_Телефония_,

    /// <summary>Таблица прокладки кабелей (ЛВС)</summary>
    [DefaultLocalizeValue("Таблица прокладки кабелей (ЛВС)")]
    ТаблицаПрокладкиКабелей_ЛВС_,

    /// <summary>Кабельный журнал шлейфов сигнализации</summary>
    [DefaultLocalizeValue("Кабельный журнал шлейфов сигнализации")]
    КабельныйЖурналШлейфовСигнализации,

    /// <summary>Кабельный журнал интерфейсных шлейфов</summary>
    [DefaultLocalizeValue("Кабельный журнал интерфейсных шлейфов")]
    КабельныйЖурналИнтерфейсныхШлейфов,

    /// <summary>Кабельный журнал электропитания</summary>
    [DefaultLocalizeValue("Кабельный журнал электропитания")]
    КабельныйЖурналЭлектропитания,

    /// <summary>Таблица прокладки кабелей</summary>
    [DefaultLocalizeValue("Таблица прокладки кабелей")]
    ТаблицаПрокладкиКабелей,

    /// <summary>Таблица адресов</summary>
    [DefaultLocalizeValue("Таблица адресов")]
    ТаблицаАдресов,

    /// <summary>Таблица шлейфов</summary>
    [DefaultLocalizeValue("Таблица шлейфов")]
    ТаблицаШлейфов,

    /// <summary>Таблица ЗКСПС</summary>
    [DefaultLocalizeValue("Таблица ЗКСПС")]
    ТаблицаЗКСПС,

    /// <summary>Таблица ИПР</summary>
    [DefaultLocalizeValue("Таблица ИПР")]
    ТаблицаИПР,

    /// <summary>Таблица подключений распределительных коробок</summary>
    [DefaultLocalizeValue("Таблица подключений распределительных коробок")]
    ТаблицаПодключенийРаспределительныхКоробок,

    /// <summary>Таблица установки охранных извещателей</summary>
    [DefaultLocalizeValue("Таблица установки охранных извещателей")]
    ТаблицаУстановкиОхранныхИзвещателей,

    /// <summary>Расчет УЗД</summary>
    [DefaultLocalizeValue("Расчет УЗД")]
    РасчетУровнейЗвука,

    /// <summary>Расчет токов</summary>
    [DefaultLocalizeValue("Расчет токов")]
    РасчетТоков,

    /// <summary>Кабельный журнал</summary>
    [DefaultLocalizeValue("Кабельный журнал")]
    КабельныйЖурнал,

    /// <summary>Таблица потребности кабелей</summary>
    [DefaultLocalizeValue("Таблица потребности кабелей")]
    ТаблицаПотребностиКабелей,

    /// <summary>Расчет ТКЗ</summary>
    [DefaultLocalizeValue("Расчет ТКЗ")]
    РасчетТКЗ,

    /// <summary>Таблица групповых щитков</summary>
    [DefaultLocalizeValue("Таблица групповых щитков")]
    ТаблицаГрупповыхЩитков,

    /// <summary>Результаты электротехнических расчетов</summary>
    [DefaultLocalizeValue("Результаты электротехнических расчетов")]
    РезультатыЭлектротехническихРасчетов,

    /// <summary>Результаты светотехнических расчетов</summary>
    [DefaultLocalizeValue("Результаты светотехнических расчетов")]
    РезультатыСветотехническихРасчетов,

    /// <summary>Гидравлический расчет В1</summary>
    [DefaultLocalizeValue("Гидравлический расчет В1")]
    ГидравлическийРасчетВ1,

    /// <summary>Гидравлический расчет при пожаре</summary>
    [DefaultLocalizeValue("Гидравлический расчет при пожаре")]
    ГидравлическийРасчетПриПожаре,

    /// <summary>Спринклеры/дренчеры в помещении</summary>
    [DefaultLocalizeValue("Спринклеры/дренчеры в помещении")]
    СпринклерыДренчерыВПомещении,

    /// <summary>Гидравлический расчет АУП</summary>
    [DefaultLocalizeValue("Гидравлический расчет АУП")]
    ГидравлическийРасчетАУП,

    /// <summary>Гидравлический расчет Т3</summary>
    [DefaultLocalizeValue("Гидравлический расчет Т3")]
    ГидравлическийРасчетТ3,

    /// <summary>Гидравлический расчет Т4</summary>
    [DefaultLocalizeValue("Гидравлический расчет Т4")]
    ГидравлическийРасчетТ4,

    /// <summary>Гидравлический расчет К1</summary>
    [DefaultLocalizeValue("Гидравлический расчет К1")]
    ГидравлическийРасчетК1,

    /// <summary>Ведомость приборов отопления</summary>
    [DefaultLocalizeValue("Ведомость приборов отопления")]
    ВедомостьПриборовОтопления,

    /// <summary>Приборы отопления</summary>
    [DefaultLocalizeValue("Приборы отопления")]
    ПриборыОтопления,

    /// <summary>Список приборов отопления</summary>
    [DefaultLocalizeValue("Список приборов отопления")]
    СписокПриборовОтопления,

    /// <summary>Невозможно провести конвертирование базы данных.</summary>
    [DefaultLocalizeValue("Невозможно провести конвертирование базы данных.")]
    НевозможноПровестиКонвертированиеБазыДанных_,

    /// <summary>Повреждена или отсутствует база проекта.</summary>
    [DefaultLocalizeValue("Повреждена или отсутствует база проекта.")]
    ПоврежденаИлиОтсутствуетБазаПроекта_,

    /// <summary>План1</summary>
    [DefaultLocalizeValue("План1")]
    План1,

    /// <summary>ToolBar\CAEProject\Менеджер баз данных</summary>
    [DefaultLocalizeValue(@"ToolBar\CAEProject\Менеджер баз данных")]
    ToolBar_CAEProject_МенеджерБазДанных,

    /// <summary>Solution Explorer\Обновить масштаб объектов на плане</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить масштаб объектов на плане")]
    SolutionExplorer_ОбновитьМасштабОбъектовНаПлане,

    /// <summary>Solution Explorer\Создать взорванную копию модели</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Создать взорванную копию модели")]
    SolutionExplorer_СоздатьВзорваннуюКопиюМодели,

    /// <summary>Solution Explorer\Экспортировать модель в CADLib Модель и Архив</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Экспортировать модель в CADLib Модель и Архив")]
    SolutionExplorer_СоздатьМодельДляCADLibМодельИАрхив,

    /// <summary>MainMenu\Справка\&О программе...</summary>
    [DefaultLocalizeValue(@"MainMenu\Справка\&О программе...")]
    MainMenu_Справка__ОПрограмме___,

    /// <summary>ToolBar\CAD\Показать DWG</summary>
    [DefaultLocalizeValue(@"ToolBar\CAD\Показать DWG")]
    ToolBar_CAD_ПоказатьDWG,

    /// <summary>MainMenu\Сервис\&Настройка выносок</summary>
    [DefaultLocalizeValue(@"MainMenu\Сервис\&Настройка выносок")]
    MainMenu_Сервис__НастройкаВыносок,

    /// <summary>Solution Explorer\Обновить спецификацию</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить спецификацию")]
    SolutionExplorer_ОбновитьСпецификацию,

    /// <summary>Solution Explorer\Экспортировать данные в Смету</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Экспортировать данные в Смету")]
    SolutionExplorer_ЭкспортСмета,

    /// <summary>Solution Explorer\Добавить доп. оборудование</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Добавить доп. оборудование")]
    SolutionExplorer_ДобавитьДоп_Оборудование,

    /// <summary>Solution Explorer\Создать спецификацию в DWG</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Создать спецификацию в DWG")]
    SolutionExplorer_СоздатьСпецификациюВDWG,

    /// <summary>Solution Explorer\Выгрузить документ в XLSX</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Выгрузить документ в XLSX")]
    SolutionExplorer_ВыгрузитьДокументВXLSX,

    /// <summary>Solution Explorer\Выгрузить документ в DOCX</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Выгрузить документ в DOCX")]
    SolutionExplorer_ВыгрузитьДокументВDOCX,

    /// <summary>Solution Explorer\Настройка шаблона</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Настройка шаблона")]
    SolutionExplorer_НастройкаШаблона,

    /// <summary>Solution Explorer\Обновить таблицу УДП</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить таблицу УДП")]
    SolutionExplorer_ОбновитьТаблицуУДП,

    /// <summary>Solution Explorer\Отправить в iPRO для расчета цен и сроков поставки</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Отправить в iPRO для расчета цен и сроков поставки")]
    SolutionExplorer_ОтправитьВIPROДляРасчетаЦенИСроковПоставки,

    /// <summary>Solution Explorer\Обновить экспликацию</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить экспликацию")]
    SolutionExplorer_ОбновитьЭкспликацию,

    /// <summary>Solution Explorer\Разместить на плане</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Разместить на плане")]
    SolutionExplorer_РазместитьНаПлане,

    /// <summary>Solution Explorer\Создать ведомость документов в DWG</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Создать ведомость документов в DWG")]
    SolutionExplorer_СоздатьВедомостьДокументовВDWG,

    /// <summary>Solution Explorer\Обновить расчет освещенности</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить расчет освещенности")]
    SolutionExplorer_ОбновитьРасчетОсвещенности,

    /// <summary>Solution Explorer\Создать ведомость чертежей в DWG</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Создать ведомость чертежей в DWG")]
    SolutionExplorer_СоздатьВедомостьЧертежейВDWG,

    /// <summary>Solution Explorer\Создать ведомость объемов работ в DWG</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Создать ведомость объемов работ в DWG")]
    SolutionExplorer_СоздатьВедомостьОбъемовРаботВDWG,

    /// <summary>Solution Explorer\Обновить кабельный журнал</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить кабельный журнал")]
    SolutionExplorer_ОбновитьКабельныйЖурнал,

    /// <summary>Solution Explorer\Обновить отчёт по токам КЗ</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить отчёт по токам КЗ")]
    SolutionExplorer_ОбновитьОтчётТКЗ,

    /// <summary>Solution Explorer\Создать кабельный журнал в DWG</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Создать кабельный журнал в DWG")]
    SolutionExplorer_СоздатьКабельныйЖурналВDWG,

    /// <summary>Solution Explorer\Обновить</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить")]
    SolutionExplorer_Обновить,

    /// <summary>Solution Explorer\Обновить документ условных обозначений</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить документ условных обозначений")]
    SolutionExplorer_ОбновитьДокументУсловныхОбозначений,

    /// <summary>Solution Explorer\Разместить на плане</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Разместить на плане")]
    SolutionExplorer_СоздатьДокументУсловныхОбозначенийВCAD,

    /// <summary>Solution Explorer\Настройка документ условных обозначений</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Настройка документ условных обозначений")]
    SolutionExplorer_НастройкаДокументУсловныхОбозначений,

    /// <summary>Solution Explorer\Подключить существующий план</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Подключить существующий план")]
    SolutionExplorer_ПодключитьСуществующийПлан,

    /// <summary>Solution Explorer\Создать новый план</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Создать новый план")]
    SolutionExplorer_СоздатьНовыйПлан,

    /// <summary>Неверный файл шаблона или устаревшие данные. Обновите данные и повторите попытку.</summary>
    [DefaultLocalizeValue("Неверный файл шаблона или устаревшие данные. Обновите данные и повторите попытку.")]
    НеверныйФайлШаблонаИлиУстаревшиеДанные_ОбновитеДанныеИПовторитеПопытку_,

    /// <summary>Ошибка генерации документа</summary>
    [DefaultLocalizeValue("Ошибка генерации документа")]
    ОшибкаГенерацииДокумента,

    /// <summary>Не удалось создать документ DWG.</summary>
    [DefaultLocalizeValue("Не удалось создать документ DWG.")]
    НеУдалосьСоздатьДокументDWG_,

    /// <summary>Обновите документ.\nНеверно задан формат шаблона.\nНе задан шаблон строк отчета для генерации в DWG</summary>
    [DefaultLocalizeValue("Обновите документ.\nНеверно задан формат шаблона.\nНе задан шаблон строк отчета для генерации в DWG")]
    ОбновитеДокумент_НеверноЗаданФорматШаблона_НеЗаданШаблонСтрокОтчетаДляГенерацииВDWG,

    /// <summary>Обновите документ.\nНеверно задан формат шаблона.\nНе задан шаблон первой старницы отчета для генерации в DWG</summary>
    [DefaultLocalizeValue("Обновите документ.\nНеверно задан формат шаблона.\nНе задан шаблон первой старницы отчета для генерации в DWG")]
    ОбновитеДокумент_НеверноЗаданФорматШаблона_НеЗаданШаблонПервойСтарницыОтчетаДляГенерацииВDWG,

    /// <summary>Обновите документ.\nНеверно задан формат шаблона.\nНе задан шаблон второй старницы отчета для генерации в DWG</summary>
    [DefaultLocalizeValue("Обновите документ.\nНеверно задан формат шаблона.\nНе задан шаблон второй старницы отчета для генерации в DWG")]
    ОбновитеДокумент_НеверноЗаданФорматШаблона_НеЗаданШаблонВторойСтарницыОтчетаДляГенерацииВDWG,

    /// <summary>Для колонки {0} не задан параметр Tag для вывода в DWG</summary>
    [DefaultLocalizeValue("Для колонки {0} не задан параметр Tag для вывода в DWG")]
    ДляКолонки_0_НеЗаданПараметрTagДляВыводаВDWG,

    /// <summary>Параметр Tag колонки {0} уже используется в другой колонке.</summary>
    [DefaultLocalizeValue("Параметр Tag колонки {0} уже используется в другой колонке.")]
    ПараметрTagКолонки_0_УжеИспользуетсяВДругойКолонке,

    /// <summary>Обновите документ.\nНеверно задан формат шаблона.\n{0}</summary>
    [DefaultLocalizeValue("Обновите документ.\nНеверно задан формат шаблона.\n{0}")]
    ОбновитеДокумент_НеверноЗаданФорматШаблона__0_,

    /// <summary>Папка с проектом не найдена. Не удалось сохранить документ {0}.</summary>
    [DefaultLocalizeValue("Папка с проектом не найдена. Не удалось сохранить документ {0}.")]
    ПапкаСПроектомНеНайдена_НеУдалосьСохранитьДокумент_0__,

    /// <summary>Обновите документ.</summary>
    [DefaultLocalizeValue("Обновите документ.")]
    ОбновитеДокумент,

    /// <summary>Активный шаблон не найден или поврежден.{0}Открыть окно настройки шаблонов?</summary>
    [DefaultLocalizeValue("Активный шаблон не найден или поврежден.{0}Открыть окно настройки шаблонов?")]
    АктивныйШаблонНеНайденИлиПоврежден__0_ОткрытьОкноНастройкиШаблонов_,

    /// <summary>Свойства документа</summary>
    [DefaultLocalizeValue("Свойства документа")]
    СвойстваДокумента,

    /// <summary>Номер страницы</summary>
    [DefaultLocalizeValue("Номер страницы")]
    НомерСтраницы,

    /// <summary>Номер листа</summary>
    [DefaultLocalizeValue("Номер листа")]
    НомерЛиста,

    /// <summary>Обозначение (шифр) документа</summary>
    [DefaultLocalizeValue("Обозначение (шифр) документа")]
    Обозначение_шифр_Документа,

    /// <summary>Выбор шаблона документа</summary>
    [DefaultLocalizeValue("Выбор шаблона документа")]
    ВыборШаблонаДокумента,

    /// <summary>Ведомость ссылочных и прилагаемых документов</summary>
    [DefaultLocalizeValue("Ведомость ссылочных и прилагаемых документов")]
    ВедомостьСсылочныхИПрилагаемыхДокументов,

    /// <summary>Ведомость ссылочных и прилагаемых документов.</summary>
    [DefaultLocalizeValue("Ведомость ссылочных и прилагаемых документов.")]
    ВедомостьСсылочныхИПрилагаемыхДокументов_,

    /// <summary>Экспликация помещений.</summary>
    [DefaultLocalizeValue("Экспликация помещений.")]
    ЭкспликацияПомещений_,

    /// <summary>Не существует файл '{0}'</summary>
    [DefaultLocalizeValue("Не существует файл '{0}'")]
    НеСуществуетФайл__0__,

    /// <summary>Без здания и этажа:</summary>
    [DefaultLocalizeValue("Без здания и этажа:")]
    БезЗданияИЭтажа_,

    /// <summary>Здание: {0}\ Этаж {1}</summary>
    [DefaultLocalizeValue(@"Здание: {0}\ Этаж {1}")]
    Здание__0__Этаж_1_,

    /// <summary>{0}\Спецификация по зданию {1}{2}</summary>
    [DefaultLocalizeValue(@"{0}\Спецификация по зданию {1}{2}")]
    _0__СпецификацияПоЗданию_1__2_,

    /// <summary>{0}\Неподключенное оборудование{1}</summary>
    [DefaultLocalizeValue(@"{0}\Неподключенное оборудование{1}")]
    _0__НеподключенноеОборудование_1_,

    /// <summary>{0}\Здание {1} Этаж {2}{3}</summary>
    [DefaultLocalizeValue(@"{0}\Здание {1} Этаж {2}{3}")]
    _0__Здание_1_Этаж_2__3_,

    /// <summary>Спецификация оборудования (по зданиям).</summary>
    [DefaultLocalizeValue("Спецификация оборудования (по зданиям).")]
    СпецификацияОборудования_ПоЗданиям_,

    /// <summary>Не найден шаблон: '{0}'</summary>
    [DefaultLocalizeValue("Не найден шаблон: '{0}'")]
    НеНайденШаблон___0__,

    /// <summary>Укажите точку вставки схемы</summary>
    [DefaultLocalizeValue("Укажите точку вставки схемы")]
    УкажитеТочкуВставкиСхемы,

    /// <summary>Устройства</summary>
    [DefaultLocalizeValue("Устройства")]
    Устройства,

    /// <summary>Запись УГО</summary>
    [DefaultLocalizeValue("Запись УГО")]
    ЗаписьУГО,

    /// <summary>Блок УГО</summary>
    [DefaultLocalizeValue("Блок УГО")]
    БлокУГО,

    /// <summary>Опустить элемент</summary>
    [DefaultLocalizeValue("Опустить элемент")]
    ОпуститьЭлемент,

    /// <summary>Поднять элемент</summary>
    [DefaultLocalizeValue("Поднять элемент")]
    ПоднятьЭлемент,

    /// <summary>Настройка документа</summary>
    [DefaultLocalizeValue("Настройка документа")]
    НастройкаДокумента,

    /// <summary>Ведомость рабочих чертежей</summary>
    [DefaultLocalizeValue("Ведомость рабочих чертежей")]
    ВедомостьРабочихЧертежей,

    /// <summary>Ведомость рабочих чертежей основного комплекта.</summary>
    [DefaultLocalizeValue("Ведомость рабочих чертежей основного комплекта.")]
    ВедомостьРабочихЧертежейОсновногоКомплекта_,

    /// <summary>Шаблон вывода в DOCX:</summary>
    [DefaultLocalizeValue("Шаблон вывода в DOCX:")]
    ШаблонВыводаВDOCX_,

    /// <summary>Генерация в DOCX</summary>
    [DefaultLocalizeValue("Генерация в DOCX")]
    ГенерацияВDOCX,

    /// <summary>Шаблон первой страницы:</summary>
    [DefaultLocalizeValue("Шаблон первой страницы:")]
    ШаблонПервойСтраницы_,

    /// <summary>Генерация в DWG</summary>
    [DefaultLocalizeValue("Генерация в DWG")]
    ГенерацияВDWG,

    /// <summary>Шаблон второй страницы:</summary>
    [DefaultLocalizeValue("Шаблон второй страницы:")]
    ШаблонВторойСтраницы_,

    /// <summary>Шаблон блоков:</summary>
    [DefaultLocalizeValue("Шаблон блоков:")]
    ШаблонБлоков_,

    /// <summary>Формат листа</summary>
    [DefaultLocalizeValue("Формат листа")]
    ФорматЛиста,

    /// <summary>Число строк на первой странице</summary>
    [DefaultLocalizeValue("Число строк на первой странице")]
    ЧислоСтрокНаПервойСтранице,

    /// <summary>Число строк на следующих страницах</summary>
    [DefaultLocalizeValue("Число строк на следующих страницах")]
    ЧислоСтрокНаСледующихСтраницах,

    /// <summary>Высоты по умолчанию</summary>
    [DefaultLocalizeValue("Высоты по умолчанию")]
    ВысотыПоУмолчанию,

    /// <summary>Ошибочные объекты</summary>
    [DefaultLocalizeValue("Ошибочные объекты")]
    ОшибочныеОбъекты,

    /// <summary>Подключенные объекты</summary>
    [DefaultLocalizeValue("Подключенные объекты")]
    ПодключенныеОбъекты,

    /// <summary>Основной объект</summary>
    [DefaultLocalizeValue("Основной объект")]
    ОсновнойОбъект,

    /// <summary>Дружественные объекты</summary>
    [DefaultLocalizeValue("Дружественные объекты")]
    ДружественныеОбъекты,

    /// <summary>Подсвечиваемые объекты</summary>
    [DefaultLocalizeValue("Подсвечиваемые объекты")]
    ПодсвечиваемыеОбъекты,

    /// <summary>Цвета</summary>
    [DefaultLocalizeValue("Цвета")]
    Цвета,

    /// <summary>Формат файла настроек устарел.\nУстановлены значения настроек системы по умолчанию.</summary>
    [DefaultLocalizeValue("Формат файла настроек устарел.\nУстановлены значения настроек системы по умолчанию.")]
    ФорматФайлаНастроекУстарел_УстановленыЗначенияНастроекСистемыПоУмолчанию_,

    /// <summary>Настройки системы</summary>
    [DefaultLocalizeValue("Настройки системы")]
    НастройкиСистемы,

    /// <summary>Слои</summary>
    [DefaultLocalizeValue("Слои")]
    Слои,

    /// <summary>Невозможно открыть файл {0}</summary>
    [DefaultLocalizeValue("Невозможно открыть файл {0}")]
    НевозможноОткрытьФайл_0_,

    /// <summary>Система</summary>
    [DefaultLocalizeValue("Система")]
    Система,

    /// <summary>Отображать страницу свойств при установке оборудования</summary>
    [DefaultLocalizeValue("Отображать страницу свойств при установке оборудования")]
    ОтображатьСтраницуСвойствПриУстановкеОборудования,

    /// <summary>Настройка</summary>
    [DefaultLocalizeValue("Настройка")]
    Настройка,

    /// <summary>Отображать страницу свойств при создании помещений и этажей</summary>
    [DefaultLocalizeValue("Отображать страницу свойств при создании помещений и этажей")]
    ОтображатьСтраницуСвойствПриСозданииПомещенийИЭтажей,

    /// <summary>Отображать круговое обозначение создаваемой комнаты</summary>
    [DefaultLocalizeValue("Отображать круговое обозначение создаваемой комнаты")]
    ОтображатьКруговоеОбозначениеСоздаваемойКомнаты,

    /// <summary>Выдавать точки соединения</summary>
    [DefaultLocalizeValue("Выдавать точки соединения")]
    ВыдаватьТочкиСоединения,

    /// <summary>Настройка точек присоединения</summary>
    [DefaultLocalizeValue("Настройка точек присоединения")]
    НастройкаТочекПрисоединения,

    /// <summary>Выдавать точки соединения с углами (30, 45, 60, 90)</summary>
    [DefaultLocalizeValue("Выдавать точки соединения с углами (30, 45, 60, 90)")]
    ВыдаватьТочкиСоединенияСУглами_30_45_60_90_,

    /// <summary>Выводить окно с запросом угла при подключении линии</summary>
    [DefaultLocalizeValue("Выводить окно с запросом угла при подключении линии")]
    ВыводитьОкноСЗапросомУглаПриПодключенииЛинии,

    /// <summary>Отображать неподключенные точки присоединения линий</summary>
    [DefaultLocalizeValue("Отображать неподключенные точки присоединения линий")]
    ОтображатьНеподключенныеТочкиПрисоединенияЛиний,

    /// <summary>Отображать неподключенные точки присоединения элементов</summary>
    [DefaultLocalizeValue("Отображать неподключенные точки присоединения элементов")]
    ОтображатьНеподключенныеТочкиПрисоединенияЭлементов,

    /// <summary>Размер отвода фитинга, мм</summary>
    [DefaultLocalizeValue("Размер отвода фитинга, мм")]
    РазмерОтводаФитинга_Мм,

    /// <summary>Настройка фитингов</summary>
    [DefaultLocalizeValue("Настройка фитингов")]
    НастройкаФитингов,

    /// <summary>Максимальное значение - 2 мм</summary>
    [DefaultLocalizeValue("Максимальное значение - 2 мм")]
    МаксимальноеЗначение_2Мм,

    /// <summary>Выводить документы в</summary>
    [DefaultLocalizeValue("Выводить документы в")]
    ВыводитьДокументыВ,

    /// <summary>Генерация отчетов</summary>
    [DefaultLocalizeValue("Генерация отчетов")]
    ГенерацияОтчетов,

    /// <summary>Выводить таблицы в</summary>
    [DefaultLocalizeValue("Выводить таблицы в")]
    ВыводитьТаблицыВ,

    /// <summary>Уведомлять о наличии обновления</summary>
    [DefaultLocalizeValue("Уведомлять о наличии обновления")]
    УведомлятьОНаличииОбновления,

    /// <summary>Проверка наличия обновлений</summary>
    [DefaultLocalizeValue("Проверка наличия обновлений")]
    ПроверкаНаличияОбновлений,

    /// <summary>Количество проектов в меню " Файл\Проекты" </summary>
    [DefaultLocalizeValue("Количество проектов в меню \" Файл\\Проекты\" ")]
    КоличествоПроектовВМеню_Файл_Проекты_,

    /// <summary>Количество отображаемых проектов в меню " Файл\Проекты" . Значение должно быть в пределах от 1 до 100</summary>
    [DefaultLocalizeValue("Количество отображаемых проектов в меню \" Файл\\Проекты\" . Значение должно быть в пределах от 1 до 100")]
    КоличествоОтображаемыхПроектовВМеню_Файл_Проекты__ЗначениеДолжноБытьВПределахОт1До100,

    /// <summary>Создавать пустой план</summary>
    [DefaultLocalizeValue("Создавать пустой план")]
    СоздаватьПустойПлан,

    /// <summary>Создание проекта</summary>
    [DefaultLocalizeValue("Создание проекта")]
    СозданиеПроекта,

    /// <summary>Действие при создании проекта</summary>
    [DefaultLocalizeValue("Действие при создании проекта")]
    ДействиеПриСозданииПроекта,

    /// <summary>Шаблон новых документов</summary>
    [DefaultLocalizeValue("Шаблон новых документов")]
    ШаблонНовыхДокументов,

    /// <summary>dwt. шаблон новых чертежей</summary>
    [DefaultLocalizeValue("dwt. шаблон новых чертежей")]
    Dwt_ШаблонНовыхЧертежей,

    /// <summary>Автоматически запускать проверки</summary>
    [DefaultLocalizeValue("Автоматически запускать проверки")]
    АвтоматическиЗапускатьПроверки,

    /// <summary>Проверки</summary>
    [DefaultLocalizeValue("Проверки")]
    Проверки,

    /// <summary>Автоматически запускать проверки при открытии окна проверок</summary>
    [DefaultLocalizeValue("Автоматически запускать проверки при открытии окна проверок")]
    АвтоматическиЗапускатьПроверкиПриОткрытииОкнаПроверок,

    /// <summary>Импорт/экспорт данных</summary>
    [DefaultLocalizeValue("Импорт/экспорт данных")]
    Импорт_экспортДанных,

    /// <summary>Локализация</summary>
    [DefaultLocalizeValue("Локализация")]
    Локализация,

    /// <summary>Нельзя удалить стиль, который используется в таблице настроек</summary>
    [DefaultLocalizeValue("Нельзя удалить стиль, который используется в таблице настроек")]
    НельзяУдалитьСтиль_КоторыйИспользуетсяВТаблицеНастроек,

    /// <summary>Настройки стилей текста</summary>
    [DefaultLocalizeValue("Настройки стилей текста")]
    НастройкиСтилейТекста,

    /// <summary>База стилей</summary>
    [DefaultLocalizeValue("База стилей")]
    БазаСтилей,

    /// <summary>Х</summary>
    [DefaultLocalizeValue("Х")]
    Х,

    /// <summary>Текущий документ</summary>
    [DefaultLocalizeValue("Текущий документ")]
    ТекущийДокумент,

    /// <summary>Шаблон документа " {0}"  : " {1}"  прошел проверку</summary>
    [DefaultLocalizeValue("Шаблон документа \" {0}\"  : \" {1}\"  прошел проверку")]
    ШаблонДокумента__0_____1__ПрошелПроверку,

    /// <summary>Шаблон документа " {0}"  : " {1}"  не прошел проверку</summary>
    [DefaultLocalizeValue("Шаблон документа \" {0}\"  : \" {1}\"  не прошел проверку")]
    ШаблонДокумента__0_____1__НеПрошелПроверку,

    /// <summary>Проверка шаблонов документов не прошла</summary>
    [DefaultLocalizeValue("Проверка шаблонов документов не прошла")]
    ПроверкаШаблоновДокументовНеПрошла,

    /// <summary>Шаблон " {0}"  прошел проверку</summary>
    [DefaultLocalizeValue("Шаблон \" {0}\"  прошел проверку")]
    Шаблон__0__ПрошелПроверку,

    /// <summary>Шаблон " {0}"  не прошел проверку</summary>
    [DefaultLocalizeValue("Шаблон \" {0}\"  не прошел проверку")]
    Шаблон__0__НеПрошелПроверку,

    /// <summary>Solution Explorer\Обновить схему</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Обновить схему")]
    SolutionExplorer_ОбновитьСхему,

    /// <summary>Мастер проверок</summary>
    [DefaultLocalizeValue("Мастер проверок")]
    МастерПроверок,

    /// <summary>Показать в базе данных</summary>
    [DefaultLocalizeValue("Показать в базе данных")]
    ПоказатьВБазеДанных,

    /// <summary>Исправить</summary>
    [DefaultLocalizeValue("Исправить")]
    ИсправитьАвтоматически,

    /// <summary>Исправить все</summary>
    [DefaultLocalizeValue("Исправить все")]
    ИсправитьВсеАвтоматически,

    /// <summary>Запускать проверки автоматически</summary>
    [DefaultLocalizeValue("Запускать проверки автоматически")]
    ЗапускатьПроверкиАвтоматически,

    /// <summary>Модель здания/объекта</summary>
    [DefaultLocalizeValue("Модель здания/объекта")]
    МодельЗдания_объекта,

    /// <summary>Рассчитать высотные отметки этажей относительно абсолютной высоты выделенного этажа</summary>
    [DefaultLocalizeValue("Рассчитать высотные отметки этажей относительно абсолютной высоты выделенного этажа")]
    РассчитатьВысотныеОтметкиЭтажейОтносительноАбсолютнойВысотыВыделенногоЭтажа,

    /// <summary>Нумерация помещений</summary>
    [DefaultLocalizeValue("Нумерация помещений")]
    НумерацияПомещений,

    /// <summary>Автоматическая нумерация помещений во всем проекте</summary>
    [DefaultLocalizeValue("Автоматическая нумерация помещений во всем проекте")]
    АвтоматическаяНумерацияПомещенийВоВсемПроекте,

    /// <summary>Автоматическая нумерация помещений на выделенном этаже</summary>
    [DefaultLocalizeValue("Автоматическая нумерация помещений на выделенном этаже")]
    АвтоматическаяНумерацияПомещенийНаВыделенномЭтаже,

    /// <summary>Ручная привязка помещений к выделенному этажу</summary>
    [DefaultLocalizeValue("Ручная привязка помещений к выделенному этажу")]
    РучнаяПривязкаПомещенийКВыделенномуЭтажу,

    /// <summary>Загрузить помещения evviVel СПДС</summary>
    [DefaultLocalizeValue("Загрузить помещения evviVel СПДС")]
    ЗагрузитьПомещенияEvviVelСПДС,

    /// <summary>Импортировать этаж из IFC файла</summary>
    [DefaultLocalizeValue("Импортировать этаж из IFC файла")]
    ИмпортироватьЭтажИзIfcФайла,

    /// <summary>Импортировать помещения из Evos</summary>
    [DefaultLocalizeValue("Импортировать помещения из Evos")]
    ИмпортироватьПомещенияИзEvos,

    /// <summary>Номер помещения: {0}</summary>
    [DefaultLocalizeValue("Номер помещения: {0}")]
    НомерПомещения__0_,

    /// <summary>Наименование помещения: {0}</summary>
    [DefaultLocalizeValue("Наименование помещения: {0}")]
    НаименованиеПомещения__0_,

    /// <summary>Площадь помещения: {0} м²</summary>
    [DefaultLocalizeValue("Площадь помещения: {0} м²")]
    ПлощадьПомещения__0_М_2,

    /// <summary>Контур помещения</summary>
    [DefaultLocalizeValue("Контур помещения")]
    КонтурПомещения,

    /// <summary>Наименование помещения (default = Номер помещения)</summary>
    [DefaultLocalizeValue("Наименование помещения (default = Номер помещения)")]
    НаименованиеПомещения_default_НомерПомещения_,

    /// <summary>Наименование помещения</summary>
    [DefaultLocalizeValue("Наименование помещения")]
    RoomDescription,

    /// <summary>Площадь, м²</summary>
    [DefaultLocalizeValue("Площадь, м²")]
    AreaInM2,

    /// <summary>Площадь</summary>
    [DefaultLocalizeValue("Площадь")]
    Площадь,

    /// <summary>Периметр</summary>
    [DefaultLocalizeValue("Периметр")]
    Периметр,

    /// <summary>Периметр, м</summary>
    [DefaultLocalizeValue("Периметр, м")]
    Периметр_м,

    /// <summary>Высота помещения, м</summary>
    [DefaultLocalizeValue("Высота помещения, м")]
    ВысотаПомещения_М,

    /// <summary>Высота помещения, мм</summary>
    [DefaultLocalizeValue("Высота помещения, мм")]
    RoomHeightInMм,

    /// <summary>Значение параметра "Высота помещения, мм" должно быть больше нуля</summary>
    [DefaultLocalizeValue("Значение параметра \"Высота помещения, мм\" должно быть больше нуля")]
    RoomHeightInMмDescription,

    /// <summary>Номер помещения в списке</summary>
    [DefaultLocalizeValue("Номер помещения в списке")]
    НомерПомещенияВСписке,

    /// <summary>Разбить помещение</summary>
    [DefaultLocalizeValue("Разбить помещение")]
    РазбитьПомещение,

    /// <summary>Прямоугольная область</summary>
    [DefaultLocalizeValue("Прямоугольная область")]
    ПрямоугольнаяОбласть,

    /// <summary>Отображать\Скрыть прямоугольные области</summary>
    [DefaultLocalizeValue("Отображать\\Скрыть прямоугольные области")]
    Отображать_СкрытьПрямоугольныеЗоны,

    /// <summary>Укажите точку внутри помещения</summary>
    [DefaultLocalizeValue("Укажите точку внутри помещения")]
    УкажитеТочкуВнутриПомещения,

    /// <summary>Укажите точку вставки этажа</summary>
    [DefaultLocalizeValue("Укажите точку вставки этажа")]
    УкажитеТочкуВставкиЭтажа,

    /// <summary>Не удалось создать помещение. Укажите точку внутри замкнутой области. Убедитесь, что область полностью находится в зоне видимости экрана.</summary>
    [DefaultLocalizeValue("Не удалось создать помещение. Укажите точку внутри замкнутой области. Убедитесь, что область полностью находится в зоне видимости экрана.")]
    НеУдалосьСоздатьПомещение_УкажитеТочкуВнутриЗамкнутойОбласти_Убедитесь_ЧтоОбластьПолностьюНаходитсяВЗонеВидимостиЭкрана_,

    /// <summary>Не удалось получить объекты внутри помещения. Убедитесь, что помещение полностью находится в зоне видимости экрана.</summary>
    [DefaultLocalizeValue("Не удалось получить объекты внутри помещения. Убедитесь, что помещение полностью находится в зоне видимости экрана.")]
    НеУдалосьПолучитьОбъектыВнутриПомещения_УбедитесьЧтоПомещениеПолностьюНаходитсяВЗонеВидимостиЭкрана_,

    /// <summary>Создание помещения</summary>
    [DefaultLocalizeValue("Создание помещения")]
    СозданиеПомещения,

    /// <summary>Укажите шаблон двери</summary>
    [DefaultLocalizeValue("Укажите шаблон двери")]
    УкажитеШаблонДвери,

    /// <summary>Шаблоны дверей</summary>
    [DefaultLocalizeValue("Шаблоны дверей")]
    ШаблоныДверей,

    /// <summary>Добавить новый шаблон</summary>
    [DefaultLocalizeValue("Добавить новый шаблон")]
    ДобавитьНовыйШаблон,

    /// <summary>Прокладывать по стенам</summary>
    [DefaultLocalizeValue("Прокладывать по стенам")]
    ПрокладыватьПоСтенам,

    /// <summary>Устанавливать фитинг</summary>
    [DefaultLocalizeValue("Устанавливать фитинг")]
    УстанавливатьФитинг,

    /// <summary>Отступ, мм</summary>
    [DefaultLocalizeValue("Отступ, мм")]
    Отступ_Мм,

    /// <summary>Отступ от стены на плане, мм</summary>
    [DefaultLocalizeValue("Отступ от стены на плане, мм")]
    ОтступОтСтеныНаПлане_Мм,

    /// <summary>Укажите трассу</summary>
    [DefaultLocalizeValue("Укажите трассу")]
    УкажитеТрассу,

    /// <summary>Этаж {0} {1}</summary>
    [DefaultLocalizeValue("Этаж {0} {1}")]
    Этаж_0__1_,

    /// <summary>Укажите последовательность объектов</summary>
    [DefaultLocalizeValue("Укажите последовательность объектов")]
    УкажитеПоследовательностьОбъектов,

    /// <summary>Количество определенных помещений AutoCAD Architecture: {0}.\nБудет выполнено автоматическое создание помещений.\nЗадайте соответствие параметров.</summary>
    [DefaultLocalizeValue("Количество определенных помещений AutoCAD Architecture: {0}.\nБудет выполнено автоматическое создание помещений.\nЗадайте соответствие параметров.")]
    КоличествоОпределенныхПомещенийAutoCADArchitecture__0__БудетВыполненоАвтоматическоеСозданиеПомещений_ЗадайтеСоответствиеПараметров_,

    /// <summary>Чертеж не содержит помещений AutoCAD Architecture.</summary>
    [DefaultLocalizeValue("Чертеж не содержит помещений AutoCAD Architecture.")]
    ЧертежНеСодержитПомещенийAutoCADArchitecture_,

    /// <summary>Помещения</summary>
    [DefaultLocalizeValue("Помещения")]
    Помещения,

    /// <summary>Помещение</summary>
    [DefaultLocalizeValue("Помещение")]
    Помещение,

    /// <summary>Помещение {0}</summary>
    [DefaultLocalizeValue("Помещение {0}")]
    Помещение_0,

    /// <summary>Неверное значение начального номера комнаты</summary>
    [DefaultLocalizeValue("Неверное значение начального номера комнаты")]
    НеВерноеЗначениеНачальногоНомераКомнаты,

    /// <summary>Начать нумерацию помещений с:</summary>
    [DefaultLocalizeValue("Начать нумерацию помещений с:")]
    НачатьНумерациюПомещенийС_,

    /// <summary>Начальное значение номеров помещений</summary>
    [DefaultLocalizeValue("Начальное значение номеров помещений")]
    НачальноеЗначениеНомеровПомещений,

    /// <summary>Начать нумерацию с номера комнаты [Enter - 01]: </summary>
    [DefaultLocalizeValue("Начать нумерацию с номера комнаты [Enter - 01]: ")]
    НачатьНумерациюСНомераКомнаты_Enter_01__,

    /// <summary>Укажите последовательность помещений для присоединения к этажу: </summary>
    [DefaultLocalizeValue("Укажите последовательность помещений для присоединения к этажу: ")]
    УкажитеПоследовательностьПомещенийДляПрисоединенияКЭтажу_,

    /// <summary>Чертеж не содержит помещений СПДС.</summary>
    [DefaultLocalizeValue("Чертеж не содержит помещений СПДС.")]
    ЧертежНеСодержитПомещенийСПДС_,

    /// <summary>Автоматическое определение помещений СПДС</summary>
    [DefaultLocalizeValue("Автоматическое определение помещений СПДС")]
    АвтоматическоеОпределениеПомещенийСПДС,

    /// <summary>Автоматическое определение помещений AutoCAD Architecture</summary>
    [DefaultLocalizeValue("Автоматическое определение помещений AutoCAD Architecture")]
    АвтоматическоеОпределениеПомещенийAutoCADArchitecture,

    /// <summary>Произвести автоматическую нумерацию помещений для всего проекта?</summary>
    [DefaultLocalizeValue("Произвести автоматическую нумерацию помещений для всего проекта?")]
    ПроизвестиАвтоматическуюНумерациюПомещенийДляВсегоПроекта_,

    /// <summary>Автоматическая нумерация помещений</summary>
    [DefaultLocalizeValue("Автоматическая нумерация помещений")]
    АвтоматическаяНумерацияПомещений,

    /// <summary>Расширенные настройки</summary>
    [DefaultLocalizeValue("Расширенные настройки")]
    РасширенныеНастройки,

    /// <summary>Помещения не привязанные к этажам</summary>
    [DefaultLocalizeValue("Помещения не привязанные к этажам")]
    ПомещенияНеПривязанныеКЭтажам,

    /// <summary>Здание {0}</summary>
    [DefaultLocalizeValue("Здание {0}")]
    Здание_0_,

    /// <summary> Этаж </summary>
    [DefaultLocalizeValue(" Этаж ")]
    Этаж,

    /// <summary>Этаж {0}</summary>
    [DefaultLocalizeValue("Этаж {0}")]
    Этаж_,

    /// <summary>Здание </summary>
    [DefaultLocalizeValue("Здание ")]
    Здание,

    /// <summary>Без здания</summary>
    [DefaultLocalizeValue("Без здания")]
    БезЗдания,

    /// <summary>Без контура</summary>
    [DefaultLocalizeValue("Без контура")]
    БезКонтура,

    /// <summary>Устанавливать стоякам высоту этажа автоматически</summary>
    [DefaultLocalizeValue("Устанавливать стоякам высоту этажа автоматически")]
    УстанавливатьСтоякамВысотуЭтажаАвтоматически,

    /// <summary>№ сквозной</summary>
    [DefaultLocalizeValue("№ сквозной")]
    ThroughtNumber,

    /// <summary>№ здания</summary>
    [DefaultLocalizeValue("№ здания")]
    _Здания,

    /// <summary>№ этажа</summary>
    [DefaultLocalizeValue("№ этажа")]
    _Этажа,

    /// <summary>№ помещения</summary>
    [DefaultLocalizeValue("№ помещения")]
    RoomNumber,

    /// <summary>№ в помещении</summary>
    [DefaultLocalizeValue("№ в помещении")]
    NumberInRoom,

    /// <summary>№ в здании</summary>
    [DefaultLocalizeValue("№ в здании")]
    NumberInBuilding,

    /// <summary>№ на этаже</summary>
    [DefaultLocalizeValue("№ на этаже")]
    NumberOnFloor,

    /// <summary>Создание соединений в чертеже</summary>
    [DefaultLocalizeValue("Создание соединений в чертеже")]
    СоединениеТрассВЧертеже,

    /// <summary>Frames\Рамки.dwg</summary>
    [DefaultLocalizeValue(@"Frames\Рамки.dwg")]
    Frames_Рамки_dwg,

    /// <summary>Frames\Штампы.dwg</summary>
    [DefaultLocalizeValue(@"Frames\Штампы.dwg")]
    Frames_Штампы_dwg,

    /// <summary>Активный чертеж не включен в проект</summary>
    [DefaultLocalizeValue("Активный чертеж не включен в проект")]
    АктивныйЧертежНеВключенВПроект,

    /// <summary>А</summary>
    [DefaultLocalizeValue("A")]
    А,

    /// <summary>Б</summary>
    [DefaultLocalizeValue("Б")]
    Б,

    /// <summary>В1</summary>
    [DefaultLocalizeValue("В1")]
    В1,

    /// <summary>В2</summary>
    [DefaultLocalizeValue("В2")]
    В2,

    /// <summary>В3</summary>
    [DefaultLocalizeValue("В3")]
    В3,

    /// <summary>В4</summary>
    [DefaultLocalizeValue("В4")]
    В4,

    /// <summary>Г</summary>
    [DefaultLocalizeValue("Г")]
    Г,

    /// <summary>Д</summary>
    [DefaultLocalizeValue("Д")]
    Д,

    /// <summary>Категория помещений по СП 12.13130.2009</summary>
    [DefaultLocalizeValue("Категория помещений по СП 12.13130.2009")]
    CategoryRoomSP1213130,

    /// <summary>Категория помещений по СП 12.13130.2009: {0}</summary>
    [DefaultLocalizeValue("Категория помещений по СП 12.13130.2009: {0}")]
    CategoryRoomSP1213130__0_,

    /// <summary>Характеристики среды</summary>
    [DefaultLocalizeValue("Характеристики среды")]
    EnvironmentCharacteristics,

    /// <summary>Дополнительные свойства помещения</summary>
    [DefaultLocalizeValue("Дополнительные свойства помещения")]
    ДополнительныеСвойстваПомещения,

    /// <summary>Значение с таким именем уже существует</summary>
    [DefaultLocalizeValue("Значение с таким именем уже существует")]
    ЗначениеСТакимИменемУжеСуществует,

    /// <summary>Маркер с таким именем уже существует</summary>
    [DefaultLocalizeValue("Маркер с таким именем уже существует")]
    МаркерСТакимИменемУжеСуществует,

    /// <summary>Активный маркер</summary>
    [DefaultLocalizeValue("Активный маркер")]
    АктивныйМаркер,

    /// <summary>Высотные отметки этажей</summary>
    [DefaultLocalizeValue("Высотные отметки этажей")]
    ВысотныеОтметкиЭтажей,

    /// <summary>Разные этажи имеют одинаковую высотную отметку</summary>
    [DefaultLocalizeValue("Разные этажи имеют одинаковую высотную отметку")]
    РазныеЭтажеИмеютОдинаковуюВысотнуюОтметку,

    /// <summary>Этажи: </summary>
    [DefaultLocalizeValue("Этажи: ")]
    Этажи_,

    /// <summary>Модель здания</summary>
    [DefaultLocalizeValue("Модель здания")]
    МодельЗдания,

    /// <summary>Проверки корректности модели здания</summary>
    [DefaultLocalizeValue("Проверки корректности модели здания")]
    ПроверкиКорректностиМоделиЗдания,

    /// <summary>Наличие маркеров совмещения</summary>
    [DefaultLocalizeValue("Наличие маркеров совмещения")]
    НаличиеМаркеровСовмещения,

    /// <summary>Проверка, что у этажей, территорий, зон и зданий заданы маркеры совмещения</summary>
    [DefaultLocalizeValue("Проверка, что у этажей, территорий, зон и зданий заданы маркеры совмещения")]
    ПроверкаЧтоУКонтуровЗаданыМаркерыСовмещения,

    /// <summary>Не задан маркер совмещения: {0}</summary>
    [DefaultLocalizeValue("Не задан маркер совмещения: {0}")]
    НеЗаданМаркерСовмещения__0_,

    /// <summary>Нет основного маркера совмещения: {0}</summary>
    [DefaultLocalizeValue("Нет основного маркера совмещения: {0}")]
    НеНайденОсновнойМаркерСовмещения__0_,

    /// <summary>Не задано обозначение неосновного маркера совмещения: {0}</summary>
    [DefaultLocalizeValue("Не задано обозначение неосновного маркера совмещения: {0}")]
    НеЗаданоОбозначениеНеосновногоМаркераСовмещения__0_,

    /// <summary>Единственность маркера совмещения</summary>
    [DefaultLocalizeValue("Единственность маркера совмещения")]
    ЕдинственностьМаркераСовмещения,

    /// <summary>Проверка, что у каждого контура не более одного основного маркера совмещения</summary>
    [DefaultLocalizeValue("Проверка, что у каждого контура не более одного основного маркера совмещения")]
    CheckThatContourHasAtMostOneMainAlignmentMarker,

    /// <summary>Несколько основных маркеров совмещения: {0}</summary>
    [DefaultLocalizeValue("Несколько основных маркеров совмещения: {0}")]
    SeveralMainAlignmentMarkers__0_,

    /// <summary>Проектировщик</summary>
    [DefaultLocalizeValue("Проектировщик")]
    Проектировщик,

    /// <summary>Выбран неподходящий объект</summary>
    [DefaultLocalizeValue("Выбран неподходящий объект")]
    ВыбранНеподходящийОбъект,

    /// <summary>Все объекты</summary>
    [DefaultLocalizeValue("Все объекты")]
    ВсеОбъекты,

    /// <summary>Объекты сети и оформления</summary>
    [DefaultLocalizeValue("Объекты сети и оформления")]
    ОбъектыCетиИОформления,

    /// <summary>Только объекты сети</summary>
    [DefaultLocalizeValue("Только объекты сети")]
    ТолькоОбъектыСети,

    /// <summary>Параметры вывода</summary>
    [DefaultLocalizeValue("Параметры вывода")]
    ПараметрыВывода,

    /// <summary>Далее</summary>
    [DefaultLocalizeValue("Далее")]
    Далее,

    /// <summary>Настройки помещений</summary>
    [DefaultLocalizeValue("Настройки помещений")]
    НастройкиПомещений,

    /// <summary>Файлы Dwg (.dwg)|*.dwg</summary>
    [DefaultLocalizeValue("Файлы Dwg (.dwg)|*.dwg")]
    ФайлыDwg__dwg____dwg,

    /// <summary>Звуковые характеристики</summary>
    [DefaultLocalizeValue("Звуковые характеристики")]
    ЗвуковыеХарактеристики,

    /// <summary>Рабочее место</summary>
    [DefaultLocalizeValue("Рабочее место")]
    РабочееМесто,

    /// <summary>Объекты для передачи:</summary>
    [DefaultLocalizeValue("Объекты для передачи:")]
    ОбъектыДляПередачи_,

    /// <summary>Путь и имя файла:</summary>
    [DefaultLocalizeValue("Путь и имя файла:")]
    ПутьИИмяФайла_,

    /// <summary>Открыть файл после создания</summary>
    [DefaultLocalizeValue("Открыть файл после создания")]
    ОткрытьФайлПослеСоздания,

    /// <summary>Отображать подключенное оборудование в свойствах РУ</summary>
    [DefaultLocalizeValue("Отображать подключенное оборудование в свойствах РУ")]
    ОтображатьПодключенноеОборудованиеВСвойствахРУ,

    /// <summary>Solution Explorer\Построить 3D-модель объекта</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Построить 3D-модель объекта")]
    SolutionExplorer_Построить_3D_модель_объекта,

    /// <summary>Solution Explorer\Export IFC model to JaldeMex Exchange</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Export IFC model to JaldeMex Exchange")]
    SolutionExplorer_Построить_3D_модель_объекта_JaldeMex,

    /// <summary>Solution Explorer\Экспортировать модель в IFC</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Экспортировать модель в IFC")]
    SolutionExplorer_Построить_IFC_модель_объекта,

    /// <summary>Solution Explorer\Экспортировать модель в Collaboration server (файл)</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Экспортировать модель в Collaboration server (файл)")]
    SolutionExplorer_Экспортировать_модель_в_Collaboration_сервер_файл,

    /// <summary>Solution Explorer\Экспортировать модель в Collaboration server</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Экспортировать модель в Collaboration server")]
    SolutionExplorer_Экспортировать_модель_в_Collaboration_сервер,

    /// <summary>Solution Explorer\Экспортировать модель в RBIM</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Экспортировать модель в RBIM")]
    SolutionExplorer_ЭкспортироватьМодельВAutodeskRevitЧерезФайл,

    /// <summary>Solution Explorer\Экспортировать модель в Autodesk® Revit®</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Экспортировать модель в Autodesk® Revit®")]
    SolutionExplorer_ЭкспортироватьМодельВAutodeskRevit,

    /// <summary>В проекте не определены этажи или маркеры совмещения</summary>
    [DefaultLocalizeValue("В проекте не определены этажи или маркеры совмещения")]
    ВПроектеНеОпределеныЭтажиИлиМаркерыСовмещения,

    /// <summary>В проекте не определены этажи для всех помещений</summary>
    [DefaultLocalizeValue("В проекте не определены этажи для всех помещений")]
    ВПроектеНеОпределеныЭтажиДляВсехПомещений,

    /// <summary>Не удалось сохранить файл. Возможно, он открыт в режиме только для чтения.</summary>
    [DefaultLocalizeValue("Не удалось сохранить файл. Возможно, он открыт в режиме только для чтения.")]
    НеУдалосьСохранитьФайлВозможноReadOnly,

    /// <summary>Файл шаблона поврежден.</summary>
    [DefaultLocalizeValue("Файл шаблона поврежден.")]
    ФайлШаблонаПоврежден_,

    /// <summary>Укажите объект для создания выноски</summary>
    [DefaultLocalizeValue("Укажите объект для создания выноски")]
    УкажитеОбъектДляСозданияВыноски,

    /// <summary>Указан неверный путь до директории.</summary>
    [DefaultLocalizeValue("Указан неверный путь до директории.")]
    УказанНеверныйПутьДоДиректории,

    /// <summary>Прямоугольные области</summary>
    [DefaultLocalizeValue("Прямоугольные области")]
    ПрямоугольныеОбласти,

    /// <summary>Ширина, м</summary>
    [DefaultLocalizeValue("Ширина, м")]
    ШиринаМ,

    /// <summary>№</summary>
    [DefaultLocalizeValue("№")]
    Number,

    /// <summary>Имя прямоугольной области</summary>
    [DefaultLocalizeValue("Имя прямоугольной области")]
    ИмяПрямоугольнойОбласти,

    /// <summary>Прямоугольная область с таким именем уже существует</summary>
    [DefaultLocalizeValue("Прямоугольная область с таким именем уже существует")]
    ПрямоугольнаяОбластьСТакимИменемУжеСуществует,

    /// <summary>...</summary>
    [DefaultLocalizeValue("...")]
    ___,

    /// <summary>Шаблон</summary>
    [DefaultLocalizeValue("Шаблон")]
    Шаблон,

    /// <summary>Имя плана</summary>
    [DefaultLocalizeValue("Имя плана")]
    ИмяПлана,

    /// <summary>Масштаб должен быть положительным числом</summary>
    [DefaultLocalizeValue("Масштаб должен быть положительным числом")]
    МасштабДолженБытьПоложительнымЧислом,

    /// <summary>Введенный шаблон не существует</summary>
    [DefaultLocalizeValue("Введенный шаблон не существует")]
    ВведенныйШаблонНеСуществует,

    /// <summary>Имя файла не должно содержать следующих знаков:\n\  /  :  *  ?  "  <  >  |</summary>
    [DefaultLocalizeValue("Имя файла не должно содержать следующих знаков:\n\\  /  :  *  ?  \"  <  >  |")]
    ИмяФайлаНеДолжноСодержатьСледующихЗнаков,

    /// <summary>Имя файла не может быть пустым или состоять только из пробелов</summary>
    [DefaultLocalizeValue("Имя файла не может быть пустым или состоять только из пробелов")]
    ИмяФайлаНеДолжноБытьПустымИлиСостоятьТолькоИзПробелов,

    /// <summary>Документ с таким именем уже существует в проекте</summary>
    [DefaultLocalizeValue("Документ с таким именем уже существует в проекте")]
    ДокументСТакимИменемУжеСуществуетВПроекте,

    /// <summary>Введены неверные значения:</summary>
    [DefaultLocalizeValue("Введены неверные значения:")]
    ВведеныНеверныеЗначения,

    /// <summary>Слишком длинное имя плана</summary>
    [DefaultLocalizeValue("Слишком длинное имя плана")]
    СлишкомДлинноеИмяПлана,

    /// <summary>Файл шаблона должен иметь расширение "dwt"</summary>
    [DefaultLocalizeValue("Файл шаблона должен иметь расширение \"dwt\"")]
    ФайлШаблонаДолженИметьРасширениеDwt,

    /// <summary><Шаблон по умолчанию></summary>
    [DefaultLocalizeValue(@"<Шаблон по умолчанию>")]
    _ШаблонПоУмолчанию_,

    /// <summary>Введите отступ</summary>
    [DefaultLocalizeValue("Введите отступ")]
    ВведитеОтступ,

    /// <summary>Введите тип выноски</summary>
    [DefaultLocalizeValue("Введите тип выноски")]
    ВведитеТипВыноски,

    /// <summary>Показать на плане</summary>
    [DefaultLocalizeValue("Показать на плане")]
    ПоказатьНаПлане,

    /// <summary>Удалить</summary>
    [DefaultLocalizeValue("Удалить")]
    Удалить,

    /// <summary>Не указан объект</summary>
    [DefaultLocalizeValue("Не указан объект")]
    НеУказанОбъект,

    /// <summary>Для указанного объекта нет доступных выносок</summary>
    [DefaultLocalizeValue("Для указанного объекта нет доступных выносок")]
    ДляУказанногоОбъектаНетДоступныхВыносок,

    /// <summary>Некорректный номер выноски</summary>
    [DefaultLocalizeValue("Некорректный номер выноски")]
    НекорректныйНомерВыноски,

    /// <summary>Недостаточно прав доступа\nФайл: {0}</summary>
    [DefaultLocalizeValue("Недостаточно прав доступа\nФайл: {0}")]
    НедостаточноПравДоступа_Файл_0,

    /// <summary>Отсутствует часть пути или недостаточно прав\nФайл: {0}</summary>
    [DefaultLocalizeValue("Отсутствует часть пути или недостаточно прав\nФайл: {0}")]
    ОтсутствуетЧастьПутиИлиНедостаточноПрав_Файл_0,

    /// <summary>Не категоризируется</summary>
    [DefaultLocalizeValue("Не категоризируется")]
    НеКатегор,

    /// <summary>Импорт помещений</summary>
    [DefaultLocalizeValue("Импорт помещений")]
    ИмпортПомещений,

    /// <summary>Ошибка получения структуры помещений</summary>
    [DefaultLocalizeValue("Ошибка получения структуры помещений")]
    ОшибкаПолученияСтруктурыПомещений,

    /// <summary>Файл {0} поврежден</summary>
    [DefaultLocalizeValue("Файл {0} поврежден")]
    ФайлПоврежден,

    /// <summary>Файл шаблона поврежден. Будет использован предыдущий шаблон или шаблон по умолчанию</summary>
    [DefaultLocalizeValue("Файл шаблона поврежден. Будет использован предыдущий шаблон или шаблон по умолчанию")]
    ФайлШаблонаПоврежден,

    /// <summary>Тип %1 содержит свойство %2 с атрибутом DynamicPropertyFilterAttribute с параметром типа %3. Тип %3 должен быть зарегистрирован как компонент или тип %1 должен его реализовывать \n</summary>
    [DefaultLocalizeValue("Тип %1 содержит свойство %2 с атрибутом DynamicPropertyFilterAttribute с параметром типа %3. Тип %3 должен быть зарегистрирован как компонент или тип %1 должен его реализовывать \n")]
    ПроверкаДинамическихСвойствОшибка,

    /// <summary>Импортировать этаж из RBIM</summary>
    [DefaultLocalizeValue("Импортировать этаж из RBIM")]
    ИмпортироватьЭтажИзAutodeskRevitЧерезФайл,

    /// <summary>Импортировать этаж из Autodesk® Revit®</summary>
    [DefaultLocalizeValue("Импортировать этаж из Autodesk® Revit®")]
    ИмпортироватьЭтажИзAutodeskRevit,

    /// <summary>Импортирование модели</summary>
    [DefaultLocalizeValue("Импортирование модели")]
    ИмпортированиеМодели,

    /// <summary>Ожидание</summary>
    [DefaultLocalizeValue("Ожидание")]
    Ожидание,

    /// <summary>Ошибка чтения данных</summary>
    [DefaultLocalizeValue("Ошибка чтения данных")]
    ОшибкаЧтенияДанных,

    /// <summary>Невозможно прочитать данные. Данные сохранены в более новой версии.</summary>
    [DefaultLocalizeValue("Невозможно прочитать данные. Данные сохранены в более новой версии.")]
    ОткрытиеФайлаНовойВерсии,

    /// <summary>Невозможно прочитать данные. Данные неверные или повреждены.</summary>
    [DefaultLocalizeValue("Невозможно прочитать данные. Данные неверные или повреждены.")]
    ЧтениеДанныхНеверныеДанные,

    /// <summary>Файл не содержит необходимых данных.</summary>
    [DefaultLocalizeValue("Файл не содержит необходимых данных.")]
    ФайлНеСодержитНеобходимыхДанных,

    /// <summary>У этажа не задан маркер совмещения. Операция будет прервана</summary>
    [DefaultLocalizeValue("У этажа не задан маркер совмещения. Операция будет прервана")]
    УЭтажаНеЗаданМаркерСовмещенияОперацияБудетПрервана,

    /// <summary>Ошибка</summary>
    [DefaultLocalizeValue("Ошибка")]
    Ошибка,

    /// <summary>Производственного назначения</summary>
    [DefaultLocalizeValue("Производственного назначения")]
    ПроизводственногоНазначения,

    /// <summary>Непроизводственного назначения</summary>
    [DefaultLocalizeValue("Непроизводственного назначения")]
    НепроизводственногоНазначения,

    /// <summary>Линейный объект</summary>
    [DefaultLocalizeValue("Линейный объект")]
    ЛинейныйОбъект,

    /// <summary>Бизнес-класс</summary>
    [DefaultLocalizeValue("Бизнес-класс")]
    БизнесКласс,

    /// <summary>Стандартное жилье</summary>
    [DefaultLocalizeValue("Стандартное жилье")]
    СтандартноеЖилье,

    /// <summary>Муниципальный</summary>
    [DefaultLocalizeValue("Муниципальный")]
    Муниципальный,

    /// <summary>Специализированный</summary>
    [DefaultLocalizeValue("Специализированный")]
    Специализированный,

    /// <summary>Новое строительство</summary>
    [DefaultLocalizeValue("Новое строительство")]
    НовоеСтроительство,

    /// <summary>Ремонт</summary>
    [DefaultLocalizeValue("Ремонт")]
    Ремонт,

    /// <summary>Реконструкция</summary>
    [DefaultLocalizeValue("Реконструкция")]
    Реконструкция,
    /// <summary>ЗКСПС</summary>
    [DefaultLocalizeValue("ЗКСПС")]
    ЗКСПС_Помещение,

    /// <summary>ЗКСПС Фальшпотолок</summary>
    [DefaultLocalizeValue("ЗКСПС Фальшпотолок")]
    ЗКСПС_Фальшпотолок,

    /// <summary>ЗКСПС Фальшпол</summary>
    [DefaultLocalizeValue("ЗКСПС Фальшпол")]
    ЗКСПС_Фальшпол,

    /// <summary>Фальшпол</summary>
    [DefaultLocalizeValue("Фальшпол")]
    Фальшпол,

    /// <summary>Фальшпотолок</summary>
    [DefaultLocalizeValue("Фальшпотолок")]
    Фальшпотолок,

    /// <summary>Да</summary>
    [DefaultLocalizeValue("Да")]
    Да,

    /// <summary>Нет</summary>
    [DefaultLocalizeValue("Нет")]
    Нет,

    /// <summary>Платформа</summary>
    [DefaultLocalizeValue("Платформа")]
    Platform,

    /// <summary>Порт</summary>
    [DefaultLocalizeValue("Порт")]
    PortForPostgreSQL,

    /// <summary>Экспорт в CadLib</summary>
    [DefaultLocalizeValue("Экспорт в CadLib")]
    CadLibExport,

    /// <summary>SQL</summary>
    [DefaultLocalizeValue("SQL")]
    SQL,

    /// <summary>PostgreSQL</summary>
    [DefaultLocalizeValue("PostgreSQL")]
    PostgreSQL,

    /// <summary>Помещение '{0}' не разбито на прямоугольные области. \n\n Разбить помещение можно через команду " Разбить помещение"  контекстного меню.</summary>
    [DefaultLocalizeValue("Помещение '{0}' не разбито на прямоугольные области. \n\n Разбить помещение можно через команду \" Разбить помещение\"  контекстного меню.")]
    Помещение__0__НеРазбитоНаПрямоугольныеОбласти_РазбитьПомещениеМожноЧерезКоманду_РазбитьПомещение_КонтекстногоМеню_,

    /// <summary>Помещения {0} не разбиты на прямоугольные области. \n\n Разбить помещение можно через команду " Разбить помещение"  контекстного меню.</summary>
    [DefaultLocalizeValue("Помещения {0} не разбиты на прямоугольные области. \n\n Разбить помещение можно через команду \" Разбить помещение\"  контекстного меню.")]
    Помещения_0_НеРазбитыНаПрямоугольныеОбласти_РазбитьПомещениеМожноЧерезКоманду_РазбитьПомещение_КонтекстногоМеню_,

    /// <summary>Помещение '{0}' не разбито на прямоугольные области. \n\n Разбить помещение можно через команду " Разбить помещение"  контекстного меню</summary>
    [DefaultLocalizeValue("Помещение '{0}' не разбито на прямоугольные области. \n\n Разбить помещение можно через команду \" Разбить помещение\"  контекстного меню")]
    Помещение__0__НеРазбитоНаПрямоугольныеОбласти_РазбитьПомещениеМожноЧерезКоманду_РазбитьПомещение_КонтекстногоМеню,

    /// <summary>Со сдвигом</summary>
    [DefaultLocalizeValue("Со сдвигом")]
    WithShift,

    /// <summary>В одну точку</summary>
    [DefaultLocalizeValue("В одну точку")]
    OnePoint,

    /// <summary>Пожаротушение (АУП)</summary>
    [DefaultLocalizeValue("Пожаротушение (АУП)")]
    СпринклерноеПожаротушение,

    /// <summary>Параметры</summary>
    [DefaultLocalizeValue("Параметры")]
    Параметры,

    /// <summary>Значения</summary>
    [DefaultLocalizeValue("Значения")]
    Значения,

    /// <summary>Маски</summary>
    [DefaultLocalizeValue("Маски")]
    Маски,

    /// <summary>Редактирование маски</summary>
    [DefaultLocalizeValue("Редактирование маски")]
    РедактированиеМаски,

    /// <summary>Тип СУБД для новых проектов</summary>
    [DefaultLocalizeValue("Тип СУБД для новых проектов")]
    СУБД_Для_новых_проектов,

    /// <summary>СУБД проекта</summary>
    [DefaultLocalizeValue("СУБД проекта")]
    СУБД_Прокета,

    /// <summary>После изменения этого параметра рекомендуем перезагрузить приложение.</summary>
    [DefaultLocalizeValue("После изменения этого параметра рекомендуем перезагрузить приложение.")]
    СУБД_ReloadWarning,

    /// <summary>В модели найдены элементы с некорректной геометрией:</summary>
    [DefaultLocalizeValue("В модели найдены элементы с некорректной геометрией:")]
    ВМоделиНайденыЭлементыСНекорректнойГеометрией_,

    /// <summary>Трассы с нулевой длиной или углом поворота 180° - {0} шт.</summary>
    [DefaultLocalizeValue("Трассы с нулевой длиной или углом поворота 180° - {0} шт.")]
    ТрассыСНулевойДлинойИлиУгломПоворота180__0_шт_,

    /// <summary>Элементы с координатой Z отличной от 0 - {0} шт.</summary>
    [DefaultLocalizeValue("Элементы с координатой Z отличной от 0 - {0} шт.")]
    ЭлементыСКоординатойZОтличнойОт0__0_шт_,

    /// <summary>Рекомендуется перейти в окно "Мастер проверок" и исправить указанные ошибки.</summary>
    [DefaultLocalizeValue("Рекомендуется перейти в окно \"Мастер проверок\" и исправить указанные ошибки.")]
    РекомендуетсяПерейтиВОкно_МастерПроверок_ИИсправитьУказанныеОшибки_,

    /// <summary>Проверка геометрии модели</summary>
    [DefaultLocalizeValue("Проверка геометрии модели")]
    ПроверкаГеометрииМодели,

    /// <summary>Исправить</summary>
    [DefaultLocalizeValue("Исправить")]
    Исправить,

    /// <summary>Пропустить</summary>
    [DefaultLocalizeValue("Пропустить")]
    Пропустить,

    /// <summary>Не найден загруженный модуль CSEnabler для выгрузки данных в CadLib.</summary>
    [DefaultLocalizeValue("Не найден загруженный модуль CSEnabler для выгрузки данных в CadLib.")]
    NoCadLibEnablersFound,

    /// <summary>Не найден загруженный модуль CSEnabler для выгрузки данных в CadLib.\nЗагрузите модуль вручную.</summary>
    [DefaultLocalizeValue("Не найден загруженный модуль CSEnabler для выгрузки данных в CadLib.\nЗагрузите модуль вручную.")]
    NoCadLibEnablersFoundLoadIt,

    /// <summary>Необходимо подключиться к БД</summary>
    [DefaultLocalizeValue("Необходимо подключиться к БД")]
    НеобходимоПодключиться_к_БД,

    /// <summary>Публикация в CadLib</summary>
    [DefaultLocalizeValue("Публикация в CadLib")]
    ПубликацияВCadLib,

    /// <summary>Создание модели CadLib</summary>
    [DefaultLocalizeValue("Создание модели CadLib")]
    СозданиеМоделиCadLib,

    /// <summary>Удаление каталога с объектами</summary>
    [DefaultLocalizeValue("Удаление каталога с объектами")]
    УдалениеКаталогаСОбъектами,

    /// <summary>Перемещение трасс</summary>
    [DefaultLocalizeValue("Перемещение трасс")]
    ПеремещениеТрасс,

    /// <summary>Имеются подключения к трассам, отсутствующим в текущем выборе. Выберете соединение с подключенными трассами.</summary>
    [DefaultLocalizeValue("Имеются подключения к трассам, отсутствующим в текущем выборе. Выберете соединение с подключенными трассами.")]
    ВопросВыбораТипаПодключения,

    /// <summary>Вертикальный участок</summary>
    [DefaultLocalizeValue("Вертикальный участок")]
    ВертикальныйУчасток,

    /// <summary>Уклон</summary>
    [DefaultLocalizeValue("Уклон")]
    Уклон,

    /// <summary>Проверки элементов оформления</summary>
    [DefaultLocalizeValue("Проверки элементов оформления")]
    ПроверкиЭлементовОформления,

    /// <summary>Наличие шаблона для выноски</summary>
    [DefaultLocalizeValue("Наличие шаблона для выноски")]
    НаличиеШаблонаДляВыноски,

    /// <summary>Проверка наличия шаблона для выноски</summary>
    [DefaultLocalizeValue("Проверка наличия шаблона для выноски")]
    ПроверкаНаличияШаблонаДляВыноски,

    /// <summary>Наличие связи выноски с объектом</summary>
    [DefaultLocalizeValue("Наличие связи выноски с объектом")]
    НаличиеСвязиВыноскиСОбъектом,

    /// <summary>Проверка наличия связи выноски с объектом</summary>
    [DefaultLocalizeValue("Проверка наличия связи выноски с объектом")]
    ПроверкаНаличияСвязиВыноскиСОбъектом,

    /// <summary>Отсутствует связь выноски {0} с объектом, к которому создавалась выноска.</summary>
    [DefaultLocalizeValue("Отсутствует связь выноски {0} с объектом, к которому создавалась выноска.")]
    ОтсутствуетСвязьВыноски_0_СОбъектом_ККоторомуСоздаваласьВыноска,

    /// <summary>Отсутствует шаблон для выноски: {0}</summary>
    [DefaultLocalizeValue("Отсутствует шаблон для выноски: {0}")]
    ОтсутствуетШаблонДляВыноски__0_,

    /// <summary>Шаблон для выноски'{0}' определен некорректно</summary>
    [DefaultLocalizeValue("Шаблон для выноски'{0}' определен некорректно")]
    ШаблонДляВыноски__0__ОпределенНекорректно,

    /// <summary>Не выбран файл шаблона</summary>
    [DefaultLocalizeValue("Не выбран файл шаблона")]
    НеВыбранФайлШаблона,

    /// <summary>Выбирите трассы для изменения уклона</summary>
    [DefaultLocalizeValue("Выбирите трассы для изменения уклона")]
    ВыберитеТрассыДляИзмененияУклона,

    /// <summary>Выбирете начальную точку подключения</summary>
    [DefaultLocalizeValue("Выбирете начальную точку подключения")]
    ВыберитеНачальнуюТочкуПодключения,

    /// <summary>Угол наклона трасс</summary>
    [DefaultLocalizeValue("Угол наклона трасс")]
    УголНаклонаТрасс,

    /// <summary>Таблица ЗПЗ (СОУЭ)</summary>
    [DefaultLocalizeValue("Таблица ЗПЗ (СОУЭ)")]
    ТаблицаЗПЗСОУЭ,

    /// <summary>Доли,L Градусы,U</summary>
    [DefaultLocalizeValue("Доли,L Градусы,U")]
    ДолиГрадусы,

    /// <summary>(Доли)</summary>
    [DefaultLocalizeValue("(Доли)")]
    Доли,

    /// <summary>(Градусы)</summary>
    [DefaultLocalizeValue("(Градусы)")]
    Градусы,

    /// <summary>Зона противопожарной защиты</summary>
    [DefaultLocalizeValue("Зона противопожарной защиты")]
    ЗонаПротивопожарнойЗащиты,

    /// <summary>Зоны противопожарной защиты</summary>
    [DefaultLocalizeValue("Зоны противопожарной защиты")]
    ЗоныПротивопожарнойЗащиты,

    /// <summary>Тип зоны противопожарной защиты</summary>
    [DefaultLocalizeValue("Тип зоны противопожарной защиты")]
    ТипЗоныПротивопожарнойЗащиты,

    /// <summary>Номера помещений зоны противопожарной защиты</summary>
    [DefaultLocalizeValue("Номера помещений зоны противопожарной защиты")]
    НомераПомещенйЗоныПротивопожарнойЗащиты,

    /// <summary>Спецификация отверстий</summary>
    [DefaultLocalizeValue("Спецификация отверстий")]
    СпецификацияОтверстий,

    /// <summary>Откуда</summary>
    [DefaultLocalizeValue("Откуда")]
    Откуда,

    /// <summary>Куда</summary>
    [DefaultLocalizeValue("Куда")]
    Куда,

    /// <summary>Таблица УДП</summary>
    [DefaultLocalizeValue("Таблица УДП")]
    ТаблицаУДП,

    /// <summary>Нажмите любую клавишу...</summary>
    [DefaultLocalizeValue("Нажмите любую клавишу...")]
    НажмитеЛюбуюКлавишу,

    /// <summary>Высота установки</summary>
    [DefaultLocalizeValue("Высота установки")]
    ВысотаУстановки,

    /// <summary>Высота установки, мм</summary>
    [DefaultLocalizeValue("Высота установки, мм")]
    ВысотаУстановки_Мм,

    /// <summary>Отметка низа</summary>
    [DefaultLocalizeValue("Отметка низа")]
    ОтметкаНиза,

    /// <summary>Отметка низа, м</summary>
    [DefaultLocalizeValue("Отметка низа, м")]
    ОтметкаНиза_М,

    /// <summary>Отметка низа, мм</summary>
    [DefaultLocalizeValue("Отметка низа, мм")]
    ОтметкаНиза_Мм,

    /// <summary>Отметка верха, м</summary>
    [DefaultLocalizeValue("Отметка верха, м")]
    ОтметкаВерха_М,

    /// <summary>Отметка верха, мм</summary>
    [DefaultLocalizeValue("Отметка верха, мм")]
    ОтметкаВерха_Мм,

    /// <summary>Отметка центра, м</summary>
    [DefaultLocalizeValue("Отметка центра, м")]
    ОтметкаЦентра_М,

    /// <summary>Отметка центра, мм</summary>
    [DefaultLocalizeValue("Отметка центра, мм")]
    ОтметкаЦентра_Мм,

    /// <summary>Высотная отметка, м</summary>
    [DefaultLocalizeValue("Высотная отметка, м")]
    ВысотнаяОтметка_М,

    /// <summary>Высотная отметка, мм</summary>
    [DefaultLocalizeValue("Высотная отметка, мм")]
    ВысотнаяОтметка_Мм,

    /// <summary>По точке установки</summary>
    [DefaultLocalizeValue("По точке установки")]
    По_точке_установки,

    /// <summary>Короб</summary>
    [DefaultLocalizeValue("Короб")]
    Короб,

    /// <summary>Адрес сервера</summary>
    [DefaultLocalizeValue("Адрес сервера")]
    АдресСервера,

    /// <summary>Название проекта</summary>
    [DefaultLocalizeValue("Название проекта")]
    НазваниеПроекта,

    /// <summary>Ветка</summary>
    [DefaultLocalizeValue("Ветка")]
    Ветка,

    /// <summary>Collaboration server</summary>
    [DefaultLocalizeValue("Collaboration server")]
    CollaborationServer,

    /// <summary>Высотная отметка (относительно этажа), м</summary>
    [DefaultLocalizeValue("Высотная отметка (относительно этажа), м")]
    ВысотнаяОтметка_ОтносительноЭтажа__М,

    /// <summary>Высотная отметка (относительно этажа), мм</summary>
    [DefaultLocalizeValue("Высотная отметка (относительно этажа), мм")]
    ВысотнаяОтметка_ОтносительноЭтажа__Мм,

    /// <summary>Высотная отметка (относительно здания), м</summary>
    [DefaultLocalizeValue("Высотная отметка (относительно здания), м")]
    ВысотнаяОтметка_ОтносительноЗдания__М,

    /// <summary>Высотная отметка (относительно здания), мм</summary>
    [DefaultLocalizeValue("Высотная отметка (относительно здания), мм")]
    ВысотнаяОтметка_ОтносительноЗдания__Мм,

    /// <summary>Сервер доступен</summary>
    [DefaultLocalizeValue("Сервер доступен")]
    СерверДоступен,

    /// <summary>Сервер недоступен / Ошибка подключения</summary>
    [DefaultLocalizeValue("Сервер недоступен / Ошибка подключения")]
    СерверНедоступен_ОшибкаПодключения,

    /// <summary>Подключение...</summary>
    [DefaultLocalizeValue("Подключение...")]
    Подключение___,

    /// <summary>Обновить список проектов</summary>
    [DefaultLocalizeValue("Обновить список проектов")]
    ОбновитьСписокПроектов,

    /// <summary>Предельный размер отверстия для выполнения по месту, мм</summary>
    [DefaultLocalizeValue("Предельный размер отверстия для выполнения по месту, мм")]
    ПредельныйРазмерОтверстияДляВыполненияПоМесту_Мм,

    /// <summary>Параметр для разделения маркировки Проходка (отверстие по месту) и Проходка (отверстие закладное)</summary>
    [DefaultLocalizeValue("Параметр для разделения маркировки Проходка (отверстие по месту) и Проходка (отверстие закладное)")]
    ПредельныйРазмерОтверстияДляВыполненияПоМесту_МмОписание,

    /// <summary>Отв. по месту</summary>
    [DefaultLocalizeValue("Отв. по месту")]
    ПроходкаМаркировкаПоМесту,

    /// <summary>Обменный файл Сметы.rcfd</summary>
    [DefaultLocalizeValue("Обменный файл Сметы.rcfd")]
    ОбменныйФайлСметы_rcfd,

    /// <summary>Обменный файл Сметы (*.rcfd)|*.rcfd</summary>
    [DefaultLocalizeValue("Обменный файл Сметы (*.rcfd)|*.rcfd")]
    ОбменныйФайлСметы___rcfd____rcfd,

    /// <summary>Отметка низа (относительно здания), м</summary>
    [DefaultLocalizeValue("Отметка низа (относительно здания), м")]
    ОтметкаНиза_ОтносительноЗдания__М,

    /// <summary>Отметка низа (относительно здания), мм</summary>
    [DefaultLocalizeValue("Отметка низа (относительно здания), мм")]
    ОтметкаНиза_ОтносительноЗдания__Мм,

    /// <summary>Отметка центра (относительно здания), м</summary>
    [DefaultLocalizeValue("Отметка центра (относительно здания), м")]
    ОтметкаЦентра_ОтносительноЗдания__М,

    /// <summary>Отметка центра (относительно здания), мм</summary>
    [DefaultLocalizeValue("Отметка центра (относительно здания), мм")]
    ОтметкаЦентра_ОтносительноЗдания__Мм,

    /// <summary>Категория помещений по СП 12.13130.2009 и пожароопасной зоны по ПУЭ 7</summary>
    [DefaultLocalizeValue("Категория помещений по СП 12.13130.2009 и пожароопасной зоны по ПУЭ 7")]
    CategoryRoomSP1213130AndFireAreaPUE7,

    /// <summary>Отметка низа (относительно этажа), м</summary>
    [DefaultLocalizeValue("Отметка низа (относительно этажа), м")]
    ОтметкаНиза_ОтносительноЭтажа_М,

    /// <summary>Отметка низа (относительно этажа), мм</summary>
    [DefaultLocalizeValue("Отметка низа (относительно этажа), мм")]
    ОтметкаНиза_ОтносительноЭтажа_Мм,

    /// <summary>Отметка центра (относительно этажа), м</summary>
    [DefaultLocalizeValue("Отметка центра (относительно этажа), м")]
    ОтметкаЦентра_ОтносительноЭтажа_М,

    /// <summary>Отметка центра (относительно этажа), мм</summary>
    [DefaultLocalizeValue("Отметка центра (относительно этажа), мм")]
    ОтметкаЦентра_ОтносительноЭтажа_Мм,

    /// <summary>Структура</summary>
    [DefaultLocalizeValue("Структура")]
    Структура,

    /// <summary>Контур территории</summary>
    [DefaultLocalizeValue("Контур территории")]
    КонтурТерритории,

    /// <summary>Контур зоны</summary>
    [DefaultLocalizeValue("Контур зоны")]
    КонтурЗоны,

    /// <summary>Контур здания</summary>
    [DefaultLocalizeValue("Контур здания")]
    КонтурЗдания,

    /// <summary>Добавить к ЗПЗ</summary>
    [DefaultLocalizeValue("Добавить к ЗПЗ")]
    ДобавитьКЗПЗ,

    /// <summary>Выберите объекты</summary>
    [DefaultLocalizeValue("Выберите объекты")]
    ВыберитеОбъекты,

    /// <summary>Спецификация оборудования, изделий и материалов</summary>
    [DefaultLocalizeValue("Спецификация оборудования, изделий и материалов")]
    СпецификацияОборудованияИзделийМатериалов,

    /// <summary>Спецификация оборудования.</summary>
    [DefaultLocalizeValue("Спецификация оборудования.")]
    СпецификацияОборудования_,

    /// <summary>Территория {0}</summary>
    [DefaultLocalizeValue("Территория {0}")]
    Территория_0_,

    /// <summary>Зона {0}</summary>
    [DefaultLocalizeValue("Зона {0}")]
    Зона_0_,

    /// <summary>Этаж {0}</summary>
    [DefaultLocalizeValue("Этаж {0}")]
    Этаж_0_,

    /// <summary>Контур вложен сам в себя: {0}.</summary>
    [DefaultLocalizeValue("Контур вложен сам в себя: {0}.")]
    КонтурВложенСамВСебя__0__,

    /// <summary>Найдено несколько разных родителей: {0}.</summary>
    [DefaultLocalizeValue("Найдено несколько разных родителей: {0}.")]
    НайденоНесколькоРазныхРодителей__0__,

    /// <summary>Вложенность образует цикл: {0} -> {1}.</summary>
    [DefaultLocalizeValue("Вложенность образует цикл: {0} -> {1}.")]
    ВложенностьОбразуетЦикл__0____1__,

    /// <summary>Контур территории имеет пустой идентификатор.</summary>
    [DefaultLocalizeValue("Контур территории имеет пустой идентификатор.")]
    КонтурТерриторииИмеетПустойИдентификатор_,

    /// <summary>Контуры территорий с пустым идентификатором объединены в одну территорию.</summary>
    [DefaultLocalizeValue("Контуры территорий с пустым идентификатором объединены в одну территорию.")]
    КонтурыТерриторийСПустымИдентификаторомОбъединеныВОднуТерриторию_,

    /// <summary>Контур зоны имеет пустой идентификатор.</summary>
    [DefaultLocalizeValue("Контур зоны имеет пустой идентификатор.")]
    КонтурЗоныИмеетПустойИдентификатор_,

    /// <summary>Контуры зон с пустым идентификатором объединены в одну зону.</summary>
    [DefaultLocalizeValue("Контуры зон с пустым идентификатором объединены в одну зону.")]
    КонтурыЗонСПустымИдентификаторомОбъединеныВОднуЗону_,

    /// <summary>Не удалось показать контур на плане.</summary>
    [DefaultLocalizeValue("Не удалось показать контур на плане.")]
    НеУдалосьПоказатьКонтурНаПлане_,

    /// <summary>Журнал</summary>
    [DefaultLocalizeValue("Журнал")]
    Журнал,

    /// <summary>Диагностические сообщения отсутствуют.</summary>
    [DefaultLocalizeValue("Диагностические сообщения отсутствуют.")]
    ДиагностическиеСообщенияОтсутствуют,

    /// <summary>Операция завершена. Предупреждений: {0}.</summary>
    [DefaultLocalizeValue("Операция завершена. Предупреждений: {0}.")]
    ОперацияЗавершена_Предупреждений__0_,

    /// <summary>Структура объекта построена. Предупреждений: {0}.</summary>
    [DefaultLocalizeValue("Структура объекта построена. Предупреждений: {0}.")]
    ИерархияПостроена_Предупреждений__0_,

    /// <summary>Показать подробности</summary>
    [DefaultLocalizeValue("Показать подробности")]
    ПоказатьПодробности,

    /// <summary>Связанный контур: 1</summary>
    [DefaultLocalizeValue("Связанный контур: 1")]
    СвязанныйКонтур_1,

    /// <summary>Связанные контуры: {0}</summary>
    [DefaultLocalizeValue("Связанные контуры: {0}")]
    СвязанныеКонтуры__0_,

    /// <summary>Вне контуров</summary>
    [DefaultLocalizeValue("Вне контуров")]
    ВнеКонтуров,

    /// <summary>Не найден файл БД: {0}</summary>
    [DefaultLocalizeValue("Не найден файл БД: {0}")]
    НеНайденФайлБД__0_,

    /// <summary>IdProject</summary>
    [DefaultLocalizeValue("IdProject")]
    IdProject,

    /// <summary>Спецификация оборудования, изделий и материалов (по зданиям)</summary>
    [DefaultLocalizeValue("Спецификация оборудования, изделий и материалов (по зданиям)")]
    СпецификацияОборудованияИзделийМатериалов_ПоЗданиям,

    /// <summary>Физические контуры</summary>
    [DefaultLocalizeValue("Физические контуры")]
    ФизическиеКонтуры,

    /// <summary>Выбор контуров</summary>
    [DefaultLocalizeValue("Выбор контуров")]
    ВыборКонтуров,

    /// <summary>Автоориентация УГО</summary>
    [DefaultLocalizeValue("Автоориентация УГО")]
    UgoAutoRotation,

    /// <summary>Расстояние до стены, мм</summary>
    [DefaultLocalizeValue("Расстояние до стены, мм")]
    AutoRotateMaxWallDistanceMm,

    /// <summary>УГО, установленное не дальше этого расстояния от контура помещения, поворачивается перпендикулярно ближайшей стене. УГО, установленное дальше, не поворачивается.</summary>
    [DefaultLocalizeValue("УГО, установленное не дальше этого расстояния от контура помещения, поворачивается перпендикулярно ближайшей стене. УГО, установленное дальше, не поворачивается.")]
    AutoRotateMaxWallDistanceMmDescription,

    /// <summary>Solution Explorer\Построить 3D-модель объекта (по зданиям)</summary>
    [DefaultLocalizeValue(@"Solution Explorer\Построить 3D-модель объекта (по зданиям)")]
    SolutionExplorer_Build3DModelByBuildings,

    /// <summary>Корень модели</summary>
    [DefaultLocalizeValue("Корень модели")]
    КореньМодели,

    /// <summary>Выберите корень</summary>
    [DefaultLocalizeValue("Выберите корень")]
    ВыберитеКорень,

    /// <summary>Выберите контуры</summary>
    [DefaultLocalizeValue("Выберите контуры")]
    ВыберитеКонтуры,

    /// <summary>Контуры не выбраны</summary>
    [DefaultLocalizeValue("Контуры не выбраны")]
    КонтурыНеВыбраны,

    /// <summary>Не удалось определить вложенность контуров: площади равны.</summary>
    [DefaultLocalizeValue("Не удалось определить вложенность контуров: площади равны.")]
    НеУдалосьОпределитьВложенностьКонтуров_ПлощадиРавны_,

    /// <summary>Все контуры ({0})</summary>
    [DefaultLocalizeValue("Все контуры ({0})")]
    ВсеКонтуры_0_,

    /// <summary>Выбрано контуров: {0}</summary>
    [DefaultLocalizeValue("Выбрано контуров: {0}")]
    ВыбраноКонтуров_0_,

    /// <summary>В выбранных контурах нет объектов для построения 3D-модели.</summary>
    [DefaultLocalizeValue("В выбранных контурах нет объектов для построения 3D-модели.")]
    ВВыбранныхКонтурахНетОбъектовДляПостроения3D_Модели_,

    /// <summary>Нет контуров, пригодных для построения 3D-модели.</summary>
    [DefaultLocalizeValue("Нет контуров, пригодных для построения 3D-модели.")]
    НетКонтуров_ПригодныхДляПостроения3D_Модели_,

    /// <summary>Для некоторых объектов не удалось однозначно определить содержащий их контур. Для каждого такого объекта выбран первый из подходящих контуров.</summary>
    [DefaultLocalizeValue("Для некоторых объектов не удалось однозначно определить содержащий их контур. Для каждого такого объекта выбран первый из подходящих контуров.")]
    ДляНекоторыхОбъектовНеУдалосьОднозначноОпределитьСодержащийИхКонтур_,

    /// <summary>Не удалось построить модель объекта «{0}»: {1}</summary>
    [DefaultLocalizeValue("Не удалось построить модель объекта «{0}»: {1}")]
    НеУдалосьПостроитьМодельОбъекта_0__1_,

    /// <summary>Не удалось создать чертёж 3D-модели: {0}</summary>
    [DefaultLocalizeValue("Не удалось создать чертёж 3D-модели: {0}")]
    НеУдалосьСоздатьЧертёж3DМодели_0_,

    /// <summary>Не найден маркер совмещения: «{0}». Контур исключён из иерархии.</summary>
    [DefaultLocalizeValue("Не найден маркер совмещения: «{0}». Контур исключён из иерархии.")]
    НеНайденМаркерСовмещения__0__,

    /// <summary>Найдено основных маркеров совмещения: {0} — «{1}». Контур исключён из иерархии.</summary>
    [DefaultLocalizeValue("Найдено основных маркеров совмещения: {0} — «{1}». Контур исключён из иерархии.")]
    НайденоОсновныхМаркеровСовмещения__0____1__,

    /// <summary>Не удалось определить положение относительно выбранного корня: {0}.</summary>
    [DefaultLocalizeValue("Не удалось определить положение относительно выбранного корня: {0}.")]
    НеУдалосьОпределитьПоложениеОтносительноВыбранногоКорня__0__,

    /// <summary>Копии контура по-разному расположены относительно родителя: {0}. Использована первая подходящая привязка.</summary>
    [DefaultLocalizeValue("Копии контура по-разному расположены относительно родителя: {0}. Использована первая подходящая привязка.")]
    КопииКонтураПо_разномуРасположеныОтносительноРодителя__0__,
    [DefaultLocalizeValue("ADD")]
    ADD,
    [DefaultLocalizeValue("Addin kind report automatically")]
    AddinKindReportAutomatically,
    [DefaultLocalizeValue("All")]
    All,
    [DefaultLocalizeValue("Area")]
    Area,
    [DefaultLocalizeValue("Arrange devices")]
    ArrangeDevices,
    [DefaultLocalizeValue("Attach objects to feeder")]
    AttachObjectsToFeeder,
    [DefaultLocalizeValue("Automatic fire suppression system")]
    AutomaticFireSuppressionSystem,
    [DefaultLocalizeValue("Building")]
    BUILDING,
    [DefaultLocalizeValue("Board utility type enum other")]
    BoardUtilityTypeEnumOther,
    [DefaultLocalizeValue("Bom count safe coef")]
    BomCountSafeCoef,
    [DefaultLocalizeValue("Bottom")]
    Bottom,
    [DefaultLocalizeValue("Building")]
    Building,
    [DefaultLocalizeValue("Building construction method")]
    BuildingConstructionMethod,
    [DefaultLocalizeValue("Building description")]
    BuildingDescription,
    [DefaultLocalizeValue("Building explication")]
    BuildingExplication,
    [DefaultLocalizeValue("Building fire protection")]
    BuildingFireProtection,
    [DefaultLocalizeValue("Building generating")]
    BuildingGenerating,
    [DefaultLocalizeValue("Building index")]
    BuildingIndex,
    [DefaultLocalizeValue("Building index format {0}")]
    BuildingIndexFormat,
    [DefaultLocalizeValue("Building mark")]
    BuildingMark,
    [DefaultLocalizeValue("Building name")]
    BuildingName,
    [DefaultLocalizeValue("Bus box serve mask")]
    BusBoxServeMask,
    [DefaultLocalizeValue("CONFORMITY t")]
    CONFORMITY_t,
    [DefaultLocalizeValue("Cabel description")]
    CabelDescription,
    [DefaultLocalizeValue("Cable converting error msg")]
    CableConvertingErrorMsg,
    [DefaultLocalizeValue("Cable groove settings")]
    CableGrooveSettings,
    [DefaultLocalizeValue("Cad path description")]
    CadPathDescription,
    [DefaultLocalizeValue("Cae project 00035")]
    CaeProject00035,
    [DefaultLocalizeValue("Cae territory {0}")]
    CaeTerritory,
    [DefaultLocalizeValue("Cae zone {0}")]
    CaeZone,
    [DefaultLocalizeValue("Calc result")]
    CalcResult,
    [DefaultLocalizeValue("Calculate")]
    Calculate,
    [DefaultLocalizeValue("Calculation values")]
    CalculationValues,
    [DefaultLocalizeValue("Case name")]
    CaseName,
    [DefaultLocalizeValue("Ceil")]
    Ceil,
    [DefaultLocalizeValue("Clear previous data header")]
    ClearPreviousDataHeader,
    [DefaultLocalizeValue("Comfort classification")]
    ComfortClassification,
    [DefaultLocalizeValue("Common")]
    Common,
    [DefaultLocalizeValue("Complex section")]
    ComplexSection,
    [DefaultLocalizeValue("Connector ops element")]
    ConnectorOpsElement,
    [DefaultLocalizeValue("Contour")]
    Contour,
    [DefaultLocalizeValue("Delete")]
    DELETE,
    [DefaultLocalizeValue("Default floor height")]
    DefaultFloorHeight,
    [DefaultLocalizeValue("Dep manager")]
    DepManager,
    [DefaultLocalizeValue("Description")]
    Description,
    [DefaultLocalizeValue("Description illumination calculation")]
    DescriptionIlluminationCalculation,
    [DefaultLocalizeValue("Detach menu")]
    DetachMenu,
    [DefaultLocalizeValue("Devices shells category")]
    DevicesShellsCategory,
    [DefaultLocalizeValue("Doc code")]
    DocCode,
    [DefaultLocalizeValue("ET project settings")]
    ET_ProjectSettings,
    [DefaultLocalizeValue("ET user settings")]
    ET_UserSettings,
    [DefaultLocalizeValue("Editing only in project is enabled")]
    EditingOnlyInProjectIsEnabled,
    [DefaultLocalizeValue("El main group")]
    ElMainGroup,
    [DefaultLocalizeValue("Electrica")]
    Electrica,
    [DefaultLocalizeValue("End of route")]
    EndOfRoute,
    [DefaultLocalizeValue("Env room and env fire category")]
    EnvRoomAndEnvFireCategory,
    [DefaultLocalizeValue("Env room category")]
    EnvRoomCategory,
    [DefaultLocalizeValue("Equipment")]
    Equipment,
    [DefaultLocalizeValue("Equipment selection table")]
    EquipmentSelectionTable,
    [DefaultLocalizeValue("Error header default text")]
    ErrorHeaderDefaultText,
    [DefaultLocalizeValue("Evos collaboration server settings")]
    EvosCollaborationServerSettings,
    [DefaultLocalizeValue("Evos collaboration server settings evos collaboration server address")]
    EvosCollaborationServerSettingsEvosCollaborationServerAddress,
    [DefaultLocalizeValue("Evos collaboration server settings evos collaboration server branch")]
    EvosCollaborationServerSettingsEvosCollaborationServerBranch,
    [DefaultLocalizeValue("Evos collaboration server settings project")]
    EvosCollaborationServerSettingsProject,
    [DefaultLocalizeValue("Floor")]
    FLOOR,
    [DefaultLocalizeValue("Fider filling")]
    FiderFilling,
    [DefaultLocalizeValue("Fire")]
    Fire,
    [DefaultLocalizeValue("Fire interception")]
    FireInterception,
    [DefaultLocalizeValue("Fire protection")]
    FireProtection,
    [DefaultLocalizeValue("Fire protection ceil")]
    FireProtectionCeil,
    [DefaultLocalizeValue("Fire protection floor")]
    FireProtectionFloor,
    [DefaultLocalizeValue("Fire protection zone")]
    FireProtectionZone,
    [DefaultLocalizeValue("Fire protection zones")]
    FireProtectionZones,
    [DefaultLocalizeValue("Fire zone")]
    FireZone,
    [DefaultLocalizeValue("Fire zone room numbers")]
    FireZoneRoomNumbers,
    [DefaultLocalizeValue("Fire zone type")]
    FireZoneType,
    [DefaultLocalizeValue("Floor")]
    Floor,
    [DefaultLocalizeValue("Floor above ground")]
    FloorAboveGround,
    [DefaultLocalizeValue("Floor absolut height")]
    FloorAbsolutHeight,
    [DefaultLocalizeValue("Floor boards count {0}")]
    FloorBoardsCount,
    [DefaultLocalizeValue("Floor characteristics")]
    FloorCharacteristics,
    [DefaultLocalizeValue("Floor description")]
    FloorDescription,
    [DefaultLocalizeValue("Floor entrance level")]
    FloorEntranceLevel,
    [DefaultLocalizeValue("Floor height measured in millimetrs")]
    FloorHeightMeasuredInMillimetrs,
    [DefaultLocalizeValue("Floor index format {0}")]
    FloorIndexFormat,
    [DefaultLocalizeValue("Floor mark")]
    FloorMark,
    [DefaultLocalizeValue("Floor name")]
    FloorName,
    [DefaultLocalizeValue("Floor number")]
    FloorNumber,
    [DefaultLocalizeValue("Floor tip to grid view {0} {1} {2}")]
    FloorTipToGridView,
    [DefaultLocalizeValue("Group adaptor")]
    GroupAdaptor,
    [DefaultLocalizeValue("Highlight IN CAD")]
    HIGHLIGHT_IN_CAD,
    [DefaultLocalizeValue("ID объекта")]
    ID_ОБЪЕКТА,
    [DefaultLocalizeValue("ID организации")]
    ID_ОРГАНИЗАЦИИ,
    [DefaultLocalizeValue("Index")]
    Index,
    [DefaultLocalizeValue("Is auto set stand height")]
    IsAutoSetStandHeight,
    [DefaultLocalizeValue("K safety for compensators load")]
    KSafetyForCompensatorsLoad,
    [DefaultLocalizeValue("Lighting iluminance")]
    LightingIluminance,
    [DefaultLocalizeValue("Mask slot socket")]
    MaskSlotSocket,
    [DefaultLocalizeValue("Max wall distance for wall auto rotation mm")]
    MaxWallDistanceForWallAutoRotationMm,
    [DefaultLocalizeValue("Max wall distance for wall auto rotation mm description")]
    MaxWallDistanceForWallAutoRotationMmDescription,
    [DefaultLocalizeValue("Men check")]
    MenCheck,
    [DefaultLocalizeValue("Men port detach")]
    MenPortDetach,
    [DefaultLocalizeValue("No building name")]
    NoBuildingName,
    [DefaultLocalizeValue("No cadlib building database connection")]
    NoCadlibBuildingDatabaseConnection,
    [DefaultLocalizeValue("No data")]
    NoData,
    [DefaultLocalizeValue("None")]
    None,
    [DefaultLocalizeValue("Nothing changed")]
    NothingChanged,
    [DefaultLocalizeValue("Number in floor")]
    NumberInFloor,
    [DefaultLocalizeValue("Number in project")]
    NumberInProject,
    [DefaultLocalizeValue("OK")]
    OK,
    [DefaultLocalizeValue("OPS fire protection zone")]
    OPS_FIRE_PROTECTION_ZONE,
    [DefaultLocalizeValue("Object document type")]
    ObjectDocumentType,
    [DefaultLocalizeValue("Ok text")]
    OkText,
    [DefaultLocalizeValue("Opening kit")]
    OpeningKit,
    [DefaultLocalizeValue("Opening size limit of abbreviated")]
    OpeningSizeLimitOfAbbreviated,
    [DefaultLocalizeValue("Opening size limit of abbreviated description")]
    OpeningSizeLimitOfAbbreviatedDescription,
    [DefaultLocalizeValue("Operation completed")]
    OperationCompleted,
    [DefaultLocalizeValue("Opt document")]
    OptDocument,
    [DefaultLocalizeValue("P TXT fire protection zone")]
    P_TXT_FIRE_PROTECTION_ZONE,
    [DefaultLocalizeValue("P TXT fire protection zone type")]
    P_TXT_FIRE_PROTECTION_ZONE_TYPE,
    [DefaultLocalizeValue("Pa room name")]
    PaRoomName,
    [DefaultLocalizeValue("Path description")]
    PathDescription,
    [DefaultLocalizeValue("Penetration")]
    Penetration,
    [DefaultLocalizeValue("Plate")]
    Plate,
    [DefaultLocalizeValue("Ports mask")]
    PortsMask,
    [DefaultLocalizeValue("Possible to see temporarily rack or trays")]
    PossibleToSeeTemporarilyRackOrTrays,
    [DefaultLocalizeValue("Power calculation")]
    PowerCalculation,
    [DefaultLocalizeValue("Prefix")]
    Prefix,
    [DefaultLocalizeValue("Project marming")]
    ProjectMarming,
    [DefaultLocalizeValue("Project room room height mm prop description")]
    ProjectRoom_RoomHeightMm_Prop_Description,
    [DefaultLocalizeValue("Project settings category name")]
    ProjectSettingsCategoryName,
    [DefaultLocalizeValue("Projecting")]
    Projecting,
    [DefaultLocalizeValue("Prop room area")]
    Prop_Room_Area,
    [DefaultLocalizeValue("Prop room building")]
    Prop_Room_Building,
    [DefaultLocalizeValue("Prop room floor")]
    Prop_Room_Floor,
    [DefaultLocalizeValue("Prop room height")]
    Prop_Room_Height,
    [DefaultLocalizeValue("Prop room name")]
    Prop_Room_Name,
    [DefaultLocalizeValue("Question")]
    Question,
    [DefaultLocalizeValue("Radiation device")]
    RadiationDevice,
    [DefaultLocalizeValue("Radiation device mount")]
    RadiationDeviceMount,
    [DefaultLocalizeValue("Raytracing picking direction message")]
    RaytracingPickingDirectionMessage,
    [DefaultLocalizeValue("Room")]
    Room,
    [DefaultLocalizeValue("Room area")]
    RoomArea,
    [DefaultLocalizeValue("Room contour")]
    RoomContour,
    [DefaultLocalizeValue("Room extension room contour")]
    RoomExtensionRoomContour,
    [DefaultLocalizeValue("Room floor")]
    RoomFloor,
    [DefaultLocalizeValue("Room floor height measured in millimetrs")]
    RoomFloorHeightMeasuredInMillimetrs,
    [DefaultLocalizeValue("Room height")]
    RoomHeight,
    [DefaultLocalizeValue("Room height description")]
    RoomHeightDescription,
    [DefaultLocalizeValue("Room height mm")]
    RoomHeightMm,
    [DefaultLocalizeValue("Room mark")]
    RoomMark,
    [DefaultLocalizeValue("Room sound")]
    RoomSound,
    [DefaultLocalizeValue("Safe coef")]
    SAFE_COEF,
    [DefaultLocalizeValue("Safe coeff")]
    SAFE_COEFF,
    [DefaultLocalizeValue("Select supporting point OF begin")]
    SELECT_SUPPORTING_POINT_OF_BEGIN,
    [DefaultLocalizeValue("Scs line section")]
    ScsLineSection,
    [DefaultLocalizeValue("Scs project prop room description")]
    ScsProjectPropRoomDescription,
    [DefaultLocalizeValue("Scs room contour")]
    ScsRoomContour,
    [DefaultLocalizeValue("Scs room contour room description")]
    ScsRoomContour_RoomDescription,
    [DefaultLocalizeValue("Scs room contour room height")]
    ScsRoomContour_RoomHeight,
    [DefaultLocalizeValue("Scs room contour room height mm")]
    ScsRoomContour_RoomHeightMm,
    [DefaultLocalizeValue("Scs room contour room index")]
    ScsRoomContour_RoomIndex,
    [DefaultLocalizeValue("Section code")]
    SectionCode,
    [DefaultLocalizeValue("Select object")]
    SelectObject,
    [DefaultLocalizeValue("Select part or spec")]
    SelectPartOrSpec,
    [DefaultLocalizeValue("Selection was empty")]
    SelectionWasEmpty,
    [DefaultLocalizeValue("Shell all")]
    ShellAll,
    [DefaultLocalizeValue("Show on plan")]
    ShowOnPlan,
    [DefaultLocalizeValue("Slot scocket mask")]
    SlotScocketMask,
    [DefaultLocalizeValue("Slot sockets mask")]
    SlotSocketsMask,
    [DefaultLocalizeValue("Slot sockets mask property name")]
    SlotSocketsMaskPropertyName,
    [DefaultLocalizeValue("Slots mask")]
    SlotsMask,
    [DefaultLocalizeValue("Socket number property")]
    SocketNumberProperty,
    [DefaultLocalizeValue("Specification helper")]
    SpecificationHelper,
    [DefaultLocalizeValue("Sprinkler protection")]
    SprinklerProtection,
    [DefaultLocalizeValue("Stage code")]
    StageCode,
    [DefaultLocalizeValue("Standalone node no building item text")]
    StandaloneNodeNoBuildingItemText,
    [DefaultLocalizeValue("System code")]
    SystemCode,
    [DefaultLocalizeValue("TCP legend setting")]
    TCP_LegendSetting,
    [DefaultLocalizeValue("TCP user settings height setting")]
    TCP_UserSettings_HeightSetting,
    [DefaultLocalizeValue("TID select specified objects")]
    TID_SELECT_SPECIFIED_OBJECTS,
    [DefaultLocalizeValue("TID select specified objects without OLD")]
    TID_SELECT_SPECIFIED_OBJECTS_WITHOUT_OLD,
    [DefaultLocalizeValue("Typeelement")]
    TYPEELEMENT,
    [DefaultLocalizeValue("Term work places")]
    TermWorkPlaces,
    [DefaultLocalizeValue("Thread")]
    Thread,
    [DefaultLocalizeValue("Top")]
    Top,
    [DefaultLocalizeValue("Transverse of construction not found")]
    TransverseOfConstructionNotFound,
    [DefaultLocalizeValue("Type element")]
    TypeElement,
    [DefaultLocalizeValue("UGO SCS fitting")]
    UGO_SCS_FITTING,
    [DefaultLocalizeValue("Ugo арматуры")]
    Ugo_арматуры,
    [DefaultLocalizeValue("Undefined building index")]
    UndefinedBuildingIndex,
    [DefaultLocalizeValue("Unp")]
    Unp,
    [DefaultLocalizeValue("Utility unit")]
    UtilityUnit,
    [DefaultLocalizeValue("Vertical zone position")]
    VerticalZonePosition,
    [DefaultLocalizeValue("Wall concrete coef title")]
    WallConcreteCoefTitle,
    [DefaultLocalizeValue("Warning")]
    Warning,
    [DefaultLocalizeValue("Warning result")]
    WarningResult,
    [DefaultLocalizeValue("Window already opened caption")]
    WindowAlreadyOpenedCaption,
    [DefaultLocalizeValue("Wire old converting error msg")]
    WireOldConvertingErrorMsg,
    [DefaultLocalizeValue("Without building")]
    WithoutBuilding,
    [DefaultLocalizeValue("Cos phi")]
    cosPhi,
    [DefaultLocalizeValue("General")]
    general,
    [DefaultLocalizeValue("Lbl room area")]
    lblRoomArea,
    [DefaultLocalizeValue("Lbl room category")]
    lblRoomCategory,
    [DefaultLocalizeValue("Lbl room description")]
    lblRoomDescription,
    [DefaultLocalizeValue("Lbl room height")]
    lblRoomHeight,
    [DefaultLocalizeValue("Lbl room name")]
    lblRoomName,
    [DefaultLocalizeValue("Tip room height")]
    tipRoomHeight,
    [DefaultLocalizeValue("Абсолютная высота мм")]
    Абсолютная_высота__мм_,
    [DefaultLocalizeValue("Автоматически определять высоту")]
    Автоматически_определять_высоту,
    [DefaultLocalizeValue("Автоповорот элементов автоматика")]
    Автоповорот_элементов_Автоматика,
    [DefaultLocalizeValue("Авторазворот аксуссуаров")]
    АвторазворотАксуссуаров,
    [DefaultLocalizeValue("Адрес")]
    Адрес,
    [DefaultLocalizeValue("Адрес сервера")]
    Адрес_сервера,
    [DefaultLocalizeValue("Адрес сервера проектов")]
    АдресСервераПроектов,
    [DefaultLocalizeValue("Ведомость документации заголовок")]
    Ведомость_документации_Заголовок,
    [DefaultLocalizeValue("Ведомость документации содержание")]
    Ведомость_документации_Содержание,
    [DefaultLocalizeValue("Ведомость комплекта чертежей заголовок")]
    Ведомость_комплекта_чертежей_Заголовок,
    [DefaultLocalizeValue("Ведомость комплекта чертежей содержание")]
    Ведомость_комплекта_чертежей_Содержание,
    [DefaultLocalizeValue("Ведущий инженер")]
    ВедущийИнженер,
    [DefaultLocalizeValue("Водо подготовка")]
    ВодоПодготовка,
    [DefaultLocalizeValue("Выберите выноску")]
    ВыберитеВыноску,
    [DefaultLocalizeValue("Выберите на плане по которому необходимо провести подключение К вертикаливрежиме 1 шт эт замена штур на distr")]
    ВыберитеНаПланеПоКоторомуНеобходимоПровестиПодключениеКВертикаливрежиме1ШтЭт_ЗаменаШтурНаDistr,
    [DefaultLocalizeValue("Выберите узел")]
    ВыберитеУзел,
    [DefaultLocalizeValue("Выборено контуров")]
    ВыбореноКонтуров,
    [DefaultLocalizeValue("Выбран все")]
    ВыбранВсе,
    [DefaultLocalizeValue("Выводится В надписи на чертеже И документации И заданиях на проектирование")]
    ВыводитсяВНадписиНаЧертежеИДокументацииИЗаданияхНаПроектирование,
    [DefaultLocalizeValue("Выполните подбор")]
    ВыполнитеПодбор,
    [DefaultLocalizeValue("Высота")]
    Высота,
    [DefaultLocalizeValue("Высота потолка мм")]
    Высота_потолка__мм_,
    [DefaultLocalizeValue("Высота этажа мм")]
    Высота_этажа__мм_,
    [DefaultLocalizeValue("Высота помещения")]
    ВысотаПомещения,
    [DefaultLocalizeValue("Высота помещения мм")]
    ВысотаПомещенияМм,
    [DefaultLocalizeValue("Гидравлический расчет")]
    Гидравлический_расчет,
    [DefaultLocalizeValue("Группам розеток и выключателей с размером проема больше этой ширины применяется классическое форматирование сдвоенных и строенных розеток")]
    Группам_розеток_и_выключателей_с_размером_проема_больше_этой_ширины_применяется_классическое_форматирование_сдвоенных_и_строенных_розеток,
    [DefaultLocalizeValue("Групповой щит")]
    ГрупповойЩит,
    [DefaultLocalizeValue("Десигнация объекта строительства")]
    ДЕСИГНАЦИЯ_ОБЪЕКТА_СТРОИТЕЛЬСТВА,
    [DefaultLocalizeValue("Десигнация подсистемы")]
    ДЕСИГНАЦИЯ_ПОДСИСТЕМЫ,
    [DefaultLocalizeValue("Десигнация системы")]
    ДЕСИГНАЦИЯ_СИСТЕМЫ,
    [DefaultLocalizeValue("Данные объекта")]
    ДанныеОбъекта,
    [DefaultLocalizeValue("Для элементов с возможностью автоповорота их поворот возможен до ближайшей стены только при расстояние до стены не превышает этого значения")]
    Для_элементов_с_возможностью_автоповорота_их_поворот_возможен_до_ближайшей_стены_только_при_расстояние_до_стены_не_превышает_этого_значения,
    [DefaultLocalizeValue("Добавить помещение С плана")]
    ДобавитьПомещениеСПлана,
    [DefaultLocalizeValue("Документы")]
    Документы,
    [DefaultLocalizeValue("Дополнительно")]
    Дополнительно,
    [DefaultLocalizeValue("Заголовок таблицы документов")]
    ЗаголовокТаблицыДокументов,
    [DefaultLocalizeValue("Заголовок таблицы статей")]
    ЗаголовокТаблицыСтатей,
    [DefaultLocalizeValue("Заголовок таблицы чертежей")]
    ЗаголовокТаблицыЧертежей,
    [DefaultLocalizeValue("Задать")]
    Задать,
    [DefaultLocalizeValue("Здание N {0}")]
    ЗданиеN,
    [DefaultLocalizeValue("Здание номер")]
    Здание_Номер,
    [DefaultLocalizeValue("Здания")]
    Здания,
    [DefaultLocalizeValue("Имя проекта")]
    Имя_проекта,
    [DefaultLocalizeValue("Имя прямоугольной зоны расстановщика")]
    Имя_прямоугольной_зоны_расстановщика,
    [DefaultLocalizeValue("Имя проекта")]
    ИмяПроекта,
    [DefaultLocalizeValue("Индекс здания")]
    ИндексЗдания,
    [DefaultLocalizeValue("Индекс здания В результатах расчёта")]
    ИндексЗданияВРезультатахРасчёта,
    [DefaultLocalizeValue("Индекс корпуса")]
    ИндексКорпуса,
    [DefaultLocalizeValue("Итого на вводе подстанции")]
    ИтогоНаВводеПодстанции,
    [DefaultLocalizeValue("Кабельный журнал")]
    Кабельный_журнал,
    [DefaultLocalizeValue("Кабельный журнал интерфейсных шлейфов")]
    Кабельный_журнал_интерфейсных_шлейфов,
    [DefaultLocalizeValue("Кабельный журнал электропитания")]
    Кабельный_журнал_электропитания,
    [DefaultLocalizeValue("Класс конструкции здания")]
    Класс_конструкции_здания,
    [DefaultLocalizeValue("Классы пожарной опасности")]
    КлассыПожарнойОпасности,
    [DefaultLocalizeValue("Количество секций в корпусе")]
    Количество_секций_в_корпусе,
    [DefaultLocalizeValue("Коллаборация")]
    Коллаборация,
    [DefaultLocalizeValue("Корпус")]
    Корпус,
    [DefaultLocalizeValue("Коэффициент запаса по дополнительной мощности")]
    КоэффициентЗапасаПоДополнительнойМощности,
    [DefaultLocalizeValue("Круг")]
    Круг,
    [DefaultLocalizeValue("Логический узел здания {0}")]
    ЛогическийУзелЗдания_0_,
    [DefaultLocalizeValue("Логический узел зоны {0}")]
    ЛогическийУзелЗоны_0_,
    [DefaultLocalizeValue("Логический узел территории {0}")]
    ЛогическийУзелТерритории_0_,
    [DefaultLocalizeValue("Логический узел этажа {0} здание {1}")]
    ЛогическийУзелЭтажа_0__Здание_1_,
    [DefaultLocalizeValue("Макс расст до стены при автоповороте элементов автоматики мм")]
    Макс_Расст_до_Стены_при_автоповороте_элементов_Автоматики_мм,
    [DefaultLocalizeValue("Марки")]
    Марки,
    [DefaultLocalizeValue("Маркировка")]
    Маркировка,
    [DefaultLocalizeValue("Маркировка пересекающихся проемов предельные диаметры отверстий для сокращенной маркировки")]
    МаркировкаПересекающихсяПроемов_ПредельныеДиаметрыОтверстийДляСокращеннойМаркировки,
    [DefaultLocalizeValue("Методы устройства ве ТИ")]
    МетодыУстройстваВеТИ,
    [DefaultLocalizeValue("Минимальная ширина")]
    МинимальнаяШирина,
    [DefaultLocalizeValue("Монтажная ведомость оборудования")]
    МонтажнаяВедомостьОборудования,
    [DefaultLocalizeValue("Название помещения")]
    НазваниеПомещения,
    [DefaultLocalizeValue("Названиеучастниккоторыйуведомит заказчика опроизводведенны")]
    НазваниеучастниккоторыйуведомитЗаказчикаОпроизводведенны,
    [DefaultLocalizeValue("Назначение")]
    Назначение,
    [DefaultLocalizeValue("Назначение помещения")]
    Назначение_помещения,
    [DefaultLocalizeValue("Наименование 0")]
    Наименование__0_,
    [DefaultLocalizeValue("Наименование ЗКСПС")]
    Наименование_ЗКСПС,
    [DefaultLocalizeValue("Наименование помещения")]
    НаименованиеПомещения,
    [DefaultLocalizeValue("Наличие входа в этаж шт")]
    Наличие_входа_в_этаж__шт,
    [DefaultLocalizeValue("Наличие выхода из этажа шт")]
    Наличие_выхода_из_этажа__шт_,
    [DefaultLocalizeValue("Нанести маркировку")]
    НанестиМаркировку,
    [DefaultLocalizeValue("Наружные сети")]
    НаружныеСети,
    [DefaultLocalizeValue("Настройки")]
    Настройки,
    [DefaultLocalizeValue("Настройки выработки решений")]
    НастройкиВыработкиРешений,
    [DefaultLocalizeValue("Не выбрано")]
    НеВыбрано,
    [DefaultLocalizeValue("Неизвестный тип")]
    НеизвестныйТип,
    [DefaultLocalizeValue("Неопределенный объект")]
    НеопределенныйОбъект,
    [DefaultLocalizeValue("Номер 0")]
    Номер__0_,
    [DefaultLocalizeValue("Номер корпуса")]
    Номер_корпуса,
    [DefaultLocalizeValue("Номер этажа")]
    Номер_этажа,
    [DefaultLocalizeValue("Номер В здании")]
    НомерВЗдании,
    [DefaultLocalizeValue("Номер В помещении")]
    НомерВПомещении,
    [DefaultLocalizeValue("Номер В проекте")]
    НомерВПроекте,
    [DefaultLocalizeValue("Номер В этаже")]
    НомерВЭтаже,
    [DefaultLocalizeValue("Номер зоны ВОПС")]
    НомерЗоныВОПС,
    [DefaultLocalizeValue("Номер комнаты или помещения")]
    НомерКомнатыИлиПомещения,
    [DefaultLocalizeValue("Номер на этаже")]
    НомерНаЭтаже,
    [DefaultLocalizeValue("Номер нового изменения")]
    НомерНовогоИзменения,
    [DefaultLocalizeValue("Номер помещений")]
    НомерПомещений,
    [DefaultLocalizeValue("Номер помещения")]
    НомерПомещения,
    [DefaultLocalizeValue("Номер проектуе")]
    НомерПроектуе,
    [DefaultLocalizeValue("Номер элемента В здании")]
    НомерЭлементаВЗдании,
    [DefaultLocalizeValue("Номер элемента В общей нумерации")]
    НомерЭлементаВОбщейНумерации,
    [DefaultLocalizeValue("Номер элемента В помещении")]
    НомерЭлементаВПомещении,
    [DefaultLocalizeValue("Номер элемента на комнате")]
    НомерЭлементаНаКомнате,
    [DefaultLocalizeValue("Номера здания или корпуса")]
    НомераЗданияИлиКорпуса,
    [DefaultLocalizeValue("Обозначение двери В аксонометрии")]
    ОбозначениеДвериВАксонометрии,
    [DefaultLocalizeValue("Оборудование заголовок")]
    Оборудование_Заголовок,
    [DefaultLocalizeValue("Оборудование содержание")]
    Оборудование_Содержание,
    [DefaultLocalizeValue("Обработка")]
    Обработка,
    [DefaultLocalizeValue("Обработка системой автоматического пожаротушения")]
    Обработка_системой_АвтоматическогоПожаротушения,
    [DefaultLocalizeValue("Обработка спринклерным отупления или ТАОУО")]
    Обработка_спринклерным_отупления_или_ТАОУО,
    [DefaultLocalizeValue("Общие настройки")]
    ОбщиеНастройки,
    [DefaultLocalizeValue("Общие настройки проекта устройства")]
    ОбщиеНастройкиПроектаУстройства,
    [DefaultLocalizeValue("Общий стиль")]
    ОбщийСтиль,
    [DefaultLocalizeValue("Объект сеть")]
    ОбъектСеть,
    [DefaultLocalizeValue("Объекты")]
    Объекты,
    [DefaultLocalizeValue("Окружность для номера")]
    ОкружностьДляНомера,
    [DefaultLocalizeValue("Описание")]
    Описание,
    [DefaultLocalizeValue("Описание название проверки")]
    Описание_НазваниеПроверки,
    [DefaultLocalizeValue("Описание этажа")]
    Описание_этажа,
    [DefaultLocalizeValue("Описание помещения")]
    ОписаниеПомещения,
    [DefaultLocalizeValue("Описание порог расстояния авторазворота")]
    ОписаниеПорогРасстоянияАвторазворота,
    [DefaultLocalizeValue("Описание порог сокращенного обозначения по размеру проема")]
    ОписаниеПорогСокращенногоОбозначенияПоРазмеруПроема,
    [DefaultLocalizeValue("Определяемые параметры")]
    Определяемые_параметры,
    [DefaultLocalizeValue("Основной кабель")]
    Основной_кабель,
    [DefaultLocalizeValue("Основные факторы")]
    Основные_факторы,
    [DefaultLocalizeValue("Отвод")]
    Отвод,
    [DefaultLocalizeValue("Отдельный корпус {0}")]
    ОтдельныйКорпус,
    [DefaultLocalizeValue("Отоброзить на изображении")]
    Отоброзить_на_изображении,
    [DefaultLocalizeValue("Отопление")]
    Отопление,
    [DefaultLocalizeValue("Отступ от стен")]
    ОтступОтСтен,
    [DefaultLocalizeValue("Отсутствуют")]
    Отсутствуют,
    [DefaultLocalizeValue("Отчёт озвучивания")]
    ОтчётОзвучивания,
    [DefaultLocalizeValue("Ошибка конвертирования объектов прокладки по маршрутам")]
    ОшибкаКонвертированияОбъектовПрокладкиПоМаршрутам,
    [DefaultLocalizeValue("Ошибки сигналов адрес")]
    ОшибкиСигналовАдрес,
    [DefaultLocalizeValue("Папка ссылок на проект")]
    ПапкаСсылокНаПроект,
    [DefaultLocalizeValue("Параметр оформления заголовка")]
    ПараметрОформленияЗаголовка,
    [DefaultLocalizeValue("Параметр оформления строк")]
    ПараметрОформленияСтрок,
    [DefaultLocalizeValue("Параметр текста оформления новое изменение")]
    ПараметрТекстаОформленияНовоеИзменение,
    [DefaultLocalizeValue("Параметр текста элемента оформления")]
    ПараметрТекстаЭлементаОформления,
    [DefaultLocalizeValue("Параметры проекта")]
    Параметры_проекта,
    [DefaultLocalizeValue("Параметры проекта")]
    ПараметрыПроекта,
    [DefaultLocalizeValue("Площадь комнаты")]
    Площадь_комнаты,
    [DefaultLocalizeValue("Площадь помещения")]
    ПлощадьПомещения,
    [DefaultLocalizeValue("По спо 3")]
    ПоСпо3,
    [DefaultLocalizeValue("По спо И шрифт содержания")]
    ПоСпоИШрифтСодержания,
    [DefaultLocalizeValue("По спо И шрифт содержания докуметаци")]
    ПоСпоИШрифтСодержанияДокуметаци,
    [DefaultLocalizeValue("Помещение scc")]
    ПомещениеScc,
    [DefaultLocalizeValue("Порог расстояния авторазворота")]
    ПорогРасстоянияАвторазворота,
    [DefaultLocalizeValue("Порог сокращенного обозначения по размеру проема")]
    ПорогСокращенногоОбозначенияПоРазмеруПроема,
    [DefaultLocalizeValue("Предельные диаметры отверстий для сокращенной маркировки")]
    ПредельныеДиаметрыОтверстийДляСокращеннойМаркировки,
    [DefaultLocalizeValue("Примечание")]
    Примечание,
    [DefaultLocalizeValue("Проект сервера")]
    ПроектСервера,
    [DefaultLocalizeValue("Проем ниша уголок")]
    ПроемНишаУголок,
    [DefaultLocalizeValue("Противопожарная защита")]
    ПротивопожарнаяЗащита,
    [DefaultLocalizeValue("Размер открыти двери вметрах")]
    РазмерОткрытиДвериВметрах,
    [DefaultLocalizeValue("Расчет токов РИП")]
    Расчет_токов_РИП,
    [DefaultLocalizeValue("Расширить таблицы классификации или массива классификации групп и наборов свойств при создании хранилища")]
    Расширить_таблицы_классификации_или_массива_классификации_групп_и_наборов_свойств_при_создании_хранилища,
    [DefaultLocalizeValue("Результаты расчета")]
    РезультатыРасчета,
    [DefaultLocalizeValue("Сокращенное наименование организации")]
    СОКРАЩЕННОЕ_НАИМЕНОВАНИЕ_ОРГАНИЗАЦИИ,
    [DefaultLocalizeValue("Суказатьточкувставки")]
    СУКАЗАТЬТОЧКУВСТАВКИ,
    [DefaultLocalizeValue("Секции или блоки")]
    СекцииИлиБлоки,
    [DefaultLocalizeValue("Секций вдоме")]
    СекцийВдоме,
    [DefaultLocalizeValue("Сервер совместной работы ЭВОС")]
    Сервер_совместной_работы_ЭВОС,
    [DefaultLocalizeValue("Сервер согласования")]
    СерверСогласования,
    [DefaultLocalizeValue("Система tb")]
    СистемаTb,
    [DefaultLocalizeValue("Склад")]
    Склад,
    [DefaultLocalizeValue("Словарь лвс")]
    Словарь_лвс,
    [DefaultLocalizeValue("Сообщение клиненту обошибке при чтении проекта")]
    СообщениеКлинентуОбошибкеПриЧтенииПроекта,
    [DefaultLocalizeValue("Сообщение С иконкой другие настройки")]
    СообщениеСИконкойДругиеНастройки,
    [DefaultLocalizeValue("Способ прокладки коммуникаций")]
    Способ_прокладки_коммуникаций,
    [DefaultLocalizeValue("Стадии проекта")]
    СтадииПроекта,
    [DefaultLocalizeValue("Стиль заголовка ведомости")]
    Стиль_заголовка_ведомости,
    [DefaultLocalizeValue("Стиль заголовка спецификации")]
    Стиль_заголовка_спецификации,
    [DefaultLocalizeValue("Стиль заголовка титульного листа")]
    Стиль_заголовка_титульного_листа,
    [DefaultLocalizeValue("Стиль основного текста")]
    Стиль_основного_текста,
    [DefaultLocalizeValue("Стиль строк ведомости")]
    Стиль_строк_ведомости,
    [DefaultLocalizeValue("Стиль строк спецификации")]
    Стиль_строк_спецификации,
    [DefaultLocalizeValue("Стиль текста контуров")]
    Стиль_текста_контуров,
    [DefaultLocalizeValue("Стиль текста элементов")]
    Стиль_текста_элементов,
    [DefaultLocalizeValue("Стиль титульного листа")]
    Стиль_титульного_листа,
    [DefaultLocalizeValue("Схемы")]
    Схемы,
    [DefaultLocalizeValue("Схемы shells")]
    Схемы_Shells,
    [DefaultLocalizeValue("Таблица документов")]
    ТаблицаДокументов,
    [DefaultLocalizeValue("Таблица интерфейсов категория")]
    ТаблицаИнтерфейсовКатегория,
    [DefaultLocalizeValue("Таблица поэтажного плана помещений")]
    ТаблицаПоэтажногоПланаПомещений,
    [DefaultLocalizeValue("Таблица статей")]
    ТаблицаСтатей,
    [DefaultLocalizeValue("Таблица чертежей")]
    ТаблицаЧертежей,
    [DefaultLocalizeValue("Текст")]
    Текст,
    [DefaultLocalizeValue("Текстовый объект")]
    Текстовый_объект,
    [DefaultLocalizeValue("Телефонный кабель")]
    Телефонный_кабель,
    [DefaultLocalizeValue("Технический")]
    Технический,
    [DefaultLocalizeValue("Требуется пройти нумерацию")]
    ТребуетсяПройтиНумерацию,
    [DefaultLocalizeValue("Труба не выбрана")]
    ТрубаНеВыбрана,
    [DefaultLocalizeValue("Трубопроводы владельца")]
    ТрубопроводыВладельца,
    [DefaultLocalizeValue("Уровень комфортности")]
    Уровень_комфортности,
    [DefaultLocalizeValue("Устанавливать фитинги")]
    УстанавливатьФитинги,
    [DefaultLocalizeValue("Устройство")]
    Устройство,
    [DefaultLocalizeValue("Участок")]
    Участок,
    [DefaultLocalizeValue("Файл {0} указанный в параметрах документа на первую страницу таблицы не найден")]
    Файл_0_указанный_в_параметрах_документа_на_первую_страницу_таблицы_не_найден,
    [DefaultLocalizeValue("Файл чертежа являющийся шаблоном отсутствует {0}")]
    ФайлЧертежаЯвляющийсяШаблономОтсутствует,
    [DefaultLocalizeValue("Функциональный пожарной опасности")]
    Функциональный_пожарной_опасности,
    [DefaultLocalizeValue("Частота")]
    Частота,
    [DefaultLocalizeValue("Шаблон расчета ТКЗ")]
    ШаблонРасчетаТКЗ,
    [DefaultLocalizeValue("Ширина проема для сокращенной маркировки мм")]
    Ширина_проема_для_сокращенной_маркировки_мм,
    [DefaultLocalizeValue("Шрифт обозначении стояков")]
    ШрифтОбозначенииСтояков,
    [DefaultLocalizeValue("Шрифт обозначений")]
    ШрифтОбозначений,
    [DefaultLocalizeValue("Шрифт оболовки")]
    ШрифтОболовки,
    [DefaultLocalizeValue("Шрифт оглавления")]
    ШрифтОглавления,
    [DefaultLocalizeValue("Шрифт пояснительных надписей")]
    ШрифтПояснительныхНадписей,
    [DefaultLocalizeValue("Шрифт содержания оболовки")]
    ШрифтСодержанияОболовки,
    [DefaultLocalizeValue("Элемент фитинга")]
    ЭлементФитинга,
    [DefaultLocalizeValue("Этаж ЭО {0} высота {1} 3 {2}")]
    Этаж_ЭО__0______высота_1_3,
    [DefaultLocalizeValue("Этажная отметка")]
    Этажная_отметка,
    [DefaultLocalizeValue("Cable length multiplyer")]
    CableLengthMultiplyer,
}
