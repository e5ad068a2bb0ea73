using Prisarix.Platform.Localization;

namespace Prisarix.PipingDB.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("PipingDBLocalizationDictionary")]
    public enum PipingDBLocalizationDictionary
    {
        [DefaultLocalizeValue("Coefficient of local resistance")]
        CoefficientOfLocalResistance,
        [DefaultLocalizeValue("Compensator")]
        Compensator,
        [DefaultLocalizeValue("Dвн мм")]
        Dвн_Мм,
        [DefaultLocalizeValue("External volume")]
        ExternalVolume,
        [DefaultLocalizeValue("Feed")]
        Feed,
        [DefaultLocalizeValue("Fitting")]
        Fitting,
        [DefaultLocalizeValue("Fitting kit")]
        FittingKit,
        [DefaultLocalizeValue("Fitting kit 1")]
        FittingKit1,
        [DefaultLocalizeValue("Fitting kit 2")]
        FittingKit2,
        [DefaultLocalizeValue("Fitting kit 3")]
        FittingKit3,
        [DefaultLocalizeValue("Fittings kit")]
        FittingsKit,
        [DefaultLocalizeValue("Gate 1")]
        Gate1,
        [DefaultLocalizeValue("Gauge 1")]
        Gauge1,
        [DefaultLocalizeValue("Input boiler")]
        InputBoiler,
        [DefaultLocalizeValue("Input boiler heating capacity")]
        InputBoilerHeatingCapacity,
        [DefaultLocalizeValue("Insulation")]
        Insulation,
        [DefaultLocalizeValue("Kvmax")]
        Kvmax,
        [DefaultLocalizeValue("Kvmin")]
        Kvmin,
        [DefaultLocalizeValue("Local resistance coefficient")]
        LocalResistanceCoefficient,
        [DefaultLocalizeValue("Manometer")]
        Manometer,
        [DefaultLocalizeValue("Manometer 1")]
        Manometer1,
        [DefaultLocalizeValue("Max kv")]
        MaxKv,
        [DefaultLocalizeValue("Max preassure")]
        MaxPreassure,
        [DefaultLocalizeValue("Mechanical equipment")]
        MechanicalEquipment,
        [DefaultLocalizeValue("Min kv")]
        MinKv,
        [DefaultLocalizeValue("Min preassure")]
        MinPreassure,
        [DefaultLocalizeValue("Node diameter")]
        Node_Diameter,
        [DefaultLocalizeValue("Object pump")]
        ObjectPump,
        [DefaultLocalizeValue("Pipe title")]
        PipeTitle,
        [DefaultLocalizeValue("Pressure")]
        Pressure,
        [DefaultLocalizeValue("Project settings category name")]
        ProjectSettingsCategoryName,
        [DefaultLocalizeValue("Pump")]
        Pump,
        [DefaultLocalizeValue("Pump consumption 85")]
        PumpConsumption85,
        [DefaultLocalizeValue("Pump pressure 82")]
        PumpPressure82,
        [DefaultLocalizeValue("Tap")]
        Tap,
        [DefaultLocalizeValue("Termo manometer")]
        TermoManometer,
        [DefaultLocalizeValue("Termomanometer 1")]
        Termomanometer1,
        [DefaultLocalizeValue("Thermometer")]
        Thermometer,
        [DefaultLocalizeValue("Thermometer 1")]
        Thermometer1,
        [DefaultLocalizeValue("Valve")]
        Valve,
        [DefaultLocalizeValue("Volume")]
        Volume,
        [DefaultLocalizeValue("Volume 160")]
        Volume160,
        [DefaultLocalizeValue("Iso title")]
        iso_title,
        [DefaultLocalizeValue("Арматура")]
        Арматура,
        [DefaultLocalizeValue("Арматура пожаротушения")]
        Арматура_пожаротушения,
        [DefaultLocalizeValue("Вентиль")]
        Вентиль,
        [DefaultLocalizeValue("Вентиль трехходовой")]
        ВентильТрехходовой,
        [DefaultLocalizeValue("Вертикальный тройник столик")]
        ВертикальныйТройникСтолик,
        [DefaultLocalizeValue("Вертикальныйучастоктрубопровода")]
        Вертикальныйучастоктрубопровода,
        [DefaultLocalizeValue("Вид канализации")]
        ВидКанализации,
        [DefaultLocalizeValue("Вид трубы оборудования")]
        ВидТрубыОборудования,
        [DefaultLocalizeValue("Висячий регулятор")]
        Висячий_регулятор,
        [DefaultLocalizeValue("Водомерный узел")]
        ВодомерныйУзел,
        [DefaultLocalizeValue("Водопроводнаярубашкатрубы")]
        Водопроводнаярубашкатрубы,
        [DefaultLocalizeValue("Воронка")]
        Воронка,
        [DefaultLocalizeValue("Врезка в трубопровод")]
        Врезка_в_трубопровод,
        [DefaultLocalizeValue("Встроенная изоляция мм {0}")]
        ВстроеннаяИзоляцияМм_0_,
        [DefaultLocalizeValue("Вторая ветка")]
        ВтораяВетка,
        [DefaultLocalizeValue("Габаритный объём куб м")]
        ГабаритныйОбъём_куб_м,
        [DefaultLocalizeValue("Геом гидроразгона 1")]
        Геом_гидроразгона_1,
        [DefaultLocalizeValue("Геом гидроразгона 2")]
        Геом_гидроразгона_2,
        [DefaultLocalizeValue("Гидравлическое сопротивление метра")]
        ГидравлическоеСопротивлениеМетра,
        [DefaultLocalizeValue("ДБ трубы подводки")]
        ДБ_трубы_подводки,
        [DefaultLocalizeValue("ДУ")]
        ДУ,
        [DefaultLocalizeValue("Данные второй ветки")]
        ДанныеВторойВетки,
        [DefaultLocalizeValue("Данные первой ветки")]
        ДанныеПервойВетки,
        [DefaultLocalizeValue("Данные третьей ветки")]
        ДанныеТретьейВетки,
        [DefaultLocalizeValue("Данные четвертой ветки")]
        ДанныеЧетвертойВетки,
        [DefaultLocalizeValue("Двойной крест В плоскости")]
        ДвойнойКрестВПлоскости,
        [DefaultLocalizeValue("Диаметр")]
        Диаметр,
        [DefaultLocalizeValue("Диаметр dу")]
        Диаметр_Dу,
        [DefaultLocalizeValue("Диаметры")]
        Диаметры,
        [DefaultLocalizeValue("Диаметры")]
        Диаметры_,
        [DefaultLocalizeValue("Дн")]
        Дн,
        [DefaultLocalizeValue("Дренажная ворнка")]
        ДренажнаяВорнка,
        [DefaultLocalizeValue("Заглушка")]
        Заглушка,
        [DefaultLocalizeValue("Задвижка")]
        Задвижка,
        [DefaultLocalizeValue("Зазор изготовления абоненскиго")]
        ЗазорИзготовленияАбоненскиго,
        [DefaultLocalizeValue("Зазор изготовления второй ветки")]
        ЗазорИзготовленияВторойВетки,
        [DefaultLocalizeValue("Зазор изготовления основного подгиб рамки")]
        ЗазорИзготовленияОсновногоПодгибРамки,
        [DefaultLocalizeValue("Зазор изготовления первой ветки")]
        ЗазорИзготовленияПервойВетки,
        [DefaultLocalizeValue("Зазор изготовления третьей ветки")]
        ЗазорИзготовленияТретьейВетки,
        [DefaultLocalizeValue("Зазор изготовления четвертой ветки")]
        ЗазорИзготовленияЧетвертойВетки,
        [DefaultLocalizeValue("Запас насоса против давления на секунду")]
        ЗапасНасосаПротивДавленияНаСекунду,
        [DefaultLocalizeValue("Запорная арматура")]
        ЗапорнаяАрматура,
        [DefaultLocalizeValue("Изоляция")]
        Изоляция,
        [DefaultLocalizeValue("Изоляция трубопровода")]
        ИзоляцияТрубопровода,
        [DefaultLocalizeValue("Каналыдлятруб")]
        Каналыдлятруб,
        [DefaultLocalizeValue("Кодили краткое название для ведомости")]
        КодилиКраткое_название_для_ведомости,
        [DefaultLocalizeValue("Коллектора")]
        Коллектора,
        [DefaultLocalizeValue("Компенсатор вибрационный")]
        КомпенсаторВибрационный,
        [DefaultLocalizeValue("Компенсатор вибро шумовой")]
        КомпенсаторВиброШумовой,
        [DefaultLocalizeValue("Конструктив счетчика воды")]
        КонструктивСчетчикаВоды,
        [DefaultLocalizeValue("Коэф попр режимов")]
        КоэфПопрРежимов,
        [DefaultLocalizeValue("Коэффицент внутреннего сопротивления труб")]
        КоэффицентВнутреннегоСопротивленияТруб,
        [DefaultLocalizeValue("Коэффициент местного сопротивления секции")]
        КоэффициентМестногоСопротивленияСекции,
        [DefaultLocalizeValue("Коэффициент местных сопротивлений")]
        КоэффициентМестныхСопротивлений,
        [DefaultLocalizeValue("Коэффициент сопротивления арматуры")]
        КоэффициентСопротивленияАрматуры,
        [DefaultLocalizeValue("Кран")]
        Кран,
        [DefaultLocalizeValue("Кран конденсатоотводчика")]
        Кран_конденсатоотводчика,
        [DefaultLocalizeValue("Кран маевского")]
        КранМаевского,
        [DefaultLocalizeValue("Кросс")]
        Кросс,
        [DefaultLocalizeValue("Круглый маркер")]
        КруглыйМаркер,
        [DefaultLocalizeValue("Крышка коллектора")]
        Крышка_коллектора,
        [DefaultLocalizeValue("Крышка ревизии")]
        Крышка_ревизии,
        [DefaultLocalizeValue("Максимальный объем")]
        МаксимальныйОбъем,
        [DefaultLocalizeValue("Максимальный расходе")]
        МаксимальныйРасходе,
        [DefaultLocalizeValue("Манометр")]
        Манометр,
        [DefaultLocalizeValue("Минимальный расход л ч")]
        МинимальныйРасход_л_ч_,
        [DefaultLocalizeValue("Муфта")]
        Муфта,
        [DefaultLocalizeValue("Напор каждого закольцованного узла")]
        НапорКаждогоЗакольцованногоУзла,
        [DefaultLocalizeValue("Наружний диаметр tb")]
        Наружний_диаметрTb,
        [DefaultLocalizeValue("Насос")]
        Насос,
        [DefaultLocalizeValue("Насос перекачивающий")]
        Насос_Перекачивающий_,
        [DefaultLocalizeValue("Нитка трубопровода")]
        НиткаТрубопровода,
        [DefaultLocalizeValue("Обвязка")]
        Обвязка,
        [DefaultLocalizeValue("Оборудование")]
        Оборудование,
        [DefaultLocalizeValue("Объем системы")]
        ОбъемСистемы,
        [DefaultLocalizeValue("Объём")]
        Объём,
        [DefaultLocalizeValue("Отвод")]
        Отвод,
        [DefaultLocalizeValue("Отступ 1")]
        Отступ1,
        [DefaultLocalizeValue("Отступ 2")]
        Отступ2,
        [DefaultLocalizeValue("Отступ 3")]
        Отступ3,
        [DefaultLocalizeValue("Параметры изоляции")]
        Параметры_изоляции,
        [DefaultLocalizeValue("Патрубок")]
        Патрубок,
        [DefaultLocalizeValue("Первая ветка")]
        ПерваяВетка,
        [DefaultLocalizeValue("Переходник")]
        Переходник,
        [DefaultLocalizeValue("Пожарный кран")]
        ПожарныйКран,
        [DefaultLocalizeValue("Пожарный кран С управляемым")]
        ПожарныйКранСУправляемым,
        [DefaultLocalizeValue("Полотенцесушитель")]
        Полотенцесушитель,
        [DefaultLocalizeValue("Порог чувствительности для дозатора")]
        ПорогЧувствительностиДляДозатора,
        [DefaultLocalizeValue("Потребители")]
        Потребители,
        [DefaultLocalizeValue("Рабочее давление кгс см 2")]
        Рабочее_давление_кгс_см2,
        [DefaultLocalizeValue("Регулятор напора")]
        РегуляторНапора,
        [DefaultLocalizeValue("Редуктор")]
        Редуктор,
        [DefaultLocalizeValue("Сдвиг")]
        Сдвиг,
        [DefaultLocalizeValue("Сдвиг 2")]
        Сдвиг2,
        [DefaultLocalizeValue("Серия трубопроводов оборудования")]
        СерияТрубопроводовОборудования,
        [DefaultLocalizeValue("Счетчик воды")]
        СчетчикВоды,
        [DefaultLocalizeValue("Тепловая изоляция")]
        Тепловая_изоляция,
        [DefaultLocalizeValue("Тепловая нагрузка ротация")]
        ТепловаяНагрузкаРотация,
        [DefaultLocalizeValue("Тепловая нагрузка ротация подпись")]
        ТепловаяНагрузкаРотацияПодпись,
        [DefaultLocalizeValue("Термометр")]
        Термометр,
        [DefaultLocalizeValue("Толщина стенки tb")]
        ТолщинаСтенкиTb,
        [DefaultLocalizeValue("Точка касания")]
        ТочкаКасания,
        [DefaultLocalizeValue("Точка касания 2")]
        ТочкаКасания_2,
        [DefaultLocalizeValue("Точка касания 3")]
        ТочкаКасания_3,
        [DefaultLocalizeValue("Точка касания 4")]
        ТочкаКасания_4,
        [DefaultLocalizeValue("Точка касания 6")]
        ТочкаКасания_6,
        [DefaultLocalizeValue("Точка касания 7")]
        ТочкаКасания_7,
        [DefaultLocalizeValue("Третья ветка")]
        ТретьяВетка,
        [DefaultLocalizeValue("Трехходовой кэркан")]
        ТрехходовойКэркан,
        [DefaultLocalizeValue("Троиник очистка")]
        ТроиникОчистка,
        [DefaultLocalizeValue("Троиник С пробкой")]
        ТроиникСПробкой,
        [DefaultLocalizeValue("Тройник")]
        Тройник,
        [DefaultLocalizeValue("Труба")]
        Труба,
        [DefaultLocalizeValue("Труба 0")]
        Труба0,
        [DefaultLocalizeValue("Труба 1")]
        Труба1,
        [DefaultLocalizeValue("Труба 2")]
        Труба2,
        [DefaultLocalizeValue("Труба 3")]
        Труба3,
        [DefaultLocalizeValue("Трубопровод")]
        Трубопровод,
        [DefaultLocalizeValue("Трубопроводная арматура")]
        ТрубопроводнаяАрматура,
        [DefaultLocalizeValue("Трубопроводы")]
        Трубопроводы,
        [DefaultLocalizeValue("Трубы")]
        Трубы,
        [DefaultLocalizeValue("Угловой размер")]
        УгловойРазмер,
        [DefaultLocalizeValue("Угловой размер 2")]
        УгловойРазмер_2,
        [DefaultLocalizeValue("Угол")]
        Угол,
        [DefaultLocalizeValue("Угол гр")]
        Угол_гр,
        [DefaultLocalizeValue("Угол второй ветки")]
        УголВторойВетки,
        [DefaultLocalizeValue("Угол ответвления")]
        УголОтветвления,
        [DefaultLocalizeValue("Угол первой ветки")]
        УголПервойВетки,
        [DefaultLocalizeValue("Угол третьей ветки")]
        УголТретьейВетки,
        [DefaultLocalizeValue("Условное давление кгс см 2")]
        Условное_давление_кгс_см2,
        [DefaultLocalizeValue("Четвертая ветка")]
        ЧетвертаяВетка,
        [DefaultLocalizeValue("Число")]
        Число,
        [DefaultLocalizeValue("Шероховатость трубы")]
        ШероховатостьТрубы,
        [DefaultLocalizeValue("Шт без размера")]
        ШтБезРазмера,
        [DefaultLocalizeValue("Эксплуатационный расход")]
        ЭксплуатационныйРасход,
    }
}
