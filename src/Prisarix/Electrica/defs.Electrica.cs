using Prisarix.ObjectLib.WireCommon.Db.Localization;
namespace Prisarix.Electrica;

using Prisarix.Reflection;
using ObjectLib.WireCommon.Db.Localization;

/// <summary>
/// Project-wide earthing system. The labels list the conductors that each system carries.
/// </summary>
[EnumAttribute(
    EarthingModeEnum.TN_C,
    "TN-C ([L] + PEN)",
    EarthingModeEnum.TN_S,
    "TN-S ([L] + N + PE)",
    EarthingModeEnum.TN_CS,
   WireCommonLocalizationDictionary.ElectricaEarthingMode_TN_CS,
    EarthingModeEnum.TT,
    "TT ([L] + N)")]
public enum EarthingModeEnum
{
   TN_C,

   TN_S,

   /// <summary>
   /// //Разделенная  TN-CS
   /// </summary>
   TN_CS,

   /// <summary>
   /// TT has no PE conductor in the cable; its label shows only line and neutral conductors.
   /// </summary>
   TT,

   // Members the callers name beyond the ones above.
   None,
   Old,
   Tn
}


/// <summary>
/// Earthing choice per object. PROJECT_MODE defers to the project setting.
/// </summary>
[EnumAttribute(
    EarthingObjectMode.PROJECT_MODE,
   WireCommonLocalizationDictionary.ElectricaEarthingObjectModePROJECT_MODE,
    EarthingObjectMode.TN_C,
    "TN-C ([L] + PEN)",
    EarthingObjectMode.TN_S,
    "TN-S ([L] + N + PE)",
    EarthingObjectMode.TT,
    "TT ([L] + N)" )]
public enum EarthingObjectMode
{
   /// <summary>
   /// Режим проекта
   /// </summary>
   PROJECT_MODE,

   /// <summary>
   /// TN-C
   /// </summary>
   TN_C,

   /// <summary>
   /// TN-S
   /// </summary>
   TN_S,

   /// <summary>
   /// TT
   /// </summary>
   TT,

   // Members the callers name beyond the ones above.
   ANALYZES_OBJECT_BY_COEFFICIENT,
   PE_IS_FROM_N
}

/// <summary>
/// Chooses which layer a case point is placed on.
/// </summary>
[EnumAttribute(
   ElCasePointLayerMode.CaseLayer,
   WireCommonLocalizationDictionary.ElCasePointLayerMode_CaseLayer,
   ElCasePointLayerMode.CableLayer,
   WireCommonLocalizationDictionary.ElCasePointLayerMode_CableLayer)]
public enum ElCasePointLayerMode
{
   /// <summary>
   /// Value 0, so it is the default.
   /// </summary>
   CaseLayer,

   CableLayer,

   // Members the callers name beyond the ones above.
   BySegmentLayer
}

