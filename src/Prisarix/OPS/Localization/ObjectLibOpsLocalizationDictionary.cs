/*
 * Defines one enum of 803 keys, valued 0 through 802, whose attributes pair each key with fallback
 * text for labels of the OPS object library. The members sit in ordinal code-point order of their
 * names. All-caps and mixed-case Latin names interleave by character code, then underscore-led and
 * lowercase-led names follow, then Cyrillic names, and two CJK names close the list. Most default
 * texts are the member name spelled out as words with underscores and case breaks turned into
 * spaces, and some of them are written in Russian or Chinese rather than English.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("ObjectLibOpsLocalizationDictionary")]
    public enum ObjectLibOpsLocalizationDictionary
    {
        /// <summary>
        /// First member, so its value is 0 and it is what
        /// default(ObjectLibOpsLocalizationDictionary) or an unset field of this type yields. Its
        /// all-caps name still sorts ahead of AccessButtonOut because 'N' (0x4E) has a lower code
        /// than 'c' (0x63).
        /// </summary>
        [DefaultLocalizeValue("Annunciator protection object")]
        ANNUNCIATOR_PROTECTION_OBJECT,
        /// <summary>
        /// Value 1, and each later member adds one, so a member's value equals the count of members
        /// above it. Inserting a key here would renumber every member below, up to the last at 802.
        /// That matters wherever a key is stored or exchanged by its number rather than its name.
        /// </summary>
        [DefaultLocalizeValue("Access button out")]
        AccessButtonOut,
        [DefaultLocalizeValue("Access control bus")]
        AccessControlBus,
        [DefaultLocalizeValue("Access reader in")]
        AccessReaderIn,
        [DefaultLocalizeValue("Access reader out")]
        AccessReaderOut,
        [DefaultLocalizeValue("Add cable union")]
        AddCableUnion,
        [DefaultLocalizeValue("Adding items count")]
        AddingItemsCount,
        [DefaultLocalizeValue("Additional properties")]
        AdditionalProperties,
        /// <summary>
        /// Value 8 and the first key whose text takes an argument. With string.Format and one value
        /// such as "A", it reads "Address converter prefix A". The member name gives no hint of the
        /// placeholder, so the text is the place to check before calling.
        /// </summary>
        [DefaultLocalizeValue("Address converter prefix {0}")]
        AddressConverter_Prefix,
        /// <summary>
        /// The underscore before Name shows up in the text only as a space.
        /// AddressTypeConnection_Name and AddressTypeMode_Name below follow the same suffix
        /// pattern.
        /// </summary>
        [DefaultLocalizeValue("Address count name")]
        AddressCount_Name,
        [DefaultLocalizeValue("Address device pecklo")]
        AddressDevicePecklo,
        [DefaultLocalizeValue("Address number")]
        AddressNumber,
        [DefaultLocalizeValue("Address order type")]
        AddressOrderType,
        [DefaultLocalizeValue("Address range")]
        AddressRange,
        /// <summary>
        /// Value 14 with a two-argument text. Passing 3 and 12 to string.Format gives "Address
        /// tooltip train number 3 12". Supplying only one argument would throw a FormatException,
        /// because {1} has nothing to bind to.
        /// </summary>
        [DefaultLocalizeValue("Address tooltip train number {0} {1}")]
        AddressTooltipTrainNumber,
        /// <summary>
        /// Same words as AddressTooltipTrainNumber but without the trailing placeholders, so it
        /// needs no arguments. Swapping the two keys at a call site changes whether formatting is
        /// required.
        /// </summary>
        [DefaultLocalizeValue("Address train number")]
        AddressTrainNumber,
        [DefaultLocalizeValue("Address type connection name")]
        AddressTypeConnection_Name,
        [DefaultLocalizeValue("Address type mode name")]
        AddressTypeMode_Name,
        [DefaultLocalizeValue("Addresses are computed")]
        AddressesAreComputed,
        /// <summary>
        /// Addressing and AddressingGroup are separate plain keys. The shorter name comes first
        /// because it is a prefix of the longer one.
        /// </summary>
        [DefaultLocalizeValue("Addressing")]
        Addressing,
        [DefaultLocalizeValue("Addressing group")]
        AddressingGroup,
        [DefaultLocalizeValue("Alarming or consumption")]
        AlarmingOrConsumption,
        [DefaultLocalizeValue("All")]
        All,
        /// <summary>
        /// Values 23 and 24 for the horizontal and vertical forms, and both end in one placeholder.
        /// Formatting each with 30 gives "Alpha hor angle measure 30" and "Alpha vert angle measure
        /// 30".
        /// </summary>
        [DefaultLocalizeValue("Alpha hor angle measure {0}")]
        AlphaHorAngleMeasure,
        [DefaultLocalizeValue("Alpha vert angle measure {0}")]
        AlphaVertAngleMeasure,
        [DefaultLocalizeValue("Amperage limit")]
        AmperageLimit,
        [DefaultLocalizeValue("Anun lines")]
        AnunLines,
        [DefaultLocalizeValue("Assurance factor")]
        AssuranceFactor,
        [DefaultLocalizeValue("Assurance factor capacity")]
        AssuranceFactorCapacity,
        [DefaultLocalizeValue("Assurance factor capacity description")]
        AssuranceFactorCapacityDescription,
        [DefaultLocalizeValue("Author pos")]
        AuthorPos,
        /// <summary>
        /// Its all-caps name places it between AuthorPos and Basevoltage, because 'U' (0x55) sorts
        /// before 'a' (0x61) in ordinal comparison. By the same rule, an all-caps key comes ahead
        /// of mixed-case names that share its first letter.
        /// </summary>
        [DefaultLocalizeValue("BUS END device")]
        BUS_END_DEVICE,
        [DefaultLocalizeValue("Basevoltage")]
        Basevoltage,
        [DefaultLocalizeValue("Batteries count")]
        BatteriesCount,
        [DefaultLocalizeValue("Batteries count prp")]
        BatteriesCountPrp,
        [DefaultLocalizeValue("Battery")]
        Battery,
        /// <summary>
        /// The digits in Battery02Name belong only to the name and the text. The member's value is
        /// 36, fixed by its position.
        /// </summary>
        [DefaultLocalizeValue("Battery 02 name")]
        Battery02Name,
        [DefaultLocalizeValue("Battery category")]
        BatteryCategory,
        [DefaultLocalizeValue("Battery compartment")]
        BatteryCompartment,
        [DefaultLocalizeValue("Battery connect combination")]
        BatteryConnectCombination,
        [DefaultLocalizeValue("Battery connect type")]
        BatteryConnectType,
        [DefaultLocalizeValue("Battery count")]
        BatteryCount,
        [DefaultLocalizeValue("Battery db id")]
        BatteryDbId,
        [DefaultLocalizeValue("Battery id name")]
        BatteryIdName,
        [DefaultLocalizeValue("Battery model")]
        BatteryModel,
        [DefaultLocalizeValue("Battery name bracket")]
        BatteryNameBracket,
        [DefaultLocalizeValue("Battery on device name")]
        BatteryOnDeviceName,
        [DefaultLocalizeValue("Battery prp")]
        BatteryPrp,
        [DefaultLocalizeValue("Battery title")]
        BatteryTitle,
        [DefaultLocalizeValue("Begin")]
        Begin,
        [DefaultLocalizeValue("Beta angle")]
        BetaAngle,
        /// <summary>
        /// Value 51 with one placeholder, while BetaAngle just above needs none. Choosing between
        /// them decides whether the caller formats a value into the text, for example "Beta angle
        /// measure 15".
        /// </summary>
        [DefaultLocalizeValue("Beta angle measure {0}")]
        BetaAngleMeasure,
        [DefaultLocalizeValue("Between sensor and wall")]
        BetweenSensorAndWall,
        [DefaultLocalizeValue("Between sensors")]
        BetweenSensors,
        [DefaultLocalizeValue("Box")]
        Box,
        [DefaultLocalizeValue("Box cable routing")]
        BoxCableRouting,
        [DefaultLocalizeValue("Box contact group")]
        BoxContactGroup,
        [DefaultLocalizeValue("Box count")]
        BoxCount,
        [DefaultLocalizeValue("Box count caption")]
        BoxCountCaption,
        [DefaultLocalizeValue("Box device")]
        BoxDevice,
        [DefaultLocalizeValue("Box device return")]
        BoxDeviceReturn,
        [DefaultLocalizeValue("Box name")]
        BoxName,
        [DefaultLocalizeValue("Box no wire")]
        BoxNoWire,
        [DefaultLocalizeValue("Box wire begin")]
        BoxWireBegin,
        [DefaultLocalizeValue("Box wire pass")]
        BoxWirePass,
        [DefaultLocalizeValue("Bus box serve device")]
        BusBoxServeDevice,
        [DefaultLocalizeValue("Bus I alarm name")]
        BusIAlarm_Name,
        [DefaultLocalizeValue("Bus I stand by name")]
        BusIStandBy_Name,
        [DefaultLocalizeValue("Bus purpose enum name")]
        BusPurposeEnum_Name,
        [DefaultLocalizeValue("Bus slot type name")]
        BusSlotType_Name,
        [DefaultLocalizeValue("By max load")]
        ByMaxLoad,
        [DefaultLocalizeValue("By min load")]
        ByMinLoad,
        /// <summary>
        /// CONTACTS_PROP and CONTROLLER follow ByMinLoad and precede CableOtherDevice, because
        /// capital O sorts before lowercase a. NB_CONTACTS and RETURN_CONTACTS_PROP sit within
        /// their letters for the same reason.
        /// </summary>
        [DefaultLocalizeValue("Contacts prop")]
        CONTACTS_PROP,
        /// <summary>
        /// Value 73, and it takes one argument, while Controller further down is value 119 with
        /// plain text. The two names differ only in case, so a name lookup that ignores case cannot
        /// tell them apart.
        /// </summary>
        [DefaultLocalizeValue("Controller {0}")]
        CONTROLLER,
        [DefaultLocalizeValue("Cable other device")]
        CableOtherDevice,
        [DefaultLocalizeValue("Cable routing return")]
        CableRoutingReturn,
        [DefaultLocalizeValue("Cable union caption")]
        CableUnionCaption,
        [DefaultLocalizeValue("Cable union linked")]
        CableUnionLinked,
        [DefaultLocalizeValue("Cable union tab header")]
        CableUnionTabHeader,
        [DefaultLocalizeValue("Cable union type")]
        CableUnionType,
        [DefaultLocalizeValue("Calc mode")]
        CalcMode,
        [DefaultLocalizeValue("Camera housing accessories")]
        CameraHousingAccessories,
        [DefaultLocalizeValue("Camera housing bracket")]
        CameraHousingBracket,
        [DefaultLocalizeValue("Camera memory card")]
        CameraMemoryCard,
        /// <summary>
        /// Value 84, formatted with one argument, for example "Capacity 7". CapacityAlarmStandBy
        /// and CapacityStandBy just after it take none.
        /// </summary>
        [DefaultLocalizeValue("Capacity {0}")]
        Capacity,
        [DefaultLocalizeValue("Capacity alarm stand by")]
        CapacityAlarmStandBy,
        [DefaultLocalizeValue("Capacity stand by")]
        CapacityStandBy,
        /// <summary>
        /// Category3 and Category6 carry their digits only in names and texts, and their values are
        /// 87 and 88.
        /// </summary>
        [DefaultLocalizeValue("Category 3")]
        Category3,
        [DefaultLocalizeValue("Category 6")]
        Category6,
        [DefaultLocalizeValue("Category maintenance")]
        CategoryMaintenance,
        [DefaultLocalizeValue("Category power supply")]
        CategoryPowerSupply,
        [DefaultLocalizeValue("Choose equip")]
        ChooseEquip,
        /// <summary>
        /// The lowercase _label suffix keeps this key after CommunicationType's neighbours only by
        /// code order, and it appears in the text as the plain word "label".
        /// </summary>
        [DefaultLocalizeValue("Communication address label")]
        CommunicationAddress_label,
        [DefaultLocalizeValue("Communication type")]
        CommunicationType,
        [DefaultLocalizeValue("Commutation device")]
        CommutationDevice,
        [DefaultLocalizeValue("Commutation device type")]
        CommutationDeviceType,
        [DefaultLocalizeValue("Connect category")]
        ConnectCategory,
        [DefaultLocalizeValue("Connect to fire sensor base")]
        ConnectToFireSensorBase,
        [DefaultLocalizeValue("Connected sensor")]
        ConnectedSensor,
        [DefaultLocalizeValue("Connected slot label")]
        ConnectedSlotLabel,
        [DefaultLocalizeValue("Connecting devices")]
        ConnectingDevices,
        [DefaultLocalizeValue("Connection")]
        Connection,
        [DefaultLocalizeValue("Connection group")]
        ConnectionGroup,
        [DefaultLocalizeValue("Connection interface")]
        ConnectionInterface,
        [DefaultLocalizeValue("Connection scheme")]
        ConnectionScheme,
        [DefaultLocalizeValue("Connection type")]
        ConnectionType,
        [DefaultLocalizeValue("Connection type name")]
        ConnectionType_Name,
        [DefaultLocalizeValue("Contact group viewer title")]
        ContactGroupViewerTitle,
        [DefaultLocalizeValue("Control")]
        Control,
        [DefaultLocalizeValue("Control and actuating device simple")]
        ControlAndActuatingDeviceSimple,
        [DefaultLocalizeValue("Control and operation device")]
        ControlAndOperationDevice,
        /// <summary>
        /// Value 111 with one placeholder. A caller passing "K1" gets "Control dev tooltip format
        /// K1", so the argument always lands at the end of the default text.
        /// </summary>
        [DefaultLocalizeValue("Control dev tooltip format {0}")]
        ControlDevTooltipFormat,
        /// <summary>
        /// ControlDevice (112) and Control_device (118) carry the same default text, "Control
        /// device". They display identically until a translation makes them differ, and changing
        /// one text leaves the other as it is.
        /// </summary>
        [DefaultLocalizeValue("Control device")]
        ControlDevice,
        [DefaultLocalizeValue("Control device name")]
        ControlDeviceName,
        [DefaultLocalizeValue("Control device number")]
        ControlDeviceNumber,
        [DefaultLocalizeValue("Control device number name")]
        ControlDeviceNumberName,
        /// <summary>
        /// ControlDeviceNumber_2 sorts after ControlDeviceNumberName because '_' (0x5F) has a
        /// higher code than 'N' (0x4E). The 2 is only part of the name and the text.
        /// </summary>
        [DefaultLocalizeValue("Control device number 2")]
        ControlDeviceNumber_2,
        [DefaultLocalizeValue("Control panel slot socket property")]
        ControlPanelSlotSocketProperty,
        [DefaultLocalizeValue("Control device")]
        Control_device,
        [DefaultLocalizeValue("Controller")]
        Controller,
        [DefaultLocalizeValue("Controller device")]
        ControllerDevice,
        [DefaultLocalizeValue("Controller number")]
        ControllerNumber,
        /// <summary>
        /// Count and Count2 have separate texts, "Count" and "Count 2", so each can be translated
        /// on its own.
        /// </summary>
        [DefaultLocalizeValue("Count")]
        Count,
        [DefaultLocalizeValue("Count 2")]
        Count2,
        [DefaultLocalizeValue("Count devices description")]
        CountDevices_Description,
        [DefaultLocalizeValue("Count devices name")]
        CountDevices_Name,
        [DefaultLocalizeValue("Count of batteries")]
        CountOfBatteries,
        [DefaultLocalizeValue("Create contact group")]
        CreateContactGroup,
        [DefaultLocalizeValue("Create link all bus devices line {0}")]
        CreateLinkAllBusDevices_Line,
        [DefaultLocalizeValue("Current")]
        Current,
        [DefaultLocalizeValue("Current calc mode")]
        CurrentCalcMode,
        [DefaultLocalizeValue("Current calc mode ops property")]
        CurrentCalcModeOpsProperty,
        [DefaultLocalizeValue("Current calculation mode")]
        CurrentCalculationMode,
        [DefaultLocalizeValue("Current capacity")]
        CurrentCapacity,
        [DefaultLocalizeValue("Current consumption")]
        CurrentConsumption,
        [DefaultLocalizeValue("Current voltage")]
        CurrentVoltage,
        /// <summary>
        /// An all-caps key placed ahead of DataTransfer by ordinal order, since 'E' sorts before
        /// 'a'.
        /// </summary>
        [DefaultLocalizeValue("Device break connection command")]
        DEVICE_BREAK_CONNECTION_COMMAND,
        [DefaultLocalizeValue("Data transfer")]
        DataTransfer,
        [DefaultLocalizeValue("Decclared voltage")]
        DecclaredVoltage,
        [DefaultLocalizeValue("Detailing")]
        Detailing,
        [DefaultLocalizeValue("Dev supply duty current of annunciator property")]
        DevSupplyDutyCurrentOfAnnunciatorProperty,
        [DefaultLocalizeValue("Dev supply fire current of annunciator property")]
        DevSupplyFireCurrentOfAnnunciatorProperty,
        [DefaultLocalizeValue("Deviation from rated")]
        DeviationFromRated,
        [DefaultLocalizeValue("Device")]
        Device,
        /// <summary>
        /// Device5009_Name and Device5010_Name have values 144 and 145. The four-digit numbers in
        /// their names have no relation to those values.
        /// </summary>
        [DefaultLocalizeValue("Device 5009 name")]
        Device5009_Name,
        [DefaultLocalizeValue("Device 5010 name")]
        Device5010_Name,
        [DefaultLocalizeValue("Device address manual set")]
        DeviceAddressManualSet,
        [DefaultLocalizeValue("Device address prp")]
        DeviceAddressPrp,
        /// <summary>
        /// Value 148 with one argument. Formatting with 17 gives "Device err 17".
        /// </summary>
        [DefaultLocalizeValue("Device err {0}")]
        DeviceErr,
        /// <summary>
        /// Value 149 with two arguments in order, so "A" and "B" give "Device name string A B". A
        /// translation that drops {1} silently ignores the second value. One that adds {2} makes
        /// string.Format throw for callers that pass two.
        /// </summary>
        [DefaultLocalizeValue("Device name string {0} {1}")]
        DeviceNameString,
        [DefaultLocalizeValue("Device number")]
        DeviceNumber,
        [DefaultLocalizeValue("Device selection")]
        DeviceSelection,
        [DefaultLocalizeValue("Device selection type")]
        DeviceSelectionType,
        [DefaultLocalizeValue("Device type name")]
        DeviceType_Name,
        [DefaultLocalizeValue("Device types lst")]
        DeviceTypesLst,
        [DefaultLocalizeValue("Different cable return")]
        DifferentCableReturn,
        [DefaultLocalizeValue("Direction point height")]
        DirectionPointHeight,
        [DefaultLocalizeValue("Distance of detection")]
        DistanceOfDetection,
        [DefaultLocalizeValue("Distance of identification")]
        DistanceOfIdentification,
        [DefaultLocalizeValue("Distance of recognition")]
        DistanceOfRecognition,
        [DefaultLocalizeValue("El link type name")]
        ElLinkType_Name,
        [DefaultLocalizeValue("Electrical service block")]
        ElectricalServiceBlock,
        [DefaultLocalizeValue("Element count")]
        ElementCount,
        [DefaultLocalizeValue("Empty rooms are unhandled")]
        EmptyRoomsAreUnhandled,
        [DefaultLocalizeValue("End")]
        End,
        [DefaultLocalizeValue("End voltage")]
        EndVoltage,
        [DefaultLocalizeValue("Equip type")]
        EquipType,
        /// <summary>
        /// Value 167 with one argument. Err_WrongImportConnection and WrongImportConnectionDevNAd
        /// near the end (638) both take a single value, but they are separate keys with separate
        /// texts.
        /// </summary>
        [DefaultLocalizeValue("Err wrong import connection {0}")]
        Err_WrongImportConnection,
        [DefaultLocalizeValue("Executive")]
        Executive,
        [DefaultLocalizeValue("Executive device")]
        ExecutiveDevice,
        [DefaultLocalizeValue("Executive device category")]
        ExecutiveDeviceCategory,
        [DefaultLocalizeValue("Explosion properties")]
        ExplosionProperties,
        /// <summary>
        /// FarthestBorderDistanceObservationZone and FarthestBorderWidthObservationZone (172 and
        /// 173) each take one argument, as do their Nearest counterparts at 282 and 283. The four
        /// are spread across the enum by ordinal position, not grouped together.
        /// </summary>
        [DefaultLocalizeValue("Farthest border distance observation zone {0}")]
        FarthestBorderDistanceObservationZone,
        [DefaultLocalizeValue("Farthest border width observation zone {0}")]
        FarthestBorderWidthObservationZone,
        [DefaultLocalizeValue("Feeding device")]
        FeedingDevice,
        [DefaultLocalizeValue("Fider control devices")]
        FiderControlDevices,
        [DefaultLocalizeValue("Final voltage name")]
        FinalVoltage_Name,
        [DefaultLocalizeValue("Fire alarm bus")]
        FireAlarmBus,
        [DefaultLocalizeValue("Fire alarm category")]
        FireAlarmCategory,
        [DefaultLocalizeValue("Fire alarm detectors")]
        FireAlarmDetectors,
        [DefaultLocalizeValue("Fire point sensor")]
        FirePointSensor,
        [DefaultLocalizeValue("Fire point sensor label")]
        FirePointSensorLabel,
        [DefaultLocalizeValue("Fire point sensor properties")]
        FirePointSensorProperties,
        [DefaultLocalizeValue("Fire protect system")]
        FireProtectSystem,
        [DefaultLocalizeValue("Fire protection section")]
        FireProtectionSection,
        [DefaultLocalizeValue("Fire security system type")]
        FireSecuritySystemType,
        [DefaultLocalizeValue("Fire sensor activation algorithm")]
        FireSensorActivationAlgorithm,
        [DefaultLocalizeValue("Fire sensor base")]
        FireSensorBase,
        [DefaultLocalizeValue("Floor")]
        Floor,
        [DefaultLocalizeValue("Focal distance")]
        FocalDistance,
        /// <summary>
        /// Value 190 with two arguments, so 4 and 12 give "Focal distance description 4 12".
        /// FocalDistance just above takes none.
        /// </summary>
        [DefaultLocalizeValue("Focal distance description {0} {1}")]
        FocalDistanceDescription,
        /// <summary>
        /// Four keys cover forbidden addresses: a plain one, a Dsc one, and _Description and _Name
        /// variants. Each has its own text, so a caller must pick the exact member whose text it
        /// wants.
        /// </summary>
        [DefaultLocalizeValue("Forbidden addresses")]
        ForbiddenAddresses,
        [DefaultLocalizeValue("Forbidden addresses dsc")]
        ForbiddenAddressesDsc,
        [DefaultLocalizeValue("Forbidden addresses description")]
        ForbiddenAddresses_Description,
        [DefaultLocalizeValue("Forbidden addresses name")]
        ForbiddenAddresses_Name,
        [DefaultLocalizeValue("Fps inst place")]
        FpsInstPlace,
        [DefaultLocalizeValue("Fps zone name")]
        FpsZoneName,
        [DefaultLocalizeValue("Frequency correction")]
        FrequencyCorrection,
        [DefaultLocalizeValue("Group contacts form main itself name")]
        GroupContactsForm_mainItselfName,
        [DefaultLocalizeValue("Group contacts form main toolbar add contact group")]
        GroupContactsForm_mainToolbarAddContactGroup,
        [DefaultLocalizeValue("Group contacts form main toolbar add serve socket")]
        GroupContactsForm_mainToolbarAddServeSocket,
        [DefaultLocalizeValue("Group contacts form main toolbar delete contact group")]
        GroupContactsForm_mainToolbarDeleteContactGroup,
        [DefaultLocalizeValue("Guard annunciator")]
        GuardAnnunciator,
        [DefaultLocalizeValue("Has base text")]
        HasBaseText,
        [DefaultLocalizeValue("Heat detectors")]
        HeatDetectors,
        [DefaultLocalizeValue("Height from")]
        HeightFrom,
        [DefaultLocalizeValue("Height from M")]
        HeightFromM,
        [DefaultLocalizeValue("Height to")]
        HeightTo,
        [DefaultLocalizeValue("Height to M")]
        HeightToM,
        [DefaultLocalizeValue("Horizontal field of view angle")]
        HorizontalFieldOfViewAngle,
        [DefaultLocalizeValue("Hub out contacts")]
        HubOutContacts,
        [DefaultLocalizeValue("Hub out topology")]
        HubOutTopology,
        /// <summary>
        /// IAlarm (212), Ialarm (214) and Ialarm_ (216) differ only by letter case or a trailing
        /// underscore. IAlarm has plain text, while the other two share "Ialarm {0}" and need one
        /// argument, so 0.05 gives "Ialarm 0.05".
        /// </summary>
        [DefaultLocalizeValue("I alarm")]
        IAlarm,
        /// <summary>
        /// IStandBy (213), IstandBy (227) and Istandby (228) likewise differ only in case. Only
        /// IstandBy carries a placeholder, and IstandbyAdd (229) takes one argument too.
        /// </summary>
        [DefaultLocalizeValue("I stand by")]
        IStandBy,
        [DefaultLocalizeValue("Ialarm {0}")]
        Ialarm,
        /// <summary>
        /// IalarmCurrent sorts between Ialarm and Ialarm_ because 'C' (0x43) comes before '_'
        /// (0x5F).
        /// </summary>
        [DefaultLocalizeValue("Ialarm current")]
        IalarmCurrent,
        [DefaultLocalizeValue("Ialarm {0}")]
        Ialarm_,
        [DefaultLocalizeValue("Id property")]
        IdProperty,
        [DefaultLocalizeValue("Incorrect address count")]
        IncorrectAddressCount,
        [DefaultLocalizeValue("Indicate overview zone")]
        IndicateOverviewZone,
        [DefaultLocalizeValue("Int type")]
        IntType,
        [DefaultLocalizeValue("Integrated manufacturer")]
        IntegratedManufacturer,
        [DefaultLocalizeValue("Is fire controller property")]
        IsFireControllerProperty,
        [DefaultLocalizeValue("Is fire protect system")]
        IsFireProtectSystem,
        [DefaultLocalizeValue("Is fire protect system name")]
        IsFireProtectSystem_Name,
        [DefaultLocalizeValue("Is own multi letter code")]
        IsOwnMultiLetterCode,
        [DefaultLocalizeValue("Is user supporting vector")]
        IsUserSupportingVector,
        [DefaultLocalizeValue("Istand by {0}")]
        IstandBy,
        [DefaultLocalizeValue("Istandby")]
        Istandby,
        [DefaultLocalizeValue("Istandby add {0}")]
        IstandbyAdd,
        /// <summary>
        /// The double underscores in Item__CHOOSE_NOTIFIER_AXE and Item__UPDATE_SOUND_ZONE_VIEW
        /// become a single space in their texts, and the all-caps words stay capitalized.
        /// </summary>
        [DefaultLocalizeValue("Item CHOOSE NOTIFIER AXE")]
        Item__CHOOSE_NOTIFIER_AXE,
        [DefaultLocalizeValue("Item UPDATE SOUND ZONE VIEW")]
        Item__UPDATE_SOUND_ZONE_VIEW,
        /// <summary>
        /// LSegmentLength precedes LabelCompleteBattery because capital S sorts before lowercase a.
        /// </summary>
        [DefaultLocalizeValue("L segment length")]
        LSegmentLength,
        [DefaultLocalizeValue("Label complete battery")]
        LabelCompleteBattery,
        [DefaultLocalizeValue("Legend grid table name")]
        LegendGridTableName,
        [DefaultLocalizeValue("Lens")]
        Lens,
        [DefaultLocalizeValue("Levels name")]
        LevelsName,
        [DefaultLocalizeValue("Lib fire alarm linear fps complex note text")]
        LibFireAlarm_LinearFpsComplexNoteText,
        [DefaultLocalizeValue("Lib video surveillance camera accessories")]
        LibVideoSurveillance_CameraAccessories,
        [DefaultLocalizeValue("Linear")]
        Linear,
        [DefaultLocalizeValue("Linear complex receiver")]
        LinearComplexReceiver,
        [DefaultLocalizeValue("Linear complex sender")]
        LinearComplexSender,
        [DefaultLocalizeValue("Linear fps")]
        LinearFps,
        [DefaultLocalizeValue("Linear heat detectors")]
        LinearHeatDetectors,
        /// <summary>
        /// Value 244, and its single argument ends the text, so 2.5 gives "Linear sensor receiver
        /// tooltip string mount height 2.5".
        /// </summary>
        [DefaultLocalizeValue("Linear sensor receiver tooltip string mount height {0}")]
        LinearSensorReceiver_TooltipString_MountHeight,
        [DefaultLocalizeValue("Linearization precision")]
        LinearizationPrecision,
        /// <summary>
        /// Value 246 with one argument, for example "Link number name socket 3" for 3.
        /// </summary>
        [DefaultLocalizeValue("Link number name socket {0}")]
        LinkNumberNameSocket,
        [DefaultLocalizeValue("Link type")]
        LinkType,
        [DefaultLocalizeValue("Linked device")]
        LinkedDevice,
        [DefaultLocalizeValue("List selection")]
        ListSelection,
        [DefaultLocalizeValue("Loss for sound")]
        LossForSound,
        [DefaultLocalizeValue("Main ops notifier")]
        MainOpsNotifier,
        [DefaultLocalizeValue("Main setting category")]
        MainSettingCategory,
        [DefaultLocalizeValue("Manual")]
        Manual,
        /// <summary>
        /// Mark keys that end in _label sort after their plain twins, as MarkControlDeviceNumber
        /// does before MarkControlDeviceNumber_label, because '_' is above every letter in the
        /// Latin capitals.
        /// </summary>
        [DefaultLocalizeValue("Mark control device")]
        MarkControlDevice,
        [DefaultLocalizeValue("Mark control device mark controller device")]
        MarkControlDeviceMarkControllerDevice,
        [DefaultLocalizeValue("Mark control device mark controller device 2")]
        MarkControlDeviceMarkControllerDevice2,
        [DefaultLocalizeValue("Mark control device number")]
        MarkControlDeviceNumber,
        [DefaultLocalizeValue("Mark control device number label")]
        MarkControlDeviceNumber_label,
        [DefaultLocalizeValue("Mark controller device")]
        MarkControllerDevice,
        [DefaultLocalizeValue("Mark hand point sensor")]
        MarkHandPointSensor,
        [DefaultLocalizeValue("Mark hand start point sensor")]
        MarkHandStartPointSensor,
        [DefaultLocalizeValue("Mark point sensor")]
        MarkPointSensor,
        [DefaultLocalizeValue("Mark slave device number")]
        MarkSlaveDeviceNumber,
        [DefaultLocalizeValue("Mark slave device number label")]
        MarkSlaveDeviceNumber_label,
        [DefaultLocalizeValue("Mark slave train label")]
        MarkSlaveTrainLabel,
        [DefaultLocalizeValue("Mark slave train number")]
        MarkSlaveTrainNumber,
        [DefaultLocalizeValue("Mark slave train zone")]
        MarkSlaveTrainZone,
        [DefaultLocalizeValue("Mark train number")]
        MarkTrainNumber,
        [DefaultLocalizeValue("Mark train number and label label")]
        MarkTrainNumberAndLabel_label,
        [DefaultLocalizeValue("Mark train number plus bif label")]
        MarkTrainNumberPlusBif_label,
        /// <summary>
        /// Value 271 with one argument, so "M1" gives "Master text M1".
        /// </summary>
        [DefaultLocalizeValue("Master text {0}")]
        MasterText,
        [DefaultLocalizeValue("Max output current annunciator")]
        MaxOutputCurrentAnnunciator,
        [DefaultLocalizeValue("Mit item ordering property category")]
        MitItemOrderingPropertyCategory,
        [DefaultLocalizeValue("Module net control panel")]
        ModuleNetControlPanel,
        /// <summary>
        /// MountingHeight (275) and Mounting_height (278) share the text "Mounting height {0}", and
        /// both need one value. MountingHeightStrText between them takes none, and
        /// MountingHeightText (277) takes one.
        /// </summary>
        [DefaultLocalizeValue("Mounting height {0}")]
        MountingHeight,
        [DefaultLocalizeValue("Mounting height str text")]
        MountingHeightStrText,
        [DefaultLocalizeValue("Mounting height text {0}")]
        MountingHeightText,
        [DefaultLocalizeValue("Mounting height {0}")]
        Mounting_height,
        [DefaultLocalizeValue("NB contacts")]
        NB_CONTACTS,
        [DefaultLocalizeValue("Number outs text")]
        NUMBER_OUTS_TEXT,
        [DefaultLocalizeValue("Name batterers")]
        NameBatterers,
        [DefaultLocalizeValue("Nearest border distance observation zone {0}")]
        NearestBorderDistanceObservationZone,
        [DefaultLocalizeValue("Nearest border width observation zone {0}")]
        NearestBorderWidthObservationZone,
        [DefaultLocalizeValue("No matching device type")]
        NoMatchingDeviceType,
        [DefaultLocalizeValue("Noise level")]
        NoiseLevel,
        [DefaultLocalizeValue("Not need")]
        NotNeed,
        [DefaultLocalizeValue("Not specified")]
        NotSpecified,
        [DefaultLocalizeValue("Notifier")]
        Notifier,
        [DefaultLocalizeValue("Notifier power")]
        NotifierPower,
        [DefaultLocalizeValue("Notifier system type")]
        NotifierSystemType,
        /// <summary>
        /// Notifier_000001 keeps its digits only in its name and text, and its value is 291.
        /// </summary>
        [DefaultLocalizeValue("Notifier 000001")]
        Notifier_000001,
        [DefaultLocalizeValue("Notifiers count")]
        NotifiersCount,
        [DefaultLocalizeValue("Notifiers direction")]
        NotifiersDirection,
        [DefaultLocalizeValue("Number control and operation device")]
        NumberControlAndOperationDevice,
        [DefaultLocalizeValue("Number control device")]
        NumberControlDevice,
        [DefaultLocalizeValue("Number prefix")]
        NumberPrefix,
        [DefaultLocalizeValue("Numbers of slave objects")]
        NumbersOfSlaveObjects,
        [DefaultLocalizeValue("Numbers of slave objects dsc")]
        NumbersOfSlaveObjectsDsc,
        /// <summary>
        /// OLO_OpsNotifiers, the ON_START_LINE keys and OPS precede the mixed-case Obj and Ops
        /// keys, since capital second letters sort before lowercase ones.
        /// </summary>
        [DefaultLocalizeValue("OLO ops notifiers")]
        OLO_OpsNotifiers,
        /// <summary>
        /// HUB_IN_TEXT sorts before HUB_TEXT because 'I' precedes 'T'. Both are plain texts.
        /// </summary>
        [DefaultLocalizeValue("ON start line HUB IN text")]
        ON_START_LINE_HUB_IN_TEXT,
        [DefaultLocalizeValue("ON start line HUB text")]
        ON_START_LINE_HUB_TEXT,
        /// <summary>
        /// OPS (302) and Ops (344) are separate keys whose texts differ only in case, so their
        /// translations can diverge even though the defaults read as the same word.
        /// </summary>
        [DefaultLocalizeValue("OPS")]
        OPS,
        /// <summary>
        /// The OPS_OBJECTLIB_NOTIFIER__ block orders digit strings character by character:
        /// 3METERS2000, 3METERS4000, 3METERS500, then 3METERS_DESCRIPTION. So 500 follows 4000
        /// because '4' sorts before '5'.
        /// </summary>
        [DefaultLocalizeValue("OPS objectlib notifier property category sound SUM 500 name")]
        OPS_OBJECTLIB_NOTIFIER__PROPERTY_CATEGORY__SOUND_SUM500__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound 3 meters 2000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS2000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound 3 meters 4000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS4000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound 3 meters 500 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS500__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound 3 meters description")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_3METERS_DESCRIPTION,
        [DefaultLocalizeValue("OPS objectlib notifier sound L 2000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_L2000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound L 4000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_L4000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound L 500 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_L500__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound MAX 2000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_MAX2000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound MAX 4000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_MAX4000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound MAX 500 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_MAX500__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound MAX description")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_MAX_DESCRIPTION,
        [DefaultLocalizeValue("OPS objectlib notifier sound SUM 2000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_SUM2000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound SUM 4000 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_SUM4000__NAME,
        [DefaultLocalizeValue("OPS objectlib notifier sound SUM 500 description")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_SUM500__DESCRIPTION,
        /// <summary>
        /// The SUM500 name key sorts after the SUM500 description key because 'D' precedes 'N',
        /// while the PROPERTY_CATEGORY key ending in SUM500 name sits at the top of the block.
        /// </summary>
        [DefaultLocalizeValue("OPS objectlib notifier sound SUM 500 name")]
        OPS_OBJECTLIB_NOTIFIER__SOUND_SUM500__NAME,
        [DefaultLocalizeValue("Obj class sign fire sucurity")]
        ObjClassSignFireSucurity,
        /// <summary>
        /// ObjectLibOps00021 has value 320. The zero-padded numbers in this run, from 00021 to
        /// 00511, belong only to names and texts and have no relation to the enum values, which
        /// rise by one each.
        /// </summary>
        [DefaultLocalizeValue("Object lib ops 00021")]
        ObjectLibOps00021,
        [DefaultLocalizeValue("Object lib ops 00023")]
        ObjectLibOps00023,
        [DefaultLocalizeValue("Object lib ops 00027")]
        ObjectLibOps00027,
        [DefaultLocalizeValue("Object lib ops 00028")]
        ObjectLibOps00028,
        [DefaultLocalizeValue("Object lib ops 00059")]
        ObjectLibOps00059,
        [DefaultLocalizeValue("Object lib ops 00186")]
        ObjectLibOps00186,
        [DefaultLocalizeValue("Object lib ops 00191")]
        ObjectLibOps00191,
        [DefaultLocalizeValue("Object lib ops 00192")]
        ObjectLibOps00192,
        [DefaultLocalizeValue("Object lib ops 00193")]
        ObjectLibOps00193,
        [DefaultLocalizeValue("Object lib ops 00216")]
        ObjectLibOps00216,
        [DefaultLocalizeValue("Object lib ops 00403")]
        ObjectLibOps00403,
        [DefaultLocalizeValue("Object lib ops 00404")]
        ObjectLibOps00404,
        [DefaultLocalizeValue("Object lib ops 00405")]
        ObjectLibOps00405,
        [DefaultLocalizeValue("Object lib ops 00406")]
        ObjectLibOps00406,
        [DefaultLocalizeValue("Object lib ops 00407")]
        ObjectLibOps00407,
        [DefaultLocalizeValue("Object lib ops 00408")]
        ObjectLibOps00408,
        [DefaultLocalizeValue("Object lib ops 00409")]
        ObjectLibOps00409,
        [DefaultLocalizeValue("Object lib ops 00410")]
        ObjectLibOps00410,
        [DefaultLocalizeValue("Object lib ops 00510")]
        ObjectLibOps00510,
        [DefaultLocalizeValue("Object lib ops 00511")]
        ObjectLibOps00511,
        [DefaultLocalizeValue("Object lib ops fire security system type property text")]
        ObjectLibOpsFireSecuritySystemTypePropertyText,
        [DefaultLocalizeValue("Object lib ops power property text")]
        ObjectLibOpsPowerPropertyText,
        [DefaultLocalizeValue("Object quant")]
        ObjectQuant,
        [DefaultLocalizeValue("Objective lens")]
        ObjectiveLens,
        [DefaultLocalizeValue("Ops")]
        Ops,
        [DefaultLocalizeValue("Ops addressable properties category")]
        OpsAddressablePropertiesCategory,
        [DefaultLocalizeValue("Ops annunciator")]
        OpsAnnunciator,
        [DefaultLocalizeValue("Ops battery count 01")]
        OpsBatteryCount01,
        [DefaultLocalizeValue("Ops box caption")]
        OpsBoxCaption,
        [DefaultLocalizeValue("Ops box contact group return contacts")]
        OpsBoxContactGroupReturnContacts,
        /// <summary>
        /// Value 350 with one argument, for example "Ops branch 2". OpsContactsFormat (354)
        /// likewise takes one.
        /// </summary>
        [DefaultLocalizeValue("Ops branch {0}")]
        OpsBranch,
        [DefaultLocalizeValue("Ops bus end device")]
        OpsBusEndDevice,
        [DefaultLocalizeValue("Ops commutation device")]
        OpsCommutationDevice,
        [DefaultLocalizeValue("Ops commutation device type")]
        OpsCommutationDeviceType,
        [DefaultLocalizeValue("Ops contacts format {0}")]
        OpsContactsFormat,
        [DefaultLocalizeValue("Ops control and operation device")]
        OpsControlAndOperationDevice,
        [DefaultLocalizeValue("Ops control device")]
        OpsControlDevice,
        [DefaultLocalizeValue("Ops device battery property")]
        OpsDeviceBatteryProperty,
        [DefaultLocalizeValue("Ops device properties")]
        OpsDeviceProperties,
        [DefaultLocalizeValue("Ops devices")]
        OpsDevices,
        [DefaultLocalizeValue("Ops executive device")]
        OpsExecutiveDevice,
        [DefaultLocalizeValue("Ops executive device name")]
        OpsExecutiveDeviceName,
        [DefaultLocalizeValue("Ops fire annunciator")]
        OpsFireAnnunciator,
        [DefaultLocalizeValue("Ops fire point sensor")]
        OpsFirePointSensor,
        [DefaultLocalizeValue("Ops guard annunciator")]
        OpsGuardAnnunciator,
        [DefaultLocalizeValue("Ops hub out topology star")]
        OpsHubOutTopologyStar,
        [DefaultLocalizeValue("Ops hub out topology train with return in own cable")]
        OpsHubOutTopologyTrainWithReturnInOwnCable,
        [DefaultLocalizeValue("Ops hub out topology train with return in single cable")]
        OpsHubOutTopologyTrainWithReturnInSingleCable,
        /// <summary>
        /// Value 368 opens a run of OpsLayerService_Activate_ keys whose names continue in
        /// Cyrillic. Cyrillic letters sort by code point, and the Russian words appear unchanged in
        /// the default text after the English prefix.
        /// </summary>
        [DefaultLocalizeValue("Ops layer service activate активный оконечный элемент")]
        OpsLayerService_Activate_Активный_оконечный_элемент,
        [DefaultLocalizeValue("Ops layer service activate виртуальный оповещатель")]
        OpsLayerService_Activate_Виртуальный_оповещатель,
        [DefaultLocalizeValue("Ops layer service activate внешние устройства подключенные к шлейфам")]
        OpsLayerService_Activate_Внешние_устройства_подключенные_к_шлейфам,
        [DefaultLocalizeValue("Ops layer service activate звездообразующая коробка")]
        OpsLayerService_Activate_Звездообразующая_коробка,
        [DefaultLocalizeValue("Ops layer service activate зона обзора защищаемого от возгорания пола")]
        OpsLayerService_Activate_Зона_обзора_защищаемого_от_возгорания_пола,
        [DefaultLocalizeValue("Ops layer service activate зона обзора охранного видеонаблюдения")]
        OpsLayerService_Activate_Зона_обзора_охранного_видеонаблюдения,
        [DefaultLocalizeValue("Ops layer service activate зона обзора пожарных извещателей")]
        OpsLayerService_Activate_Зона_обзора_пожарных_извещателей,
        [DefaultLocalizeValue("Ops layer service activate зона обзора потолочного пожарного извещателя")]
        OpsLayerService_Activate_Зона_обзора_потолочного_пожарного_извещателя,
        [DefaultLocalizeValue("Ops layer service activate зона покрытия оповещателей речевых")]
        OpsLayerService_Activate_Зона_покрытия_оповещателей_речевых,
        [DefaultLocalizeValue("Ops layer service activate извещатель охраны трёхсостоянный")]
        OpsLayerService_Activate_Извещатель_охраны_трёхсостоянный,
        [DefaultLocalizeValue("Ops layer service activate извещатель пожарный линейный")]
        OpsLayerService_Activate_Извещатель_пожарный_линейный,
        [DefaultLocalizeValue("Ops layer service activate извещатель пожарный линейный потолоч")]
        OpsLayerService_Activate_Извещатель_пожарный_линейный_потолоч,
        [DefaultLocalizeValue("Ops layer service activate извещатель пожарный потолочный")]
        OpsLayerService_Activate_Извещатель_пожарный_потолочный,
        [DefaultLocalizeValue("Ops layer service activate извещатель пожарный ручной")]
        OpsLayerService_Activate_Извещатель_пожарный_ручной,
        [DefaultLocalizeValue("Ops layer service activate извещатель пожарный ручной пуска")]
        OpsLayerService_Activate_Извещатель_пожарный_ручной_пуска,
        [DefaultLocalizeValue("Ops layer service activate извещатель пожарный точечный")]
        OpsLayerService_Activate_Извещатель_пожарный_точечный,
        [DefaultLocalizeValue("Ops layer service activate исполнительное устройство")]
        OpsLayerService_Activate_Исполнительное_устройство,
        [DefaultLocalizeValue("Ops layer service activate контейнер изолятора кз")]
        OpsLayerService_Activate_Контейнер_изолятора_кз,
        [DefaultLocalizeValue("Ops layer service activate линии обзора охранного видеонаблюдения")]
        OpsLayerService_Activate_Линии_обзора_охранного_видеонаблюдения,
        [DefaultLocalizeValue("Ops layer service activate обзор трапеция охранного видеонаблюдения")]
        OpsLayerService_Activate_Обзор_трапеция_охранного_видеонаблюдения,
        [DefaultLocalizeValue("Ops layer service activate оповещатель")]
        OpsLayerService_Activate_Оповещатель,
        [DefaultLocalizeValue("Ops layer service activate оповещатель вектор")]
        OpsLayerService_Activate_Оповещатель_вектор,
        [DefaultLocalizeValue("Ops layer service activate оповещатель звуковой")]
        OpsLayerService_Activate_Оповещатель_звуковой,
        [DefaultLocalizeValue("Ops layer service activate оповещатель комбинированный")]
        OpsLayerService_Activate_Оповещатель_комбинированный,
        [DefaultLocalizeValue("Ops layer service activate оповещатель конус")]
        OpsLayerService_Activate_Оповещатель_конус,
        [DefaultLocalizeValue("Ops layer service activate оповещатель ось")]
        OpsLayerService_Activate_Оповещатель_ось,
        [DefaultLocalizeValue("Ops layer service activate оповещатель речевой")]
        OpsLayerService_Activate_Оповещатель_речевой,
        [DefaultLocalizeValue("Ops layer service activate оповещатель световой")]
        OpsLayerService_Activate_Оповещатель_световой,
        [DefaultLocalizeValue("Ops layer service activate оповещатель указательный")]
        OpsLayerService_Activate_Оповещатель_указательный,
        [DefaultLocalizeValue("Ops layer service activate прибор приёмно контрольный")]
        OpsLayerService_Activate_Прибор_приёмно_контрольный,
        [DefaultLocalizeValue("Ops layer service activate распределительная коробка")]
        OpsLayerService_Activate_Распределительная_коробка,
        [DefaultLocalizeValue("Ops layer service activate система контроля и управления доступом")]
        OpsLayerService_Activate_Система_контроля_и_управления_доступом,
        [DefaultLocalizeValue("Ops layer service activate система охранного видеонаблюдения комплект оборудования")]
        OpsLayerService_Activate_Система_охранного_видеонаблюдения_комплект_оборудования,
        [DefaultLocalizeValue("Ops layer service activate системы охранного видеонаблюдения")]
        OpsLayerService_Activate_Системы_охранного_видеонаблюдения,
        [DefaultLocalizeValue("Ops layer service activate управляющий контроллер")]
        OpsLayerService_Activate_Управляющий_контроллер,
        /// <summary>
        /// Value 403 opens the OpsLayerService_AddAnnunciatorLayers_ run. The all-caps Cyrillic
        /// names come first because uppercase Cyrillic letters have lower codes than lowercase
        /// ones, and names ending in 1 follow their unnumbered twins.
        /// </summary>
        [DefaultLocalizeValue("Ops layer service add annunciator layers ОТСУТСТВУЕТ КОНТРОЛЬ ВЫХОДА")]
        OpsLayerService_AddAnnunciatorLayers_ОТСУТСТВУЕТ_КОНТРОЛЬ_ВЫХОДА,
        [DefaultLocalizeValue("Ops layer service add annunciator layers ОТСУТСТВУЕТ КОНТРОЛЬ ВЫХОДА 1")]
        OpsLayerService_AddAnnunciatorLayers_ОТСУТСТВУЕТ_КОНТРОЛЬ_ВЫХОДА1,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует БГС")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_БГС,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует БГС по звуку")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_БГС_по_звуку,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует ИО и ВО")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_ИО_и_ВО,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль исправности")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_исправности,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль линейных дыммейкеров")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_линейных_дыммейкеров,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль линий извещения о пожаре")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_линий_извещения_о_пожаре,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль работоспособности ИЭМС")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_работоспособности_ИЭМС,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль работоспособности автоматики")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_работоспособности_автоматики,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль системы пожарной сигнализации аспирационные из де")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_системы_пожарной_сигнализации_аспирационные_из_де,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль состояния исполнительных элементов")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_состояния_исполнительных_элементов,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль состояния исполнительных элементов 1")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_состояния_исполнительных_элементов1,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует контроль электропитания БГТ")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_контроль_электропитания_БГТ,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует объемный огнетушащий аэрозоль")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_объемный_огнетушащий_аэрозоль,
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует относительное изменение температуры")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_относительное_изменение_температуры,
        /// <summary>
        /// The digits in this name appear in its text as space-separated words, as underscores do
        /// in the other names. Its value is 419.
        /// </summary>
        [DefaultLocalizeValue("Ops layer service add annunciator layers отсутствует связь с ЩСД 1 2 19 дюйма")]
        OpsLayerService_AddAnnunciatorLayers_Отсутствует_связь_с_ЩСД_1_2_19_дюйма,
        [DefaultLocalizeValue("Ops linear fps complex category")]
        OpsLinearFpsComplex_Category,
        [DefaultLocalizeValue("Ops linear fps complex def label")]
        OpsLinearFpsComplex_DefLabel,
        [DefaultLocalizeValue("Ops linear fps complex def label value")]
        OpsLinearFpsComplex_DefLabelValue,
        [DefaultLocalizeValue("Ops notifier data")]
        OpsNotifierData,
        [DefaultLocalizeValue("Ops optoelectronic active two block receiver")]
        OpsOptoelectronicActiveTwoBlockReceiver,
        [DefaultLocalizeValue("Ops optoelectronic active two block sender")]
        OpsOptoelectronicActiveTwoBlockSender,
        [DefaultLocalizeValue("Ops radio two block complex")]
        OpsRadioTwoBlockComplex,
        [DefaultLocalizeValue("Ops radio two block complex name")]
        OpsRadioTwoBlockComplexName,
        [DefaultLocalizeValue("Ops radio two block complex tooltip")]
        OpsRadioTwoBlockComplexTooltip,
        [DefaultLocalizeValue("Ops radio two block device")]
        OpsRadioTwoBlockDevice,
        [DefaultLocalizeValue("Ops radio two block receiver")]
        OpsRadioTwoBlockReceiver,
        [DefaultLocalizeValue("Ops radio two block sender")]
        OpsRadioTwoBlockSender,
        [DefaultLocalizeValue("Ops schema element library")]
        OpsSchemaElementLibrary,
        [DefaultLocalizeValue("Ops security camera")]
        OpsSecurityCamera,
        [DefaultLocalizeValue("Ops short circuit device")]
        OpsShortCircuitDevice,
        /// <summary>
        /// OpsSoundAt3MetersProperty, OpsSoundMaxProperty and OpsSoundSumProperty each pair with a
        /// Description key right after them. The pairs are separate texts, so translating one
        /// leaves the other at its default.
        /// </summary>
        [DefaultLocalizeValue("Ops sound at 3 meters property")]
        OpsSoundAt3MetersProperty,
        [DefaultLocalizeValue("Ops sound at 3 meters property description")]
        OpsSoundAt3MetersPropertyDescription,
        [DefaultLocalizeValue("Ops sound max property")]
        OpsSoundMaxProperty,
        [DefaultLocalizeValue("Ops sound max property description")]
        OpsSoundMaxPropertyDescription,
        [DefaultLocalizeValue("Ops sound sum property")]
        OpsSoundSumProperty,
        [DefaultLocalizeValue("Ops sound sum property description")]
        OpsSoundSumPropertyDescription,
        [DefaultLocalizeValue("Ops star box")]
        OpsStarBox,
        [DefaultLocalizeValue("Ops sum current calc mode")]
        OpsSumCurrentCalcMode,
        [DefaultLocalizeValue("Ops supply category")]
        OpsSupplyCategory,
        /// <summary>
        /// The Ops_ keys sort after every OpsX key because '_' (0x5F) is above all capital letters.
        /// Ops_Notifier precedes Ops_Notifier_NPow because the shorter name is a prefix of the
        /// longer one.
        /// </summary>
        [DefaultLocalizeValue("Ops control devices")]
        Ops_Control_Devices,
        [DefaultLocalizeValue("Ops controller")]
        Ops_Controller,
        [DefaultLocalizeValue("Ops device")]
        Ops_Device,
        [DefaultLocalizeValue("Ops label")]
        Ops_Label,
        [DefaultLocalizeValue("Ops label in loop slave")]
        Ops_LabelInLoopSlave,
        [DefaultLocalizeValue("Ops notifier")]
        Ops_Notifier,
        [DefaultLocalizeValue("Ops notifier N pow")]
        Ops_Notifier_NPow,
        [DefaultLocalizeValue("Ops object addr controller")]
        Ops_ObjectAddrController,
        [DefaultLocalizeValue("Ops object addr controller marker enum")]
        Ops_ObjectAddrControllerMarkerEnum,
        [DefaultLocalizeValue("Ops object adr")]
        Ops_ObjectAdr,
        [DefaultLocalizeValue("Ops object loop adr")]
        Ops_ObjectLoopAdr,
        [DefaultLocalizeValue("Ops object train")]
        Ops_ObjectTrain,
        [DefaultLocalizeValue("Ops object address marking")]
        Ops_Object_Address_Marking,
        /// <summary>
        /// OptoElectronicActiveTwoBlockComplex (457) and OptoelectronicActiveTwoBlockComplex (458)
        /// differ in the case of one letter, and their texts differ by a space. A name lookup that
        /// ignores case cannot separate them.
        /// </summary>
        [DefaultLocalizeValue("Opto electronic active two block complex")]
        OptoElectronicActiveTwoBlockComplex,
        [DefaultLocalizeValue("Optoelectronic active two block complex")]
        OptoelectronicActiveTwoBlockComplex,
        [DefaultLocalizeValue("Other category")]
        OtherCategory,
        [DefaultLocalizeValue("Ou it")]
        OuIt,
        [DefaultLocalizeValue("Overdraw message")]
        OverdrawMessage,
        /// <summary>
        /// The PI_ and P_ all-caps keys precede Parallel because capitals and '_' sort before
        /// lowercase 'a'. Within them PI_ comes first, as 'I' (0x49) is below '_' (0x5F).
        /// </summary>
        [DefaultLocalizeValue("PI basement isset")]
        PI_BASEMENT_ISSET,
        [DefaultLocalizeValue("PI batt count")]
        PI_BATT_COUNT,
        [DefaultLocalizeValue("PI batt type")]
        PI_BATT_TYPE,
        [DefaultLocalizeValue("PI doyl")]
        PI_DOYL,
        [DefaultLocalizeValue("P category supply")]
        P_CATEGORY_SUPPLY,
        [DefaultLocalizeValue("P fire sensor category")]
        P_FIRE_SENSOR_CATEGORY,
        [DefaultLocalizeValue("P FPS category height charachteristics")]
        P_FPS_CATEGORY_HEIGHT_CHARACHTERISTICS,
        [DefaultLocalizeValue("P FPS name")]
        P_FPS_NAME,
        [DefaultLocalizeValue("P FPS start")]
        P_FPS_START,
        [DefaultLocalizeValue("P sensor base")]
        P_SENSOR_BASE,
        [DefaultLocalizeValue("P show sound zone")]
        P_SHOW_SOUND_ZONE,
        [DefaultLocalizeValue("P TXT fire protection zone radius")]
        P_TXT_FIRE_PROTECTION_ZONE_RADIUS,
        [DefaultLocalizeValue("P TXT heights")]
        P_TXT_HEIGHTS,
        /// <summary>
        /// Parallel and ParallelConnectionCount form one pair of plain texts. Serial and
        /// SerialConnectionCount form a matching pair that sits further down under S.
        /// </summary>
        [DefaultLocalizeValue("Parallel")]
        Parallel,
        [DefaultLocalizeValue("Parallel connection count")]
        ParallelConnectionCount,
        [DefaultLocalizeValue("Parameters")]
        Parameters,
        [DefaultLocalizeValue("Partner device")]
        PartnerDevice,
        [DefaultLocalizeValue("Plan selection")]
        PlanSelection,
        [DefaultLocalizeValue("Power")]
        Power,
        /// <summary>
        /// Value 481 with two arguments, so 10 and 40 give "Power range 10 40". Only the
        /// placeholder numbers set which value appears first.
        /// </summary>
        [DefaultLocalizeValue("Power range {0} {1}")]
        PowerRange,
        [DefaultLocalizeValue("Power supply")]
        PowerSupply,
        [DefaultLocalizeValue("Power supply group")]
        PowerSupplyGroup,
        [DefaultLocalizeValue("Property gas base sensor name")]
        PropertyGasBaseSensorName,
        [DefaultLocalizeValue("Property out")]
        PropertyOut,
        [DefaultLocalizeValue("Protected object props")]
        ProtectedObjectProps,
        [DefaultLocalizeValue("Protection object")]
        ProtectionObject,
        [DefaultLocalizeValue("Pvk count boards")]
        PvkCountBoards,
        [DefaultLocalizeValue("Quantity battery")]
        Quantity_battery,
        [DefaultLocalizeValue("Return contacts prop")]
        RETURN_CONTACTS_PROP,
        [DefaultLocalizeValue("Radial relay link system hub out text")]
        RadialRelayLinkSystemHubOutText,
        [DefaultLocalizeValue("Range end")]
        RangeEnd,
        [DefaultLocalizeValue("Range start")]
        RangeStart,
        /// <summary>
        /// Value 494 with one argument, for example "Receiver device tooltip string master 5".
        /// </summary>
        [DefaultLocalizeValue("Receiver device tooltip string master {0}")]
        ReceiverDevice_TooltipString_Master,
        /// <summary>
        /// ResPowerSupply3300 has value 495, and its 3300 belongs only to the name and the text.
        /// </summary>
        [DefaultLocalizeValue("Res power supply 3300")]
        ResPowerSupply3300,
        [DefaultLocalizeValue("Reserved levels name")]
        ReservedLevelsName,
        [DefaultLocalizeValue("Resolution")]
        Resolution,
        [DefaultLocalizeValue("Return cable")]
        ReturnCable,
        [DefaultLocalizeValue("Return cable name")]
        ReturnCable_Name,
        [DefaultLocalizeValue("Rip")]
        Rip,
        [DefaultLocalizeValue("Room fire zone structure")]
        RoomFireZoneStructure,
        [DefaultLocalizeValue("Room props")]
        Room_Props,
        /// <summary>
        /// Value 503, and one argument closes the text, for example "Rsis name 1".
        /// </summary>
        [DefaultLocalizeValue("Rsis name {0}")]
        RsisName,
        [DefaultLocalizeValue("Same cable return")]
        SameCableReturn,
        [DefaultLocalizeValue("Sca")]
        Sca,
        [DefaultLocalizeValue("Schema element type")]
        SchemaElementType,
        [DefaultLocalizeValue("Schema link type")]
        SchemaLinkType,
        [DefaultLocalizeValue("Security cameras")]
        SecurityCameras,
        [DefaultLocalizeValue("Select camera direction on plan")]
        SelectCameraDirectionOnPlan,
        [DefaultLocalizeValue("Select direction of view camera")]
        SelectDirectionOfViewCamera,
        /// <summary>
        /// Value 511, and one argument such as 2 gives "Select opposite sensors 2".
        /// </summary>
        [DefaultLocalizeValue("Select opposite sensors {0}")]
        SelectOppositeSensors,
        [DefaultLocalizeValue("Serial")]
        Serial,
        [DefaultLocalizeValue("Serial connection count")]
        SerialConnectionCount,
        [DefaultLocalizeValue("Serve box devices")]
        ServeBoxDevices,
        [DefaultLocalizeValue("Serve trains container")]
        ServeTrainsContainer,
        [DefaultLocalizeValue("Shell checks")]
        ShellChecks,
        [DefaultLocalizeValue("Shelve splitter")]
        ShelveSplitter,
        [DefaultLocalizeValue("Short circuit protection device name")]
        ShortCircuitProtectionDeviceName,
        [DefaultLocalizeValue("Show editable zone")]
        ShowEditableZone,
        [DefaultLocalizeValue("Show sound zone")]
        ShowSoundZone,
        /// <summary>
        /// SideA and SideB are values 521 and 522, and both are plain texts.
        /// </summary>
        [DefaultLocalizeValue("Side A")]
        SideA,
        [DefaultLocalizeValue("Side B")]
        SideB,
        /// <summary>
        /// SizeByZoneRectCeiling and SizeByZoneRectUnderside sort before SizeByZonesRect because
        /// 'R' (0x52) is below 's' (0x73).
        /// </summary>
        [DefaultLocalizeValue("Size by zone rect ceiling")]
        SizeByZoneRectCeiling,
        [DefaultLocalizeValue("Size by zone rect underside")]
        SizeByZoneRectUnderside,
        [DefaultLocalizeValue("Size by zones rect")]
        SizeByZonesRect,
        [DefaultLocalizeValue("Slot")]
        Slot,
        [DefaultLocalizeValue("Slot number")]
        SlotNumber,
        [DefaultLocalizeValue("Slot property name")]
        SlotPropertyName,
        [DefaultLocalizeValue("Slot socket")]
        SlotSocket,
        [DefaultLocalizeValue("Slot socket name 2")]
        SlotSocketName_2,
        [DefaultLocalizeValue("Slot socket number")]
        SlotSocketNumber,
        [DefaultLocalizeValue("Slot sokets")]
        SlotSokets,
        [DefaultLocalizeValue("Socket")]
        Socket,
        [DefaultLocalizeValue("Socket name name")]
        SocketName_Name,
        /// <summary>
        /// Sound3m (535) and SoundAt3MLine, SoundL, SoundMax and SoundSum below are separate from
        /// the later Sound_ keys. Sound_SUM and SoundSum read alike but stay distinct members with
        /// separate texts.
        /// </summary>
        [DefaultLocalizeValue("Sound 3 m")]
        Sound3m,
        [DefaultLocalizeValue("Sound 3 m description")]
        Sound3mDescription,
        [DefaultLocalizeValue("Sound amplifier")]
        SoundAmplifier,
        [DefaultLocalizeValue("Sound at 3 M line")]
        SoundAt3MLine,
        [DefaultLocalizeValue("Sound L")]
        SoundL,
        [DefaultLocalizeValue("Sound level")]
        SoundLevel,
        /// <summary>
        /// Value 541 with one argument, so 85 gives "Sound level tooltip 85".
        /// </summary>
        [DefaultLocalizeValue("Sound level tooltip {0}")]
        SoundLevelTooltip,
        [DefaultLocalizeValue("Sound loss U")]
        SoundLossU,
        [DefaultLocalizeValue("Sound loss U description")]
        SoundLossUDescription,
        [DefaultLocalizeValue("Sound max")]
        SoundMax,
        [DefaultLocalizeValue("Sound max description")]
        SoundMaxDescription,
        [DefaultLocalizeValue("Sound sum")]
        SoundSum,
        [DefaultLocalizeValue("Sound sum description")]
        SoundSumDescription,
        /// <summary>
        /// The Sound_ keys sort after SoundSumDescription because '_' is above every capital letter
        /// used after "Sound".
        /// </summary>
        [DefaultLocalizeValue("Sound L segment")]
        Sound_L_Segment,
        [DefaultLocalizeValue("Sound pressure")]
        Sound_Pressure,
        /// <summary>
        /// Sound_Pressure2 precedes Sound_Pressure_Description because '2' (0x32) sorts before '_'.
        /// </summary>
        [DefaultLocalizeValue("Sound pressure 2")]
        Sound_Pressure2,
        [DefaultLocalizeValue("Sound pressure description")]
        Sound_Pressure_Description,
        [DefaultLocalizeValue("Sound SUM")]
        Sound_SUM,
        [DefaultLocalizeValue("Sound zone")]
        Sound_Zone,
        [DefaultLocalizeValue("Stand by or consumption")]
        StandByOrConsumption,
        [DefaultLocalizeValue("Standard ops description")]
        StandardOpsDescription,
        [DefaultLocalizeValue("Static view category")]
        StaticViewCategory,
        [DefaultLocalizeValue("Storage battery")]
        StorageBattery,
        [DefaultLocalizeValue("Storage battery category 01")]
        StorageBatteryCategory01,
        [DefaultLocalizeValue("Storage battery description")]
        StorageBatteryDescription,
        [DefaultLocalizeValue("String max sound level")]
        StringMaxSoundLevel,
        [DefaultLocalizeValue("String min sound level")]
        StringMinSoundLevel,
        [DefaultLocalizeValue("String ops sound map level")]
        StringOpsSoundMapLevel,
        [DefaultLocalizeValue("String ops volume field")]
        StringOpsVolumeField,
        [DefaultLocalizeValue("String ops volume grid")]
        StringOpsVolumeGrid,
        [DefaultLocalizeValue("String ops volume legend")]
        StringOpsVolumeLegend,
        /// <summary>
        /// Value 566, and one argument completes the text, for example "Supplying equipment 3".
        /// </summary>
        [DefaultLocalizeValue("Supplying equipment {0}")]
        SupplyingEquipment,
        [DefaultLocalizeValue("System control access device")]
        SystemControlAccessDevice,
        [DefaultLocalizeValue("System control access device description")]
        SystemControlAccessDeviceDescription,
        [DefaultLocalizeValue("TID command select notifiers")]
        TID_COMMAND_SELECT_NOTIFIERS,
        [DefaultLocalizeValue("TID common sound value")]
        TID_COMMON_SOUND_VALUE,
        [DefaultLocalizeValue("TID common sound value fading")]
        TID_COMMON_SOUND_VALUE_FADING,
        [DefaultLocalizeValue("TID common sound value group")]
        TID_COMMON_SOUND_VALUE_GROUP,
        [DefaultLocalizeValue("TID MAX sound value")]
        TID_MAX_SOUND_VALUE,
        [DefaultLocalizeValue("TID OPS camera accessories")]
        TID_OPS_CAMERA_ACCESSORIES,
        [DefaultLocalizeValue("TID OPS emitter length")]
        TID_OPS_EMITTER_LENGTH,
        [DefaultLocalizeValue("TID OPS objective lens")]
        TID_OPS_OBJECTIVE_LENS,
        [DefaultLocalizeValue("TID OPS sound emitter cone angle prop descr")]
        TID_OPS_SOUND_EMITTER_CONE_ANGLE_PROP_DESCR,
        [DefaultLocalizeValue("TID title emitter cone angle")]
        TID_TITLE_EMITTER_CONE_ANGLE,
        [DefaultLocalizeValue("TID virtual notifier")]
        TID_VIRTUAL_NOTIFIER,
        [DefaultLocalizeValue("TID virtual notifier prop notifier")]
        TID_VIRTUAL_NOTIFIER_PROP_NOTIFIER,
        [DefaultLocalizeValue("TID virtual notifier sound calculation prop descr")]
        TID_VIRTUAL_NOTIFIER_SOUND_CALCULATION_PROP_DESCR,
        [DefaultLocalizeValue("Tab calc ops")]
        Tab_CalcOps,
        [DefaultLocalizeValue("Through addressing")]
        ThroughAddressing,
        [DefaultLocalizeValue("Throughaddressing name")]
        Throughaddressing_Name,
        /// <summary>
        /// TooltipMountHeight, TooltipRecipient and Tooltip_ControlDevice (585 to 587) each take
        /// one argument. The underscore form sorts last because '_' is above 'M' and 'R'.
        /// </summary>
        [DefaultLocalizeValue("Tooltip mount height {0}")]
        TooltipMountHeight,
        [DefaultLocalizeValue("Tooltip recipient {0}")]
        TooltipRecipient,
        [DefaultLocalizeValue("Tooltip control device {0}")]
        Tooltip_ControlDevice,
        [DefaultLocalizeValue("Total complex")]
        TotalComplex,
        [DefaultLocalizeValue("Train")]
        Train,
        [DefaultLocalizeValue("Train and zone code type")]
        TrainAndZoneCodeType,
        /// <summary>
        /// TrainNumber and Train_Number_For_Marking are separate keys. The underscore form sorts
        /// after TrainTyp because '_' is above every capital letter.
        /// </summary>
        [DefaultLocalizeValue("Train number")]
        TrainNumber,
        [DefaultLocalizeValue("Train or sound zone")]
        TrainOrSoundZone,
        [DefaultLocalizeValue("Train purposes")]
        TrainPurposes,
        [DefaultLocalizeValue("Train splitter")]
        TrainSplitter,
        [DefaultLocalizeValue("Train typ")]
        TrainTyp,
        [DefaultLocalizeValue("Train number for marking")]
        Train_Number_For_Marking,
        [DefaultLocalizeValue("Ts train name")]
        TsTrainName,
        [DefaultLocalizeValue("Twin install method")]
        TwinInstallMethod,
        [DefaultLocalizeValue("Type")]
        Type,
        [DefaultLocalizeValue("Type object name")]
        TypeObject_Name,
        [DefaultLocalizeValue("U values")]
        UValues,
        [DefaultLocalizeValue("U values description")]
        UValuesDescription,
        /// <summary>
        /// UZD_3M at 603 starts a run of UZD_ keys, and UZD_3M2 and UZD_3M_Description follow by
        /// the digit-before-underscore rule. The run ends with UZD_Supportall_Vertex before
        /// UgoObject, since capital Z sorts below lowercase g.
        /// </summary>
        [DefaultLocalizeValue("UZD 3 M")]
        UZD_3M,
        [DefaultLocalizeValue("UZD 3 M 2")]
        UZD_3M2,
        [DefaultLocalizeValue("UZD 3 M description")]
        UZD_3M_Description,
        [DefaultLocalizeValue("UZD description")]
        UZD_Description,
        [DefaultLocalizeValue("UZD MAX")]
        UZD_MAX,
        [DefaultLocalizeValue("UZD MAX description")]
        UZD_MAX_Description,
        [DefaultLocalizeValue("UZD SUM")]
        UZD_SUM,
        [DefaultLocalizeValue("UZD SUM description")]
        UZD_SUM_Description,
        [DefaultLocalizeValue("UZD segment")]
        UZD_Segment,
        /// <summary>
        /// UZD_Segment_L_Loss and UZD_Segment_L_Loss2 are separate plain texts, as are UZD_Segment
        /// and UZD_Segment_Loss around them.
        /// </summary>
        [DefaultLocalizeValue("UZD segment L loss")]
        UZD_Segment_L_Loss,
        [DefaultLocalizeValue("UZD segment L loss 2")]
        UZD_Segment_L_Loss2,
        [DefaultLocalizeValue("UZD segment loss")]
        UZD_Segment_Loss,
        [DefaultLocalizeValue("UZD supportall vertex")]
        UZD_Supportall_Vertex,
        [DefaultLocalizeValue("Ugo object ops linear fps complex title")]
        UgoObject_OpsLinearFpsComplex_Title,
        /// <summary>
        /// UnknowReferenceTableMessage (617) takes one argument and UnknowReferenceTableParam (618)
        /// takes two. Passing "T1" and "p" to the latter yields "Unknow reference table param T1
        /// p".
        /// </summary>
        [DefaultLocalizeValue("Unknow reference table message {0}")]
        UnknowReferenceTableMessage,
        [DefaultLocalizeValue("Unknow reference table param {0} {1}")]
        UnknowReferenceTableParam,
        [DefaultLocalizeValue("Use together")]
        UseTogether,
        [DefaultLocalizeValue("Use together with")]
        UseTogetherWith,
        [DefaultLocalizeValue("User multi letter code")]
        UserMultiLetterCode,
        [DefaultLocalizeValue("Vertical field of view angle")]
        VerticalFieldOfViewAngle,
        [DefaultLocalizeValue("Video device")]
        VideoDevice,
        [DefaultLocalizeValue("Video objective")]
        VideoObjective,
        [DefaultLocalizeValue("Video observation")]
        VideoObservation,
        [DefaultLocalizeValue("Video resolution")]
        VideoResolution,
        [DefaultLocalizeValue("Video surveillance text")]
        VideoSurveillanceText,
        /// <summary>
        /// Voltage loss appears under four keys: VoltageLoss, VoltageLossPercent and their _Name
        /// variants. The _Name forms sort after the plain ones because '_' is above the capital
        /// letters that follow.
        /// </summary>
        [DefaultLocalizeValue("Voltage loss")]
        VoltageLoss,
        [DefaultLocalizeValue("Voltage loss percent")]
        VoltageLossPercent,
        [DefaultLocalizeValue("Voltage loss percent name")]
        VoltageLossPercent_Name,
        [DefaultLocalizeValue("Voltage loss name")]
        VoltageLoss_Name,
        [DefaultLocalizeValue("What base is used text")]
        WhatBaseIsUsedText,
        [DefaultLocalizeValue("Wire common is own multi letter code")]
        WireCommon_IsOwnMultiLetterCode,
        [DefaultLocalizeValue("Wire common multi letter code")]
        WireCommon_MultiLetterCode,
        [DefaultLocalizeValue("Without return")]
        WithoutReturn,
        [DefaultLocalizeValue("Working hours alarm")]
        WorkingHoursAlarm,
        [DefaultLocalizeValue("Working hours stand by")]
        WorkingHoursStandBy,
        /// <summary>
        /// Value 638 with one argument, so 12 gives "Wrong import connection dev N ad 12".
        /// </summary>
        [DefaultLocalizeValue("Wrong import connection dev N ad {0}")]
        WrongImportConnectionDevNAd,
        [DefaultLocalizeValue("Zone name")]
        ZoneName,
        [DefaultLocalizeValue("Zone radius")]
        ZoneRadius,
        /// <summary>
        /// ZzCatObjectLibOpsVisual00046 (641) is the last key that starts with a capital Latin
        /// letter, and its digits belong only to the text.
        /// </summary>
        [DefaultLocalizeValue("Zz cat object lib ops visual 00046")]
        ZzCatObjectLibOpsVisual00046,
        /// <summary>
        /// _207_NOTIFIERS (642) and _318_SECURITY_CAMERAS (643) start with an underscore, which
        /// sorts after every capital letter and before every lowercase one. So they sit between the
        /// Zz key and cCategoryAnnunciators.
        /// </summary>
        [DefaultLocalizeValue("207 notifiers")]
        _207_NOTIFIERS,
        [DefaultLocalizeValue("318 security cameras")]
        _318_SECURITY_CAMERAS,
        /// <summary>
        /// Value 644, where lowercase-led names begin, and the k-prefixed keys after it run to 656.
        /// Their texts still begin with a capital, as in "C category annunciators".
        /// </summary>
        [DefaultLocalizeValue("C category annunciators")]
        cCategoryAnnunciators,
        /// <summary>
        /// kAddressTrainNumber and kTrainNumber are keys separate from AddressTrainNumber and
        /// TrainNumber. Their texts differ from those by the leading "K".
        /// </summary>
        [DefaultLocalizeValue("K address train number")]
        kAddressTrainNumber,
        [DefaultLocalizeValue("K batteries count")]
        kBatteriesCount,
        [DefaultLocalizeValue("K control device name")]
        kControlDeviceName,
        [DefaultLocalizeValue("K control device number")]
        kControlDeviceNumber,
        /// <summary>
        /// The _plural ending in kIpVideoDevicesName_plural and
        /// kVideosurveillaceDevicesSpecification_plural is part of the key only. Each is one fixed
        /// text with no placeholder, so the text itself does not vary with any count.
        /// </summary>
        [DefaultLocalizeValue("K ip video devices name plural")]
        kIpVideoDevicesName_plural,
        [DefaultLocalizeValue("K objective lens")]
        kObjectiveLens,
        [DefaultLocalizeValue("K slave train label")]
        kSlaveTrainLabel,
        [DefaultLocalizeValue("K slave train number")]
        kSlaveTrainNumber,
        [DefaultLocalizeValue("K train number")]
        kTrainNumber,
        [DefaultLocalizeValue("K video device in spec")]
        kVideoDeviceInSpec,
        [DefaultLocalizeValue("K videosurveillace devices specification plural")]
        kVideosurveillaceDevicesSpecification_plural,
        [DefaultLocalizeValue("K videosurveillance")]
        kVideosurveillance,
        /// <summary>
        /// Value 657 starts the Cyrillic-named keys, whose default texts are Russian. With no
        /// loaded translation these show in Russian, while the keys above fall back to English.
        /// </summary>
        [DefaultLocalizeValue("Автоматы защиты")]
        АвтоматыЗащиты,
        [DefaultLocalizeValue("Адрес")]
        Адрес,
        /// <summary>
        /// Алгоритм_А, Алгоритм_Б and Алгоритм_В have values 659, 660 and 661. Their order follows
        /// the code points of the final Cyrillic letter.
        /// </summary>
        [DefaultLocalizeValue("Алгоритм А")]
        Алгоритм_А,
        [DefaultLocalizeValue("Алгоритм Б")]
        Алгоритм_Б,
        [DefaultLocalizeValue("Алгоритм В")]
        Алгоритм_В,
        [DefaultLocalizeValue("БВI 130")]
        БВI_130,
        [DefaultLocalizeValue("БВI 630")]
        БВI_630,
        [DefaultLocalizeValue("Буквенный код")]
        БуквенныйКод,
        [DefaultLocalizeValue("Видео наблюдение")]
        ВидеоНаблюдение,
        [DefaultLocalizeValue("Видеокамера наблюдения")]
        ВидеокамераНаблюдения,
        [DefaultLocalizeValue("Видеокамера стационарная")]
        ВидеокамераСтационарная,
        [DefaultLocalizeValue("Видеоквадратор")]
        Видеоквадратор,
        [DefaultLocalizeValue("Видеосплиттер")]
        Видеосплиттер,
        [DefaultLocalizeValue("Вода газ")]
        ВодаГаз,
        [DefaultLocalizeValue("Вся комната")]
        Вся_комната,
        [DefaultLocalizeValue("Датчик охранный")]
        Датчик_охранный,
        [DefaultLocalizeValue("Датчик тип датчика")]
        ДатчикТипДатчика,
        [DefaultLocalizeValue("Датчики пожарной сигнализации")]
        ДатчикиПожарнойСигнализации,
        [DefaultLocalizeValue("Доводчик")]
        Доводчик,
        [DefaultLocalizeValue("Доводчик двери")]
        Доводчик_двери,
        /// <summary>
        /// ЗВОПС (677) comes before ЗаданАдресРучной because capitals precede lowercase in the
        /// Cyrillic range as in the Latin one. Its text uses a single capital, unlike the name.
        /// </summary>
        [DefaultLocalizeValue("Звопс")]
        ЗВОПС,
        [DefaultLocalizeValue("Задан адрес ручной")]
        ЗаданАдресРучной,
        [DefaultLocalizeValue("Задвижка")]
        Задвижка,
        [DefaultLocalizeValue("Замок")]
        Замок,
        [DefaultLocalizeValue("Замок электромеханический")]
        Замок_электромеханический,
        [DefaultLocalizeValue("Защита КЗ")]
        ЗащитаКЗ,
        [DefaultLocalizeValue("Зона расстановщика")]
        Зона_расстановщика,
        /// <summary>
        /// ИО_Охранный_магнитоконтактный_наружный_ОПС precedes Извещатели because capital О sorts
        /// before lowercase з. Its text keeps both all-caps parts.
        /// </summary>
        [DefaultLocalizeValue("ИО охранный магнитоконтактный наружный ОПС")]
        ИО_Охранный_магнитоконтактный_наружный_ОПС,
        [DefaultLocalizeValue("Извещатели")]
        Извещатели,
        [DefaultLocalizeValue("Извещатель пожарный")]
        ИзвещательПожарный,
        [DefaultLocalizeValue("Излучатель")]
        Излучатель,
        [DefaultLocalizeValue("Имя сигнала")]
        ИмяСигнала,
        [DefaultLocalizeValue("Калитка С приводом")]
        КалиткаСПриводом,
        [DefaultLocalizeValue("Камера")]
        Камера,
        [DefaultLocalizeValue("Камера видеонаблюдения")]
        Камера_видеонаблюдения,
        [DefaultLocalizeValue("Клапан вентиляции")]
        КлапанВентиляции,
        [DefaultLocalizeValue("Клапан дымоудаления")]
        КлапанДымоудаления,
        [DefaultLocalizeValue("Клапан обратный")]
        КлапанОбратный,
        [DefaultLocalizeValue("Клапан огнезадерживающий")]
        КлапанОгнезадерживающий,
        [DefaultLocalizeValue("Клапан противопожарный")]
        КлапанПротивопожарный,
        [DefaultLocalizeValue("Кнопка для прохода наружу")]
        Кнопка_для_прохода_наружу,
        [DefaultLocalizeValue("Комбинированный")]
        Комбинированный,
        [DefaultLocalizeValue("Контроллер")]
        Контроллер,
        [DefaultLocalizeValue("Контрольно индикаторная")]
        КонтрольноИндикаторная,
        [DefaultLocalizeValue("Коробка распаячная")]
        Коробка_распаячная,
        /// <summary>
        /// Линейный_ОПС_424 and Линейный_ОПС_425 have values 702 and 703, and their numbers belong
        /// only to names and texts.
        /// </summary>
        [DefaultLocalizeValue("Линейный ОПС 424")]
        Линейный_ОПС_424,
        [DefaultLocalizeValue("Линейный ОПС 425")]
        Линейный_ОПС_425,
        [DefaultLocalizeValue("Линейный извещатель")]
        ЛинейныйИзвещатель,
        [DefaultLocalizeValue("Логический адрес")]
        ЛогическийАдрес,
        [DefaultLocalizeValue("Методика расчёта")]
        Методика_расчёта,
        [DefaultLocalizeValue("Мониторинг извещателей")]
        МониторингИзвещателей,
        [DefaultLocalizeValue("На части")]
        На_части,
        [DefaultLocalizeValue("Настройки схемы")]
        Настройки_схемы,
        [DefaultLocalizeValue("Нет")]
        Нет,
        [DefaultLocalizeValue("Номер поезда для маркировки")]
        НомерПоездаДляМаркировки,
        [DefaultLocalizeValue("Обратный клапан")]
        ОбратныйКлапан,
        [DefaultLocalizeValue("Общие")]
        Общие,
        [DefaultLocalizeValue("Объект охраны")]
        ОбъектОхраны,
        [DefaultLocalizeValue("Огнезадерживающий клапан")]
        ОгнезадерживающийКлапан,
        [DefaultLocalizeValue("Оконечное устройство")]
        ОконечноеУстройство,
        [DefaultLocalizeValue("Оконечное шлейфовое")]
        ОконечноеШлейфовое,
        [DefaultLocalizeValue("Оповещатель О")]
        ОповещательО,
        [DefaultLocalizeValue("Оповещатель сирена")]
        ОповещательСирена,
        [DefaultLocalizeValue("Опускание лифтов")]
        ОпусканиеЛифтов,
        [DefaultLocalizeValue("Опцию этой комнате")]
        ОпциюЭтойКомнате,
        [DefaultLocalizeValue("Отводчик двери")]
        ОтводчикДвери,
        [DefaultLocalizeValue("Отчет po E")]
        Отчет_PoE,
        [DefaultLocalizeValue("Отчеты")]
        Отчеты,
        /// <summary>
        /// Within the Охрана_ keys, all-caps words sort ahead of mixed-case ones at the same
        /// position, so the ПКИ_ОПТИКО entries come before ПКИ_ОптикоЭлектронный, and ПКИ comes
        /// before ПКП.
        /// </summary>
        [DefaultLocalizeValue("Охрана ПКИ ОПТИКО линейный пассивынй")]
        Охрана_ПКИ_ОПТИКО_линейный_пассивынй,
        [DefaultLocalizeValue("Охрана ПКИ ОПТИКО поверхностный пассивный")]
        Охрана_ПКИ_ОПТИКО_поверхностный_пассивный,
        [DefaultLocalizeValue("Охрана ПКИ оптико электронный пассивный объемный")]
        Охрана_ПКИ_ОптикоЭлектронный_пассивный_объемный,
        [DefaultLocalizeValue("Охрана ПКП магнитоконтактный открываемый")]
        Охрана_ПКП_Магнитоконтактный_открываемый,
        [DefaultLocalizeValue("Охрана ПКП омический")]
        Охрана_ПКП_Омический,
        [DefaultLocalizeValue("Охрана ПКП пьезоэлектрический")]
        Охрана_ПКП_Пьезоэлектрический,
        [DefaultLocalizeValue("Охрана ПКП тревожная кнопка ручная")]
        Охрана_ПКП_Тревожная_кнопка_ручная,
        [DefaultLocalizeValue("Охрана пультовая концевой наружный")]
        Охрана_Пультовая_Концевой_наружный,
        [DefaultLocalizeValue("Охрана пультовая ультразвуковой")]
        Охрана_Пультовая_Ультразвуковой,
        /// <summary>
        /// ПУиО (734) sorts before ПанельАдресномодульная because capital У has a lower code than
        /// lowercase а.
        /// </summary>
        [DefaultLocalizeValue("П уи О")]
        ПУиО,
        [DefaultLocalizeValue("Панель адресномодульная")]
        ПанельАдресномодульная,
        [DefaultLocalizeValue("Параметры свой объект zone designing")]
        ПараметрыСвойОбъектZoneDesigning,
        [DefaultLocalizeValue("Питание")]
        Питание,
        [DefaultLocalizeValue("Подача воды И газа")]
        ПодачаВодыИГаза,
        [DefaultLocalizeValue("Подъем опускание")]
        ПодъемОпускание,
        [DefaultLocalizeValue("Пожарная тревога")]
        Пожарная_тревога,
        /// <summary>
        /// The Пожарный_ keys, values 741 to 749, are all plain texts, and their names and texts
        /// share the same words with underscores turned into spaces.
        /// </summary>
        [DefaultLocalizeValue("Пожарный адрессируемый ручной")]
        Пожарный_Адрессируемый_Ручной,
        [DefaultLocalizeValue("Пожарный газовый")]
        Пожарный_Газовый,
        [DefaultLocalizeValue("Пожарный дымовой адрессируемый")]
        Пожарный_Дымовой_Адрессируемый,
        [DefaultLocalizeValue("Пожарный затвор светов")]
        Пожарный_ЗатворСветов,
        [DefaultLocalizeValue("Пожарный пламени")]
        Пожарный_Пламени,
        [DefaultLocalizeValue("Пожарный сирена")]
        Пожарный_Сирена,
        [DefaultLocalizeValue("Пожарный сцветом светозвуковой")]
        Пожарный_СцветомСветозвуковой,
        [DefaultLocalizeValue("Пожарный тепловой адрессируемый")]
        Пожарный_Тепловой_Адрессируемый,
        [DefaultLocalizeValue("Пожарный указатель")]
        Пожарный_Указатель,
        [DefaultLocalizeValue("Позиция В логическома адресация")]
        ПозицияВЛогическомаАдресация,
        [DefaultLocalizeValue("Показать панель наблюдения видеокамерами")]
        ПоказатьПанельНаблюденияВидеокамерами,
        [DefaultLocalizeValue("Портовое подключение")]
        ПортовоеПодключение,
        [DefaultLocalizeValue("Прибор")]
        Прибор,
        [DefaultLocalizeValue("Привод")]
        Привод,
        [DefaultLocalizeValue("Приемник")]
        Приемник,
        [DefaultLocalizeValue("Противопожарная зона")]
        ПротивопожарнаяЗона,
        /// <summary>
        /// Пустой and ПустойПрибор are separate keys with values 757 and 758. The shorter name
        /// comes first because it is a prefix of the longer one.
        /// </summary>
        [DefaultLocalizeValue("Пустой")]
        Пустой,
        [DefaultLocalizeValue("Пустой прибор")]
        ПустойПрибор,
        [DefaultLocalizeValue("РИП")]
        РИП,
        /// <summary>
        /// СКЗД and СКУД come first among the С-initial keys because their capital second letters
        /// sort below the lowercase letters of Системы_ and the names after it. Their texts use a
        /// single capital.
        /// </summary>
        [DefaultLocalizeValue("Скзд")]
        СКЗД,
        [DefaultLocalizeValue("Скуд")]
        СКУД,
        [DefaultLocalizeValue("Системы видеонаблюдения")]
        Системы_видеонаблюдения,
        [DefaultLocalizeValue("Системы контроля управления доступом")]
        Системы_контроля_управления_доступом,
        [DefaultLocalizeValue("Слот")]
        Слот,
        [DefaultLocalizeValue("Слот сокет")]
        СлотСокет,
        [DefaultLocalizeValue("Собственный буквенный код")]
        СобственныйБуквенныйКод,
        [DefaultLocalizeValue("Создать")]
        Создать,
        [DefaultLocalizeValue("Сортировка по зонам")]
        Сортировка_по_зонам,
        [DefaultLocalizeValue("Сортировка по пожарным зонам")]
        Сортировка_по_пожарным_зонам,
        [DefaultLocalizeValue("Сортировка по помещениям")]
        Сортировка_по_помещениям,
        [DefaultLocalizeValue("Схема набора")]
        СхемаНабора,
        [DefaultLocalizeValue("Считыватель на вход")]
        Считыватель_на_вход,
        [DefaultLocalizeValue("Считыватель на выход")]
        Считыватель_на_выход,
        [DefaultLocalizeValue("ТВ наблюдение")]
        ТВНаблюдение,
        [DefaultLocalizeValue("Таблица расчета зон обзора видеокамер")]
        Таблица_расчета_зон_обзора_видеокамер,
        [DefaultLocalizeValue("Таблицы")]
        Таблицы,
        [DefaultLocalizeValue("Тип рабочей зоны")]
        Тип_рабочей_зоны,
        [DefaultLocalizeValue("Тип подключения")]
        ТипПодключения,
        [DefaultLocalizeValue("Тип сигнала")]
        ТипСигнала,
        [DefaultLocalizeValue("Тип устройства")]
        ТипУстройства,
        /// <summary>
        /// Value 781, and one of only two Cyrillic-named keys with a placeholder; the other is
        /// ЧислоНагружаемыхУстройств (792). In both, the formatted value is appended after the
        /// Russian words.
        /// </summary>
        [DefaultLocalizeValue("Тип шлейфа наименование устройства {0}")]
        ТипШлейфаНаименованиеУстройства,
        [DefaultLocalizeValue("Турникет")]
        Турникет,
        [DefaultLocalizeValue("Управление замком")]
        УправлениеЗамком,
        /// <summary>
        /// Уровень_звука__ДБ_А_ ends with an underscore and has a double one inside. Neither shows
        /// in its text, which uses single spaces.
        /// </summary>
        [DefaultLocalizeValue("Уровень звука ДБ А")]
        Уровень_звука__ДБ_А_,
        [DefaultLocalizeValue("Установка оборудования")]
        УстановкаОборудования,
        [DefaultLocalizeValue("Устройство")]
        Устройство,
        [DefaultLocalizeValue("Устройство управления дополнительное")]
        Устройство_управления_дополнительное,
        [DefaultLocalizeValue("Устройство видеонаблюдения")]
        УстройствоВидеонаблюдения,
        [DefaultLocalizeValue("Устройство выдвижного ограждения")]
        УстройствоВыдвижногоОграждения,
        [DefaultLocalizeValue("Устройство перекрытия подачи водыили газа")]
        УстройствоПерекрытияПодачиВодыилиГаза,
        [DefaultLocalizeValue("Худший оповещатель")]
        Худший_оповещатель,
        /// <summary>
        /// With one argument such as 5, the formatted text is the Russian words followed by " 5".
        /// Calling string.Format with no argument throws, because {0} has nothing to bind to.
        /// </summary>
        [DefaultLocalizeValue("Число нагружаемых устройств {0}")]
        ЧислоНагружаемыхУстройств,
        [DefaultLocalizeValue("Шаг высоты установки")]
        ШагВысотыУстановки,
        [DefaultLocalizeValue("Шины данных")]
        ШиныДанных,
        /// <summary>
        /// Шкаф_513 sorts before Шкаф_версия_512 because digits have lower codes than Cyrillic
        /// letters, so 513 precedes 512 here. Their values are 795 and 796.
        /// </summary>
        [DefaultLocalizeValue("Шкаф 513")]
        Шкаф_513,
        [DefaultLocalizeValue("Шкаф версия 512")]
        Шкаф_версия_512,
        [DefaultLocalizeValue("Шкафадресный ШПС")]
        ШкафадресныйШПС,
        [DefaultLocalizeValue("Шлагбаум")]
        Шлагбаум,
        [DefaultLocalizeValue("Щит управления")]
        ЩитУправления,
        /// <summary>
        /// Value 800, the last Cyrillic-named key. Any Cyrillic-named key added in order would land
        /// above the two CJK keys and shift them both.
        /// </summary>
        [DefaultLocalizeValue("Электрическое подключение")]
        ЭлектрическоеПодключение,
        /// <summary>
        /// The two CJK-named keys (801 and 802) end the enum because their code points exceed every
        /// Cyrillic and Latin letter. Their default texts are Chinese with a Latin "quad" suffix,
        /// matching the _Quad at the end of their names.
        /// </summary>
        [DefaultLocalizeValue("显示视频观察窗口 quad")]
        显示视频观察窗口_Quad,
        /// <summary>
        /// Last member, value 802. Adding a key after it leaves every existing value unchanged,
        /// unlike an insertion anywhere above that keeps the ordinal order.
        /// </summary>
        [DefaultLocalizeValue("显示通报器列表 quad")]
        显示通报器列表_Quad,
    }
}
