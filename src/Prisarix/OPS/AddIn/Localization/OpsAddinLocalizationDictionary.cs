using Prisarix.Platform.Localization;

namespace Prisarix.OPS.AddIn.Localization
{
    [LocalizationEnum("OpsAddinLocalizationDictionary")]
    public enum OpsAddinLocalizationDictionary
    {
        #region 1-9
        
        /// <summary>
        ///     Программный продукт " Project StudioCS ОПС"  предназначен для автоматизации проектирования систем охранно-пожарной
        ///     сигнализации для зданий и сооружений
        /// </summary>
        [DefaultLocalizeValue("Программный продукт \" Project StudioCS ОПС\"  предназначен для автоматизации проектирования систем охранно-пожарной сигнализации для зданий и сооружений")]
        ПрограммныйПродукт_ProjectStudioCSОПС_ПредназначенДляАвтоматизацииПроектированияСистемОхранно_пожарнойСигнализацииДляЗданийИСооружений,

        /// <summary>
        ///     Project StudioCS ОПС
        /// </summary>
        [DefaultLocalizeValue("Project StudioCS ОПС")]
        ProjectStudioCSОПС,

        /// <summary>
        ///     Устройства СКУД
        /// </summary>
        [DefaultLocalizeValue("Устройства СКУД")]
        УстройстваСКУД,

        /// <summary>
        ///     Извещатели пожарные точечные
        /// </summary>
        [DefaultLocalizeValue("Извещатели пожарные точечные")]
        ИзвещателиПожарныеТочечные,

        /// <summary>
        ///     Извещатели пожарные ручные
        /// </summary>
        [DefaultLocalizeValue("Извещатели пожарные ручные")]
        ИзвещателиПожарныеРучные,

        /// <summary>
        ///     Устройства дистанционного пуска
        /// </summary>
        [DefaultLocalizeValue("Устройства дистанционного пуска")]
        УстройстваДистанционногоПуска,

        /// <summary>
        ///     Извещатель линейный. (Излучатель+Приемник)
        /// </summary>
        [DefaultLocalizeValue("Извещатель линейный. (Излучатель+Приемник)")]
        ИзвещательЛинейный__Излучатель_Приемник_,

        /// <summary>
        ///     Резервные источники питания
        /// </summary>
        [DefaultLocalizeValue("Резервные источники питания")]
        РезервныеИсточникиПитания,

        /// <summary> Указатели </summary>
        [DefaultLocalizeValue("Указатели")]
        Указатели,

        /// <summary>
        ///     Усилитель звуковой (Панель)
        /// </summary>
        [DefaultLocalizeValue("Усилитель звуковой (Панель)")]
        УсилительЗвуковой_Панель_,

        /// <summary>
        ///     Будет произведенно конвертирование проекта в новый формат.
        /// </summary>
        [DefaultLocalizeValue("Будет произведенно конвертирование проекта в новый формат.")]
        БудетПроизведенноКонвертированиеПроектаВНовыйФормат_,

        /// <summary>
        ///     Конвертирование проекта
        /// </summary>
        [DefaultLocalizeValue("Конвертирование проекта")]
        КонвертированиеПроекта,

        /// <summary>
        ///     Подключения распределительных коробок
        /// </summary>
        [DefaultLocalizeValue("Подключения распределительных коробок")]
        ПодключенияРаспределительныхКоробок,
        #endregion 1-9

        #region 10-19

        /// <summary>
        ///     База данных " ОПС"
        /// </summary>
        [DefaultLocalizeValue("База данных \" ОПС\" ")]
        БазаДанных_ОПС_,

        /// <summary>
        ///     Проект по ОПС
        /// </summary>
        [DefaultLocalizeValue("Проект по ОПС")]
        ПроектПоОПС,

        /// <summary>
        ///     Проект ОПС
        /// </summary>
        [DefaultLocalizeValue("Проект ОПС")]
        ПроектОПС,

        /// <summary>
        ///     Настройка УГО
        /// </summary>
        [DefaultLocalizeValue("Настройка УГО")]
        НастройкаУГО,

        /// <summary>
        ///     Маркировки
        /// </summary>
        [DefaultLocalizeValue("Маркировки")]
        Маркировки,
        #endregion 10-19

        #region 20-29

        /// <summary>
        ///     Таблицы
        /// </summary>
        [DefaultLocalizeValue("Таблицы")]
        Таблицы,

        /// <summary>
        ///     Конфигурации структурной схемы
        /// </summary>
        [DefaultLocalizeValue("Конфигурации структурной схемы")]
        КонфигурацииСтруктурнойСхемы,

        /// <summary>
        ///     Solution Explorer\Обновить расчет
        /// </summary>
        [DefaultLocalizeValue("Solution Explorer\\Обновить расчет")]
        SolutionExplorer_ОбновитьРасчет,

