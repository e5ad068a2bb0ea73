namespace Prisarix.SCS
{
    /// <summary>
    /// Every member has an explicit number in the 2001–2113 range, so the values are fixed codes
    /// rather than positions. Keep each number unchanged and add new kinds after the last one,
    /// because renumbering would change the code stored for an existing kind.
    /// </summary>
    public enum ScsDevices
    {

        /// <summary>
        /// Трасса
        /// </summary>
        Trace = 2001,

        /// <summary>
        /// Канал проложенный по трассе
        /// </summary>
        Canal = 2002,

        /// <summary>
        /// Members without a summary are still part of the numbered sequence; dropping one would
        /// leave a gap that nothing else fills.
        /// </summary>
        Cord = 2003,

        Shell = 2004,

        Panel = 2005,

        Group = 2006,

        /// <summary>
        /// Левое рабочее место
        /// </summary>
        WorkPlace = 2007,

        PortObject = 2008,

        Port = 2009,

        UtpSocket = 2010,

        ElectricalSocket = 2011,

        /// <summary>
        /// Группа
        /// Коммутационная панель UTP
        /// </summary>
        SwitchUtpPanel = 2012,

        /// <summary>
        /// Организатор
        /// </summary>
        OrganaizerPanel = 2013,

        /// <summary>
        /// Группа
        /// Коммутационная панель Socket
        /// </summary>
        SwitchSocketPanel = 2014,

        /// <summary>
        /// Кружок с номером помещения
        /// </summary>
        RoomCircleNote = 2015,
        /// <summary>
        /// Вертикальная трасса (текст на плане)
        /// </summary>
        VerticalTrace = 2016,
        /// <summary>
        /// Вертикальная трасса Вверх
        /// </summary>
        TraceUp = 2017,
        /// <summary>
        /// Вертикальная трасса Вниз
        /// </summary>
        TraceDown = 2018,
        /// <summary>
        /// Вертикальная трасса Вверх-Вниз
        /// </summary>
        TraceUpDown = 2019,
        /// <summary>
        /// The numbers run without gaps from 2001 upward, one per member, so the next free code is
        /// one above the highest.
        /// </summary>
        Commutator = 2020,

        /// <summary>
        /// Пластиковый желоб
        /// </summary>
        GutterCanal = 2021,

        /// <summary>
        /// Кабельный канал
        /// </summary>
        CabelCanal = 2022,

        /// <summary>
        /// Виртуальная трасса
        /// </summary>
        TraceVirtual = 2023,

        JointVirtual = 2024,

        Joint = 2025,

        TextElement = 2026,

        /// <summary>
        /// Труба трассы
        /// </summary>
        Pipe = 2027,

        PhoneProfile = 2028,

        PhoneCross = 2029,

        GroupPort = 2030,

        /// <summary>
        /// Кабель
        /// </summary>
        CabelRecord = 2031,

        PlintModule = 2032,

        /// <summary>
        /// Универсальная коммутационная панель
        /// </summary>
        ProfilePlint = 2033,

        /// <summary>
        /// Профиль с парами
        /// </summary>
        ProfilePlintPair = 2034,

        /// <summary>
        /// Оборудование АТС
        /// </summary>
        Atc = 2035,

        /// <summary>
        /// Люк
        /// </summary>
        Hatch = 2036,

        /// <summary>
        /// Сервисная колона
        /// </summary>
        ServiceColumn = 2037,

        /// <summary>
        /// The summaries here are sometimes repeated, as on CabelCanal, CanalBolting and
        /// CanalContainer, so tell kinds apart by name and number, not by summary text.
        /// </summary>
        ScsRoomContour = 2038,

        /// <summary>
        /// Монтажный переход
        /// </summary>
        WpCross = 2039,

        /// <summary>
        /// Зависимый кабель
        /// </summary>
        CabelSlave = 2040,

        /// <summary>
        /// Внешний кабель
        /// </summary>
        CableOut = 2041,

        DbCabelRef = 2042,

        PwCalcResult = 2043,

        ElKzResult = 2044,

        ElKzCurrent = 2045,

        LumRoomData = 2046,

        FloorContour = 2047,

        ScsPortMarkRec = 2048,

        /// <summary>
        /// Панель управления
        /// </summary>
        ControlPanel = 2049,

        CcAngle = 2050,

        AngleData = 2051,

        Cork = 2052,

        /// <summary>
        /// Угол для пластикового желоба
        /// </summary>
        GcBend = 2053,

        /// <summary>
        /// Тройник для пластикового желоба
        /// </summary>
        GcTCrossing = 2054,

        /// <summary>
        /// Крестовина для пластикового желоба
        /// </summary>
        GcXCrossing = 2055,

        /// <summary>
        /// Вертикальный переход для пластикового желоба
        /// </summary>
        GcVerticalCrossing = 2056,

        /// <summary>
        /// Угол для трубы трассы
        /// </summary>
        TubeAngle = 2057,

        /// <summary>
        /// Тройник для трубы трассы
        /// </summary>
        TubeTCrossing = 2058,

        /// <summary>
        /// Крестовина для трубы трассы
        /// </summary>
        TubeXCrossing = 2059,

        /// <summary>
        /// Арматура трассы
        /// </summary>
        Fitting = 2060,

        /// <summary>
        /// Арматура электрической трассы
        /// </summary>
        CableFitting = 2061,

        /// <summary>
        /// Арматура трубной трассы
        /// </summary>
        TubeFitting = 2062,

        /// <summary>
        /// Арматура желобной трассы
        /// </summary>
        GutterFitting = 2063,

        /// <summary>
        /// Кабельный канал
        /// </summary>
        CanalBolting = 2064,

        /// <summary>
        /// Крепление оболочки
        /// </summary>
        ShellUtility = 2065,

        /// <summary>
        /// Группа
        /// Выражение для расчета количества креплений
        /// </summary>
        GutterUtilitySet = 2066,

        /// <summary>
        /// Группа
        /// </summary>
        PanelUtilitySet = 2067,

        /// <summary>
        /// Крепление к стене
        /// </summary>
        PanelUtilityUnit = 2068,

        /// <summary>
        /// Группа
        /// Выражение для расчета количества креплений
        /// </summary>
        HatchUtilitySet = 2069,

        /// <summary>
        /// Крепление к полу и к потолку
        /// </summary>
        HatchUtilityUnit = 2070,

        /// <summary>
        /// Крепление к стене и к потолку и к полу
        /// </summary>
        ServiceColumnUtilityUnit = 2071,

        /// <summary>
        /// Группа
        /// Выражение для расчета количества креплений
        /// </summary>
        ServiceColumnUtilitySet = 2072,

        /// <summary>
        /// Опора пластикового желоба
        /// </summary>
        GutterPost = 2073,

        /// <summary>
        /// Группа
        /// Выражение для расчета количества оболочек
        /// </summary>
        ShellUtilitySet = 2074,

        /// <summary>
        /// Модульная панель РП
        /// </summary>
        ModulePanel = 2075,

        /// <summary>
        /// Модуль панели коммутации
        /// </summary>
        PortModule = 2076,

        /// <summary>
        /// Группа сквозное крепление для телефонной стойки
        /// </summary>
        PhoneCrossUtilitySet = 2077,

        /// <summary>
        /// Крепление и его демпфер для телефонной стойки
        /// </summary>
        PhoneCrossUtilityUnit = 2078,

        /// <summary>
        /// Кабельный канал
        /// </summary>
        CanalContainer = 2079,

        /// <summary>
        /// Секция кабельного канала
        /// </summary>
        CanalUnit = 2080,

        /// <summary>
        /// Крепление секции кабельного канала
        /// </summary>
        CanalUtility = 2081,

        /// <summary>
        /// Материал с переменной длиной
        /// </summary>
        Material = 2082,

        /// <summary>
        /// Группа
        /// Выражение для расчета длины материала с переменной длиной
        /// </summary>
        MaterialUtilitySet = 2083,

        /// <summary>
        /// Резьба
        /// </summary>
        StructSchemaThread = 2084,

        /// <summary>
        /// SchemaBox and SchemaWorkPlace sit next to StructSchemaThread in the numbering but have
        /// no summary; their meaning is not shown here.
        /// </summary>
        SchemaBox = 2085,

        SchemaWorkPlace = 2086,

        /// <summary>
        /// Определение ГРЩ
        /// </summary>
        GroupPanel = 2087,

        /// <summary>
        /// Опора кабельного канала
        /// </summary>
        GcCork = 2088,

        /// <summary>
        /// Сегмент кабеля
        /// </summary>
        SegmentCable = 2089,

        /// <summary>
        /// Кабель с королем кабелей
        /// </summary>
        CustomUserCable = 2090,

        /// <summary>
        /// Текстовая заметка раскладки
        /// </summary>
        TraceCutNote = 2091,

        /// <summary>
        /// Текстовая заметка раскладки
        /// </summary>
        TraceCut = 2092,

        /// <summary>
        /// Опции раскладки
        /// </summary>
        TraceCutOptions = 2093,

        /// <summary>
        /// Тело канала
        /// </summary>
        CanalVolume = 2094,

        /// <summary>
        /// Ссылка на кабель
        /// </summary>
        CableVolumeAttachment = 2095,

        /// <summary>
        /// Свободное место в канале
        /// </summary>
        CanalSpace = 2096,

        /// <summary>
        /// Ограничитель освещаемой зоны
        /// </summary>
        LightingAreaContour = 2097,

        /// <summary>
        /// Усилитель звука
        /// </summary>
        SoundAmplifier = 2098,

        /// <summary>
        /// Объект трассы
        /// </summary>
        ScsRoomExtensions = 2099,

        /// <summary>
        /// Вертикальный стенд
        /// </summary>
        ScsVerticalStand = 2100,

        /// <summary>
        /// Разрыв трассы
        /// </summary>
        ScsTraceBreak = 2101,

        /// <summary>
        /// Фрагмент кабеля в канале
        /// </summary>
        CablePartVolumeAttachment = 2102,

        /// <summary>
        /// Перегородка
        /// </summary>
        ScsTraceWireBlocker = 2103,

        /// <summary>
        /// Секция желоба
        /// </summary>
        GutterSection = 2104,

        /// <summary>
        /// Секция кабельного канала
        /// </summary>
        CableSection = 2105,

        /// <summary>
        /// Секция трубы
        /// </summary>
        TubeSection = 2106,

        /// <summary>
        /// The cover and partition kinds follow the three section kinds, 2104–2106, with the gutter
        /// entry first and the canal entry second in each pair.
        /// </summary>
        GutterSectionCover = 2107,

        CanalSectionCover = 2108,

        GutterPartition = 2109,

        CanalPartition = 2110,

        /// <summary>
        /// Резьба кабеля
        /// </summary>
        TraceThread = 2111,

        /// <summary>
        /// PatchCord and PatchPanelSocket hold the highest codes, 2112 and 2113. A new member
        /// should take 2114 or higher.
        /// </summary>
        PatchCord = 2112,

        PatchPanelSocket = 2113,
    }
}
