using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica;

/// <summary>
/// No Enum attribute is applied, unlike the other mode enums in this file. The values have no
/// declared numbers, so they run 0 to 4 in declaration order, and reordering them changes any
/// stored numeric value.
/// </summary>
public enum ElWorkMode
{
    NORMAL_MODE,

    EMERGENCY_MODE,

    FIRE_MODE,

    RESERVE_MODE,

    FLAT_CONSUMER_MODE,

    // Members the callers name beyond the ones above.
    Аварийный = EMERGENCY_MODE,
    Резерв = RESERVE_MODE
}

#region ELS

#region Общие

/// <summary>
/// The attribute pairs MULTI_WIRE_CONDUCTOR with the stranded caption and SINGLE_WIRE_CONDUCTOR
/// with the monolithic caption.
/// </summary>
[Enum(ElCableCordConstr.MULTI_WIRE_CONDUCTOR, ElsLocalizationDictionary.ElCableCordConstrStrandedWire,
      ElCableCordConstr.SINGLE_WIRE_CONDUCTOR, ElsLocalizationDictionary.ElCableCordConstrMonolithicWire)]
public enum ElCableCordConstr
{
    /// <summary>
    /// Explicit values start at 1, so 0 is not a member of this enum.
    /// </summary>
    SINGLE_WIRE_CONDUCTOR = 1,

    MULTI_WIRE_CONDUCTOR = 2
}

/// <summary>
/// Тип щита
/// </summary>
public enum ElBoardType
{
    /// <summary>
    /// базовый тип
    /// </summary>
    BASE_TYPE,

    /// <summary>
    /// блочный тип
    /// </summary>
    BLOCK_TYPE,

    /// <summary>
    /// панельный тип
    /// </summary>
    PANEL_TYPE,

    /// <summary>
    /// стандартный тип
    /// </summary>
    STANDART_TYPE,

    /// <summary>
    /// рейка
    /// </summary>
    RAIL_TYPE,

    /// <summary>
    /// комплексный тип
    /// </summary>
    COMPLEX_TYPE
}

/// <summary>
/// тип тока
/// </summary>
[Enum(
    CurrentTypeEnum.Alternating, ElsLocalizationDictionary.CurrentTypeEnumAlternating,
    CurrentTypeEnum.Direct, ElsLocalizationDictionary.CurrentTypeEnumDirect)]
public enum CurrentTypeEnum
{
    /// <summary>
    /// переменный ток
    /// </summary>
    Alternating,

    /// <summary>
    /// постоянный ток
    /// </summary>
    Direct
}

#endregion

#region Потребители

/// <summary>
/// The attribute lists the members in a different order from their declaration. The numeric values
/// follow the declaration: NORMAL 0, EMERGENCY 1, EMERGENCY_NORMAL 2, REPAIR 3.
/// </summary>
[Enum(
    ElLtWorkMode.NORMAL_MODE, Sp130LocalizationDictionary.WorkModeNormalMode,
    ElLtWorkMode.EMERGENCY_NORMAL_MODE, ElsLocalizationDictionary.ElLtWorkModeBackupMode,
    ElLtWorkMode.EMERGENCY_MODE, ElsLocalizationDictionary.ElLtWorkModeEmergencyMode,
    ElLtWorkMode.REPAIR_MODE, ElsLocalizationDictionary.ElLtWorkModeRepairMode)]
public enum ElLtWorkMode
{
    /// <summary>
    /// The numeric values may be persisted, so new members go at the end. Inserting one would shift
    /// the values of those after it.
    /// </summary>
    NORMAL_MODE,

    EMERGENCY_MODE,

    EMERGENCY_NORMAL_MODE,

    REPAIR_MODE,

    // Members the callers name beyond the ones above.
    Control,
    EmergencyDependent,
    EmergencyIndependent,
    FULL,
    FULL_ES,
    Off,
    SECURITY,
    USUAL,
    Working,
    Emergency = EMERGENCY_MODE,
    Normal = NORMAL_MODE,
    Repair = REPAIR_MODE
}

[Enum(
    BehaviourWorkEnum.LongTimeMode, ElsLocalizationDictionary.BehaviourWorkEnumLongTimeMode,
    BehaviourWorkEnum.PeriodicalTimeMode, ElsLocalizationDictionary.BehaviourWorkEnumPeriodicalTimeMode,
    BehaviourWorkEnum.ShortTimeMode, ElsLocalizationDictionary.BehaviourWorkEnumShortTimeMode)]
public enum BehaviourWorkEnum
{
    LongTimeMode,

    PeriodicalTimeMode,

    ShortTimeMode,

    // Members the callers name beyond the ones above.
    Reserve
}

[Enum(
    BusShellTypeEnum.SUPPLY, ElsLocalizationDictionary.BusShellTypeEnumFeeding,
    BusShellTypeEnum.TRUNK, ElsLocalizationDictionary.BusShellTypeEnumTrunk)]
public enum BusShellTypeEnum
{
    SUPPLY,

    TRUNK,

    // Members the callers name beyond the ones above: the calculation factory marks a board of one input OneInput and
    // a transformer's buses TwoInput, which the RTM calculation reads as Lvr (table 1) and SpBus_701 (table 2).
    Lvr,
    OneInput = Lvr,
    SpBus_701,
    TwoInput = SpBus_701
}

[Enum(
    ElExConsumerCategory.APARTMANT, ElsLocalizationDictionary.ElExConsumerCategoryApartment,
    ElExConsumerCategory.LIGHTING_CONSUMER, ElsLocalizationDictionary.ElExConsumerCategoryLightingConsumer,
    ElExConsumerCategory.POWER_CONSUMER, ElsLocalizationDictionary.ElExConsumerCategoryPowerConsumer)]