        /// <summary>
        ///     Solution Explorer\Обновить отчет
        /// </summary>
        [DefaultLocalizeValue("Solution Explorer\\Обновить отчет")]
        SolutionExplorer_ОбновитьОтчет,

        /// <summary>
        ///     Solution Explorer\Создать таблицу расчета тока в CAD
        /// </summary>
        [DefaultLocalizeValue("Solution Explorer\\Создать таблицу расчета тока в CAD")]
        SolutionExplorer_СоздатьТаблицуРасчетаТокаВCAD,

        /// <summary>
        ///     Solution Explorer\Создать таблицу расчета зон обзора видеокамер в CAD
        /// </summary>
        [DefaultLocalizeValue("Solution Explorer\\Создать таблицу расчета зон обзора видеокамер в CAD")]
        SolutionExplorer_СоздатьТаблицуРасчетаЗоОбзораВидеокамерВCAD,

        /// <summary>
        ///     Запись таблицы адресов
        /// </summary>
        [DefaultLocalizeValue("Запись таблицы адресов")]
        ЗаписьТаблицыАдресов,

        /// <summary>
        ///     Устройство
        /// </summary>
        [DefaultLocalizeValue("Устройство")]
        Устройство,

        /// <summary>
        ///     Всего адресов: {0}
        /// </summary>
        [DefaultLocalizeValue("Всего адресов: {0}")]
        ВсегоАдресов__0_,

        /// <summary>
        ///     Занято адресов: {0}
        /// </summary>
        [DefaultLocalizeValue("Занято адресов: {0}")]
        ЗанятоАдресов__0_,

        /// <summary>
        ///     Свободно адресов (резерв): {0}
        /// </summary>
        [DefaultLocalizeValue("Свободно адресов (резерв): {0}")]
        СвободноАдресов_резерв___0_,

        /// <summary>
        ///     Запись подключения распределительных коробок
        /// </summary>
        [DefaultLocalizeValue("Запись подключения распределительных коробок")]
        ЗаписьПодключенияРаспределительныхКоробок,

        /// <summary>
        ///     Коробка
        /// </summary>
        [DefaultLocalizeValue(" Коробка")]
        Коробка,

        /// <summary>
        ///     Контакты
        /// </summary>
        [DefaultLocalizeValue("Контакты")]
        Контакты,
        #endregion 20-29

        #region 30-39

        /// <summary>
        ///     Здание {0}, Этаж {1}
        /// </summary>
        [DefaultLocalizeValue("Здание {0}, Этаж {1}")]
        Здание_0__Этаж_1_,

        /// <summary>
        ///     Здание {0} Этаж {1}.xml
        /// </summary>
        [DefaultLocalizeValue("Здание {0} Этаж {1}.xml")]
        Здание_0__Этаж_1_xml,

        /// <summary>
        ///     Без этажа.xml
        /// </summary>
        [DefaultLocalizeValue("Без этажа.xml")]
        БезЭтажа_xml,

        /// <summary>
        ///     Расчет токов РИП
        /// </summary>
        [DefaultLocalizeValue("Расчет токов РИП")]
        РасчетТоковРИП,

        /// <summary>
        ///     {0}\РИП {1}{2}
        /// </summary>
        [DefaultLocalizeValue("{0}\\РИП {1}{2}")]
        _0__РИП_1__2_,

        /// <summary>
        ///     Требуемая емкость для режима дежурный {0}ч и тревожного режима {1}ч (W), А*ч
        /// </summary>
        [DefaultLocalizeValue("Требуемая емкость для режима дежурный {0}ч и тревожного режима {1}ч (W), А*ч")]
        ТребуемаяЕмкостьДляРежимаДежурный_0_чИРежим_Пожар__1_ч_W__А_ч,

        /// <summary>
        ///     Суммарная емкость для дежурного и тревожного режимов (W), А*ч
        /// </summary>
        [DefaultLocalizeValue("Суммарная емкость для дежурного и тревожного режимов (W), А*ч")]
        СуммарнаяЕмкостьДляДежурногоРежимаИРежима_Пожар__W__А_ч,

        /// <summary>
        ///     Емкость РИП (W), А*ч
        /// </summary>
        [DefaultLocalizeValue("Емкость РИП (W), А*ч")]
        ЕмкостьРИП_W__А_ч,

        /// <summary>
        ///     Пусковые токи, мА
        /// </summary>
        [DefaultLocalizeValue("Пусковые токи, мА")]
        Пусковые_токи_мА,

        /// <summary>
        ///     Емкость РИП с учетом коэф. использования {0} (W), А*ч
        /// </summary>
        [DefaultLocalizeValue("Емкость РИП с учетом коэф. использования {0} (W), А*ч")]
        ТребуемаяЕмкостьРИПСУчетомКоэф_Использования_0__W__А_ч,

