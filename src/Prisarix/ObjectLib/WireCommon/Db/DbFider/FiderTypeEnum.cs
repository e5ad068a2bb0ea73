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
        SPO = 7,
        Shell = 9,
        Transformer = 10,
        FIDER_MAIN = 13,
        FailureProtect = 14,
        LinLmt = 15,
        LinEnd = 16,
        LinStart = 17,
        TrainMaster = 18,
        TrunkBusbar = 20,
        TrunkBusbarSpec = 21,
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

        // Other names the board and device renumbering give to the three kinds (each numbers its
        // input feeders plainly, its outgoing ones with the board prefix, its section ones plainly),
        // and that the property grids and tables read.
        Local = INPUT_FIDER,
        VV = INPUT_FIDER,
        Backed = INPUT_FIDER,
        PowerSupply = INPUT_FIDER,
        F1 = INPUT_FIDER,
        Window = INPUT_FIDER,
        Abp = OUTPUT_FIDER,
        Or = OUTPUT_FIDER,
        Line = OUTPUT_FIDER,
        IRS = OUTPUT_FIDER,
        OutProp = OUTPUT_FIDER,
        Info = SECTION_FIDER,
        SEC = SECTION_FIDER,
        Second = SECTION_FIDER,
        Attachment = SECTION_FIDER,
        AIR_CIRCUIT_BREAKER = SECTION_FIDER,
        Bus = SECTION_FIDER,
        SECTION_PHANTOM = SECTION_FIDER,
        F2 = SECTION_FIDER
    }
}