/// <summary>
/// Узел устройств для схем.
/// </summary>
public enum ElDevices
{
    Socket                      = 3001,  // ELSocket               - 'Розетка для простановки'
    Canal                       = 3002,  // ELCanal                - 'Проводящий канал вертикальный'
    VerticalTrace               = 3003,  // ELVerticalTrace        - 'Проводящий канал вертикальный'
    ElDbVerticalTrace           = 3004,  // ELDbVerticalTrace      - 'Проводящий канал вертикальный на эл. плане'
    Lighting                    = 3005,  // ELLighting             - 'Светильник'
    ShellBoard                  = 3006,  // ELShellBoard           - 'Щит'
    Fuse                        = 3007,  // ELFuse                 - 'Плавкая вставка'
    Automat                     = 3008,  // ELAutomat              - 'Автомат'
    Shell                       = 3009,  // ELShell                - 'Оболочка'
    /// <summary>
    /// 3010 is not used in this enum.
    /// </summary>
    SwitchSection               = 3011,  // ELSwitchSection        - 'Секция коммутации'
    Switch                      = 3012,  // ELStockSwitch          - 'Узел коммутации'
    TraceUp                     = 3013,  // ELTraceUp              - 'Проводящий канал вверг'
    TraceVirtual                = 3014,  // ELTraceVirtual         - 'Проводящий канал горизонтальный на эл.плане'
    TraceDown                   = 3015,  // ELTraceDown            - 'Проводящий канал вниз'
    TraceUpDown                 = 3016,  // ELTraceUpDown          - 'Проводящий канал вверх-вниз'
    GutterCanal                 = 3017,  // ELGuterCanal           - 'Желобной канал'
    CabelCanal                  = 3018,  // ELCabelCanal           - 'Кабельный канал'
    Tube                        = 3019,  // ELTube                 - 'Труба'
    Trace                       = 3020,  // ELTrace                - 'Проводящий канал'
    SwitchCon                   = 3021,  // -
    Inlet                       = 3022,  // ELInlet                - 'Ввод в помещение'
    RoomData                    = 3023,  // RoomData               - 'Данные помещения'
    Bus                         = 3024,  // ELBus                  - 'Шина'
    BusDevice                   = 3025,  // ELBusDevice            - 'Устройство на шине'
    Group                       = 3026,  // ELGroup                - 'Группа'
    StandartBoard               = 3027,  // ELStandartBoard        - 'Стандартный щит'
    SafeDevice                  = 3028,  // ELSafeDevice           - 'Защитный аппарат'
    PanelBoard                  = 3029,  // ELPanelBoard           - 'Стандартный щит'
    DistPanel                   = 3030,  // ELDistPanel            - 'Распределительная панель'
    RailBoard                   = 3031,  // ELRailBoard            - 'Рейка общего назначения'
    BlockBoard                  = 3032,  // ELBlockBoard           - 'Блок-щит'
    Block                       = 3033,  // ELBlock                - 'Блок'
    InputBusBoard               = 3034,  // ELInputBusBoard        - 'Ввод на шину'
    PaneInputBoard              = 3035,  // ELPaneInputBoard       - 'Панель-ввод'
    PanelLeadIn                 = 3036,  // ELPanelLeadIn          - 'Панель-ввод'
    Joint                       = 3037,  // ELJoint                - 'Муфта'
    TraceStruct                 = 3038,  // ELTraceStruct          - 'Структура трассировки'
    Wire                        = 3039,  // ELWire                 - 'Провод'
    WireList                    = 3040,  // ELWireList             - 'Список проводов'
    CabelCanalList              = 3041,  // ELCabelCanalList       - 'Список кабельных каналов'
    /// <summary>
    /// 3042 is not used in this enum.
    /// </summary>
    GroupWireColl               = 3043,  // ELGroupWireColl        - 'Группа проводов заданного сечения'
    GroupWire                   = 3044,  // ELGroupWire            - 'Провод группы'
    GroupSegment                = 3045,  // ELGroupSegment         - 'Участок группы'
    CSwitch                     = 3046,  // ELCSwitch              - 'Коммутационное устройство'
    LoadingEq                   = 3047,  // ELLoadingEq            - 'Расчет нагрузок эквивалент.'
    Engine                      = 3048,  // ELEngine               - 'Электродвигатель'
    Heater                      = 3049,  // ELHeater               - 'Электрообогреватель'
    ComplexBoard                = 3050,  // ELComplexBoard         - 'Комплексное устройство'
    Starter                     = 3051,  // ELStarter              - 'Пускатель (контактор)'
    KnifeSwitch                 = 3052,  // ELKnifeSwitch          - 'Рубильник'
    ResistReactor               = 3053,  // ELResistReactor        - 'Резистор (реактор)'
    InputAprBoard               = 3054,  // ELInputAprBoard        - 'Ввод АПР'
    FiderSlave                  = 3055,  // ELFiderSlave           - 'Фидер оболочки'
    SectionSlave                = 3056,  // ELSectionSlave         - 'Секция оболочки'
    Case                        = 3057,  // -                      - 'Распаечная коробка на кабеле'
    Box                         = 3058,  // ELBox                  - 'Внутрщитовая коробка'
    // CAE_DEVICE_ID_SOCKET_SECTION
    SocketSection               = 3059,
    // CAE_DEVICE_ID_SOCKET_SLAVE
    SocketSlave                 = 3060,  // -                      - 'Внутрщитовые розетки'
    /// <summary>
    /// Same description as KnifeSwitch but a separate code, so keep both.
    /// </summary>
    CircuitBreaker              = 3061,  // ELCircuitBreaker       - 'Рубильник'
    ConsumerDataWrp             = 3062,  // -
    /// <summary>
    /// 3063 is not used in this enum.
    /// </summary>
    InstallBox                  = 3064,  // ELInstallBox           - 'Монтажная коробка'
    Transformer                 = 3065,  // ELTransformer          - 'Трансформатор'
    AutomatBox                  = 3066,  // ELAutomatBox           - 'Автомат в корпусе'
    SafeDeviceBox               = 3067,  // ELSafeDeviceBox        - 'Защитный аппарат в корпусе'
    StarterBox                  = 3068,  // ELStarterBox           - 'Пускатель в корпусе'
    KnifeBox                    = 3069,  // ELKnifeBox             - 'Рубильник в корпусе'
    // CAE_DEVICE_ID_PUSH_BUTTON_STATION   3070  'Пост кнопочный'
    PushButtonStation           = 3070,
    // CAE_DEVICE_ID_LOCAL_CONTROL_STATION 3071  'Пост управления местный'
    LocalControlStation         = 3071,
    // CAE_DEVICE_ID_CENTRAL_CONTROL_STATION 3072 'Пост управления центральный'
    CentralControlStation       = 3072,
    // CAE_DEVICE_ID_CONTROL_PORT      3073      'Шкаф автоматизации'
    ControlPort                 = 3073,
    // CAE_DEVICE_ID_COMPENSATORRP 3074 ELCompensatorRP     - 'Компенсаторы'
    CompensatorRP               = 3074,
    // CAE_DEVICE_ID_CASE_POINT
    CasePoint                   = 3075,   // Case Point            - 'Распределительная коробка'
    // CAE_DEVICE_ID_CASE_BOX
    CaseBox                     = 3076,   // Case Box              - 'Коробка точки разветвления кабеля'
    Uzo                         = 3077,   // ELUzo                 - 'УЗО'
    FrequenceTransformer        = 3078,   // ELFrequenceTransformer - 'Частотный инвертер';
    FrequenceTransformerBox     = 3079,   // ELFrequenceTransformerBox - 'Частотный инвертер в корпусе';
    ShieldingUnit               = 3080,   // ELShieldingUnit        - 'Экранирующий блок';
    DdConsumer                  = 3081,   // DdConsumer
    ComplexConsumer             = 3082,   //ComplexConsumer
    FiderUtilities              = 3083,   //Utilities
    FiderUtilitySet             = 3084,   //UtilitySet
    BoardUtility                = 3085,   //BoardUtility
    BoardUtilitySet             = 3086,   //BoardUtilitySet
    LightUtility                = 3087,   //LightUtility
    LightUtilitySet             = 3088,   //LightUtilitySet
    SocketUtility               = 3089,   //SocketUtility
    SocketUtilitySet            = 3090,   //SocketUtilitySet
    ModuleBoard                 = 3091,   //ModuleBoard - Модульный щит.
    ComplexLighting             = 3092,   //ELComplexLighting - 'Комплексный светильник'
    AcadIsolineComplex          = 3093,   //AcadIsolineComplex
    /// <summary>
    /// A separate code from Transformer (3065); the two are not interchangeable.
    /// </summary>
    Transformator               = 3094,   //ELTransformator - 'Обобщенный трансформатор'
    LpmGridComplex              = 3095,   // Lpm Grid
    LtDotField                  = 3096,   // LtDotField
    CaeFider                    = 3097,   // CaeFider
    ConsumerSection             = 3098,   // ConsumerSection
    Board                       = 3099,   // Board
    CurrentTransformer          = 3100,   // CurrentTransformer
    Amperemeter                 = 3101,   // Amperemeter
    Voltmeter                   = 3102,   // Voltmeter
    Counter                     = 3103,   // Counter
    FiderGadgetUtilitySet       = 3104,   // FiderGadgetUtilitySet
    ControlDevice               = 3105,   // ControlDevice
    OvervoltageSuppressor       = 3106,   // OvervoltageSuppressor
    ShadowObject                = 3107,   // ShadowObject
    ShadowComplex               = 3108,   // ShadowComplex
    ElRoomExtension             = 3109,   // ElRoomExtension
    ElWireWrapper               = 3110,   // ElWireWrapper
    ElFloorContourExtension     = 3111,   // ElFloorContourExtension
    AcadIsolineEmergencyComplex = 3112,   // ELACadIsolineEmergencyComplex
    /// <summary>
    /// 3113 is not used in this enum.
    /// </summary>
    BanGroupSegment             = 3114,   // ELBanGroupSegment - 'Участок запрета прокладки группы'
    Uzdp                        = 3115,   // ELUzdp
    LtIlluminationLegendDotField = 3116,  // LtIlluminationLegendDotField
    LtIlluminationLegend        = 3117,   // ELLtIlluminationLegend 'Экспликация'
    AcadFilledIsolineComplex    = 3118,   // ELFilledAcadIsolineComplex
    /// <summary>
    /// When adding a device, take the next free code after the highest one.
    /// </summary>
    AcadFilledIsolineEmergencyComplex = 3119,    // ELFilledAcadIsolineEmergencyComplex
}