        /// <summary>
        ///     Запись для отчета 'Таблица установки охранных извещателей'
        /// </summary>
        [DefaultLocalizeValue("Запись для отчета 'Таблица установки охранных извещателей'")]
        ЗаписьДляОтчета_ТаблицаУстановкиОхранныхИзвещателей_,

        /// <summary>
        ///     Номер извещателя
        /// </summary>
        [DefaultLocalizeValue("Номер извещателя")]
        НомерИзвещателя,

        /// <summary>
        ///     Извещатель
        /// </summary>
        [DefaultLocalizeValue("Извещатель")]
        Извещатель,

        /// <summary>
        ///     Номер помпещения и обозначение помещения
        /// </summary>
        [DefaultLocalizeValue("Номер помпещения и обозначение помещения")]
        НомерПомпещенияИОбозначениеПомещения,

        /// <summary>
        ///     № ППК/СУ
        /// </summary>
        [DefaultLocalizeValue("№ ППК/СУ")]
        _ППК_СУ,
        #endregion 30-39

        #region 40-49

        /// <summary>
        ///     Здание {0}, этаж {1}
        /// </summary>
        [DefaultLocalizeValue("Здание {0}, этаж {1}")]
        Здание_0__Этаж_1_0,

        /// <summary>
        ///     Неподключенное оборудование
        /// </summary>
        [DefaultLocalizeValue("Неподключенное оборудование")]
        НеподключенноеОборудование,

        /// <summary>
        ///     Кабельные журналы
        /// </summary>
        [DefaultLocalizeValue("Кабельные журналы")]
        КабельныеЖурналы,

        /// <summary>
        ///     Вариант структурной схемы
        /// </summary>
        [DefaultLocalizeValue("Вариант структурной схемы")]
        ВариантСтруктурнойСхемы,

        /// <summary>
        ///     Отображать помещения
        /// </summary>
        [DefaultLocalizeValue("Отображать помещения")]
        ОтображатьПомещения,

        /// <summary>
        ///     Формат структурной схемы
        /// </summary>
        [DefaultLocalizeValue("Формат структурной схемы")]
        ФорматСтруктурнойСхемы,

        /// <summary>
        ///     Интервал между страницами
        /// </summary>
        [DefaultLocalizeValue("Интервал между страницами")]
        ИнтервалМеждуСтраницами,

        /// <summary>
        ///     Отступ ветки УЗКЗ по оси X
        /// </summary>
        [DefaultLocalizeValue("Отступ ветки УЗКЗ по оси X")]
        ОтступВеткиУЗКЗПоОсиX,

        /// <summary>
        ///     Отступ ветки УЗКЗ по оси Y
        /// </summary>
        [DefaultLocalizeValue("Отступ ветки УЗКЗ по оси Y")]
        ОтступВеткиУЗКЗПоОсиY,

        /// <summary>
        ///     Высота шрифта обозначения этажей
        /// </summary>
        [DefaultLocalizeValue("Высота шрифта обозначения этажей")]
        ВысотаШрифтаОбозначенияЭтажей,

        /// <summary>
        ///     Высота шрифта выносок оборудования
        /// </summary>
        [DefaultLocalizeValue("Высота шрифта выносок оборудования")]
        ВысотаШрифтаВыносокОборудования,

        /// <summary>
        ///     Высота выносок оборудования
        /// </summary>
        [DefaultLocalizeValue("Высота выносок оборудования")]
        ВысотаВыносокОборудования,

        /// <summary>
        ///     Высота установки выносок оборудования
        /// </summary>
        [DefaultLocalizeValue("Высота установки выносок оборудования")]
        ВысотаУстановкиВыносокОборудования,

        /// <summary>
        ///     Шлейфовые подключения
        /// </summary>
        [DefaultLocalizeValue("Шлейфовые подключения")]
        ШлейфовыеПодключения,

        /// <summary>
        ///     Шлейфовые подключения (радиоканал)
        /// </summary>
        [DefaultLocalizeValue("Шлейфовые подключения (радиоканал)")]
        ШлейфовыеПодключенияРадиоканал,
        #endregion 40-49

        #region 50-59

        /// <summary>
        ///     Шлейфовые подключения (Вывод)
        /// </summary>
        [DefaultLocalizeValue("Шлейфовые подключения (Вывод)")]
        ШлейфовыеПодключенияВывод,

        /// <summary>
        ///     Настройки слоев
        /// </summary>
        [DefaultLocalizeValue("Настройки слоев")]
        НастройкиСлоев,

        /// <summary>
        ///     Интерфейсное подключение
        /// </summary>
        [DefaultLocalizeValue("Интерфейсное подключение")]
        ИнтерфейсноеПодключение,

