namespace Prisarix.ObjectLib.WireCommon.Db.DbFider
{
    using Localization;
    using Reflection;

    /// <summary>
    ///     Виды фидеров
    /// </summary>
    [EnumAttribute(FiderTypeEnum.INPUT_FIDER, WireCommonLocalizationDictionary.Вводной, FiderTypeEnum.OUTPUT_FIDER, WireCommonLocalizationDictionary.Отходящий, FiderTypeEnum.SECTION_FIDER, WireCommonLocalizationDictionary.Секционный)]
    public enum FiderTypeEnum
    {
        /// <summary>
        ///     Вводной фидер
        /// </summary>
        INPUT_FIDER = 1,

        /// <summary>
        ///     Отходящий фидер
        /// </summary>
        OUTPUT_FIDER,

        /// <summary>
        ///     Секционный фидер
        /// </summary>
        SECTION_FIDER,

        // Members the callers name beyond the ones above.
        AIR_CIRCUIT_BREAKER = 4,
        Attachment = 5,
        Backed = 6,
        SPO = 7,
        Second = 8,
        Shell = 9,
        Transformer = 10,
        Line = 11,
        Bus = 12,
        FIDER_MAIN = 13,
        FailureProtect = 14,
        LinLmt = 15,
        LinEnd = 16,
        LinStart = 17,
        TrainMaster = 18,
        SECTION_PHANTOM = 19,
        TrunkBusbar = 20,
        TrunkBusbarSpec = 21,
        PowerSupply = 22,
        VV = 23,
        Or = 24,
        SEC = 25,
        Local = 26,
        Abp = 27,
        Info = 28,
        FiderConn = 29,
        Rtm = 30,
        C = 31,
        Ln = 32,
        IntoGround = 33,

        // Names of the three feeder kinds used by the feeder model and its calculations.
        Entry = INPUT_FIDER,
        Output = OUTPUT_FIDER,
        Section = SECTION_FIDER,

        // Names the network calculations use: an outgoing feeder that heads a group network or
        // feeds consumers, and a feeder inside a group network that enters another board.
        Group = OUTPUT_FIDER,
        CONSUMER = OUTPUT_FIDER,
        Input = INPUT_FIDER,
        Node = INPUT_FIDER,
        SHELL = INPUT_FIDER,

        // Fire-alarm device feeders: loops (F1, F2), information ring, to a zone, to the reserve.
        F1 = 34,
        F2 = 35,
        IRS = 36,
        Window = 37,
        OutProp = 38
    }
}