/// <summary>
/// ABC is three-phase and is the default (value 0). A, B and C name single phases.
/// </summary>
[EnumAttribute(ElPhaseEnum.ABC, "ABC", ElPhaseEnum.A, "A", ElPhaseEnum.B, "B", ElPhaseEnum.C, "C", ElPhaseEnum.P, "P")]
public enum ElPhaseEnum
{
    ABC,
    A,
    B,
    C,
    P,

    // Members the callers name beyond the ones above.
    AC,
    NotDefine,
    NotSet,
    OnePhase,
    PhaseAB,
    Single,
    Undefined,

    // The callers' names of the three-phase value: a consumer of all phases, not bound to one (a two-pole consumer's
    // resolved phase; the load calculation counts only the others three times).
    All = ABC,
    None = ABC
}

/// <summary>
/// Sets whether the devices on a switch are fed by one cable or by separate cables.
/// </summary>
[EnumAttribute(
   ElSwitchCableSupplyMode.SingleCable,
   WireCommonLocalizationDictionary.ElSwitchCableSupplyMode_SingleCable,
   ElSwitchCableSupplyMode.SepareteCables,
   WireCommonLocalizationDictionary.ElSwitchCableSupplyMode_SepareteCables)]
public enum ElSwitchCableSupplyMode
{
   SingleCable,

   SepareteCables,

   // Members the callers name beyond the ones above.
   IndepandentlyOnAutomat,
   Single,
   ThreePhase
}

/// <summary>
/// Whether the heating of wires is calculated.
/// </summary>
[EnumAttribute(
    ElWireHeatModeEnum.NOT_CALC,
   WireCommonLocalizationDictionary.ElWireHeatModeEnum_NOT_CALC,
    ElWireHeatModeEnum.SIMPLE_CALC,
    WireCommonLocalizationDictionary.ElWireHeatModeEnum_SIMPLE_CALC)]
public enum ElWireHeatModeEnum
{
    NOT_CALC,
    SIMPLE_CALC,

    // The name the short-circuit calculation gives to "not calculated".
    NO_HEAT = NOT_CALC,
}

/// <summary>
/// Picture codes sit in their own range, well away from the device codes.
/// </summary>
public enum PicturesDevices
{
    Picture = 200000,
    Room    = 200001,
}