        /// <summary>
        ///     Интерфейсное подключение (радиоканал)
        /// </summary>
        [DefaultLocalizeValue("Интерфейсное подключение (радиоканал)")]
        ИнтерфейсноеПодключениеРадиоканал,

        /// <summary>
        ///     ППК/СУ
        /// </summary>
        [DefaultLocalizeValue("ППК/СУ")]
        ППК_СУ,

        /// <summary>
        ///     Добавить тип устройств
        /// </summary>
        [DefaultLocalizeValue("Добавить тип устройств")]
        ДобавитьТипУстройств,

        /// <summary>
        ///     Тип устройств
        /// </summary>
        [DefaultLocalizeValue("Тип устройств")]
        ТипУстройств,

        /// <summary>
        ///     Удалить тип устройств
        /// </summary>
        [DefaultLocalizeValue("Удалить тип устройств")]
        УдалитьТипУстройств,

        /// <summary>
        ///     Имя слоя: {0}; цвет: {1}
        /// </summary>
        [DefaultLocalizeValue("Имя слоя: {0}; цвет: {1}")]
        ИмяСлоя__0__Цвет__1_,

        /// <summary>
        ///     Полный
        /// </summary>
        [DefaultLocalizeValue("Полный")]
        Полный,

        /// <summary>
        ///     Сокращенный
        /// </summary>
        [DefaultLocalizeValue("Сокращенный")]
        Сокращенный,
        #endregion 50-59

        #region 60-69

        /// <summary>
        ///     Этаж -
        /// </summary>
        [DefaultLocalizeValue("Этаж -")]
        Этаж_,

        /// <summary>
        ///     Неизвестное здание.xml
        /// </summary>
        [DefaultLocalizeValue("Неизвестное здание.xml")]
        НеизвестноеЗдание_xml,

        /// <summary>
        ///     Не найден файл шаблона: '{0}'
        /// </summary>
        [DefaultLocalizeValue("Не найден файл шаблона: '{0}'")]
        НеНайденФайлШаблона___0__,

        /// <summary>
        ///     Запись таблицы шлейфов
        /// </summary>
        [DefaultLocalizeValue("Запись таблицы шлейфов")]
        ЗаписьТаблицыШлейфов,

        /// <summary>
        ///     Запись таблицы ЗКСПС
        /// </summary>
        [DefaultLocalizeValue("Запись таблицы ЗКСПС")]
        ЗаписьТаблицыЗКСПС,

        /// <summary>
        ///     Запись таблицы ИПР
        /// </summary>
        [DefaultLocalizeValue("Запись таблицы ИПР")]
        ЗаписьТаблицыИПР,

        /// <summary>
        ///     Номера помещений
        /// </summary>
        [DefaultLocalizeValue("Номера помещений")]
        НомераПомещений,

        /// <summary>
        ///     Наименования помещений
        /// </summary>
        [DefaultLocalizeValue("Наименования помещений")]
        НаименованияПомещений,

        /// <summary>
        ///     Типы извещателей
        /// </summary>
        [DefaultLocalizeValue("Типы извещателей")]
        ТипыИзвещателей,

        /// <summary>
        ///     Кол-во извещателей
        /// </summary>
        [DefaultLocalizeValue("Кол-во извещателей")]
        Кол_воИзвещателей,
        #endregion 60-69

        #region 70-79

        /// <summary>
        ///     {0} этаж
        /// </summary>
        [DefaultLocalizeValue("{0} этаж")]
        _0_Этаж,

        /// <summary>
        ///     Свойства (ОПС)
        /// </summary>
        [DefaultLocalizeValue("Свойства (ОПС)")]
        Свойства_ОПС_,

        /// <summary>
        ///     Алгоритм
        /// </summary>
        [DefaultLocalizeValue("Алгоритм")]
        Алгоритм,

        /// <summary>
        ///     Номера извещателей
        /// </summary>
        [DefaultLocalizeValue("Номера извещателей")]
        НомераИзвещателей,

        /// <summary>
        ///     Кол-во оповещателей
        /// </summary>
        [DefaultLocalizeValue("Кол-во оповещателей")]
        Кол_воОповещателей,

        /// <summary>
        ///     Номера оповещателей
        /// </summary>
        [DefaultLocalizeValue("Номера оповещателей")]
        НомераОповещателей,

        /// <summary>
        ///     Запись таблицы ЗПЗ (СОУЭ)
        /// </summary>
        [DefaultLocalizeValue("Запись таблицы ЗПЗ (СОУЭ)")]
        ЗаписьТаблицыЗПЗ_СОУЭ_,

        /// <summary>
        ///     Тип УДП
        /// </summary>
        [DefaultLocalizeValue("Тип УДП")]
        ТипУДП,

        /// <summary> Номер УДП </summary>
        [DefaultLocalizeValue("Номер УДП")]
        НомерУДП
        #endregion 70-79
    }
}