public enum ElExConsumerCategory
{
    APARTMANT,
    LIGHTING_CONSUMER,
    POWER_CONSUMER
}

#endregion

#region Элеткрический щит

[Enum(ElBlockPurpose.OUTPUT_BLOCK, ElsLocalizationDictionary.ElBlockPurposeOutputBlock,
      ElBlockPurpose.INPUT_BLOCK, ElsLocalizationDictionary.ElBlockPurposeInputBlock,
      ElBlockPurpose.DISTR_BLOCK, ElsLocalizationDictionary.ElBlockPurposeDistrBlock)]
public enum ElBlockPurpose
{
    OUTPUT_BLOCK,

    INPUT_BLOCK,

    DISTR_BLOCK,

    // Members the callers name beyond the ones above.
    GENERAL_BLOCK
}

/// <summary>
/// SUPPLY_BOARD comes first in the attribute but is declared last, so its numeric value is 3.
/// </summary>
[Enum(
    BoardDistributionType.SUPPLY_BOARD, ElsLocalizationDictionary.BoardDistributionTypeSupplyBoard,
    BoardDistributionType.DISTRIBUTION_BOARD, ElsLocalizationDictionary.BoardDistributionTypeDistributionBoard,
    BoardDistributionType.WORK_LIGHTNING_BOARD, ElsLocalizationDictionary.BoardDistributionTypeWorkLightningBoard,
    BoardDistributionType.EMERGENCY_LIGHTNING_BOARD, ElsLocalizationDictionary.BoardDistributionTypeEmergencyLightningBoard)]
public enum BoardDistributionType
{
    DISTRIBUTION_BOARD,

    WORK_LIGHTNING_BOARD,

    EMERGENCY_LIGHTNING_BOARD,

    SUPPLY_BOARD,

    // Members the callers name beyond the ones above.
    ASO,
    All,
    BOARD_OGRANICH,
    EmergencyGr,
    GROUP_1_CABINET,
    GROUP_CABINET,
    LightBoard,
    Lt3P0N,
    Lt3P0NAnd1P,
    MHA,
    Mixed,
    NONE,
    PowerRack,
    Rz,
    WorkingGr
}

[Enum(
    BoardInputDestination.TRANSFORMER, ElsLocalizationDictionary.BoardInputDestinationTransformer,
    BoardInputDestination.BOARD, ElsLocalizationDictionary.BoardInputDestinationBoard)]
public enum BoardInputDestination
{
    TRANSFORMER,

    BOARD,

    // Members the callers name beyond the ones above.
    First,
    WITHOUT_INPUT_CABEL
}

[Enum(
    BoardInputType.MAIN_BOARD, ElsLocalizationDictionary.BoardInputTypeMainBoard,
    BoardInputType.SLAVE_BOARD, ElsLocalizationDictionary.BoardInputTypeSlaveBoard,
    BoardInputType.MAIN_BOARD_TRANSFORM, ElsLocalizationDictionary.BoardInputTypeMainBoardTransform)]
public enum BoardInputType
{
    MAIN_BOARD,

    SLAVE_BOARD,

    MAIN_BOARD_TRANSFORM,

    // Members the callers name beyond the ones above.
    NONE,
    None = NONE,
    Split = 4,
    Single = 5
}

/// <summary>
/// SEPARATOR takes its caption from the wire-common dictionary and OTHER from the CAE project
/// dictionary. All the other captions come from the ELS dictionary.
/// </summary>
[Enum(
    ElBoardUtilityTypeEnum.DOOR, ElsLocalizationDictionary.ElBoardUtilityTypeEnumDoor,
    ElBoardUtilityTypeEnum.INNER_DOOR, ElsLocalizationDictionary.ElBoardUtilityTypeEnumInnerDoor,
    ElBoardUtilityTypeEnum.SLAB, ElsLocalizationDictionary.ElBoardUtilityTypeEnumSlab,
    ElBoardUtilityTypeEnum.SEPARATOR, WireCommonLocalizationDictionary.FiderSplittingTypeSeparator,
    ElBoardUtilityTypeEnum.STABLE, ElsLocalizationDictionary.ElBoardUtilityTypeEnumStable,
    ElBoardUtilityTypeEnum.RAIL, ElsLocalizationDictionary.ElBoardUtilityTypeEnumRail,
    ElBoardUtilityTypeEnum.SHASSI, ElsLocalizationDictionary.ElBoardUtilityTypeEnumShassi,
    ElBoardUtilityTypeEnum.ROOF, ElsLocalizationDictionary.ElBoardUtilityTypeEnumRoof,
    ElBoardUtilityTypeEnum.COKOL, ElsLocalizationDictionary.ElBoardUtilityTypeEnumCokol,
    ElBoardUtilityTypeEnum.CONDITION, ElsLocalizationDictionary.ElBoardUtilityTypeEnumCondition,
    ElBoardUtilityTypeEnum.OTHER, CaeProjectLocalizationDictionary.BoardUtilityTypeEnumOther)]
public enum ElBoardUtilityTypeEnum
{
    DOOR,
    INNER_DOOR,
    SLAB,
    SEPARATOR,
    STABLE,
    RAIL,
    SHASSI,
    ROOF,
    COKOL,
    CONDITION,
    /// <summary>
    /// OTHER is fixed at 100, so members added after CONDITION can take 10 onwards without
    /// colliding with it.
    /// </summary>
    OTHER = 100
}

#endregion

#endregion
