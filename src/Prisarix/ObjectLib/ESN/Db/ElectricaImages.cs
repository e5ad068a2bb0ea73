namespace Prisarix.ObjectLib.ESN.Db
{
    /// <summary>
    /// Перечисление Иконок на панели электротехнических элементов представления "Объекты"
    /// </summary>
    public enum ElectricaImages
    {
        /// <summary>
        /// Оболочка
        /// </summary>
        Shell,
        /// <summary>
        /// Безопасное устробство
        /// </summary>
        SafeDevice,
        /// <summary>
        /// Блок
        /// </summary>
        Block,
        /// <summary>
        /// Группа
        /// </summary>
        Group,
        /// <summary>
        /// Панель
        /// </summary>
        Panel,
        /// <summary>
        /// ВРУ
        /// </summary>
        VRU,
        /// <summary>
        /// Резистор реактор (потребитель)
        /// </summary>
        ResistReactor,
        /// <summary>
        /// Освещение (потребитель)
        /// </summary>
        Lighting,
        /// <summary>
        /// Розетка (потребитель)
        /// </summary>
        Socket,
        /// <summary>
        /// Выключатель
        /// </summary>
        Switch,
        /// <summary>
        /// Выключатель Секции
        /// </summary>
        SwitchSection,
        /// <summary>
        /// Корпус
        /// </summary>
        Case,
        /// <summary>
        /// Кабель выходной
        /// </summary>
        CabelOut,
        /// <summary>
        /// Обогреватель (потребитель)
        /// </summary>
        Heater,
        /// <summary>
        /// Электродвигатель (потребитель)
        /// </summary>
        Motor,
        /// <summary>
        /// Розетка секции
        /// </summary>
        SocketSection,
        /// <summary>
        /// _TE_
        /// </summary>
        TE,
        /// <summary>
        /// Секция выбора
        /// </summary>
        WireSection,
        /// <summary>
        /// Basepower
        /// </summary>
        BasePower,
        /// <summary>
        /// Бокс
        /// </summary>
        Box,
        /// <summary>
        /// Секция
        /// </summary>
        BoardSection,
        /// <summary>
        /// Предохранитель
        /// </summary>
        SafeFuse,
        /// <summary>
        /// Автомат
        /// </summary>
        Automat,
        /// <summary>
        /// Рубильник
        /// </summary>
        Knife,
        /// <summary>
        /// КнопочнаяСтанция
        /// </summary>
        PushButtonStation,
        /// <summary>
        /// ЛокальнаяСтанцияУправления
        /// </summary>
        LocalControlStation,
        /// <summary>
        /// ЦентральнаяСтанцияУправления
        /// </summary>
        CenterControlStation,
        /// <summary>
        /// Пускатель
        /// </summary>
        Starter,
        /// <summary>
        /// Компенсатор
        /// </summary>
        Compensator,
        /// <summary>
        /// Стеллаж
        /// </summary>
        Section,
        /// <summary>
        /// CasePoint
        /// </summary>
        CasePoint,
        /// <summary>
        /// CasePoint_list
        /// </summary>
        list,
        /// <summary>
        /// CasePoint_folder
        /// </summary>
        Folder,
        /// <summary>
        /// CasePoint_edit
        /// </summary>
        edit,
        /// <summary>
        /// CasePoint_export
        /// </summary>        
        export,
        /// <summary>
        /// CasePoint_openHS
        /// </summary>
        openHS,
        /// <summary>
        /// ShowAllCommentsHS
        /// </summary>
        ShowAllCommentsHS,
        /// <summary>
        /// Трансформатор
        /// </summary>
        Transformer,
        /// <summary>
        /// 3Коммутатор
        /// </summary>
        Switch3Section,
        /// <summary>
        /// 2Коммутатор
        /// </summary>
        Switch2Section,
        /// <summary>
        /// 1Коммутатор
        /// </summary>
        Switch1Section,
        /// <summary>
        /// Электродвигатель
        /// </summary>
        Engine,
        /// <summary>
        /// Комп.Потребитель
        /// </summary>
        ComplexConsumer,
        /// <summary>
        /// Doska_block
        /// </summary>
        BlockBoard,
        /// <summary>
        /// Doska_module
        /// </summary>
        ModuleBoard,
        /// <summary>
        /// Doska_panel
        /// </summary>
        PanelBoard,
        /// <summary>
        /// Doska_rail
        /// </summary>
        RailBoard,
        /// <summary>
        /// Doska_standart
        /// </summary>
        StandartBoard,
        /// <summary>
        /// Преобразователь частоты
        /// </summary>
        FreqTransformer,
        /// <summary>
        /// Бокс с аппаратами
        /// </summary>
        BoxWithAparats,
        /// <summary>
        /// Бокс с трансформатором
        /// </summary>
        BoxWithTransformer,
        /// <summary>
        /// Панель щита
        /// </summary>
        BoardPanel,
        /// <summary>
        /// Бокс с управлением
        /// </summary>
        BoxWithControl,
        /// <summary>
        /// Добавочный блок
        /// </summary>
        AddBlock,
        /// <summary>
        /// Рубильник
        /// </summary>
        KnifeSwitch,
        /// <summary>
        /// Фидер - Пускатель
        /// </summary>
        FiderStarter,
        /// <summary>
        /// Фидер - Преобразователь частоты
        /// </summary>
        FiderFreqTransformer,
        /// <summary>
        /// Фидер - Автоматический выключатель
        /// </summary>
        FiderAutomat,
        /// <summary>
        /// Фидер - Узо
        /// </summary>
        Uzo,
        /// <summary>
        /// УЗДП
        /// </summary>
        FiderSafeDevice,
        /// <summary>
        /// Токовый трансформатор
        /// </summary>
        CurrentTransformer,
        /// <summary>
        /// Амперметр
        /// </summary>
        Amperemeter,
        /// <summary>
        /// Вольтметр 
        /// </summary>
        Voltmeter,
        /// <summary>
        /// Счетчик
        /// </summary>
        Counter,
        /// <summary>
        /// Фидер - Автоматический выключатель дифференциального тока
        /// </summary>
        FiderDifAutomat,
        /// <summary>
        /// Ограничитель перенапряжений
        /// </summary>
        OvervoltageSuppressor,
        /// <summary>
        /// Прибор измерительный
        /// </summary>
        MeasureDevice,
        /// <summary>
        /// Устройство силовое
        /// </summary>
        PowerDevice,
        /// <summary>
        /// Устройство управления
        /// </summary>
        ControlDevice,
        /// <summary>
        /// The members from here on carry no description, unlike the entries above. Every member of
        /// this enum takes an implicit value from its position, starting at 0 with Shell, so Ok is
        /// simply the next number after ControlDevice. Adding, removing or moving any member above
        /// this point renumbers everything that follows, including these five, so new icons belong
        /// at the end of the list.
        /// </summary>
        Ok,
        /// <summary>
        /// NotOk is tied to Ok only by its name and by sitting right after it, so its value is
        /// always one greater than Ok's while that order is kept.
        /// </summary>
        NotOk,
        /// <summary>
        /// The number of TechnicalTask depends on how many members come before it, so it shifts
        /// whenever an earlier entry is added or removed, even though its name stays the same.
        /// </summary>
        TechnicalTask,
        /// <summary>
        /// The spelling SetKIFromBase is part of the member name. Renaming it breaks every
        /// reference by name and changes what ToString returns, while the underlying number stays
        /// as long as its position does.
        /// </summary>
        SetKIFromBase,
        /// <summary>
        /// SetRecieverFromDB is the last member and holds the highest value. Its spelling is
        /// likewise part of the name, so correcting it changes every reference and any text built
        /// from the member name.
        /// </summary>
        SetRecieverFromDB,

        // Members the callers name beyond the ones above.
        AddToolV2,
        Connected,
        Disconnector,
        ElDdConsumer,
        EmptyConsumerEquipment,
        EquipSelectByPassport,
        EquipUsePredefinedd,
        GxLoad,
        ImgElInputAprBoard,
        Milestone,
        NP,
        None,
        SlaveBoard,
        TeController
    }
}
