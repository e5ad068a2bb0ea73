/*
 * Assigns fixed numeric codes to the kinds of object found in pipe systems. Every member is given
 * an explicit value, so each keeps its number when members are added or reordered. A new member
 * must take a code not already used. Some codes inside the ranges, such as 6001, 6015 or 6031,
 * have no member.
 */
namespace Prisarix.Piping.Common
{
    /// <summary>
    /// Типы объектов трубопроводных систем
    /// </summary>
    public enum TbDevices
    {
        /// <summary>
        /// Codes 6000 to 6060 cover network inputs and outputs, traces, joints, vertical pipe
        /// parts, markers and in-line equipment.
        /// </summary>
        SystemIn = 6000,
        SubnetIn = 6002,
        SubnetOut = 6003,
        Trace = 6006,
        Joint = 6007,
        VerticalPipe = 6008,
        StandPipe = 6009,
        Consumer = 6010,
        WateringTap = 6011,
        FireCock = 6012,
        Gouge = 6013,
        Fixture = 6014,
        Fitting = 6016,
        FittingElement = 6017,
        /// <summary>
        /// Jumps from 6017 to 6025, leaving 6018 to 6024 without a member.
        /// </summary>
        TextInline = 6025,
        VerticalPipePart = 6026,
        VerticalPipeFixture = 6027,
        VerticalPipeLinkup = 6028,
        VerticalPipeConsumer = 6029,
        VerticalPipeJoint = 6030,
        /// <summary>
        /// Jumps from 6030 to 6032, so 6031 has no member.
        /// </summary>
        FloorContour = 6032,
        VerticalPipeSubnetOut = 6033,
        VericalPipeFireCock = 6034,
        StandPipeFloor = 6035,
        VericalPipeTowelDryer = 6036,
        TowelDryer = 6037,
        Funnel = 6038,
        Tap = 6039,
        Gate = 6040,
        Sump = 6041,
        HeadRegulator = 6042,
        Valve = 6043,
        Manometer = 6044,
        Thermometer = 6045,
        Flowmeter = 6046,
        Thermomanometer = 6047,
        Reducer = 6048,
        Cleanout = 6049,
        CleanoutEnd = 6050,
        CondensateDrain = 6051,
        Gag = 6052,
        Pump = 6053,
        FittingOwnerDraw = 6054,
        BranchPipe = 6055,
        VerticalPump = 6056,
        FireSprinkler = 6057,
        FireControllerFixture = 6058,
        CircleMarker = 6059,
        VibrationCompensator = 6060,
        /// <summary>
        /// Pipeline alone takes a code in the 6100 range.
        /// </summary>
        Pipeline = 6100,
        /// <summary>
        /// Codes 6201 to 6218 cover sanitary appliances such as baths, sinks, showers and washers,
        /// numbered one after another.
        /// </summary>
        Bath = 6201,
        Bidet = 6202,
        DrinkingFountain = 6203,
        FloorCup = 6204,
        DrainageHopper = 6205,
        Hydrant = 6206,
        Mixer = 6207,
        Pan = 6208,
        Shower = 6209,
        ShowerPan = 6210,
        Sink = 6211,
        Trap = 6212,
        Urinal = 6213,
        WashBowl = 6214,
        WashStand = 6215,
        WaterPump = 6216,
        Washer = 6217,
        DishWasher = 6218,
        /// <summary>
        /// Codes from 6500 to 6539 cover radiators, heating models, their extensions and views,
        /// boilers and some vertical fixtures.
        /// </summary>
        Radiator = 6500,
        Choke = 6501,
        Bypass = 6502,
        HtRadiatorFixtures = 6503,
        SmoothPipesCase = 6504,
        VerticalCuttingPipePart = 6505,
        TwinStandPipe = 6506,
        TwinStandPipeConnPoint = 6507,
        /// <summary>
        /// Jumps from 6507 to 6509, and Collector later jumps from 6510 to 6512.
        /// </summary>
        TubeModel = 6509,
        ElementModel = 6510,
        Collector = 6512,
        CollectorOutput = 6513,
        Isolation = 6514,
        HorizontalTubeModel = 6515,
        FixtureElementModel = 6516,
        TraceThread = 6517,
        HeatingInput = 6518,
        HeatingRoomExtension = 6519,
        HeatingConnectorModelExtension = 6520,
        HeatingOutput = 6521,
        HtCirculatingRingDwg = 6522,
        HeatingInputDwgView = 6523,
        HeatingOutputDwgView = 6524,
        HtDeviceElementModel = 6525,
        HtDeviceElementModelExtension = 6526,
        HeatingRegulationFixtureModelExtension = 6527,
        BoilerOut = 6528,
        BoilerIn = 6529,
        Boiler = 6530,
        VerticalGouge = 6531,
        WaterInputDwgView = 6532,
        VerticalWaterGauge = 6533,
        VerticalCleanout = 6534,
        SpecialEquipement = 6535,
        HeatingBoiler = 6536,
        HeatingBoilerInput = 6537,
        HeatingBoilerOutput = 6538,
        HeatingBoilertDwgView = 6539,
        /// <summary>
        /// From 6550 the codes cover room extensions, fire zones and gag consumers.
        /// </summary>
        WsRoomExtension = 6550,
        RoomFireZone = 6551,
        GagConsumer = 6552,
        VericalPipeDrainageHopper = 65553
    }
}
