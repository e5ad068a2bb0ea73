using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.SCS.CableGrooming;

/// <summary>
///     Настройки на трассах с ЭЛ
/// </summary>
public class ElGroomingSettings
{
    //Трасса стального лотка
    /// <summary>
    ///     Силовой кабель сечением равным и больше 16мм2
    /// </summary>
    [Serialize]
    [PropertyOrder(1)]
    [Property(Category = Grooming_CATEGORY_11, Text = Grooming_POWER16_NAME)]
    public CableGroomingTypeEnum PowerCable16Arrangement { get; set; } = CableGroomingTypeEnum.MULTI_LAYER;

    /// <summary>
    ///     Силовой кабель расположенный до 2-х кабельных лотков
    /// </summary>
    [Serialize]
    [PropertyOrder(2)]
    [Property(Category = Grooming_CATEGORY_21, Text = Grooming_POWER_BENETH_01A02SGLOTKA_NAME)]
    public ScsCablePlace CablePlace2Category { get; set; }

    /// <summary>
    ///     Силовой кабель сечением равным и больше 16мм2
    /// </summary>
    [Serialize]
    [PropertyOrder(2)]
    [Property(Category = Grooming_CATEGORY_11, Text = Grooming_CONTROL_16_NAME)]
    public CableGroomingTypeEnum PowerCableBigger16Arrangement { get; set; }

    /// <summary>
    ///     Контрольный кабель
    /// </summary>
    [Serialize]
    [PropertyOrder(3)]
    [Property(Category = Grooming_CATEGORY_11, Text = Grooming_CONTROL_NAME)]
    public CableGroomingTypeEnum ControlCableArrangement { get; set; } = CableGroomingTypeEnum.MULTI_LAYER;

    /// <summary>
    ///     В одном полке, но не смежно силовой и контроль
    /// </summary>
    [Serialize]
    [PropertyOrder(6)]
    [Property(Category = Grooming_CATEGORY_12, Text = Grooming_TWO_POSITION_TWO_LEVEL_NAME)]
    public ScsControlCableArrangement ControlCablePosition { get; set; }

    /// <summary>
    ///     Однотипные цепи на трассы с одной и той же технологией прокладки
    /// </summary>
    [Serialize]
    [PropertyOrder(1)]
    [Property(Category = Grooming_CATEGORY_2, Text = Grouping_ONE_TYPE_ONE_TECH_NAME)]
    public bool CircuitSameTechPos { get; set; } = true;

    /// <summary>
    ///     Однотипные цепи на трассы с одной наружной установкой
    /// </summary>
    [Serialize]
    [PropertyOrder(2)]
    [Property(Category = Grooming_CATEGORY_2, Text = Grouping_ONE_TYPE_ONE_INSTALL_NAME)]
    public bool CircuitSameTechSetup { get; set; } = true;

    ///////////////////Трасса лотка из пмт//////////////////

    /// <summary>
    ///     Часть кабелей в лотки, а часть под ними, но трасса
    /// </summary>
    [Serialize]
    [PropertyOrder(1)]
    [Property(Category = Grooming_CATEGORY_21, Text = Grouping_ONE_TYPE_INSIDE_AND_UNDER_NAME)]
    public ScsCablePlace CablePlace1Category { get; set; } = ScsCablePlace.DIFFERENT_TRACES;

    /// <summary>
    ///     Однотипные цепи или по работают и по сигнализации на одной трассе
    /// </summary>
    [Serialize]
    [PropertyOrder(3)]
    [Property(Category = Grooming_CATEGORY_21, Text = Grouping_ONE_TYPE_WORK_OR_ALARM_NAME)]
    public ScsCircuitArrangement WorkAndAlarmCircuit { get; set; } = ScsCircuitArrangement.DIFFERENT_TRACES;

    //<summary>
    //  Однотипные цепи в разных лотках
    //</summary>
    [Serialize]
    [PropertyOrder(4)]
    [Property(Category = Grooming_CATEGORY_21, Text = Grouping_ONE_TYPE_OSVESH_NAME)]
    public ScsCircuitArrangement LightCircuit { get; set; } = ScsCircuitArrangement.DIFFERENT_SHELFS;

    /// <summary>
    ///     Силовые и контрольные цепи, но по разным полкам
    /// </summary>
    [Serialize]
    [PropertyOrder(5)]
    [Property(Category = Grooming_CATEGORY_21, Text = Grouping_ONE_TYPE_POWER_AND_CONTR_NAME)]
    public ScsCircuitArrangement ControlCircuit { get; set; } = ScsCircuitArrangement.DIFFERENT_SHELFS;
}
