/*
 * Enumerations for electrical objects, each tagged with an EnumAttribute whose array alternates a
 * member with its display label. Several enums have extra members with no pair in the attribute.
 * Two enums declare aliases that share a value with another member.
 */
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Values start at 1, so the default value of an unset field is 0, which matches no member and
    /// no label.
    /// </summary>
    [EnumAttribute(new object[]
    {
        KindOfLight.LOCAL, ElsLocalizationDictionary.KindOfLightLocal,
        KindOfLight.COMMON, CaeProjectLocalizationDictionary.Common
    })]
    public enum KindOfLight
    {
        LOCAL = 1,
        COMMON = 2,
    }

    [EnumAttribute(new object[]
    {
        LoadingAssignment.ByInstalledPower, ElsLocalizationDictionary.ByInstalledPower,
        LoadingAssignment.ByTechnicalEquipment, ElsLocalizationDictionary.ByTechnicalEquipment
    })]
    public enum LoadingAssignment
    {
        // Only these two values have labels; Neighbourhood, Self and TechEquipment (2 to 4) are
        // absent from the attribute array.
        ByInstalledPower = 0,
        ByTechnicalEquipment = 1,

        // Members the callers name beyond the ones above.
        Neighbourhood = 2,
        Self = 3,
        TechEquipment = 4
    }

    /// <summary>
    /// Values start at 1, so 0, the default, matches no member; members 5 and 6 have no label.
    /// </summary>
    [EnumAttribute(new object[]
    {
        LoadingCategory.Engine, ElsLocalizationDictionary.LoadingCategoryEngine,
        LoadingCategory.Heating, ElsLocalizationDictionary.LoadingCategoryHeating,
        LoadingCategory.Complex, ElsLocalizationDictionary.LoadingCategoryComplex,
        LoadingCategory.Board, ElsLocalizationDictionary.LoadingCategoryBoard
    })]
    public enum LoadingCategory
    {
        Engine = 1,
        Heating = 2,
        Complex = 3,
        Board = 4,

        // Members the callers name beyond the ones above.
        ComplexElementarySoket = 5,
        Heater = 6
    }

    [EnumAttribute(new object[]
    {
        PurposeWorkEnum.WORK, ElsLocalizationDictionary.PurposeWork,
        PurposeWorkEnum.WorkOnlyNormal, ElsLocalizationDictionary.PurposeWorkOnlyNormal,
        PurposeWorkEnum.EMERGENCY, ElsLocalizationDictionary.PurposeEmergency,
        PurposeWorkEnum.RESERVE, ElsLocalizationDictionary.PurposeReserve
    })]
    public enum PurposeWorkEnum
    {
        // Reserved equals RESERVE (2). The two names compare equal, a switch cannot list both as
        // cases, and ToString on that value may print either name.
        WORK = 0,
        EMERGENCY = 1,
        RESERVE = 2,
        WorkOnlyNormal = 3,

        // Members the callers name beyond the ones above.
        AssignForDisable = 4,
        Continuous = 5,
        ContinuouslyOncePerDay = 6,
        ContinuouslyOncePerWeek = 7,
        PartContinuous = 8,
        Reserved = RESERVE
    }

    /// <summary>
    /// FIRST, SECOND and THIRD use literal string labels rather than dictionary entries. Values
    /// rise from UNKNOWN (0, the default) to THIRD (4), so numeric comparisons follow that order.
    /// </summary>
    [EnumAttribute(new object[]
    {
        SupplyServeCategory.UNKNOWN, WireCommonLocalizationDictionary.Unknown,
        SupplyServeCategory.FIRST_EXP, ElsLocalizationDictionary.SupplyServeCategoryFirstExp,
        SupplyServeCategory.FIRST, "I",
        SupplyServeCategory.SECOND, "II",
        SupplyServeCategory.THIRD, "III"
    })]
    public enum SupplyServeCategory
    {
        UNKNOWN = 0,
        FIRST_EXP = 1,
        FIRST = 2,
        SECOND = 3,
        THIRD = 4,
    }

    [EnumAttribute(new object[]
    {
        TypeOfConnectigConsumer.SIMPLE, ElsLocalizationDictionary.ConnectionSimple,
        TypeOfConnectigConsumer.TRAIN, WireCommonLocalizationDictionary.Train
    })]
    public enum TypeOfConnectigConsumer
    {
        SIMPLE = 0,
        TRAIN = 1,
    }

    /// <summary>
    /// Values start at 1, and the attribute lists COMBUSTIBLE (2) before INCOMBUSTIBLE (1).
    /// </summary>
    [EnumAttribute(new object[]
    {
        WireCasingType.COMBUSTIBLE, ElsLocalizationDictionary.Combustible,
        WireCasingType.INCOMBUSTIBLE, ElsLocalizationDictionary.Incombustible
    })]
    public enum WireCasingType
    {
        INCOMBUSTIBLE = 1,
        COMBUSTIBLE = 2,
    }

    [EnumAttribute(new object[]
    {
        WorkSeasonality.AllYear, ElsLocalizationDictionary.AllYear,
        WorkSeasonality.Winter, ElsLocalizationDictionary.Winter,
        WorkSeasonality.Summer, ElsLocalizationDictionary.Summer
    })]
    public enum WorkSeasonality
    {
        // Continuously is an alias of AllYear, so both equal 0, the default of an unset field.
        AllYear = 0,
        Winter = 1,
        Summer = 2,

        // Members the callers name beyond the ones above: equipment that works continuously works all year.
        Continuously = AllYear
    }

    /// <summary>
    /// Values start at 1, so an unset field holds 0, which matches no member.
    /// </summary>
    [EnumAttribute(new object[]
    {
        ZEntranceType.FromBuilind, ElsLocalizationDictionary.EntranceFromBuilding,
        ZEntranceType.FromFloor, ElsLocalizationDictionary.EntranceFromFloor
    })]
    public enum ZEntranceType
    {
        FromBuilind = 1,
        FromFloor = 2,
    }
}
