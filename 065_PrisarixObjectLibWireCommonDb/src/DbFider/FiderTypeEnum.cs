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
        IntoGround = 33
    }
}
