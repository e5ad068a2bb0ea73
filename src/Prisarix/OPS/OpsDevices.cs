/*
 * Numbers every kind of OPS object from 5001 up, so each kind is told apart by an int. Device
 * kinds come first, then cabinet parts, power and room items, the Data kinds, the star-box hub
 * parts, and sound, zone and contour items. Renumbering a member changes the int that every cast
 * of it yields, so values must stay unique and fixed.
 */
namespace Prisarix.OPS
{
    public enum OpsDevices
    {
        SlotSocket = 5001,
        FirePointSensor = 5002,
        ControlPanel = 5003,
        Notifier = 5004,
        AlarmButton = 5005,
        AddressReamer = 5006,
        ControlDevice = 5007,
        BusEndDevice = 5008,
        LinearSensorReceiver = 5009,
        LinearSensorSender = 5010,
        /// <summary>
        /// This value, 50011, lies above the 5001 to 5075 span of the other members, and 5011 to
        /// 5014 have no member.
        /// </summary>
        LinearFpsComplex = 50011,
        GuardAnnunciator = 5015,
        OptoelectronicActiveTwoBlockSender = 5016,
        OptoelectronicActiveTwoBlockReceiver = 5017,
        RadioTwoBlockSender = 5018,
        RadioTwoBlockReceiver = 5019,
        OptoelectronicActiveTwoBlockComplex = 5020,
        OpsRadioTwoBlockComplex = 5021,
        Controller = 5022,
        ExecutiveDevice = 5023,
        UnSolderBox = 5024,
        KzProtectDevice = 5025,
        SystemControlAccessDevice = 5026,
        CommutationDevice = 5027,
        Contact = 5028,
        TrainSplitter = 5029,
        SignFireSucurity = 5030,
        SecurityCamera = 5031,
        VideoDevice = 5032,
        ControlAndOperationDevice = 5033, 
        SchemaElement = 5034,
        SchemaTrace = 5035,
        SchemaComplex = 5036,

        // шкафы управления
        Box = 5037,
        BoxContactGroup = 5038,
        TrainServeContainer = 5039,
        BoxTrainServeItem = 5040,
        BoxLink = 5041,
        BoxContact = 5042,
        
        ReservePowerSupply = 5043,
        ShortCircuitProtectionDevice = 5044,
        OpsRoomExtensions = 5045,
        OpsStorageBattery = 5046,
        OpsShell = 5047,

        /// <summary>
        /// The Data kinds, from BoxData to ControllerData, each pair by name with a kind listed
        /// earlier.
        /// </summary>
        BoxData = 5048,
        BusEndDeviceData = 5049,
        ControlDeviceData = 5050,
        ShortCircuitProtectionDeviceData = 5051,
        ExecutiveDeviceData = 5052,
        ControlAndOperationDeviceData = 5053,
        GuardAnnunciatorData = 5054,
        FirePointSensorData = 5055,
        NotifierData = 5056,
        VideoDeviceData = 5057,
        ReservePowerSupplyData = 5058,
        ControllerData = 5059,

        ObjectiveLens = 5060,

        /// <summary>
        /// The star box, its data and its hub socket parts sit together in 5061 to 5065.
        /// </summary>
        StarBox = 5061,
        StarBoxData = 5062,
        StarBoxSlotSocketHub = 5063,
        StarBoxSlotSocketHubOut = 5064,
        StarBoxSlotSocketHubIn = 5065,

        CableUnion = 5066,

        RoomFireZone = 5067,

        CameraAccessories = 5068,
        
        OpsSoundDotField = 5069,

        OpsSoundLegend = 5070,
        OpsSoundLegendDotField = 5071,
        VirtualNotifier = 5072,
        FireProtectionZone = 5073,
        BimTerritoryContourExtension = 5074,
        BimZoneContourExtension = 5075,
    }
}
