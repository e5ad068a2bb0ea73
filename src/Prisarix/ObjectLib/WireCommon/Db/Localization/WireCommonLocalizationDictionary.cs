/*
 * Holds the keys and built-in texts of the wire-common dictionary, so code elsewhere names a
 * display string by enum member rather than by a literal. Two attributes carry all the meaning:
 * LocalizationEnum ties the whole type to one dictionary name, and each DefaultLocalizeValue gives
 * one member its text. There are 2,330 members, numbered from A at 0 to MinLoadSectionIsFind at
 * 2329, so inserting or removing a line in the middle changes the number of every member below it.
 * The list is mostly in sort order, with short runs placed elsewhere. Many texts repeat under
 * different keys, and some keys differ from each other only in letter case or a trailing
 * underscore.
 */
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.Localization
{
    /// <summary>
    /// Display texts looked up through LocalizationManager: each member is a key, and its
    /// DefaultLocalizeValue is the text shown until a loaded translation for the dictionary named
    /// in LocalizationEnum replaces it. Members have no explicit values, so each number follows its
    /// position; texts ending in {n} placeholders are format strings whose callers pass that many
    /// arguments.
    /// </summary>
    [LocalizationEnum("WireCommonLocalizationDictionary")]
    public enum WireCommonLocalizationDictionary
    {
        /// <summary>
        /// First member, so its value is 0. That is also the value of
        /// default(WireCommonLocalizationDictionary) and of any field of this type that is never
        /// assigned, so such a field names this key, with the text "A", rather than signalling that
        /// no key was chosen.
        /// </summary>
        [DefaultLocalizeValue("A")]
        A,
        /// <summary>
        /// Value 1. Each member is one more than the member before it, so a key inserted directly
        /// below this one would raise the value of every one of the 2,328 members that follow.
        /// </summary>
        [DefaultLocalizeValue("Additional cabel length")]
        ADDITIONAL_CABEL_LENGTH,
        /// <summary>
        /// ADD_SCHEMA is value 2 and ADD_SCHEMA_BACK, below it, is value 3. The two are separate
        /// keys, so a translation entered for one is not reused for the other even though the
        /// second text only appends "back".
        /// </summary>
        [DefaultLocalizeValue("ADD schema")]
        ADD_SCHEMA,
        [DefaultLocalizeValue("ADD schema back")]
        ADD_SCHEMA_BACK,
        /// <summary>
        /// Value 4. The routing state texts are spread out: NOT_ROUTED is 824 and ROUTED is 1021,
        /// because their place follows the sort order of their names, not their meaning.
        /// </summary>
        [DefaultLocalizeValue("ALL groups routed")]
        ALL_GROUPS_ROUTED,
        [DefaultLocalizeValue("Altitude")]
        ALTITUDE,
        [DefaultLocalizeValue("Angle")]
        ANGLE,
        [DefaultLocalizeValue("Approximate points count")]
        APPROXIMATE_POINTS_COUNT,
        [DefaultLocalizeValue("Approximate points length")]
        APPROXIMATE_POINTS_LENGTH,
        [DefaultLocalizeValue("Arech")]
        ARECH,
        /// <summary>
        /// Value 10. AutoCanalCount at value 47 has exactly the same default text, "Auto canal
        /// count". The two are still different keys, and a translator can give them different
        /// wording.
        /// </summary>
        [DefaultLocalizeValue("Auto canal count")]
        AUTO_CANAL_COUNT,
        /// <summary>
        /// Value 11. Its counterpart UnderPowerCable sits far below at 1358, because the
        /// upper-case-first ordering of this list puts names beginning "Ab" near the top and "Un"
        /// near the end.
        /// </summary>
        [DefaultLocalizeValue("Above power cable")]
        AbovePowerCable,
        [DefaultLocalizeValue("Absence")]
        Absence,
        [DefaultLocalizeValue("Absolute level")]
        AbsoluteLevel,
        [DefaultLocalizeValue("Acad description cable")]
        AcadDescriptionCable,
        /// <summary>
        /// AcadFilledIsolineComplex is 15 and AcadIsolineComplex and AcadIsolineEmergencyComplex
        /// follow at 16 and 17. None of the three texts has a placeholder, so they are used as they
        /// stand.
        /// </summary>
        [DefaultLocalizeValue("Acad filled isoline complex")]
        AcadFilledIsolineComplex,
        [DefaultLocalizeValue("Acad isoline complex")]
        AcadIsolineComplex,
        [DefaultLocalizeValue("Acad isoline emergency complex")]
        AcadIsolineEmergencyComplex,
        /// <summary>
        /// Value 18, with AcadUgoTypesGutterBolting at 19. The similar table titles
        /// SpecTableTitleGcFitting and SpecTableTitleGutterBolting are separate keys at 1219 and
        /// 1220.
        /// </summary>
        [DefaultLocalizeValue("Acad ugo types gc fitting")]
        AcadUgoTypesGcFitting,
        [DefaultLocalizeValue("Acad ugo types gutter bolting")]
        AcadUgoTypesGutterBolting,
        [DefaultLocalizeValue("Activnoje soprotivlenie dugi V pointe")]
        ActivnojeSoprotivlenieDugiVPointe,
        [DefaultLocalizeValue("Add")]
        Add,
        [DefaultLocalizeValue("Add acceesory")]
        AddAcceesory,
        [DefaultLocalizeValue("Add element")]
        AddElement,
        /// <summary>
        /// AddLen is value 24 and AddLengthNotSet value 25; neither text takes an argument, so
        /// neither needs a string.Format call.
        /// </summary>
        [DefaultLocalizeValue("Add len")]
        AddLen,
        [DefaultLocalizeValue("Add length not set")]
        AddLengthNotSet,
        [DefaultLocalizeValue("Add parts")]
        AddParts,
        /// <summary>
        /// Value 27. The text has one placeholder, so the caller supplies one value: formatting it
        /// with 5 gives "Add scs panel 5". With string.Format and no arguments, {0} has nothing to
        /// refer to and FormatException is thrown.
        /// </summary>
        [DefaultLocalizeValue("Add scs panel {0}")]
        AddScsPanel,
        [DefaultLocalizeValue("Aktivnoje soprotivlenie priamoj nulevoj P")]
        AktivnojeSoprotivleniePriamojNulevojP,
        [DefaultLocalizeValue("Aktivnoje soprotivlenie priamoj posledovatelnosti")]
        AktivnojeSoprotivleniePriamojPosledovatelnosti,
        [DefaultLocalizeValue("All device objects")]
        AllDeviceObjects,
        [DefaultLocalizeValue("All down segments grouped by db id text")]
        AllDownSegmentsGroupedByDbIdText,
        [DefaultLocalizeValue("All down segments text")]
        AllDownSegmentsText,
        [DefaultLocalizeValue("All segments grouped by db id text")]
        AllSegmentsGroupedByDbIdText,
        [DefaultLocalizeValue("All segments grouped by db id up text")]
        AllSegmentsGroupedByDbIdUpText,
        [DefaultLocalizeValue("All segments text")]
        AllSegmentsText,
        [DefaultLocalizeValue("All segments up text")]
        AllSegmentsUpText,
        /// <summary>
        /// AltitudeLeft is 37, followed by AltitudePlain 38, AltitudePlainBack 39 and AltitudeRight
        /// 40. The parallel VerticalSizePosition keys run from 1383 to 1386 in the same Left,
        /// Plain, PlainBack, Right order.
        /// </summary>
        [DefaultLocalizeValue("Altitude left")]
        AltitudeLeft,
        [DefaultLocalizeValue("Altitude plain")]
        AltitudePlain,
        [DefaultLocalizeValue("Altitude plain back")]
        AltitudePlainBack,
        [DefaultLocalizeValue("Altitude right")]
        AltitudeRight,
        /// <summary>
        /// Value 41. The single placeholder takes the first argument, so the value 3 produces
        /// "Anqaa 3".
        /// </summary>
        [DefaultLocalizeValue("Anqaa {0}")]
        Anqaa,
        /// <summary>
        /// Value 42. Area takes one argument ("Area 7" for 7), while AreaName directly below at 43
        /// is a plain text with no placeholder.
        /// </summary>
        [DefaultLocalizeValue("Area {0}")]
        Area,
        [DefaultLocalizeValue("Area name")]
        AreaName,
        /// <summary>
        /// Value 44. The shorter Auto key is separate from SetAutoMode and from AutoCableSection at
        /// 46, whose counterpart ManualCableSection is 755.
        /// </summary>
        [DefaultLocalizeValue("Auto")]
        Auto,
        [DefaultLocalizeValue("Auto attach objects to rooms")]
        AutoAttachObjectsToRooms,
        /// <summary>
        /// Value 46; its manual counterpart ManualCableSection is 755. Both texts are plain, with
        /// no placeholder.
        /// </summary>
        [DefaultLocalizeValue("Auto cable section")]
        AutoCableSection,
        /// <summary>
        /// Value 47, with the same default text as AUTO_CANAL_COUNT at 10. Code comparing members,
        /// not texts, sees them as different keys.
        /// </summary>
        [DefaultLocalizeValue("Auto canal count")]
        AutoCanalCount,
        [DefaultLocalizeValue("Auto sort")]
        AutoSort,
        [DefaultLocalizeValue("Auto update")]
        AutoUpdate,
        /// <summary>
        /// BUT_Remove is 50, BUT_Remove_all is 51 and BUT_Trace_ban is 52. The mixed case after the
        /// prefix is part of each name and has to be written exactly as here.
        /// </summary>
        [DefaultLocalizeValue("BUT remove")]
        BUT_Remove,
        [DefaultLocalizeValue("BUT remove all")]
        BUT_Remove_all,
        [DefaultLocalizeValue("BUT trace ban")]
        BUT_Trace_ban,
        [DefaultLocalizeValue("B тепл хар ка материала мм 4 к А 2 c")]
        B_Тепл_Хар_каМатериала_мм_4__кА_2_c__,
        /// <summary>
        /// Value 54. Related noise texts are EquivalentNoiseLevel_dBA at 429 and SoundLevel_dBA at
        /// 1209; each is its own key with its own text.
        /// </summary>
        [DefaultLocalizeValue("Background sound level d BA")]
        BackgroundSoundLevel_dBA,
        [DefaultLocalizeValue("Base level setting")]
        BaseLevelSetting,
        [DefaultLocalizeValue("Bend")]
        Bend,
        [DefaultLocalizeValue("Block parameters category")]
        BlockParametersCategory,
        [DefaultLocalizeValue("Board label")]
        BoardLabel,
        [DefaultLocalizeValue("Board position")]
        BoardPosition,
        [DefaultLocalizeValue("Box")]
        Box,
        /// <summary>
        /// Value 61. The quad-menu entry T_QUAD_MENU_BREAK_TRAIN at 1253 has a different text, "T
        /// quad menu break train", so the two do not share a translation.
        /// </summary>
        [DefaultLocalizeValue("Break train")]
        BreakTrain,
        [DefaultLocalizeValue("Brokers matter other")]
        BrokersMatterOther,
        /// <summary>
        /// Value 63. One placeholder, so the building identifier passed as the first argument is
        /// placed after "Building caption ".
        /// </summary>
        [DefaultLocalizeValue("Building caption {0}")]
        BuildingCaption,
        [DefaultLocalizeValue("Building mark name")]
        BuildingMarkName,
        /// <summary>
        /// Value 65. One placeholder; FloorRoomCollectionName at 515 has the same shape, with
        /// "Floor" instead of "Building".
        /// </summary>
        [DefaultLocalizeValue("Building room collection name {0}")]
        BuildingRoomCollectionName,
        [DefaultLocalizeValue("Bus boxes")]
        BusBoxes,
        [DefaultLocalizeValue("By lighting")]
        ByLighting,
        [DefaultLocalizeValue("By type")]
        ByType,
        /// <summary>
        /// Value 69. The name and the default text are both "CAB"; nothing else in this enum shares
        /// that text.
        /// </summary>
        [DefaultLocalizeValue("CAB")]
        CAB,
        [DefaultLocalizeValue("Cabele ectype")]
        CABELE_ECTYPE,
        [DefaultLocalizeValue("Cabel length")]
        CABEL_LENGTH,
        [DefaultLocalizeValue("Cabel type")]
        CABEL_TYPE,
        [DefaultLocalizeValue("Cabel unforseen coef")]
        CABEL_UNFORSEEN_COEF,
        /// <summary>
        /// CABLE_COUNT is 74 and CABLE_COUNTX is 75. Their texts differ only by the trailing x, so
        /// picking the wrong member shows the wrong label without any error.
        /// </summary>
        [DefaultLocalizeValue("Cable count")]
        CABLE_COUNT,
        [DefaultLocalizeValue("Cable countx")]
        CABLE_COUNTX,
        [DefaultLocalizeValue("Cable list")]
        CABLE_LIST,
        [DefaultLocalizeValue("Cable NUM")]
        CABLE_NUM,
        [DefaultLocalizeValue("Cable threads")]
        CABLE_THREADS,
        [DefaultLocalizeValue("Cael reference designation")]
        CAEL_REFERENCE_DESIGNATION,
        /// <summary>
        /// Value 80. CanalCount at 150 has the same text, "Canal count"; the upper-case and
        /// mixed-case forms are distinct members.
        /// </summary>
        [DefaultLocalizeValue("Canal count")]
        CANAL_COUNT,
        [DefaultLocalizeValue("Canal trace")]
        CANAL_TRACE,
        /// <summary>
        /// Value 82. Cancel at 160 has the same text; C# treats CANCEL and Cancel as two members
        /// because identifiers are case-sensitive, and any lookup by name must keep the case.
        /// </summary>
        [DefaultLocalizeValue("Cancel")]
        CANCEL,
        /// <summary>
        /// Value 83. One placeholder: passing "Walls" gives "Caption layer Walls".
        /// </summary>
        [DefaultLocalizeValue("Caption layer {0}")]
        CAPTION_LAYER,
        [DefaultLocalizeValue("Category cable")]
        CATEGORY_CABLE,
        [DefaultLocalizeValue("Category canal filling")]
        CATEGORY_CANAL_FILLING,
        [DefaultLocalizeValue("Category cordons")]
        CATEGORY_CORDONS,
        /// <summary>
        /// Value 87. The bracket shapes are split by sort order: LBracket is 667.
        /// </summary>
        [DefaultLocalizeValue("C bracket")]
        CBracket,
        /// <summary>
        /// Value 88, with CHARACTERISTIC_LAMP_HEIGHT at 89. Each text has exactly one placeholder,
        /// so each call passes one value.
        /// </summary>
        [DefaultLocalizeValue("Characteristic DB {0}")]
        CHARACTERISTIC_DB,
        [DefaultLocalizeValue("Characteristic lamp height {0}")]
        CHARACTERISTIC_LAMP_HEIGHT,
        /// <summary>
        /// Value 90. Clearance at 192 has the same text; the two differ only in the case of the
        /// name.
        /// </summary>
        [DefaultLocalizeValue("Clearance")]
        CLEARANCE,
        [DefaultLocalizeValue("Common nominal base")]
        COMMON_NOMINAL_BASE,
        [DefaultLocalizeValue("Commutation equipment")]
        COMMUTATION_EQUIPMENT,
        [DefaultLocalizeValue("Commutation panel")]
        COMMUTATION_PANEL,
        [DefaultLocalizeValue("Commutator")]
        COMMUTATOR,
        [DefaultLocalizeValue("Consumer section")]
        CONSUMER_SECTION,
        /// <summary>
        /// Value 96. ControlCable at 215 has the same text, "Control cable".
        /// </summary>
        [DefaultLocalizeValue("Control cable")]
        CONTROL_CABLE,
        [DefaultLocalizeValue("Control IN library")]
        CONTROL_IN_LIBRARY,
        [DefaultLocalizeValue("C pror")]
        CPror,
        [DefaultLocalizeValue("Customer")]
        CUSTOMER,
        /// <summary>
        /// Value 100. One placeholder: with string.Format, the address passed as the first argument
        /// is appended to the fixed words.
        /// </summary>
        [DefaultLocalizeValue("C wire shell tooltip string address in db {0}")]
        CWireShell_TooltipString_AddressInDb,
        [DefaultLocalizeValue("Cabel count")]
        CabelCount,
        [DefaultLocalizeValue("Cabel name")]
        CabelName,
        [DefaultLocalizeValue("Cabel number")]
        CabelNumber,
        [DefaultLocalizeValue("Cabel round coef")]
        CabelRoundCoef,
        [DefaultLocalizeValue("Cabinet index")]
        CabinetIndex,
        [DefaultLocalizeValue("Cable")]
        Cable,
        [DefaultLocalizeValue("Cable canal")]
        CableCanal,
        [DefaultLocalizeValue("Cable connected to section")]
        CableConnectedToSection,
        /// <summary>
        /// Value 109. One placeholder. The related Fider_CableIn_DescrF and Fider_CableOut_DescrF,
        /// at 480 and 481, take none.
        /// </summary>
        [DefaultLocalizeValue("Cable connection descr F {0}")]
        CableConnection_DescrF,
        [DefaultLocalizeValue("Cable etm label multiline text")]
        CableEtmLabelMultilineText,
        [DefaultLocalizeValue("Cable grooming")]
        CableGrooming,
        [DefaultLocalizeValue("Cable group segments")]
        CableGroupSegments,
        [DefaultLocalizeValue("Cable groups segment report")]
        CableGroupsSegmentReport,
        [DefaultLocalizeValue("Cable joint")]
        CableJoint,
        [DefaultLocalizeValue("Cable length inside shell")]
        CableLengthInsideShell,
        [DefaultLocalizeValue("Cable lengths")]
        CableLengths,
        [DefaultLocalizeValue("Cable name")]
        CableName,
        [DefaultLocalizeValue("Cable number")]
        CableNumber,
        [DefaultLocalizeValue("Cable reference")]
        CableReference,
        [DefaultLocalizeValue("Cable selection type")]
        CableSelectionType,
        [DefaultLocalizeValue("Cable system assignment")]
        CableSystemAssignment,
        [DefaultLocalizeValue("Cable table")]
        CableTable,
        [DefaultLocalizeValue("Cable threads data")]
        CableThreadsData,
        [DefaultLocalizeValue("Cable trace builder all devices")]
        CableTraceBuilder_AllDevices,
        [DefaultLocalizeValue("Cables")]
        Cables,
        [DefaultLocalizeValue("Cae fider")]
        CaeFider,
        [DefaultLocalizeValue("Calc height")]
        CalcHeight,
        [DefaultLocalizeValue("Calc level")]
        CalcLevel,
        [DefaultLocalizeValue("Calc result")]
        CalcResult,
        [DefaultLocalizeValue("Calculate pm reflections")]
        CalculatePmReflections,
        [DefaultLocalizeValue("Calculated current")]
        CalculatedCurrent,
        [DefaultLocalizeValue("Calculated data")]
        CalculatedData,
        [DefaultLocalizeValue("Calculated power descr")]
        CalculatedPowerDescr,
        [DefaultLocalizeValue("Calculated power Q text")]
        CalculatedPowerQText,
        [DefaultLocalizeValue("Calculated power text")]
        CalculatedPowerText,
        [DefaultLocalizeValue("Calculated reactive power descr")]
        CalculatedReactivePowerDescr,
        [DefaultLocalizeValue("Calculation color map")]
        CalculationColorMap,
        [DefaultLocalizeValue("Calculation method")]
        CalculationMethod,
        [DefaultLocalizeValue("Calculation properties tab")]
        CalculationPropertiesTab,
        /// <summary>
        /// Value 140. One placeholder, filled with the slot number: passing 12 gives "Can not cange
        /// slot number 12".
        /// </summary>
        [DefaultLocalizeValue("Can not cange slot number {0}")]
        CanNotCangeSlotNumber,
        [DefaultLocalizeValue("Canal")]
        Canal,
        /// <summary>
        /// Value 142. This singular Bend text has no placeholder, while CanalAutoLinkTubeCanalBends
        /// directly below at 143 takes one argument. Using the plural key without an argument
        /// throws FormatException under string.Format.
        /// </summary>
        [DefaultLocalizeValue("Canal auto link tube canal bend")]
        CanalAutoLinkTubeCanalBend,
        /// <summary>
        /// Value 143. One placeholder. Cross and Triple below (144 and 146) have the same
        /// one-argument shape.
        /// </summary>
        [DefaultLocalizeValue("Canal auto link tube canal bends {0}")]
        CanalAutoLinkTubeCanalBends,
        [DefaultLocalizeValue("Canal auto link tube canal cross {0}")]
        CanalAutoLinkTubeCanalCross,
        /// <summary>
        /// Value 145. This sizes-error text takes no argument, unlike the Cross text above it.
        /// </summary>
        [DefaultLocalizeValue("Canal auto link tube canal cross sizes error")]
        CanalAutoLinkTubeCanalCrossSizesError,
        /// <summary>
        /// Value 146. One placeholder; the matching sizes-error key at 147 is plain.
        /// </summary>
        [DefaultLocalizeValue("Canal auto link tube canal triple {0}")]
        CanalAutoLinkTubeCanalTriple,
        [DefaultLocalizeValue("Canal auto link tube canal triple sizes error")]
        CanalAutoLinkTubeCanalTripleSizesError,
        [DefaultLocalizeValue("Canal cables")]
        CanalCables,
        [DefaultLocalizeValue("Canal calculation parameters")]
        CanalCalculationParameters,
        [DefaultLocalizeValue("Canal count")]
        CanalCount,
        [DefaultLocalizeValue("Canal cover")]
        CanalCover,
        [DefaultLocalizeValue("Canal cutting")]
        CanalCutting,
        [DefaultLocalizeValue("Canal filling ratio")]
        CanalFillingRatio,
        [DefaultLocalizeValue("Canal partition")]
        CanalPartition,
        [DefaultLocalizeValue("Canal properties")]
        CanalProperties,
        /// <summary>
        /// Value 156. Two placeholders, filled in order: the arguments "100x60" and 2 give "Canal
        /// short text 100x60 2". A translation may move {0} and {1} but must not refer to {2},
        /// because only two values are passed.
        /// </summary>
        [DefaultLocalizeValue("Canal short text {0} {1}")]
        CanalShortText,
        /// <summary>
        /// Value 157. Although the name ends in Formatted, the text has no placeholder, so
        /// string.Format returns it unchanged and ignores any arguments passed.
        /// </summary>
        [DefaultLocalizeValue("Canal size all formatted")]
        CanalSizeAllFormatted,
        [DefaultLocalizeValue("Canal supplement")]
        CanalSupplement,
        [DefaultLocalizeValue("Canals tubes packs")]
        CanalsTubesPacks,
        /// <summary>
        /// Value 160, the mixed-case twin of CANCEL at 82. Both default to "Cancel", but each can
        /// be translated differently.
        /// </summary>
        [DefaultLocalizeValue("Cancel")]
        Cancel,
        [DefaultLocalizeValue("Cant grooming label")]
        CantGroomingLabel,
        [DefaultLocalizeValue("Case")]
        Case,
        [DefaultLocalizeValue("Case add configuration")]
        CaseAddConfiguration,
        [DefaultLocalizeValue("Case check name")]
        CaseCheckName,
        /// <summary>
        /// Value 165. One placeholder for the file in question; CaseEmptySchema directly below
        /// takes two.
        /// </summary>
        [DefaultLocalizeValue("Case corrupt file {0}")]
        CaseCorruptFile,
        /// <summary>
        /// Value 166. Two placeholders, used in order: the arguments "S1" and "A" produce "Case
        /// empty schema S1 A".
        /// </summary>
        [DefaultLocalizeValue("Case empty schema {0} {1}")]
        CaseEmptySchema,
        [DefaultLocalizeValue("Case removing")]
        CaseRemoving,
        [DefaultLocalizeValue("Case SCS accessory")]
        CaseSCSAccessory,
        [DefaultLocalizeValue("Case schema settings")]
        CaseSchemaSettings,
        [DefaultLocalizeValue("Case schemas")]
        CaseSchemas,
        [DefaultLocalizeValue("Case scs form 003")]
        CaseScsForm003,
        [DefaultLocalizeValue("Category")]
        Category,
        [DefaultLocalizeValue("Category design input params")]
        CategoryDesignInputParams,
        [DefaultLocalizeValue("Category design output params")]
        CategoryDesignOutputParams,
        [DefaultLocalizeValue("Category el result")]
        CategoryElResult,
        [DefaultLocalizeValue("Category explosive mixture")]
        CategoryExplosiveMixture,
        [DefaultLocalizeValue("Category name")]
        CategoryName,
        [DefaultLocalizeValue("Category short circuit")]
        CategoryShortCircuit,
        [DefaultLocalizeValue("Category device")]
        Category_Device,
        [DefaultLocalizeValue("Category fider")]
        Category_Fider,
        [DefaultLocalizeValue("Category lighting calc")]
        Category_LightingCalc,
        [DefaultLocalizeValue("Cc MS db obj name")]
        CcMSDbObjName,
        [DefaultLocalizeValue("Ceil reflection")]
        CeilReflection,
        [DefaultLocalizeValue("Cell")]
        Cell,
        [DefaultLocalizeValue("Cell mount type")]
        CellMountType,
        /// <summary>
        /// Value 186. One placeholder for the detail of the message.
        /// CheckEquipmentOutOfContourErrorMessage at 187 has the same one-argument shape.
        /// </summary>
        [DefaultLocalizeValue("Check canal fillng error message {0}")]
        CheckCanalFillngErrorMessage,
        [DefaultLocalizeValue("Check equipment out of contour error message {0}")]
        CheckEquipmentOutOfContourErrorMessage,
        [DefaultLocalizeValue("Choice of installation method")]
        ChoiceOfInstallationMethod,
        [DefaultLocalizeValue("Circuit nominal active load")]
        CircuitNominalActiveLoad,
        [DefaultLocalizeValue("Circuit nominal current")]
        CircuitNominalCurrent,
        /// <summary>
        /// Value 191. The text is a fixed label with no placeholder.
        /// </summary>
        [DefaultLocalizeValue("Class B")]
        ClassB,
        /// <summary>
        /// Value 192, same text as CLEARANCE at 90.
        /// </summary>
        [DefaultLocalizeValue("Clearance")]
        Clearance,
        [DefaultLocalizeValue("Client cable count")]
        ClientCableCount,
        [DefaultLocalizeValue("Climate")]
        Climate,
        /// <summary>
        /// Value 195, text "Climate making"; ClimaticMaking at 200 reads "Climatic making". They
        /// are different keys with different texts.
        /// </summary>
        [DefaultLocalizeValue("Climate making")]
        ClimateMaking,
        [DefaultLocalizeValue("Climate table")]
        ClimateTable,
        [DefaultLocalizeValue("Climate version")]
        ClimateVersion,
        [DefaultLocalizeValue("Climatic complied")]
        ClimaticComplied,
        [DefaultLocalizeValue("Climatic execution")]
        ClimaticExecution,
        [DefaultLocalizeValue("Climatic making")]
        ClimaticMaking,
        /// <summary>
        /// Value 201. MarkingFieldCode at 772 also defaults to "Code", so changing this text does
        /// not change that one.
        /// </summary>
        [DefaultLocalizeValue("Code")]
        Code,
        [DefaultLocalizeValue("Coil")]
        Coil,
        [DefaultLocalizeValue("Common")]
        Common,
        [DefaultLocalizeValue("Common diameter")]
        CommonDiameter,
        [DefaultLocalizeValue("Common settings")]
        CommonSettings,
        [DefaultLocalizeValue("Commutication cabinet commutication panel")]
        CommuticationCabinetCommuticationPanel,
        /// <summary>
        /// CompleteMarkerNum is 207, with Dash and Point at 208 and 209. The TeNumber keys, Dash
        /// 1258, Dot 1259, Full 1260 and Simple 1261, form a separate group of labels.
        /// </summary>
        [DefaultLocalizeValue("Complete marker num")]
        CompleteMarkerNum,
        [DefaultLocalizeValue("Complete marker num dash")]
        CompleteMarkerNumDash,
        [DefaultLocalizeValue("Complete marker num point")]
        CompleteMarkerNumPoint,
        [DefaultLocalizeValue("Conductors count")]
        ConductorsCount,
        [DefaultLocalizeValue("Connection elements")]
        ConnectionElements,
        [DefaultLocalizeValue("Consumable")]
        Consumable,
        [DefaultLocalizeValue("Consumer number in group")]
        ConsumerNumberInGroup,
        [DefaultLocalizeValue("Control")]
        Control,
        /// <summary>
        /// Value 215, same default text as CONTROL_CABLE at 96.
        /// </summary>
        [DefaultLocalizeValue("Control cable")]
        ControlCable,
        /// <summary>
        /// Value 216. One placeholder for the cable's identifier: passing "K1" gives "Control net
        /// cable K1".
        /// </summary>
        [DefaultLocalizeValue("Control net cable {0}")]
        ControlNetCable,
        /// <summary>
        /// Value 217. Despite "WithBrackets" in the name, the text contains no braces or brackets
        /// and no placeholder.
        /// </summary>
        [DefaultLocalizeValue("Controller name with brackets")]
        ControllerNameWithBrackets,
        [DefaultLocalizeValue("Cord")]
        Cord,
        [DefaultLocalizeValue("Cord mark")]
        CordMark,
        [DefaultLocalizeValue("Cords")]
        Cords,
        [DefaultLocalizeValue("Cork")]
        Cork,
        /// <summary>
        /// CosPhi is 222, with CosPhiDescr 223 and CosPhiNormal 224. The Cosф and CosцPascal keys
        /// right after are separate members with their own texts.
        /// </summary>
        [DefaultLocalizeValue("Cos phi")]
        CosPhi,
        [DefaultLocalizeValue("Cos phi descr")]
        CosPhiDescr,
        [DefaultLocalizeValue("Cos phi normal")]
        CosPhiNormal,
        /// <summary>
        /// Value 225. The name ends in the Cyrillic letter ф, which C# allows in an identifier;
        /// code must use that exact character to name this member.
        /// </summary>
        [DefaultLocalizeValue("Cosф")]
        Cosф,
        [DefaultLocalizeValue("Cosц pascal")]
        CosцPascal,
        [DefaultLocalizeValue("Count if 180")]
        CountIf180,
        [DefaultLocalizeValue("Count of calc")]
        CountOfCalc,
        [DefaultLocalizeValue("Count prp")]
        CountPrp,
        [DefaultLocalizeValue("Cover")]
        Cover,
        [DefaultLocalizeValue("Cramp")]
        Cramp,
        /// <summary>
        /// CreateShellSchemaBackViewMenuHeader is 232 and CreateShellSchemaMenuHeader is 233;
        /// sorting puts the longer BackView name first.
        /// </summary>
        [DefaultLocalizeValue("Create shell schema back view menu header")]
        CreateShellSchemaBackViewMenuHeader,
        [DefaultLocalizeValue("Create shell schema menu header")]
        CreateShellSchemaMenuHeader,
        /// <summary>
        /// Value 234. CreateTrWithLastPipesWithName, directly below at 235, has no placeholder
        /// despite its name, so no name is inserted by formatting.
        /// </summary>
        [DefaultLocalizeValue("Create tr with last pipes")]
        CreateTrWithLastPipes,
        [DefaultLocalizeValue("Create tr with last pipes with name")]
        CreateTrWithLastPipesWithName,
        [DefaultLocalizeValue("Create trace cut menu header")]
        CreateTraceCutMenuHeader,
        [DefaultLocalizeValue("Create work places evenly menu item")]
        CreateWorkPlacesEvenlyMenuItem,
        [DefaultLocalizeValue("Create work places rectangle menu item")]
        CreateWorkPlacesRectangleMenuItem,
        [DefaultLocalizeValue("Current")]
        Current,
        [DefaultLocalizeValue("Cut altitude")]
        CutAltitude,
        [DefaultLocalizeValue("Cut between notes")]
        CutBetweenNotes,
        [DefaultLocalizeValue("Cut horizontal chain")]
        CutHorizontalChain,
        [DefaultLocalizeValue("Cut note distance")]
        CutNoteDistance,
        [DefaultLocalizeValue("Cut sec dim style name")]
        CutSecDimStyleName,
        [DefaultLocalizeValue("Cut title")]
        CutTitle,
        [DefaultLocalizeValue("Cut vertical chain")]
        CutVerticalChain,
        /// <summary>
        /// Value 247. DbName at 263 has the text "Db name {0}", which differs from this one only in
        /// letter case; both take one argument.
        /// </summary>
        [DefaultLocalizeValue("DB name {0}")]
        DB_NAME,
        /// <summary>
        /// Value 248. Footplate (516) and FootplateBack (517) are separate plain-text keys.
        /// </summary>
        [DefaultLocalizeValue("Draw footplate")]
        DRAW_FOOTPLATE,
        [DefaultLocalizeValue("Dash segment cable separator type")]
        DashSegmentCableSeparatorType,
        /// <summary>
        /// Value 250. One placeholder, so passing "Main" gives "Db Main".
        /// </summary>
        [DefaultLocalizeValue("Db {0}")]
        Db,
        [DefaultLocalizeValue("Db climate")]
        DbClimate,
        /// <summary>
        /// Value 252. Two placeholders: the arguments "Q1" and "ABB" give "Db devicename Q1 ABB".
        /// </summary>
        [DefaultLocalizeValue("Db devicename {0} {1}")]
        DbDevicename,
        [DefaultLocalizeValue("Db diameter")]
        DbDiameter,
        [DefaultLocalizeValue("Db electrical equip category")]
        DbElectricalEquipCategory,
        [DefaultLocalizeValue("Db explode save level")]
        DbExplodeSaveLevel,
        /// <summary>
        /// Value 256. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Db H builder {0}")]
        DbHBuilder,
        /// <summary>
        /// DbInom is 257 and DbInomA 258. Neither has a placeholder, so any unit shown comes only
        /// from the text itself.
        /// </summary>
        [DefaultLocalizeValue("Db inom")]
        DbInom,
        [DefaultLocalizeValue("Db inom A")]
        DbInomA,
        [DefaultLocalizeValue("Db inst type")]
        DbInstType,
        /// <summary>
        /// DbIsExplSafe is 260, DbIsExplosionSafe 261 and DbIsExplosionSafeCategory 262. Each is a
        /// separate plain text.
        /// </summary>
        [DefaultLocalizeValue("Db is expl safe")]
        DbIsExplSafe,
        [DefaultLocalizeValue("Db is explosion safe")]
        DbIsExplosionSafe,
        [DefaultLocalizeValue("Db is explosion safe category")]
        DbIsExplosionSafeCategory,
        /// <summary>
        /// Value 263. One placeholder. The same shape appears under DB_NAME (247), TipDbName
        /// (1275), Tooltip_DbName (1288) and WireCommon_DbName (1449).
        /// </summary>
        [DefaultLocalizeValue("Db name {0}")]
        DbName,
        [DefaultLocalizeValue("Db safe degree")]
        DbSafeDegree,
        /// <summary>
        /// Value 265. DbSafeDegreeIk at 267 differs only in the case of the last two letters, in
        /// both the name and the text. Pick the exact member, since the compiler treats them as
        /// unrelated.
        /// </summary>
        [DefaultLocalizeValue("Db safe degree IK")]
        DbSafeDegreeIK,
        [DefaultLocalizeValue("Db safe degree IP")]
        DbSafeDegreeIP,
        /// <summary>
        /// Value 267, the lower-case "ik" twin of DbSafeDegreeIK at 265.
        /// </summary>
        [DefaultLocalizeValue("Db safe degree ik")]
        DbSafeDegreeIk,
        /// <summary>
        /// DbVoltage is 268 and DbVoltageV 269; the second text appends the unit letter.
        /// </summary>
        [DefaultLocalizeValue("Db voltage")]
        DbVoltage,
        [DefaultLocalizeValue("Db voltage V")]
        DbVoltageV,
        [DefaultLocalizeValue("Default text")]
        DefaultText,
        [DefaultLocalizeValue("Default title nku comment")]
        DefaultTitleNkuComment,
        [DefaultLocalizeValue("Degree of protection")]
        DegreeOfProtection,
        /// <summary>
        /// DegreeOfProtection_IP is 273 and DegreeOfProtection_Ik is 274; the plain
        /// DegreeOfProtection key above them is 272.
        /// </summary>
        [DefaultLocalizeValue("Degree of protection IP")]
        DegreeOfProtection_IP,
        [DefaultLocalizeValue("Degree of protection ik")]
        DegreeOfProtection_Ik,
        [DefaultLocalizeValue("Degree of security")]
        DegreeOfSecurity,
        [DefaultLocalizeValue("Delete")]
        Delete,
        [DefaultLocalizeValue("Delta U")]
        DeltaU,
        [DefaultLocalizeValue("Deriv U")]
        DerivU,
        [DefaultLocalizeValue("Description name")]
        DescriptionName,
        [DefaultLocalizeValue("Designation")]
        Designation,
        [DefaultLocalizeValue("Designation PFE")]
        DesignationPFE,
        [DefaultLocalizeValue("Detach all menu")]
        DetachAllMenu,
        /// <summary>
        /// Value 283. One placeholder. DeviceType (284) and Device_name (285) below also each take
        /// exactly one argument.
        /// </summary>
        [DefaultLocalizeValue("Device name tooltip format {0}")]
        DeviceNameTooltipFormat,
        [DefaultLocalizeValue("Device type {0}")]
        DeviceType,
        [DefaultLocalizeValue("Device name {0}")]
        Device_name,
        [DefaultLocalizeValue("Different cells")]
        DifferentCells,
        [DefaultLocalizeValue("Different shells")]
        DifferentShells,
        [DefaultLocalizeValue("Different trances")]
        DifferentTrances,
        [DefaultLocalizeValue("Dimension style")]
        DimensionStyle,
        /// <summary>
        /// Value 290. The name joins Latin and Cyrillic words, which C# allows in one identifier.
        /// </summary>
        [DefaultLocalizeValue("Din рейки")]
        DinРейки,
        [DefaultLocalizeValue("Direct for T 5")]
        DirectForT5,
        [DefaultLocalizeValue("Direct section")]
        DirectSection,
        [DefaultLocalizeValue("Do default")]
        DoDefault,
        /// <summary>
        /// Ds_tm_grounding_mode is 294 and Ds_tm_phase_amount 295. The grounding and phase-count
        /// labels under the Cf prefix (303 and 301) are separate keys.
        /// </summary>
        [DefaultLocalizeValue("Ds tm grounding mode")]
        Ds_tm_grounding_mode,
        [DefaultLocalizeValue("Ds tm phase amount")]
        Ds_tm_phase_amount,
        /// <summary>
        /// Value 296. EAvg at 304 reads "E avg", a shorter text under a separate key.
        /// </summary>
        [DefaultLocalizeValue("E average")]
        EAverage,
        [DefaultLocalizeValue("E average to E min")]
        EAverageToEMin,
        /// <summary>
        /// Value 298. Lamps through CfTypeOfGrounding (298 to 303) sit between EAverageToEMin and
        /// EAvg even though their names do not sort here. Their values come from this place, so
        /// moving them into name order would renumber them and every member in between.
        /// </summary>
        [DefaultLocalizeValue("Lamps")]
        Lamps,
        /// <summary>
        /// Value 299, text "Phase". Three more keys share that exact text: CfPhaseValName at 302,
        /// PHASE at 899 and Phase at 923.
        /// </summary>
        [DefaultLocalizeValue("Phase")]
        PhaseValue,
        /// <summary>
        /// Value 300. EarthingMode (320) and EarthingMode_t (321) are separate keys with longer
        /// texts.
        /// </summary>
        [DefaultLocalizeValue("Earthing")]
        Earthing,
        /// <summary>
        /// Value 301, text "Phase count", the same as PhaseCount at 924.
        /// </summary>
        [DefaultLocalizeValue("Phase count")]
        CfPhaseCount,
        /// <summary>
        /// Value 302; a second key in this out-of-order run whose text is "Phase".
        /// </summary>
        [DefaultLocalizeValue("Phase")]
        CfPhaseValName,
        /// <summary>
        /// Value 303, the last of the out-of-order run; EAvg below returns to name order at 304.
        /// </summary>
        [DefaultLocalizeValue("Type of grounding")]
        CfTypeOfGrounding,
        [DefaultLocalizeValue("E avg")]
        EAvg,
        [DefaultLocalizeValue("EF type")]
        EFType,
        [DefaultLocalizeValue("Electric cable volume")]
        ELECTRIC_CABLE_VOLUME,
        [DefaultLocalizeValue("Electric cable volume croups")]
        ELECTRIC_CABLE_VOLUME_CROUPS,
        [DefaultLocalizeValue("Electric cable volume description")]
        ELECTRIC_CABLE_VOLUME_DESCRIPTION,
        [DefaultLocalizeValue("Electric grooming type")]
        ELECTRIC_GROOMING_TYPE,
        /// <summary>
        /// Value 310. The text is the fixed words "Empty value"; it is not an empty string.
        /// </summary>
        [DefaultLocalizeValue("Empty value")]
        EMPTY_VALUE,
        /// <summary>
        /// EMax is 311 and EMin 312. The ratio keys that follow combine them in the order given in
        /// each name.
        /// </summary>
        [DefaultLocalizeValue("E max")]
        EMax,
        [DefaultLocalizeValue("E min")]
        EMin,
        [DefaultLocalizeValue("E min to E average")]
        EMinToEAverage,
        [DefaultLocalizeValue("E min to E max")]
        EMinToEMax,
        [DefaultLocalizeValue("Entitydata")]
        ENTITYDATA,
        /// <summary>
        /// Value 316. EnvExplosionMixtureCategory at 385 has a text differing only in letter case
        /// ("Env" against "ENV").
        /// </summary>
        [DefaultLocalizeValue("ENV explosion mixture category")]
        ENV_EXPLOSION_MIXTURE_CATEGORY,
        [DefaultLocalizeValue("ENV explosion mixture group")]
        ENV_EXPLOSION_MIXTURE_GROUP,
        /// <summary>
        /// Value 318. EnvSurrounding at 405 has a text differing only in letter case.
        /// </summary>
        [DefaultLocalizeValue("ENV surrounding")]
        ENV_SURROUNDING,
        [DefaultLocalizeValue("EST title")]
        ESTTitle,
        [DefaultLocalizeValue("Earthing mode")]
        EarthingMode,
        [DefaultLocalizeValue("Earthing mode t")]
        EarthingMode_t,
        [DefaultLocalizeValue("Eavg to emin ratio")]
        EavgToEminRatio,
        [DefaultLocalizeValue("El case")]
        ElCase,
        /// <summary>
        /// ElCasePointLayerMode_CableLayer is 324 and _CaseLayer 325; the suffix after the
        /// underscore is the only difference between the names.
        /// </summary>
        [DefaultLocalizeValue("El case point layer mode cable layer")]
        ElCasePointLayerMode_CableLayer,
        [DefaultLocalizeValue("El case point layer mode case layer")]
        ElCasePointLayerMode_CaseLayer,
        [DefaultLocalizeValue("El dot field")]
        ElDotField,
        [DefaultLocalizeValue("El illumination legend")]
        ElIlluminationLegend,
        [DefaultLocalizeValue("El segments control down text")]
        ElSegmentsControlDownText,
        [DefaultLocalizeValue("El segments control text")]
        ElSegmentsControlText,
        [DefaultLocalizeValue("El segments control up text")]
        ElSegmentsControlUpText,
        [DefaultLocalizeValue("El segments down text")]
        ElSegmentsDownText,
        [DefaultLocalizeValue("El segments power down text")]
        ElSegmentsPowerDownText,
        [DefaultLocalizeValue("El segments power text")]
        ElSegmentsPowerText,
        [DefaultLocalizeValue("El segments power up text")]
        ElSegmentsPowerUpText,
        [DefaultLocalizeValue("El segments text")]
        ElSegmentsText,
        [DefaultLocalizeValue("El segments up text")]
        ElSegmentsUpText,
        /// <summary>
        /// ElSwitchCableSupplyMode_SepareteCables is 337 and _SingleCable 338. Both texts are
        /// plain.
        /// </summary>
        [DefaultLocalizeValue("El switch cable supply mode separete cables")]
        ElSwitchCableSupplyMode_SepareteCables,
        [DefaultLocalizeValue("El switch cable supply mode single cable")]
        ElSwitchCableSupplyMode_SingleCable,
        /// <summary>
        /// ElWireHeatModeEnum_NOT_CALC is 339 and _SIMPLE_CALC 340; each text spells out its name
        /// with spaces.
        /// </summary>
        [DefaultLocalizeValue("El wire heat mode enum NOT CALC")]
        ElWireHeatModeEnum_NOT_CALC,
        [DefaultLocalizeValue("El wire heat mode enum SIMPLE CALC")]
        ElWireHeatModeEnum_SIMPLE_CALC,
        [DefaultLocalizeValue("Electrica earthing mode TN CS")]
        ElectricaEarthingMode_TN_CS,
        [DefaultLocalizeValue("Electrica earthing object mode PROJECT MODE")]
        ElectricaEarthingObjectModePROJECT_MODE,
        [DefaultLocalizeValue("Electrical connection group")]
        ElectricalConnectionGroup,
        /// <summary>
        /// Value 344. One placeholder, filled with the height value.
        /// </summary>
        [DefaultLocalizeValue("Electrical panel mounting heigth snip {0}")]
        ElectricalPanelMountingHeigthSnip,
        /// <summary>
        /// Value 345. One placeholder for the panel name.
        /// </summary>
        [DefaultLocalizeValue("Electrical panel name with par {0}")]
        ElectricalPanelNameWithPar,
        [DefaultLocalizeValue("Electrical shell")]
        ElectricalShell,
        /// <summary>
        /// Value 347. Two placeholders: the arguments "ShR-1" and 3 give "Electrical shell in tree
        /// ShR-1 3".
        /// </summary>
        [DefaultLocalizeValue("Electrical shell in tree {0} {1}")]
        ElectricalShellInTree,
        [DefaultLocalizeValue("Email instance category license")]
        EmailInstanceCategory_License,
        [DefaultLocalizeValue("Email instance category requisites")]
        EmailInstanceCategory_Requisites,
        /// <summary>
        /// Value 350. Two placeholders, filled in order with the two arguments.
        /// </summary>
        [DefaultLocalizeValue("Email attachment application name {0} {1}")]
        Email_AttachmentApplicationName,
        [DefaultLocalizeValue("Email attachment project")]
        Email_AttachmentProject,
        [DefaultLocalizeValue("Email email")]
        Email_Email,
        [DefaultLocalizeValue("Email error")]
        Email_Error,
        /// <summary>
        /// Value 354. The digit 1 is literal text, not a placeholder, so no argument is needed.
        /// </summary>
        [DefaultLocalizeValue("Email error 1")]
        Email_Error1,
        [DefaultLocalizeValue("Email FIO")]
        Email_FIO,
        [DefaultLocalizeValue("Email INN")]
        Email_INN,
        [DefaultLocalizeValue("Email is not mail client")]
        Email_IsNotMailClient,
        [DefaultLocalizeValue("Email is not mail client message")]
        Email_IsNotMailClientMessage,
        [DefaultLocalizeValue("Email job title")]
        Email_JobTitle,
        [DefaultLocalizeValue("Email phone number")]
        Email_PhoneNumber,
        [DefaultLocalizeValue("Email region code category")]
        Email_RegionCode_Category,
        [DefaultLocalizeValue("Email region code display name")]
        Email_RegionCode_DisplayName,
        [DefaultLocalizeValue("Email required information")]
        Email_RequiredInformation,
        /// <summary>
        /// Email_RequiredInformation1 is 364, and the keys numbered 2 to 4 follow at 365 to 367.
        /// The unnumbered Email_RequiredInformation is 363; the digits in the names are literal and
        /// need no arguments.
        /// </summary>
        [DefaultLocalizeValue("Email required information 1")]
        Email_RequiredInformation1,
        [DefaultLocalizeValue("Email required information 2")]
        Email_RequiredInformation2,
        [DefaultLocalizeValue("Email required information 3")]
        Email_RequiredInformation3,
        [DefaultLocalizeValue("Email required information 4")]
        Email_RequiredInformation4,
        /// <summary>
        /// Value 368. One placeholder; the first argument is placed after "Email subject ".
        /// </summary>
        [DefaultLocalizeValue("Email subject {0}")]
        Email_Subject,
        [DefaultLocalizeValue("Embed objects")]
        EmbedObjects,
        [DefaultLocalizeValue("Embed work places in canal menu item")]
        EmbedWorkPlacesInCanalMenuItem,
        [DefaultLocalizeValue("Emergency mode work")]
        EmergencyModeWork,
        [DefaultLocalizeValue("Emin to eavg ratio")]
        EminToEavgRatio,
        [DefaultLocalizeValue("Emin to emax ratio")]
        EminToEmaxRatio,
        [DefaultLocalizeValue("Enclosure")]
        Enclosure,
        /// <summary>
        /// Value 375, and the tooltip key below is 376. The digits in the text are literal and take
        /// no argument.
        /// </summary>
        [DefaultLocalizeValue("Env 123 fz category")]
        Env123FzCategory,
        [DefaultLocalizeValue("Env 123 fz category tooltip")]
        Env123FzCategoryTooltip,
        [DefaultLocalizeValue("Env calc lux")]
        EnvCalcLux,
        [DefaultLocalizeValue("Env category")]
        EnvCategory,
        [DefaultLocalizeValue("Env chemical activity")]
        EnvChemicalActivity,
        [DefaultLocalizeValue("Env dusty")]
        EnvDusty,
        [DefaultLocalizeValue("Env ex raw")]
        EnvExRaw,
        [DefaultLocalizeValue("Env expl category")]
        EnvExplCategory,
        [DefaultLocalizeValue("Env expl fz category")]
        EnvExplFzCategory,
        [DefaultLocalizeValue("Env explosion category")]
        EnvExplosionCategory,
        [DefaultLocalizeValue("Env explosion mixture category")]
        EnvExplosionMixtureCategory,
        [DefaultLocalizeValue("Env explosion mixture category and group")]
        EnvExplosionMixtureCategoryAndGroup,
        [DefaultLocalizeValue("Env explosion mixture group")]
        EnvExplosionMixtureGroup,
        [DefaultLocalizeValue("Env fire category")]
        EnvFireCategory,
        /// <summary>
        /// Value 389. Environment_HasFireFightingSystem at 420 has a longer text under a separate
        /// key.
        /// </summary>
        [DefaultLocalizeValue("Env has fire fighting system")]
        EnvHasFireFightingSystem,
        [DefaultLocalizeValue("Env has fire notification")]
        EnvHasFireNotification,
        /// <summary>
        /// EnvHasRaisedCeilShort is 391 and EnvHasRaisedFloorShort is 392. The longer HasRaisedCeil
        /// and HasRaisedFloor keys are 570 and 571.
        /// </summary>
        [DefaultLocalizeValue("Env has raised ceil short")]
        EnvHasRaisedCeilShort,
        [DefaultLocalizeValue("Env has raised floor short")]
        EnvHasRaisedFloorShort,
        [DefaultLocalizeValue("Env hot")]
        EnvHot,
        [DefaultLocalizeValue("Env lighting data")]
        EnvLightingData,
        [DefaultLocalizeValue("Env lighting group")]
        EnvLightingGroup,
        [DefaultLocalizeValue("Env lum")]
        EnvLum,
        [DefaultLocalizeValue("Env moist")]
        EnvMoist,
        [DefaultLocalizeValue("Env noise level")]
        EnvNoiseLevel,
        [DefaultLocalizeValue("Env noise level expl")]
        EnvNoiseLevelExpl,
        [DefaultLocalizeValue("Env normal")]
        EnvNormal,
        [DefaultLocalizeValue("Env raised ceil height")]
        EnvRaisedCeilHeight,
        [DefaultLocalizeValue("Env raised floor height")]
        EnvRaisedFloorHeight,
        [DefaultLocalizeValue("Env raw")]
        EnvRaw,
        /// <summary>
        /// Value 404. One placeholder for the height: passing 3000 gives "Env room height mm 3000".
        /// </summary>
        [DefaultLocalizeValue("Env room height mm {0}")]
        EnvRoomHeightMm,
        [DefaultLocalizeValue("Env surrounding")]
        EnvSurrounding,
        [DefaultLocalizeValue("Env temperature")]
        EnvTemperature,
        /// <summary>
        /// Value 407. One placeholder. The tooltip texts from here to EnvWindowsTooltipSurround at
        /// 413 each take one argument, except EnvWindowsTooltipExpl, which takes three.
        /// </summary>
        [DefaultLocalizeValue("Env windows tooltip esr {0}")]
        EnvWindowsTooltipEsr,
        /// <summary>
        /// Value 408. Three placeholders, filled in order: the arguments "B-1a", "IIA" and "T3"
        /// give "Env windows tooltip expl B-1a IIA T3".
        /// </summary>
        [DefaultLocalizeValue("Env windows tooltip expl {0} {1} {2}")]
        EnvWindowsTooltipExpl,
        /// <summary>
        /// Value 409. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Env windows tooltip fign {0}")]
        EnvWindowsTooltipFign,
        /// <summary>
        /// Value 410. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Env windows tooltip ll {0}")]
        EnvWindowsTooltipLl,
        /// <summary>
        /// Value 411. One placeholder; the capital T is a literal letter of the text.
        /// </summary>
        [DefaultLocalizeValue("Env windows tooltip not expl T {0}")]
        EnvWindowsTooltipNotExplT,
        /// <summary>
        /// Value 412. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Env windows tooltip sh {0}")]
        EnvWindowsTooltipSh,
        /// <summary>
        /// Value 413. One placeholder, the last of the EnvWindowsTooltip run.
        /// </summary>
        [DefaultLocalizeValue("Env windows tooltip surround {0}")]
        EnvWindowsTooltipSurround,
        [DefaultLocalizeValue("Env work surface height")]
        EnvWorkSurfaceHeight,
        [DefaultLocalizeValue("Environment")]
        Environment,
        [DefaultLocalizeValue("Environment above floor")]
        EnvironmentAboveFloor,
        [DefaultLocalizeValue("Environment above floor ratio")]
        EnvironmentAboveFloorRatio,
        [DefaultLocalizeValue("Environment category")]
        EnvironmentCategory,
        [DefaultLocalizeValue("Environment characteristics")]
        EnvironmentCharacteristics,
        /// <summary>
        /// Environment_HasFireFightingSystem is 420 and Environment_HasFireNotification is 421.
        /// EnvHasFireNotification (390) and HasFireNotification (569) are other keys for similar
        /// texts.
        /// </summary>
        [DefaultLocalizeValue("Environment has fire fighting system")]
        Environment_HasFireFightingSystem,
        [DefaultLocalizeValue("Environment has fire notification")]
        Environment_HasFireNotification,
        [DefaultLocalizeValue("Environment noise level")]
        Environment_NoiseLevel,
        [DefaultLocalizeValue("Environment noise level text")]
        Environment_NoiseLevel_Text,
        /// <summary>
        /// Value 424. The text has no placeholder; the height in millimetres has its own key at
        /// 425.
        /// </summary>
        [DefaultLocalizeValue("Environment raised ceil")]
        Environment_RaisedCeil,
        [DefaultLocalizeValue("Environment raised ceil height mm")]
        Environment_RaisedCeilHeightMm,
        [DefaultLocalizeValue("Environment raised floor")]
        Environment_RaisedFloor,
        [DefaultLocalizeValue("Environment raised floor height mm")]
        Environment_RaisedFloorHeightMm,
        [DefaultLocalizeValue("Equipment placing")]
        EquipmentPlacing,
        /// <summary>
        /// Value 429. The dBA unit is written into the text, so callers add no unit.
        /// </summary>
        [DefaultLocalizeValue("Equivalent noise level d BA")]
        EquivalentNoiseLevel_dBA,
        [DefaultLocalizeValue("Error")]
        Error,
        /// <summary>
        /// Value 431. One placeholder for the object named in the message.
        /// </summary>
        [DefaultLocalizeValue("Error during transfer caisson {0}")]
        ErrorDuringTransferCaisson,
        [DefaultLocalizeValue("Estimated routing")]
        EstimatedRouting,
        [DefaultLocalizeValue("Eta")]
        Eta,
        [DefaultLocalizeValue("Evenly distributing algorithm")]
        EvenlyDistributingAlgorithm,
        /// <summary>
        /// ExplB1 is 435, ExplB1a 436, ExplB1b 437, ExplB1g 438, ExplB2 439 and ExplB2a 440. Each
        /// is a fixed label; the letters and digits are literal.
        /// </summary>
        [DefaultLocalizeValue("Expl B 1")]
        ExplB1,
        [DefaultLocalizeValue("Expl B 1 a")]
        ExplB1a,
        [DefaultLocalizeValue("Expl B 1 b")]
        ExplB1b,
        [DefaultLocalizeValue("Expl B 1 g")]
        ExplB1g,
        [DefaultLocalizeValue("Expl B 2")]
        ExplB2,
        [DefaultLocalizeValue("Expl B 2 a")]
        ExplB2a,
        /// <summary>
        /// ExplSafeLevel is 441, and the related ExplodeLevel through ExplosionSafety run from 442
        /// to 448, each a separate plain text.
        /// </summary>
        [DefaultLocalizeValue("Expl safe level")]
        ExplSafeLevel,
        [DefaultLocalizeValue("Explode level")]
        ExplodeLevel,
        [DefaultLocalizeValue("Explode safe level")]
        ExplodeSafeLevel,
        [DefaultLocalizeValue("Explosion level")]
        ExplosionLevel,
        [DefaultLocalizeValue("Explosion protection level")]
        ExplosionProtectionLevel,
        [DefaultLocalizeValue("Explosion safe")]
        ExplosionSafe,
        [DefaultLocalizeValue("Explosion safe level")]
        ExplosionSafeLevel,
        [DefaultLocalizeValue("Explosion safety")]
        ExplosionSafety,
        [DefaultLocalizeValue("Eмакс люкс")]
        EмаксЛюкс,
        [DefaultLocalizeValue("Eмин")]
        Eмин,
        [DefaultLocalizeValue("Eср люкс")]
        EсрЛюкс,
        /// <summary>
        /// Value 452. Fider at 463 has the same text; the two names differ only in case.
        /// </summary>
        [DefaultLocalizeValue("Fider")]
        FIDER,
        [DefaultLocalizeValue("Field cables")]
        FIELD_CABLES,
        [DefaultLocalizeValue("Field cables collapsed")]
        FIELD_CABLES_COLLAPSED,
        [DefaultLocalizeValue("Field cables square")]
        FIELD_CABLES_SQUARE,
        [DefaultLocalizeValue("Field count")]
        FIELD_COUNT,
        [DefaultLocalizeValue("Field filing")]
        FIELD_FILING,
        [DefaultLocalizeValue("Field name")]
        FIELD_NAME,
        [DefaultLocalizeValue("Field plain groomed cables")]
        FIELD_PLAIN_GROOMED_CABLES,
        [DefaultLocalizeValue("Filling")]
        FILLING,
        [DefaultLocalizeValue("Fire proof cable systems")]
        FIRE_PROOF_CABLE_SYSTEMS,
        [DefaultLocalizeValue("FULL SPECIFIC RESISTANCE t")]
        FULL_SPECIFIC_RESISTANCE_t,
        /// <summary>
        /// Value 463, the mixed-case twin of FIDER at 452.
        /// </summary>
        [DefaultLocalizeValue("Fider")]
        Fider,
        [DefaultLocalizeValue("Fider delta U")]
        FiderDeltaU,
        [DefaultLocalizeValue("Fider description")]
        FiderDescription,
        [DefaultLocalizeValue("Fider group number")]
        FiderGroupNumber,
        [DefaultLocalizeValue("Fider group number and fider label")]
        FiderGroupNumberAndFiderLabel,
        [DefaultLocalizeValue("Fider input name")]
        FiderInputName,
        [DefaultLocalizeValue("Fider name")]
        FiderName,
        [DefaultLocalizeValue("Fider number")]
        FiderNumber,
        [DefaultLocalizeValue("Fider number markable")]
        FiderNumberMarkable,
        [DefaultLocalizeValue("Fider owner name")]
        FiderOwnerName,
        [DefaultLocalizeValue("Fider report delta U")]
        FiderReport_DeltaU,
        [DefaultLocalizeValue("Fider report I calc dp")]
        FiderReport_ICalcDp,
        [DefaultLocalizeValue("Fider report I start dp")]
        FiderReport_IStartDp,
        [DefaultLocalizeValue("Fider report leak I")]
        FiderReport_LeakI,
        [DefaultLocalizeValue("Fider report P calc dp")]
        FiderReport_PCalcDp,
        [DefaultLocalizeValue("Fider splitting type separator")]
        FiderSplittingTypeSeparator,
        [DefaultLocalizeValue("Fider type")]
        FiderType,
        [DefaultLocalizeValue("Fider cable in descr F")]
        Fider_CableIn_DescrF,
        [DefaultLocalizeValue("Fider cable out descr F")]
        Fider_CableOut_DescrF,
        [DefaultLocalizeValue("Fiders")]
        Fiders,
        /// <summary>
        /// Value 483. One placeholder for the file name: passing "a.xml" gives "File already exists
        /// a.xml".
        /// </summary>
        [DefaultLocalizeValue("File already exists {0}")]
        FileAlreadyExists,
        [DefaultLocalizeValue("File name")]
        FileName,
        [DefaultLocalizeValue("Fill coef")]
        FillCoef,
        [DefaultLocalizeValue("Filled isolines")]
        FilledIsolines,
        [DefaultLocalizeValue("Filling rate")]
        FillingRate,
        [DefaultLocalizeValue("Final grounding system")]
        FinalGroundingSystem,
        /// <summary>
        /// Value 489. Three placeholders, used in order as {0}, {1} and {2}. A translation that
        /// drops one simply leaves that argument out of the result; referring to {3} throws
        /// FormatException with string.Format.
        /// </summary>
        [DefaultLocalizeValue("Fir trace {0} {1} {2}")]
        FirTrace,
        /// <summary>
        /// FireClass0 is 490, then FireClass1 491, FireClass2 492, FireClass20 493, FireClass21 494
        /// and FireClass22 495. The string sort puts 20 after 2, so the digits in a name are not
        /// its offset from FireClass0.
        /// </summary>
        [DefaultLocalizeValue("Fire class 0")]
        FireClass0,
        [DefaultLocalizeValue("Fire class 1")]
        FireClass1,
        [DefaultLocalizeValue("Fire class 2")]
        FireClass2,
        [DefaultLocalizeValue("Fire class 20")]
        FireClass20,
        [DefaultLocalizeValue("Fire class 21")]
        FireClass21,
        [DefaultLocalizeValue("Fire class 22")]
        FireClass22,
        /// <summary>
        /// FireP1 is 496, FireP2 497, FireP2a 498 and FireP3 499; the letter suffix places FireP2a
        /// between FireP2 and FireP3.
        /// </summary>
        [DefaultLocalizeValue("Fire P 1")]
        FireP1,
        [DefaultLocalizeValue("Fire P 2")]
        FireP2,
        [DefaultLocalizeValue("Fire P 2 a")]
        FireP2a,
        [DefaultLocalizeValue("Fire P 3")]
        FireP3,
        [DefaultLocalizeValue("Fire proof systems")]
        FireProofSystems,
        [DefaultLocalizeValue("Fire proof systems specification")]
        FireProofSystemsSpecification,
        [DefaultLocalizeValue("Fitting angle")]
        FittingAngle,
        [DefaultLocalizeValue("Fitting another type")]
        FittingAnotherType,
        [DefaultLocalizeValue("Fitting crossing")]
        FittingCrossing,
        [DefaultLocalizeValue("Fitting report view")]
        FittingReportView,
        [DefaultLocalizeValue("Fitting type name")]
        FittingTypeName,
        [DefaultLocalizeValue("Fittings")]
        Fittings,
        [DefaultLocalizeValue("Floor")]
        Floor,
        [DefaultLocalizeValue("Floor contour without mark")]
        FloorContourWithoutMark,
        /// <summary>
        /// Value 510. One placeholder for the index: passing 2 gives "Floor index 2".
        /// </summary>
        [DefaultLocalizeValue("Floor index {0}")]
        FloorIndex,
        [DefaultLocalizeValue("Floor level")]
        FloorLevel,
        [DefaultLocalizeValue("Floor mark name")]
        FloorMarkName,
        [DefaultLocalizeValue("Floor mount type")]
        FloorMountType,
        [DefaultLocalizeValue("Floor reflection")]
        FloorReflection,
        /// <summary>
        /// Value 515. One placeholder, the same shape as BuildingRoomCollectionName at 65.
        /// </summary>
        [DefaultLocalizeValue("Floor room collection name {0}")]
        FloorRoomCollectionName,
        [DefaultLocalizeValue("Footplate")]
        Footplate,
        [DefaultLocalizeValue("Footplate back")]
        FootplateBack,
        [DefaultLocalizeValue("Grooming invalid grid type error")]
        GROOMING_INVALID_GRID_TYPE_ERROR,
        [DefaultLocalizeValue("Grooming MAX space")]
        GROOMING_MAX_SPACE,
        /// <summary>
        /// Value 520. Two placeholders; the suffix text, which takes no argument, has its own key
        /// at 521.
        /// </summary>
        [DefaultLocalizeValue("Grooming space linear {0} {1}")]
        GROOMING_SPACE_LINEAR,
        [DefaultLocalizeValue("Grooming space linear suffix")]
        GROOMING_SPACE_LINEAR_SUFFIX,
        [DefaultLocalizeValue("Grooming space same fill")]
        GROOMING_SPACE_SAME_FILL,
        /// <summary>
        /// Value 523. Three placeholders, filled in order: the arguments 40, 60 and "%" give
        /// "Grooming volume 40 60 %".
        /// </summary>
        [DefaultLocalizeValue("Grooming volume {0} {1} {2}")]
        GROOMING_VOLUME,
        [DefaultLocalizeValue("Grooming volume fill value")]
        GROOMING_VOLUME_FILL_VALUE,
        /// <summary>
        /// Value 525. One placeholder, while the plain fill-value key just above is 524.
        /// </summary>
        [DefaultLocalizeValue("Grooming volume label {0}")]
        GROOMING_VOLUME_LABEL,
        [DefaultLocalizeValue("Group label")]
        GROUP_LABEL,
        [DefaultLocalizeValue("Group name")]
        GROUP_NAME,
        /// <summary>
        /// Value 528. GroupNumber at 557 has the same text, "Group number".
        /// </summary>
        [DefaultLocalizeValue("Group number")]
        GROUP_NUMBER,
        [DefaultLocalizeValue("Group trace removed from cable line")]
        GROUP_TRACE_REMOVED_FROM_CABLE_LINE,
        [DefaultLocalizeValue("Geom data")]
        GeomData,
        /// <summary>
        /// Value 531. Two placeholders; the N variant directly below at 532 takes three.
        /// </summary>
        [DefaultLocalizeValue("Grooimg cable item text cable {0} {1}")]
        GrooimgCableItemTextCable,
        /// <summary>
        /// Value 532. Three placeholders, one more than the key above it.
        /// </summary>
        [DefaultLocalizeValue("Grooimg cable item text cable N {0} {1} {2}")]
        GrooimgCableItemTextCableN,
        [DefaultLocalizeValue("Grooimg space item text space")]
        GrooimgSpaceItemTextSpace,
        [DefaultLocalizeValue("Grooming")]
        Grooming,
        /// <summary>
        /// Value 535. One placeholder for the section.
        /// </summary>
        [DefaultLocalizeValue("Grooming cable item category section {0}")]
        GroomingCableItemCategorySection,
        /// <summary>
        /// Grooming_CATEGORY_11 is 536, _12 537, _2 538 and _21 539. String order puts 2 between 12
        /// and 21.
        /// </summary>
        [DefaultLocalizeValue("Grooming CATEGORY 11")]
        Grooming_CATEGORY_11,
        [DefaultLocalizeValue("Grooming CATEGORY 12")]
        Grooming_CATEGORY_12,
        [DefaultLocalizeValue("Grooming CATEGORY 2")]
        Grooming_CATEGORY_2,
        [DefaultLocalizeValue("Grooming CATEGORY 21")]
        Grooming_CATEGORY_21,
        [DefaultLocalizeValue("Grooming CONTROL 16 NAME")]
        Grooming_CONTROL_16_NAME,
        [DefaultLocalizeValue("Grooming CONTROL NAME")]
        Grooming_CONTROL_NAME,
        [DefaultLocalizeValue("Grooming ERROR")]
        Grooming_ERROR,
        [DefaultLocalizeValue("Grooming IZDELIE")]
        Grooming_IZDELIE,
        /// <summary>
        /// Value 544. One placeholder holding the message detail.
        /// </summary>
        [DefaultLocalizeValue("Grooming MSG {0}")]
        Grooming_MSG,
        [DefaultLocalizeValue("Grooming POWER 16 NAME")]
        Grooming_POWER16_NAME,
        [DefaultLocalizeValue("Grooming POWER BENETH 01 A 02 SGLOTKA NAME")]
        Grooming_POWER_BENETH_01A02SGLOTKA_NAME,
        [DefaultLocalizeValue("Grooming RIGHT")]
        Grooming_RIGHT,
        [DefaultLocalizeValue("Grooming TWO POSITION TWO LEVEL NAME")]
        Grooming_TWO_POSITION_TWO_LEVEL_NAME,
        [DefaultLocalizeValue("Group")]
        Group,
        [DefaultLocalizeValue("Group by shell")]
        GroupByShell,
        [DefaultLocalizeValue("Group calc rect")]
        GroupCalcRect,
        [DefaultLocalizeValue("Group explosive mixture")]
        GroupExplosiveMixture,
        [DefaultLocalizeValue("Group fider marking")]
        GroupFiderMarking,
        [DefaultLocalizeValue("Group inedx for marking")]
        GroupInedxForMarking,
        [DefaultLocalizeValue("Group lighting")]
        GroupLighting,
        [DefaultLocalizeValue("Group name for marking")]
        GroupNameForMarking,
        /// <summary>
        /// Value 557, the mixed-case twin of GROUP_NUMBER at 528.
        /// </summary>
        [DefaultLocalizeValue("Group number")]
        GroupNumber,
        [DefaultLocalizeValue("Group number for marking")]
        GroupNumberForMarking,
        [DefaultLocalizeValue("Group segments")]
        GroupSegments,
        [DefaultLocalizeValue("Grouping ONE TYPE INSIDE AND UNDER NAME")]
        Grouping_ONE_TYPE_INSIDE_AND_UNDER_NAME,
        [DefaultLocalizeValue("Grouping ONE TYPE ONE INSTALL NAME")]
        Grouping_ONE_TYPE_ONE_INSTALL_NAME,
        [DefaultLocalizeValue("Grouping ONE TYPE ONE TECH NAME")]
        Grouping_ONE_TYPE_ONE_TECH_NAME,
        [DefaultLocalizeValue("Grouping ONE TYPE OSVESH NAME")]
        Grouping_ONE_TYPE_OSVESH_NAME,
        [DefaultLocalizeValue("Grouping ONE TYPE POWER AND CONTR NAME")]
        Grouping_ONE_TYPE_POWER_AND_CONTR_NAME,
        [DefaultLocalizeValue("Grouping ONE TYPE WORK OR ALARM NAME")]
        Grouping_ONE_TYPE_WORK_OR_ALARM_NAME,
        [DefaultLocalizeValue("Gruming data category")]
        GrumingDataCategory,
        [DefaultLocalizeValue("Horizontal size")]
        HORIZONTAL_SIZE,
        [DefaultLocalizeValue("HV 502")]
        HV__502,
        /// <summary>
        /// Value 569. Three keys carry similar fire-notification wording: this one,
        /// EnvHasFireNotification at 390 and Environment_HasFireNotification at 421.
        /// </summary>
        [DefaultLocalizeValue("Has fire notification")]
        HasFireNotification,
        [DefaultLocalizeValue("Has raised ceil")]
        HasRaisedCeil,
        [DefaultLocalizeValue("Has raised floor")]
        HasRaisedFloor,
        [DefaultLocalizeValue("Header without room")]
        HeaderWithoutRoom,
        [DefaultLocalizeValue("Height")]
        Height,
        /// <summary>
        /// Value 574. One placeholder; with string.Format the value 2.5 gives "Height mounting
        /// 2.5".
        /// </summary>
        [DefaultLocalizeValue("Height mounting {0}")]
        HeightMounting,
        /// <summary>
        /// Value 575. One placeholder for the floor.
        /// </summary>
        [DefaultLocalizeValue("Hierarchy floor {0}")]
        HierarchyFloor,
        [DefaultLocalizeValue("Horizontal chain horizontal clearance")]
        HorizontalChainHorizontalClearance,
        [DefaultLocalizeValue("Horizontal limit between shell and device")]
        HorizontalLimitBetweenShellAndDevice,
        [DefaultLocalizeValue("I calc")]
        ICalc,
        [DefaultLocalizeValue("I calc A 1")]
        ICalcA1,
        [DefaultLocalizeValue("I calc normal")]
        ICalcNormal,
        [DefaultLocalizeValue("I descr")]
        IDescr,
        /// <summary>
        /// Value 582. The name starts with Latin letters and continues in Cyrillic, and it must be
        /// written with exactly those characters.
        /// </summary>
        [DefaultLocalizeValue("I kклассзащиты")]
        IKклассзащиты,
        [DefaultLocalizeValue("Interpolant")]
        INTERPOLANT,
        [DefaultLocalizeValue("I phase text")]
        IPhaseText,
        /// <summary>
        /// Value 585. One placeholder; InstallPower_uni at 623 has the same shape.
        /// </summary>
        [DefaultLocalizeValue("I phase uni {0}")]
        IPhase_uni,
        [DefaultLocalizeValue("I pnom board")]
        IPnomBoard,
        [DefaultLocalizeValue("IS single unit")]
        IS_SINGLE_UNIT,
        [DefaultLocalizeValue("I start")]
        IStart,
        [DefaultLocalizeValue("I start normal")]
        IStartNormal,
        [DefaultLocalizeValue("I text")]
        IText,
        /// <summary>
        /// Value 591. The nominal-current family is spread across Inom (606), Inom_A (608), DbInom
        /// (257) and NominalCurrent (833), each a separate key.
        /// </summary>
        [DefaultLocalizeValue("I nom")]
        I_nom,
        [DefaultLocalizeValue("Ic")]
        Ic,
        [DefaultLocalizeValue("Ic normal")]
        IcNormal,
        [DefaultLocalizeValue("Ikz максимал")]
        IkzМаксимал,
        [DefaultLocalizeValue("Illumination")]
        Illumination,
        [DefaultLocalizeValue("Illumination grid")]
        IlluminationGrid,
        /// <summary>
        /// Imax_1 is 597, and Imax_2, Imax_3, Imin_1, Imin_2 and Imin_3 follow up to 602. The
        /// digits are literal and take no argument.
        /// </summary>
        [DefaultLocalizeValue("Imax 1")]
        Imax_1,
        [DefaultLocalizeValue("Imax 2")]
        Imax_2,
        [DefaultLocalizeValue("Imax 3")]
        Imax_3,
        [DefaultLocalizeValue("Imin 1")]
        Imin_1,
        [DefaultLocalizeValue("Imin 2")]
        Imin_2,
        [DefaultLocalizeValue("Imin 3")]
        Imin_3,
        [DefaultLocalizeValue("Impedantz sootvetstv")]
        Impedantz_sootvetstv,
        [DefaultLocalizeValue("In arc wire")]
        InArcWire,
        [DefaultLocalizeValue("Info cable")]
        InfoCable,
        [DefaultLocalizeValue("Inom")]
        Inom,
        [DefaultLocalizeValue("Inom prop")]
        InomProp,
        [DefaultLocalizeValue("Inom A")]
        Inom_A,
        [DefaultLocalizeValue("Input")]
        Input,
        [DefaultLocalizeValue("Input link name")]
        InputLinkName,
        [DefaultLocalizeValue("Insert panel after")]
        InsertPanelAfter,
        [DefaultLocalizeValue("Insert panel before")]
        InsertPanelBefore,
        [DefaultLocalizeValue("Inside angle")]
        InsideAngle,
        /// <summary>
        /// InstCurrADescr is 614, and the A, B and C description and text pairs run to 619,
        /// alternating Descr then Text.
        /// </summary>
        [DefaultLocalizeValue("Inst curr A descr")]
        InstCurrADescr,
        [DefaultLocalizeValue("Inst curr A text")]
        InstCurrAText,
        [DefaultLocalizeValue("Inst curr B descr")]
        InstCurrBDescr,
        [DefaultLocalizeValue("Inst curr B text")]
        InstCurrBText,
        [DefaultLocalizeValue("Inst curr C descr")]
        InstCurrCDescr,
        [DefaultLocalizeValue("Inst curr C text")]
        InstCurrCText,
        [DefaultLocalizeValue("Inst wall type")]
        InstWallType,
        [DefaultLocalizeValue("Install power descr")]
        InstallPowerDescr,
        [DefaultLocalizeValue("Install power text")]
        InstallPowerText,
        /// <summary>
        /// Value 623. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Install power uni {0}")]
        InstallPower_uni,
        [DefaultLocalizeValue("Installation method")]
        InstallationMethod,
        [DefaultLocalizeValue("Installation type")]
        InstallationType,
        [DefaultLocalizeValue("Installation type H")]
        InstallationTypeH,
        [DefaultLocalizeValue("Is auto numbering")]
        IsAutoNumbering,
        [DefaultLocalizeValue("Is expl safe")]
        IsExplSafe,
        [DefaultLocalizeValue("Is explos and gas safe equipment")]
        IsExplosAndGasSafeEquipment,
        [DefaultLocalizeValue("Is explosion safe")]
        IsExplosionSafe,
        [DefaultLocalizeValue("Is have partitions")]
        IsHavePartitions,
        [DefaultLocalizeValue("Is own multi letter code")]
        IsOwnMultiLetterCode,
        [DefaultLocalizeValue("Is po E name")]
        IsPoE_Name,
        [DefaultLocalizeValue("Is return cable")]
        IsReturnCable,
        [DefaultLocalizeValue("Is use common multi letter code")]
        IsUseCommonMultiLetterCode,
        [DefaultLocalizeValue("Ishock description")]
        IshockDescription,
        [DefaultLocalizeValue("Isolines")]
        Isolines,
        [DefaultLocalizeValue("Istart")]
        Istart,
        [DefaultLocalizeValue("Item ref group")]
        ItemRefGroup,
        /// <summary>
        /// Value 640. The whole long text is fixed, with no placeholder; the 0 in it is a literal
        /// digit.
        /// </summary>
        [DefaultLocalizeValue("Iw А сопротивление 0 А сопротивление нулевой последовательности во время трёхсекундного замыкания за источником питания")]
        Iw_АСопротивление0_АСопротивлениеНулевойПоследовательностиВоВремяТрёхсекундногоЗамыканияЗаИсточникомПитания,
        [DefaultLocalizeValue("Iномн")]
        Iномн,
        [DefaultLocalizeValue("Iпуск двигателя")]
        IпускДвигателя,
        [DefaultLocalizeValue("Iр cos φШрИр")]
        IрCosφШрИр,
        [DefaultLocalizeValue("Iр А")]
        Iр_А,
        [DefaultLocalizeValue("Joint")]
        Joint,
        [DefaultLocalizeValue("Jumper train")]
        JumperTrain,
        [DefaultLocalizeValue("Jumpers and wires")]
        JumpersAndWires,
        [DefaultLocalizeValue("K coef string")]
        KCoefString,
        [DefaultLocalizeValue("KIT category")]
        KIT_CATEGORY,
        [DefaultLocalizeValue("KIT category 2")]
        KIT_CATEGORY2,
        [DefaultLocalizeValue("Kabel")]
        Kabel,
        [DefaultLocalizeValue("Ki")]
        Ki,
        [DefaultLocalizeValue("Koeff udarnogo toka")]
        KoeffUdarnogoToka,
        [DefaultLocalizeValue("Kpd")]
        Kpd,
        [DefaultLocalizeValue("Ks descr")]
        KsDescr,
        [DefaultLocalizeValue("Ks text")]
        KsText,
        [DefaultLocalizeValue("Kstart")]
        Kstart,
        [DefaultLocalizeValue("Ky cable")]
        Ky_Cable,
        [DefaultLocalizeValue("Ky el group segment list")]
        Ky_ElGroupSegmentList,
        [DefaultLocalizeValue("Ky scs objects")]
        Ky_ScsObjects,
        [DefaultLocalizeValue("Ky scs trace")]
        Ky_ScsTrace,
        [DefaultLocalizeValue("Ky scs wire blocker")]
        Ky_ScsWireBlocker,
        [DefaultLocalizeValue("Ky scs wire blocker blocked wires")]
        Ky_ScsWireBlocker_BlockedWires,
        [DefaultLocalizeValue("Kz calc mode enum GOST MODE")]
        KzCalcModeEnum_GOST_MODE,
        [DefaultLocalizeValue("Kz calc mode enum PHASE NULL MODE")]
        KzCalcModeEnum_PHASE_NULL_MODE,
        [DefaultLocalizeValue("Kz result")]
        KzResult,
        [DefaultLocalizeValue("L bracket")]
        LBracket,
        [DefaultLocalizeValue("Lenght meter")]
        LENGHT_METER,
        [DefaultLocalizeValue("LGT object")]
        LGT_OBJECT,
        /// <summary>
        /// Value 670. Lighting at 700 has the same text; the names differ only in case.
        /// </summary>
        [DefaultLocalizeValue("Lighting")]
        LIGHTING,
        [DefaultLocalizeValue("Light lightning")]
        LIGHT_LIGHTNING,
        [DefaultLocalizeValue("LOCALIZATION DICTIONARY TEXT gpxszauhfjzgqrzvtoonvanoqzmpmgrfzuwmrtkegbeoqhqdjcjepqlurflkdiooerilvtjnqgtljfhmm")]
        LOCALIZATION_DICTIONARY_TEXT_gpxszauhfjzgqrzvtoonvanoqzmpmgrfzuwmrtkegbeoqhqdjcjepqlurflkdiooerilvtjnqgtljfhmm,
        [DefaultLocalizeValue("LOCALIZATION DICTIONARY TEXT onwrlprotbumamjupcupoosmnfipcmhomcfkncuomhiakipkhjixpsgmaipnlixwkngxyjpymamjojveko")]
        LOCALIZATION_DICTIONARY_TEXT_onwrlprotbumamjupcupoosmnfipcmhomcfkncuomhiakipkhjixpsgmaipnlixwkngxyjpymamjojveko,
        [DefaultLocalizeValue("LOCALIZATION DICTIONARY TEXT oohnnaaiqlrtipsfhwlhghkkotrrrdmazjjlazxeihxqeubpavjunggssvyyzfnksafysohpurtvggimjecizzqfzuealiwiozgohkamhxwf")]
        LOCALIZATION_DICTIONARY_TEXT_oohnnaaiqlrtipsfhwlhghkkotrrrdmazjjlazxeihxqeubpavjunggssvyyzfnksafysohpurtvggimjecizzqfzuealiwiozgohkamhxwf,
        [DefaultLocalizeValue("LOCALIZATION DICTIONARY TEXT opmlvniiticexnflznjuyqysmjpqyqlmztoxrcpiqecacnkdkputkanspjhtiipmgocahraonxepsyzvt {0} {1}")]
        LOCALIZATION_DICTIONARY_TEXT_opmlvniiticexnflznjuyqysmjpqyqlmztoxrcpiqecacnkdkputkanspjhtiipmgocahraonxepsyzvt,
        [DefaultLocalizeValue("LOCALIZATION DICTIONARY TEXT xecflqjtsayfrblrchioyszgwutzxfajxfagkopsmlcvyteig")]
        LOCALIZATION_DICTIONARY_TEXT_xecflqjtsayfrblrchioyszgwutzxfajxfagkopsmlcvyteig,
        /// <summary>
        /// Value 677. The name joins a Latin L and a Cyrillic letter with an underscore.
        /// </summary>
        [DefaultLocalizeValue("L М")]
        L_М,
        [DefaultLocalizeValue("Label")]
        Label,
        [DefaultLocalizeValue("Label base")]
        LabelBase,
        [DefaultLocalizeValue("Label draw simple notes")]
        LabelDrawSimpleNotes,
        [DefaultLocalizeValue("Label list")]
        LabelList,
        [DefaultLocalizeValue("Label prop number")]
        LabelPropNumber,
        [DefaultLocalizeValue("Label prp")]
        LabelPrp,
        [DefaultLocalizeValue("Label scale")]
        LabelScale,
        [DefaultLocalizeValue("Label text")]
        LabelText,
        [DefaultLocalizeValue("Lay cable canal")]
        LayCableCanal,
        [DefaultLocalizeValue("Leak I")]
        LeakI,
        [DefaultLocalizeValue("Leak I dscr")]
        LeakIDscr,
        /// <summary>
        /// Value 689. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Leak I kz up low format {0}")]
        LeakIKzUpLowFormat,
        [DefaultLocalizeValue("Len format")]
        LenFormat,
        [DefaultLocalizeValue("Length")]
        Length,
        [DefaultLocalizeValue("Length precision 1")]
        LengthPrecision1,
        [DefaultLocalizeValue("Length precision 2")]
        LengthPrecision2,
        [DefaultLocalizeValue("Level")]
        Level,
        [DefaultLocalizeValue("Level base")]
        LevelBase,
        /// <summary>
        /// Value 696. One placeholder: passing 3 gives "Level db 3".
        /// </summary>
        [DefaultLocalizeValue("Level db {0}")]
        LevelDb,
        [DefaultLocalizeValue("Levels")]
        Levels,
        [DefaultLocalizeValue("Levels clearance")]
        LevelsClearance,
        [DefaultLocalizeValue("Light calculation")]
        LightCalculation,
        /// <summary>
        /// Value 700, the mixed-case twin of LIGHTING at 670.
        /// </summary>
        [DefaultLocalizeValue("Lighting")]
        Lighting,
        [DefaultLocalizeValue("Lighting area contour")]
        LightingAreaContour,
        [DefaultLocalizeValue("Lighting calc info")]
        LightingCalcInfo,
        [DefaultLocalizeValue("Lighting calculation")]
        LightingCalculation,
        [DefaultLocalizeValue("Lighting db id")]
        LightingDbId,
        [DefaultLocalizeValue("Lighting lev calc")]
        LightingLevCalc,
        [DefaultLocalizeValue("Lighting low")]
        LightingLow,
        [DefaultLocalizeValue("Lighting shadow shadow complex")]
        LightingShadowShadowComplex,
        [DefaultLocalizeValue("Lightings count")]
        LightingsCount,
        [DefaultLocalizeValue("Lightnings")]
        Lightnings,
        [DefaultLocalizeValue("Limit between devices")]
        LimitBetweenDevices,
        [DefaultLocalizeValue("Line length")]
        LineLength,
        [DefaultLocalizeValue("Lm category name")]
        LmCategoryName,
        [DefaultLocalizeValue("Load group description")]
        LoadGroupDescription,
        /// <summary>
        /// Value 714. The plain Angle label has no placeholder, while
        /// LocalizationLabelAngleWithArgument at 715 takes one. Coupler (717 and 718) and Triplex
        /// (719 and 720) come in the same plain and WithArgument pairs.
        /// </summary>
        [DefaultLocalizeValue("Localization label angle")]
        LocalizationLabelAngle,
        /// <summary>
        /// Value 715. One placeholder; this is the argument-taking partner of the key above.
        /// </summary>
        [DefaultLocalizeValue("Localization label angle with argument {0}")]
        LocalizationLabelAngleWithArgument,
        /// <summary>
        /// Value 716. One placeholder, and unlike Angle, Coupler and Triplex, the cork label has no
        /// plain partner.
        /// </summary>
        [DefaultLocalizeValue("Localization label cork {0}")]
        LocalizationLabelCork,
        [DefaultLocalizeValue("Localization label coupler")]
        LocalizationLabelCoupler,
        /// <summary>
        /// Value 718. One placeholder, partner of the plain Coupler key at 717.
        /// </summary>
        [DefaultLocalizeValue("Localization label coupler with argument {0}")]
        LocalizationLabelCouplerWithArgument,
        [DefaultLocalizeValue("Localization label triplex")]
        LocalizationLabelTriplex,
        /// <summary>
        /// Value 720. One placeholder, partner of the plain Triplex key at 719.
        /// </summary>
        [DefaultLocalizeValue("Localization label triplex with argument {0}")]
        LocalizationLabelTriplexWithArgument,
        [DefaultLocalizeValue("Loss ik degree")]
        LossIkDegree,
        [DefaultLocalizeValue("Low voltage")]
        LowVoltage,
        /// <summary>
        /// Value 723. One placeholder for the area.
        /// </summary>
        [DefaultLocalizeValue("Lpm area description {0}")]
        LpmAreaDescription,
        /// <summary>
        /// LpmEAverage is 724 and its Emergency variant 725. The Lpm E keys down to 1587 alternate
        /// normal then Emergency, each pair next to the other.
        /// </summary>
        [DefaultLocalizeValue("Lpm E average")]
        LpmEAverage,
        [DefaultLocalizeValue("Lpm E average emergency")]
        LpmEAverageEmergency,
        [DefaultLocalizeValue("Lpm E average to E min")]
        LpmEAverageToEMin,
        [DefaultLocalizeValue("Lpm E average to E min emergency")]
        LpmEAverageToEMinEmergency,
        [DefaultLocalizeValue("Lpm E max")]
        LpmEMax,
        [DefaultLocalizeValue("Lpm E max emergency")]
        LpmEMaxEmergency,
        [DefaultLocalizeValue("Lpm E min")]
        LpmEMin,
        [DefaultLocalizeValue("Lpm E min emergency")]
        LpmEMinEmergency,
        [DefaultLocalizeValue("Lpm E min to E average")]
        LpmEMinToEAverage,
        [DefaultLocalizeValue("Lpm E min to E average emergency")]
        LpmEMinToEAverageEmergency,
        [DefaultLocalizeValue("Lpm E min to E max")]
        LpmEMinToEMax,
        [DefaultLocalizeValue("Lpm E min to E max emergency")]
        LpmEMinToEMaxEmergency,
        [DefaultLocalizeValue("Lpm isolines to contour")]
        LpmIsolinesToContour,
        /// <summary>
        /// LpmLightingsCount is 737 and LpmLightingsCountEmergency 738.
        /// </summary>
        [DefaultLocalizeValue("Lpm lightings count")]
        LpmLightingsCount,
        [DefaultLocalizeValue("Lpm lightings count emergency")]
        LpmLightingsCountEmergency,
        [DefaultLocalizeValue("Lpm max pnt")]
        LpmMaxPnt,
        [DefaultLocalizeValue("Lpm reflection recalc")]
        LpmReflectionRecalc,
        [DefaultLocalizeValue("Lpm smoothed area")]
        LpmSmoothedArea,
        [DefaultLocalizeValue("Luminnance 2")]
        Luminnance2,
        [DefaultLocalizeValue("Luminnance 3")]
        Luminnance3,
        /// <summary>
        /// Value 744. Two placeholders, filled in order.
        /// </summary>
        [DefaultLocalizeValue("Lv et has no case msg {0} {1}")]
        LvEtHasNoCaseMsg,
        /// <summary>
        /// Value 745. One placeholder; MOUNTING_HEIGHT_TITLE at 746 has the same one-argument
        /// shape.
        /// </summary>
        [DefaultLocalizeValue("Mounting height MM {0}")]
        MOUNTING_HEIGHT_MM,
        [DefaultLocalizeValue("Mounting height title {0}")]
        MOUNTING_HEIGHT_TITLE,
        [DefaultLocalizeValue("Mounting spacing")]
        MOUNTING_SPACING,
        /// <summary>
        /// Value 748. MountFreq at 798 has the same text, "Mount freq"; MountingFrequency at 803
        /// has longer wording.
        /// </summary>
        [DefaultLocalizeValue("Mount freq")]
        MOUNT_FREQ,
        [DefaultLocalizeValue("MSG select shell distr")]
        MSG_SELECT_SHELL_DISTR,
        [DefaultLocalizeValue("Magazine")]
        Magazine,
        [DefaultLocalizeValue("Main information")]
        MainInformation,
        [DefaultLocalizeValue("Main object grooming from")]
        MainObjectGroomingFrom,
        [DefaultLocalizeValue("Main object grooming to")]
        MainObjectGroomingTo,
        [DefaultLocalizeValue("Manual")]
        Manual,
        [DefaultLocalizeValue("Manual cable section")]
        ManualCableSection,
        [DefaultLocalizeValue("Mark board position")]
        MarkBoardPosition,
        [DefaultLocalizeValue("Mark building")]
        MarkBuilding,
        [DefaultLocalizeValue("Mark capton")]
        MarkCapton,
        [DefaultLocalizeValue("Mark floor")]
        MarkFloor,
        [DefaultLocalizeValue("Mark general number")]
        MarkGeneralNumber,
        [DefaultLocalizeValue("Mark group label")]
        MarkGroupLabel,
        [DefaultLocalizeValue("Mark group name")]
        MarkGroupName,
        [DefaultLocalizeValue("Mark label")]
        MarkLabel,
        [DefaultLocalizeValue("Mark number in building")]
        MarkNumberInBuilding,
        [DefaultLocalizeValue("Mark number in floor")]
        MarkNumberInFloor,
        [DefaultLocalizeValue("Mark number in room")]
        MarkNumberInRoom,
        [DefaultLocalizeValue("Mark room")]
        MarkRoom,
        /// <summary>
        /// Value 768. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Markable group fider format {0}")]
        MarkableGroupFiderFormat,
        [DefaultLocalizeValue("Markable panel index")]
        MarkablePanelIndex,
        [DefaultLocalizeValue("Marking")]
        Marking,
        [DefaultLocalizeValue("Marking down up")]
        MarkingDownUp,
        /// <summary>
        /// Value 772. The default text "Code" is the same as that of the Code key at 201, although
        /// the names do not match.
        /// </summary>
        [DefaultLocalizeValue("Code")]
        MarkingFieldCode,
        [DefaultLocalizeValue("Marking of explosion protection")]
        MarkingOfExplosionProtection,
        [DefaultLocalizeValue("Marking panel")]
        MarkingPanel,
        [DefaultLocalizeValue("Marking up down")]
        MarkingUpDown,
        [DefaultLocalizeValue("Master name prp")]
        MasterNamePrp,
        [DefaultLocalizeValue("Master panel id mark")]
        MasterPanelIdMark,
        [DefaultLocalizeValue("Master panel mark")]
        MasterPanelMark,
        [DefaultLocalizeValue("Master panel mark name")]
        MasterPanelMarkName,
        [DefaultLocalizeValue("Master panel marking")]
        MasterPanelMarking,
        [DefaultLocalizeValue("Match ups")]
        MatchUps,
        [DefaultLocalizeValue("Material length")]
        Material_Length,
        [DefaultLocalizeValue("Max load section")]
        MaxLoadSection,
        /// <summary>
        /// Value 784. One placeholder. Its counterpart MinLoadSectionIsFind is the very last
        /// member, at 2329, not next to this one.
        /// </summary>
        [DefaultLocalizeValue("Max load section is find {0}")]
        MaxLoadSectionIsFind,
        [DefaultLocalizeValue("Menu calc point method")]
        MenuCalcPointMethod,
        [DefaultLocalizeValue("Messag trace cut")]
        MessagTraceCut,
        [DefaultLocalizeValue("Message create circle")]
        MessageCreateCircle,
        [DefaultLocalizeValue("Message data are from last calc")]
        MessageDataAreFromLastCalc,
        [DefaultLocalizeValue("Message drawings trace breakdown")]
        MessageDrawingsTraceBreakdown,
        [DefaultLocalizeValue("Message scale")]
        MessageScale,
        [DefaultLocalizeValue("Message trace cut section")]
        MessageTraceCutSection,
        [DefaultLocalizeValue("Message user attention")]
        MessageUserAttention,
        [DefaultLocalizeValue("Metre")]
        Metre,
        [DefaultLocalizeValue("Middle")]
        Middle,
        /// <summary>
        /// Value 795. MaxLoadSection is 783, so the minimum and maximum labels are not next to each
        /// other either.
        /// </summary>
        [DefaultLocalizeValue("Min load section")]
        MinLoadSection,
        [DefaultLocalizeValue("Model")]
        Model,
        [DefaultLocalizeValue("More 42 V")]
        More42V,
        /// <summary>
        /// Value 798, same text as MOUNT_FREQ at 748.
        /// </summary>
        [DefaultLocalizeValue("Mount freq")]
        MountFreq,
        [DefaultLocalizeValue("Mount system")]
        MountSystem,
        [DefaultLocalizeValue("Mount system caption")]
        MountSystemCaption,
        [DefaultLocalizeValue("Mount system type")]
        MountSystemType,
        [DefaultLocalizeValue("Mount type")]
        MountType,
        [DefaultLocalizeValue("Mounting frequency")]
        MountingFrequency,
        /// <summary>
        /// Value 804. MountingHeight, MountingHeightHint, MountingHeightTooltipFormat and
        /// MountingHeight_m (804 to 807) each take exactly one argument.
        /// </summary>
        [DefaultLocalizeValue("Mounting height {0}")]
        MountingHeight,
        [DefaultLocalizeValue("Mounting height hint {0}")]
        MountingHeightHint,
        [DefaultLocalizeValue("Mounting height tooltip format {0}")]
        MountingHeightTooltipFormat,
        [DefaultLocalizeValue("Mounting height m {0}")]
        MountingHeight_m,
        [DefaultLocalizeValue("Move to down slots")]
        MoveToDownSlots,
        [DefaultLocalizeValue("Move to up slots")]
        MoveToUpSlots,
        [DefaultLocalizeValue("Multi layer bundle")]
        MultiLayerBundle,
        /// <summary>
        /// Value 811. MultiletterCode at 812 differs only in the case of one letter in the name,
        /// and its text drops the space, "Multiletter code".
        /// </summary>
        [DefaultLocalizeValue("Multi letter code")]
        MultiLetterCode,
        [DefaultLocalizeValue("Multiletter code")]
        MultiletterCode,
        [DefaultLocalizeValue("Multiple latin letter latin")]
        MultipleLatinLetterLatin,
        /// <summary>
        /// Value 814. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Name title {0}")]
        NAME_TITLE,
        [DefaultLocalizeValue("N cord")]
        NCord,
        [DefaultLocalizeValue("Negative trace type ON trace")]
        NEGATIVE_TRACE_TYPE_ON_TRACE,
        [DefaultLocalizeValue("Nets data group")]
        NETS_DATA_GROUP,
        [DefaultLocalizeValue("NKU case")]
        NKU_CASE,
        [DefaultLocalizeValue("NKU group")]
        NKU_GROUP,
        [DefaultLocalizeValue("NKU point")]
        NKU_POINT,
        [DefaultLocalizeValue("Node from")]
        NODE_FROM,
        [DefaultLocalizeValue("Node TO")]
        NODE_TO,
        /// <summary>
        /// Value 823. NominalCurrent at 833 has the same text, "Nominal current".
        /// </summary>
        [DefaultLocalizeValue("Nominal current")]
        NOMINAL_CURRENT,
        [DefaultLocalizeValue("NOT routed")]
        NOT_ROUTED,
        [DefaultLocalizeValue("NOT routed cable lines list")]
        NOT_ROUTED_CABLE_LINES_LIST,
        /// <summary>
        /// NameHint is 826 and NameType 827; each takes one argument.
        /// </summary>
        [DefaultLocalizeValue("Name hint {0}")]
        NameHint,
        [DefaultLocalizeValue("Name type {0}")]
        NameType,
        [DefaultLocalizeValue("New room prototype")]
        NewRoomPrototype,
        [DefaultLocalizeValue("No data")]
        NoData,
        [DefaultLocalizeValue("No group label")]
        NoGroupLabel,
        [DefaultLocalizeValue("No reserve slots to move")]
        NoReserveSlotsToMove,
        /// <summary>
        /// Value 832. The trailing underscore belongs to the name and is not part of the text.
        /// </summary>
        [DefaultLocalizeValue("Noise level")]
        NoiseLevel_,
        /// <summary>
        /// Value 833, the mixed-case twin of NOMINAL_CURRENT at 823.
        /// </summary>
        [DefaultLocalizeValue("Nominal current")]
        NominalCurrent,
        [DefaultLocalizeValue("Nominal current field text")]
        NominalCurrentFieldText,
        [DefaultLocalizeValue("Nominal current in A")]
        NominalCurrentInA,
        [DefaultLocalizeValue("Nominal power")]
        NominalPower,
        [DefaultLocalizeValue("Norm count")]
        NormCount,
        [DefaultLocalizeValue("Normal mode")]
        NormalMode,
        [DefaultLocalizeValue("Norms")]
        Norms,
        [DefaultLocalizeValue("Not assigned")]
        NotAssigned,
        [DefaultLocalizeValue("Not closed trace error message")]
        NotClosedTraceErrorMessage,
        [DefaultLocalizeValue("Not fire hazardous")]
        NotFireHazardous,
        [DefaultLocalizeValue("Not hazardous")]
        NotHazardous,
        [DefaultLocalizeValue("Not set 0530")]
        NotSet0530,
        [DefaultLocalizeValue("Not use mark filter")]
        NotUseMarkFilter,
        [DefaultLocalizeValue("Not use on input to building")]
        NotUseOnInputToBuilding,
        [DefaultLocalizeValue("Note table cabel count N")]
        NoteTableCabelCountN,
        [DefaultLocalizeValue("Note table trace cut")]
        NoteTableTraceCut,
        [DefaultLocalizeValue("Note table wires")]
        NoteTableWires,
        [DefaultLocalizeValue("Note text size")]
        NoteTextSize,
        [DefaultLocalizeValue("Number")]
        Number,
        [DefaultLocalizeValue("Number group")]
        NumberGroup,
        [DefaultLocalizeValue("Number in building mark name")]
        NumberInBuildingMarkName,
        [DefaultLocalizeValue("Number in floor mark name")]
        NumberInFloorMarkName,
        [DefaultLocalizeValue("Number in group")]
        NumberInGroup,
        [DefaultLocalizeValue("Number in group marking")]
        NumberInGroupMarking,
        [DefaultLocalizeValue("Number in room mark name")]
        NumberInRoomMarkName,
        [DefaultLocalizeValue("Number in room mark rome name")]
        NumberInRoomMarkRomeName,
        [DefaultLocalizeValue("Number of wiring document")]
        NumberOfWiringDocument,
        /// <summary>
        /// Value 860. One placeholder for the number.
        /// </summary>
        [DefaultLocalizeValue("Numbered building group {0}")]
        NumberedBuildingGroup,
        [DefaultLocalizeValue("Numbering direction")]
        NumberingDirection,
        [DefaultLocalizeValue("Numeric segment cable thread label type")]
        NumericSegmentCableThreadLabelType,
        [DefaultLocalizeValue("Order IN group")]
        ORDER_IN_GROUP,
        [DefaultLocalizeValue("Obj class fire signal")]
        ObjClassFireSignal,
        [DefaultLocalizeValue("Obj number in floor text")]
        ObjNumberInFloorText,
        /// <summary>
        /// Value 866. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Object base {0}")]
        ObjectBase,
        [DefaultLocalizeValue("Objects")]
        Objects,
        [DefaultLocalizeValue("One label cable")]
        OneLabelCable,
        [DefaultLocalizeValue("One label cable array")]
        OneLabelCableArray,
        [DefaultLocalizeValue("One layer bundle")]
        OneLayerBundle,
        [DefaultLocalizeValue("One layer free bundle")]
        OneLayerFreeBundle,
        [DefaultLocalizeValue("One side")]
        OneSide,
        [DefaultLocalizeValue("Operates in normal mode")]
        OperatesInNormalMode,
        [DefaultLocalizeValue("Operating conditions in terms of climate")]
        OperatingConditionsInTermsOfClimate,
        [DefaultLocalizeValue("Ops 03 check")]
        Ops03Check,
        [DefaultLocalizeValue("Ops 03 check name")]
        Ops03CheckName,
        /// <summary>
        /// Value 877. The name mixes Latin and Cyrillic words with underscores, and the text
        /// repeats the Cyrillic words.
        /// </summary>
        [DefaultLocalizeValue("Ops layer service activate маршрут трассировки")]
        OpsLayerService_Activate_Маршрут_трассировки,
        [DefaultLocalizeValue("Ops object lib cable")]
        OpsObjectLibCable,
        [DefaultLocalizeValue("Ops segments collapsed text")]
        OpsSegmentsCollapsedText,
        [DefaultLocalizeValue("Ops segments down collapsed text")]
        OpsSegmentsDownCollapsedText,
        [DefaultLocalizeValue("Ops segments down text")]
        OpsSegmentsDownText,
        [DefaultLocalizeValue("Ops segments text")]
        OpsSegmentsText,
        [DefaultLocalizeValue("Ops segments up collapsed text")]
        OpsSegmentsUpCollapsedText,
        [DefaultLocalizeValue("Ops segments up text")]
        OpsSegmentsUpText,
        [DefaultLocalizeValue("Ops shell text")]
        OpsShellText,
        [DefaultLocalizeValue("Output fiders")]
        OutputFiders,
        [DefaultLocalizeValue("Outside angle")]
        OutsideAngle,
        /// <summary>
        /// Value 888. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Own stage tool tip {0}")]
        OwnStageToolTip,
        [DefaultLocalizeValue("Panel name")]
        PANEL_NAME,
        [DefaultLocalizeValue("Panel number")]
        PANEL_NUMBER,
        [DefaultLocalizeValue("Parameters points")]
        PARAMETERS_POINTS,
        /// <summary>
        /// Value 892. One placeholder: passing "A-B" gives "Path string routed A-B".
        /// </summary>
        [DefaultLocalizeValue("Path string routed {0}")]
        PATH_STRING_ROUTED,
        [DefaultLocalizeValue("PCD enterpoint")]
        PCD_ENTERPOINT,
        [DefaultLocalizeValue("PC distribution")]
        PC_Distribution,
        [DefaultLocalizeValue("PC project data")]
        PC_ProjectData,
        [DefaultLocalizeValue("P calc")]
        PCalc,
        [DefaultLocalizeValue("P calc normal")]
        PCalcNormal,
        [DefaultLocalizeValue("P calc W 1")]
        PCalcW1,
        /// <summary>
        /// Value 899, one of four keys whose text is "Phase"; the others are 299, 302 and 923.
        /// </summary>
        [DefaultLocalizeValue("Phase")]
        PHASE,
        [DefaultLocalizeValue("P inst")]
        PInst,
        [DefaultLocalizeValue("P inst normal")]
        PInstNormal,
        [DefaultLocalizeValue("P inst W 1")]
        PInstW1,
        [DefaultLocalizeValue("Plains")]
        PLAINS,
        [DefaultLocalizeValue("Plains clearance")]
        PLAINS_CLEARANCE,
        [DefaultLocalizeValue("Properties AT count")]
        PROPERTIES_AT_COUNT,
        [DefaultLocalizeValue("Properties canal count")]
        PROPERTIES_CANAL_COUNT,
        [DefaultLocalizeValue("Properties tube restriction count")]
        PROPERTIES_TUBE_RESTRICTION_COUNT,
        [DefaultLocalizeValue("Properties tube restriction text")]
        PROPERTIES_TUBE_RESTRICTION_TEXT,
        [DefaultLocalizeValue("Prop trace length M")]
        PROP_TRACE_LENGTH_M,
        [DefaultLocalizeValue("Prop trace length MM")]
        PROP_TRACE_LENGTH_MM,
        [DefaultLocalizeValue("PUE group cable type")]
        PUE_GROUP_CABLE_TYPE,
        [DefaultLocalizeValue("Panel")]
        Panel,
        [DefaultLocalizeValue("Panel index text")]
        PanelIndexText,
        [DefaultLocalizeValue("Panel list")]
        PanelList,
        [DefaultLocalizeValue("Panel obj")]
        PanelObj,
        [DefaultLocalizeValue("Panel scs")]
        PanelScs,
        [DefaultLocalizeValue("Panel type")]
        PanelType,
        [DefaultLocalizeValue("Panel utility kits")]
        PanelUtilityKits,
        [DefaultLocalizeValue("Parameters")]
        Parameters,
        [DefaultLocalizeValue("Partition")]
        Partition,
        [DefaultLocalizeValue("Pc")]
        Pc,
        [DefaultLocalizeValue("Pc normal")]
        PcNormal,
        /// <summary>
        /// Value 923, the mixed-case twin of PHASE at 899.
        /// </summary>
        [DefaultLocalizeValue("Phase")]
        Phase,
        /// <summary>
        /// Value 924. CfPhaseCount at 301 has the same text.
        /// </summary>
        [DefaultLocalizeValue("Phase count")]
        PhaseCount,
        [DefaultLocalizeValue("Phase count enum")]
        PhaseCountEnum,
        [DefaultLocalizeValue("Phase disb descr")]
        PhaseDisbDescr,
        [DefaultLocalizeValue("Phase disb text")]
        PhaseDisbText,
        [DefaultLocalizeValue("Phase disbalance")]
        PhaseDisbalance,
        [DefaultLocalizeValue("Phase disbalance normal")]
        PhaseDisbalanceNormal,
        [DefaultLocalizeValue("Phase disbalance percent")]
        PhaseDisbalancePercent,
        [DefaultLocalizeValue("Phases")]
        Phases,
        [DefaultLocalizeValue("Piece")]
        Piece,
        [DefaultLocalizeValue("Pinst")]
        Pinst,
        [DefaultLocalizeValue("Pinst normal")]
        PinstNormal,
        [DefaultLocalizeValue("Placed")]
        Placed,
        [DefaultLocalizeValue("Planning element")]
        PlanningElement,
        [DefaultLocalizeValue("Pm calc light ki method")]
        PmCalcLightKiMethod,
        [DefaultLocalizeValue("Pm copy lighting data")]
        PmCopyLightingData,
        [DefaultLocalizeValue("Pm copy lighting data tooltip")]
        PmCopyLightingDataTooltip,
        [DefaultLocalizeValue("Pm lighting level")]
        PmLightingLevel,
        [DefaultLocalizeValue("Pm replace from type")]
        PmReplaceFromType,
        [DefaultLocalizeValue("Pnom")]
        Pnom,
        [DefaultLocalizeValue("Pnom prop")]
        PnomProp,
        [DefaultLocalizeValue("Poe power name")]
        PoePower_Name,
        [DefaultLocalizeValue("Point num exists")]
        PointNumExists,
        [DefaultLocalizeValue("Point segment cable separator type")]
        PointSegmentCableSeparatorType,
        [DefaultLocalizeValue("Port detach")]
        PortDetach,
        [DefaultLocalizeValue("Port names")]
        PortNames,
        [DefaultLocalizeValue("Position in network diagram")]
        PositionInNetworkDiagram,
        [DefaultLocalizeValue("Position in network diagram defice")]
        PositionInNetworkDiagramDefice,
        [DefaultLocalizeValue("Position in network diagram no points")]
        PositionInNetworkDiagramNoPoints,
        [DefaultLocalizeValue("Position in network diagram point")]
        PositionInNetworkDiagramPoint,
        [DefaultLocalizeValue("Position in serial")]
        PositionInSerial,
        [DefaultLocalizeValue("Position of assembly")]
        PositionOfAssembly,
        [DefaultLocalizeValue("Post mount type")]
        PostMountType,
        [DefaultLocalizeValue("Power cable")]
        PowerCable,
        [DefaultLocalizeValue("Power consumption")]
        PowerConsumption,
        [DefaultLocalizeValue("Power norm")]
        PowerNorm,
        [DefaultLocalizeValue("Power norm descr")]
        PowerNormDescr,
        [DefaultLocalizeValue("Power supply")]
        PowerSupply,
        [DefaultLocalizeValue("Power train")]
        PowerTrain,
        [DefaultLocalizeValue("Precise routing")]
        PreciseRouting,
        [DefaultLocalizeValue("Presence of explosion protection")]
        PresenceOfExplosionProtection,
        /// <summary>
        /// Value 964. Three placeholders; Prm_tm_roper_ncylema directly below at 965 takes two.
        /// </summary>
        [DefaultLocalizeValue("Prm tm custom rows {0} {1} {2}")]
        Prm_tm_custom_rows,
        /// <summary>
        /// Value 965. Two placeholders.
        /// </summary>
        [DefaultLocalizeValue("Prm tm roper ncylema {0} {1}")]
        Prm_tm_roper_ncylema,
        [DefaultLocalizeValue("Project power")]
        ProjectPower,
        [DefaultLocalizeValue("Promotion")]
        Promotion,
        [DefaultLocalizeValue("Promotion description")]
        PromotionDescription,
        [DefaultLocalizeValue("Promotion roof")]
        PromotionRoof,
        [DefaultLocalizeValue("Promotion walls")]
        PromotionWalls,
        [DefaultLocalizeValue("Prop category cord inf")]
        PropCategoryCordInf,
        [DefaultLocalizeValue("Prop note title box panel title page")]
        PropNoteTitleBoxPanelTitlePage,
        [DefaultLocalizeValue("Prop use of ground")]
        PropUseOfGround,
        [DefaultLocalizeValue("Properties of calculation")]
        PropertiesOfCalculation,
        [DefaultLocalizeValue("Property db ms id")]
        PropertyDbMsId,
        [DefaultLocalizeValue("Property db objects prp")]
        PropertyDbObjectsPrp,
        [DefaultLocalizeValue("Property label")]
        PropertyLabel,
        [DefaultLocalizeValue("Property name general")]
        PropertyNameGeneral,
        [DefaultLocalizeValue("Property name note")]
        PropertyNameNote,
        [DefaultLocalizeValue("Property name trace breakdown")]
        PropertyNameTraceBreakdown,
        [DefaultLocalizeValue("Property name trace cut")]
        PropertyNameTraceCut,
        [DefaultLocalizeValue("Property using cord")]
        PropertyUsingCord,
        [DefaultLocalizeValue("Protective degree environment")]
        ProtectiveDegreeEnvironment,
        [DefaultLocalizeValue("Prototyp loads")]
        PrototypLoads,
        [DefaultLocalizeValue("Prototype name")]
        PrototypeName,
        [DefaultLocalizeValue("Pue")]
        Pue,
        /// <summary>
        /// PueCableGroup1 is value 987, but the members below are in string order: PueCableGroup10
        /// to PueCableGroup17 are 988 to 995, PueCableGroup2 is 996 and PueCableGroup9 is 1003. So
        /// PueCableGroup1 + 1 gives PueCableGroup10, not PueCableGroup2, and the number in a name
        /// cannot be added to this value.
        /// </summary>
        [DefaultLocalizeValue("Pue cable group 1")]
        PueCableGroup1,
        [DefaultLocalizeValue("Pue cable group 10")]
        PueCableGroup10,
        [DefaultLocalizeValue("Pue cable group 11")]
        PueCableGroup11,
        [DefaultLocalizeValue("Pue cable group 12")]
        PueCableGroup12,
        [DefaultLocalizeValue("Pue cable group 13")]
        PueCableGroup13,
        [DefaultLocalizeValue("Pue cable group 14")]
        PueCableGroup14,
        [DefaultLocalizeValue("Pue cable group 15")]
        PueCableGroup15,
        [DefaultLocalizeValue("Pue cable group 16")]
        PueCableGroup16,
        [DefaultLocalizeValue("Pue cable group 17")]
        PueCableGroup17,
        /// <summary>
        /// Value 996, right after PueCableGroup17 at 995.
        /// </summary>
        [DefaultLocalizeValue("Pue cable group 2")]
        PueCableGroup2,
        [DefaultLocalizeValue("Pue cable group 3")]
        PueCableGroup3,
        [DefaultLocalizeValue("Pue cable group 4")]
        PueCableGroup4,
        [DefaultLocalizeValue("Pue cable group 5")]
        PueCableGroup5,
        [DefaultLocalizeValue("Pue cable group 6")]
        PueCableGroup6,
        [DefaultLocalizeValue("Pue cable group 7")]
        PueCableGroup7,
        [DefaultLocalizeValue("Pue cable group 8")]
        PueCableGroup8,
        [DefaultLocalizeValue("Pue cable group 9")]
        PueCableGroup9,
        /// <summary>
        /// Value 1004. The text has one placeholder between the fixed words, so passing 12 gives
        /// "Pинст 12 к вт"; the 0 in the name is only part of the identifier.
        /// </summary>
        [DefaultLocalizeValue("Pинст {0} к вт")]
        Pинст__0_кВт,
        [DefaultLocalizeValue("Q кг м")]
        Q_Кг_м,
        [DefaultLocalizeValue("Qfcma")]
        Qfcma,
        [DefaultLocalizeValue("Qnom")]
        Qnom,
        [DefaultLocalizeValue("Qs AR 1085475856")]
        QsAR_1085475856,
        [DefaultLocalizeValue("Quantity of dot pm")]
        QuantityOfDotPm,
        [DefaultLocalizeValue("Quantity of lamp")]
        QuantityOfLamp,
        /// <summary>
        /// QuestAlreadyExist is 1011, QuestCantSave 1012 and QuestRemove 1013; each takes one
        /// argument, the name of the item concerned.
        /// </summary>
        [DefaultLocalizeValue("Quest already exist {0}")]
        QuestAlreadyExist,
        [DefaultLocalizeValue("Quest cant save {0}")]
        QuestCantSave,
        [DefaultLocalizeValue("Quest remove {0}")]
        QuestRemove,
        /// <summary>
        /// R0_МОм_м is 1014 and R1_МОм_м 1015. The reactance keys with the same unit, X0_МОм_м and
        /// X1_МОм_м, are 1471 and 1472.
        /// </summary>
        [DefaultLocalizeValue("R 0 М ом м")]
        R0_МОм_м,
        [DefaultLocalizeValue("R 1 М ом м")]
        R1_МОм_м,
        [DefaultLocalizeValue("Rate count")]
        RATE_COUNT,
        [DefaultLocalizeValue("Rate count measure unit")]
        RATE_COUNT_MEASURE_UNIT,
        [DefaultLocalizeValue("Restriction cables IN canal cybles count")]
        RESTRICTION_CABLES_IN_CANAL_CYBLES_COUNT,
        [DefaultLocalizeValue("Restriction cables IN canal type")]
        RESTRICTION_CABLES_IN_CANAL_TYPE,
        /// <summary>
        /// Value 1020. RoomName at 1074 has the same text, "Room name".
        /// </summary>
        [DefaultLocalizeValue("Room name")]
        ROOM_NAME,
        [DefaultLocalizeValue("Routed")]
        ROUTED,
        [DefaultLocalizeValue("Routed radio chanel")]
        ROUTED_RADIO_CHANEL,
        [DefaultLocalizeValue("Raised ceil height mm")]
        RaisedCeilHeightMm,
        [DefaultLocalizeValue("Raised floor height mm")]
        RaisedFloorHeightMm,
        [DefaultLocalizeValue("Rarc description")]
        RarcDescription,
        [DefaultLocalizeValue("Rated current")]
        RatedCurrent,
        [DefaultLocalizeValue("Rated voltage")]
        RatedVoltage,
        [DefaultLocalizeValue("Rated voltage in V")]
        RatedVoltageInV,
        [DefaultLocalizeValue("Rated voltage k V")]
        RatedVoltage_kV,
        [DefaultLocalizeValue("Ratio of square to count of work place")]
        RatioOfSquareToCountOfWorkPlace,
        [DefaultLocalizeValue("Ratio of square to count of work place desc")]
        RatioOfSquareToCountOfWorkPlaceDesc,
        [DefaultLocalizeValue("Reaktivnoje soprotivlenie nulevoj posle")]
        ReaktivnojeSoprotivlenieNulevojPosle,
        [DefaultLocalizeValue("Reaktivnoje soprotivlenie priamoj pos")]
        ReaktivnojeSoprotivleniePriamojPos,
        [DefaultLocalizeValue("Reflection category")]
        ReflectionCategory,
        [DefaultLocalizeValue("Relay")]
        Relay,
        [DefaultLocalizeValue("Rep group label")]
        RepGroupLabel,
        [DefaultLocalizeValue("Rep group number")]
        RepGroupNumber,
        [DefaultLocalizeValue("Rep phase name")]
        RepPhaseName,
        /// <summary>
        /// ReportRunnings_145 is 1039, followed by _21 to _33 up to 1045. String order puts 145
        /// first; the digits are literal and need no argument.
        /// </summary>
        [DefaultLocalizeValue("Report runnings 145")]
        ReportRunnings_145,
        [DefaultLocalizeValue("Report runnings 21")]
        ReportRunnings_21,
        [DefaultLocalizeValue("Report runnings 23")]
        ReportRunnings_23,
        [DefaultLocalizeValue("Report runnings 24")]
        ReportRunnings_24,
        [DefaultLocalizeValue("Report runnings 31")]
        ReportRunnings_31,
        [DefaultLocalizeValue("Report runnings 32")]
        ReportRunnings_32,
        [DefaultLocalizeValue("Report runnings 33")]
        ReportRunnings_33,
        [DefaultLocalizeValue("Required lightness")]
        RequiredLightness,
        [DefaultLocalizeValue("Reserve by kreplacement")]
        ReserveByKreplacement,
        [DefaultLocalizeValue("Restrict cables count")]
        RestrictCablesCount,
        [DefaultLocalizeValue("Restrict cables type")]
        RestrictCablesType,
        [DefaultLocalizeValue("Restriction cables by number")]
        RestrictionCablesByNumber,
        [DefaultLocalizeValue("Restriction cables by volume")]
        RestrictionCablesByVolume,
        [DefaultLocalizeValue("Results")]
        Results,
        [DefaultLocalizeValue("Reverse direction prp")]
        ReverseDirectionPrp,
        [DefaultLocalizeValue("Rezerv line 2 tab ekran zam модуль")]
        RezervLine2_TabEkran_Zam_Модуль,
        [DefaultLocalizeValue("Rezerve")]
        Rezerve,
        [DefaultLocalizeValue("Rezultat m")]
        Rezultat_m,
        [DefaultLocalizeValue("Rising from equipment")]
        RisingFromEquipment,
        [DefaultLocalizeValue("Rising from equipment title")]
        RisingFromEquipmentTitle,
        [DefaultLocalizeValue("Rising to equipment")]
        RisingToEquipment,
        [DefaultLocalizeValue("Rising to equipment title")]
        RisingToEquipmentTitle,
        [DefaultLocalizeValue("Rising up and down")]
        RisingUpAndDown,
        [DefaultLocalizeValue("Rising up and down title")]
        RisingUpAndDownTitle,
        [DefaultLocalizeValue("Ro ceiling")]
        RoCeiling,
        [DefaultLocalizeValue("Ro help string")]
        RoHelpString,
        [DefaultLocalizeValue("Ro surface")]
        RoSurface,
        [DefaultLocalizeValue("Ro walls")]
        RoWalls,
        /// <summary>
        /// RoomAndLevelNumberLevelErrorMessage is 1067, RoomAndLevelNumberRoomErrorMessage 1068 and
        /// RoomConnectedWithFloorErrorMessage 1069; each takes one argument.
        /// </summary>
        [DefaultLocalizeValue("Room and level number level error message {0}")]
        RoomAndLevelNumberLevelErrorMessage,
        [DefaultLocalizeValue("Room and level number room error message {0}")]
        RoomAndLevelNumberRoomErrorMessage,
        [DefaultLocalizeValue("Room connected with floor error message {0}")]
        RoomConnectedWithFloorErrorMessage,
        [DefaultLocalizeValue("Room contour mark")]
        RoomContourMark,
        [DefaultLocalizeValue("Room contour without mark")]
        RoomContourWithoutMark,
        /// <summary>
        /// Value 1072. Two placeholders: the arguments "101" and "Office" give "Room description
        /// 101 Office".
        /// </summary>
        [DefaultLocalizeValue("Room description {0} {1}")]
        RoomDescription,
        [DefaultLocalizeValue("Room mark name")]
        RoomMarkName,
        /// <summary>
        /// Value 1074, the mixed-case twin of ROOM_NAME at 1020.
        /// </summary>
        [DefaultLocalizeValue("Room name")]
        RoomName,
        [DefaultLocalizeValue("Room sgt height default")]
        Room_SgtHeight_Default,
        [DefaultLocalizeValue("Round value string format")]
        RoundValueStringFormat,
        [DefaultLocalizeValue("Route wire")]
        RouteWire,
        [DefaultLocalizeValue("R контактов")]
        RКонтактов,
        [DefaultLocalizeValue("R контактов М ом")]
        RКонтактов_МОм,
        /// <summary>
        /// Value 1080. Sa at 1114 has the text "Sa", which differs only in case. The same holds for
        /// SB and SC against Sb and Sc, and for their Normal variants.
        /// </summary>
        [DefaultLocalizeValue("SA")]
        SA,
        [DefaultLocalizeValue("SA normal")]
        SANormal,
        [DefaultLocalizeValue("SB")]
        SB,
        [DefaultLocalizeValue("SB normal")]
        SBNormal,
        [DefaultLocalizeValue("SC")]
        SC,
        [DefaultLocalizeValue("Scheme position")]
        SCHEME_POSITION,
        [DefaultLocalizeValue("SC normal")]
        SCNormal,
        [DefaultLocalizeValue("SCS type property name")]
        SCSTypePropertyName,
        [DefaultLocalizeValue("SCS angle type")]
        SCS_ANGLE_TYPE,
        [DefaultLocalizeValue("SCS canal title")]
        SCS_CANAL_TITLE,
        [DefaultLocalizeValue("SCS component type")]
        SCS_COMPONENT_TYPE,
        [DefaultLocalizeValue("SCS fitting title name")]
        SCS_FITTING_TITLE_NAME,
        [DefaultLocalizeValue("S cord")]
        SCord,
        [DefaultLocalizeValue("Segment cable mark")]
        SEGMENT_CABLE_MARK,
        [DefaultLocalizeValue("Segment line mark")]
        SEGMENT_LINE_MARK,
        [DefaultLocalizeValue("Segment number")]
        SEGMENT_NUMBER,
        [DefaultLocalizeValue("Select cable line")]
        SELECT_CABLE_LINE,
        [DefaultLocalizeValue("Select device cable")]
        SELECT_DEVICE_CABLE,
        [DefaultLocalizeValue("Shell")]
        SHELL,
        /// <summary>
        /// Value 1099. One placeholder for the section.
        /// </summary>
        [DefaultLocalizeValue("Shell section {0}")]
        SHELL_SECTION,
        [DefaultLocalizeValue("Source")]
        SOURCE,
        [DefaultLocalizeValue("Standart")]
        STANDART,
        [DefaultLocalizeValue("Structure error incorrect fill canal with multiple cables")]
        STRUCTURE_ERROR_INCORRECT_FILL_CANAL_WITH_MULTIPLE_CABLES,
        [DefaultLocalizeValue("Structure PRP category")]
        STRUCTURE_PRP_CATEGORY,
        [DefaultLocalizeValue("Structure PRP grooming method")]
        STRUCTURE_PRP_GROOMING_METHOD,
        [DefaultLocalizeValue("Structure TN PRP category")]
        STRUCTURE_TN_PRP_CATEGORY,
        /// <summary>
        /// Value 1106. One placeholder, filled with the fill value.
        /// </summary>
        [DefaultLocalizeValue("Structure TN PRP fill value text {0}")]
        STRUCTURE_TN_PRP_FILL_VALUE_TEXT,
        [DefaultLocalizeValue("Structure TN PRP result allowed S")]
        STRUCTURE_TN_PRP_RESULT_ALLOWED_S,
        [DefaultLocalizeValue("Structure TN PRP result availiable S")]
        STRUCTURE_TN_PRP_RESULT_AVAILIABLE_S,
        [DefaultLocalizeValue("Structure TN PRP result coefficient IS correct")]
        STRUCTURE_TN_PRP_RESULT_COEFFICIENT_IS_CORRECT,
        [DefaultLocalizeValue("Structure TN PRP result coefficient text")]
        STRUCTURE_TN_PRP_RESULT_COEFFICIENT_TEXT,
        [DefaultLocalizeValue("Structure TN PRP result used S")]
        STRUCTURE_TN_PRP_RESULT_USED_S,
        [DefaultLocalizeValue("Structure TN text")]
        STRUCTURE_TN_TEXT,
        [DefaultLocalizeValue("Swire trace segment")]
        SWIRE_TRACE_SEGMENT,
        /// <summary>
        /// Value 1114, the mixed-case twin of SA at 1080.
        /// </summary>
        [DefaultLocalizeValue("Sa")]
        Sa,
        [DefaultLocalizeValue("Sa normal")]
        SaNormal,
        [DefaultLocalizeValue("Safe coef K")]
        SafeCoefK,
        [DefaultLocalizeValue("Safe degree")]
        SafeDegree,
        [DefaultLocalizeValue("Safe degree ik")]
        SafeDegreeIk,
        [DefaultLocalizeValue("Safe degree ik name")]
        SafeDegreeIkName,
        [DefaultLocalizeValue("Safe degree ip")]
        SafeDegreeIp,
        [DefaultLocalizeValue("Safe factor")]
        SafeFactor,
        [DefaultLocalizeValue("Safe level label")]
        SafeLevelLabel,
        [DefaultLocalizeValue("Safety factor")]
        SafetyFactor,
        [DefaultLocalizeValue("Safety factor description")]
        SafetyFactorDescription,
        [DefaultLocalizeValue("Save")]
        Save,
        [DefaultLocalizeValue("Sb")]
        Sb,
        [DefaultLocalizeValue("Sb normal")]
        SbNormal,
        [DefaultLocalizeValue("Sc")]
        Sc,
        [DefaultLocalizeValue("Sc normal")]
        ScNormal,
        [DefaultLocalizeValue("Schemas")]
        Schemas,
        [DefaultLocalizeValue("Scs cabel canal geom info db object opener can show")]
        ScsCabelCanalGeomInfoDbObjectOpenerCanShow,
        [DefaultLocalizeValue("Scs cabel canal ugo name")]
        ScsCabelCanalUgoName,
        [DefaultLocalizeValue("Scs cable fitting category")]
        ScsCableFittingCategory,
        [DefaultLocalizeValue("Scs cable fitting spec name")]
        ScsCableFittingSpecName,
        /// <summary>
        /// ScsCableVirtualOutName is 1135 and ScsCableVirtualSlaveName 1136; both take one
        /// argument.
        /// </summary>
        [DefaultLocalizeValue("Scs cable virtual out name {0}")]
        ScsCableVirtualOutName,
        [DefaultLocalizeValue("Scs cable virtual slave name {0}")]
        ScsCableVirtualSlaveName,
        [DefaultLocalizeValue("Scs canal")]
        ScsCanal,
        [DefaultLocalizeValue("Scs canal level in meters")]
        ScsCanalLevelInMeters,
        [DefaultLocalizeValue("Scs canal mount type")]
        ScsCanalMountType,
        [DefaultLocalizeValue("Scs canal mount type description")]
        ScsCanalMountTypeDescription,
        [DefaultLocalizeValue("Scs cc cork ugo name")]
        ScsCcCorkUgoName,
        [DefaultLocalizeValue("Scs cork name")]
        ScsCorkName,
        [DefaultLocalizeValue("Scs dscr")]
        ScsDscr,
        [DefaultLocalizeValue("Scs gc fitting angular")]
        ScsGcFittingAngular,
        [DefaultLocalizeValue("Scs gc fitting change height")]
        ScsGcFittingChangeHeight,
        [DefaultLocalizeValue("Scs gc fitting cross fitting for sn C")]
        ScsGcFittingCrossFittingForSnC,
        [DefaultLocalizeValue("Scs gc fitting ext spec elem")]
        ScsGcFittingExtSpecElem,
        [DefaultLocalizeValue("Scs gc fitting flat")]
        ScsGcFittingFlat,
        [DefaultLocalizeValue("Scs gc fitting spec angular")]
        ScsGcFittingSpecAngular,
        [DefaultLocalizeValue("Scs gc fitting spec elem")]
        ScsGcFittingSpecElem,
        [DefaultLocalizeValue("Scs gc fitting splitting machine")]
        ScsGcFittingSplittingMachine,
        [DefaultLocalizeValue("Scs gc fitting steel section bending")]
        ScsGcFittingSteelSectionBending,
        /// <summary>
        /// Value 1153. Two placeholders; the Plus variant at 1154 has the same two, so both need
        /// the same two arguments.
        /// </summary>
        [DefaultLocalizeValue("Scs gc fitting ttl fmt {0} {1}")]
        ScsGcFittingTtlFmt,
        [DefaultLocalizeValue("Scs gc fitting ttl fmt plus {0} {1}")]
        ScsGcFittingTtlFmtPlus,
        [DefaultLocalizeValue("Scs gutter canal geom info db object opener can show")]
        ScsGutterCanalGeomInfoDbObjectOpenerCanShow,
        [DefaultLocalizeValue("Scs gutter cover NAME")]
        ScsGutterCover_NAME,
        [DefaultLocalizeValue("Scs gutter partition NAME")]
        ScsGutterPartition_NAME,
        [DefaultLocalizeValue("Scs property page")]
        ScsPropertyPage,
        [DefaultLocalizeValue("Scs room contour env expl category")]
        ScsRoomContour_EnvExplCategory,
        [DefaultLocalizeValue("Scs room contour lum room data")]
        ScsRoomContour_LumRoomData,
        [DefaultLocalizeValue("Scs segments down text")]
        ScsSegmentsDownText,
        [DefaultLocalizeValue("Scs segments text")]
        ScsSegmentsText,
        [DefaultLocalizeValue("Scs segments up text")]
        ScsSegmentsUpText,
        [DefaultLocalizeValue("Scs thread number")]
        ScsThreadNumber,
        [DefaultLocalizeValue("Scs trace")]
        ScsTrace,
        [DefaultLocalizeValue("Scs trace canal height")]
        ScsTraceCanalHeight,
        [DefaultLocalizeValue("Scs trace canal level note")]
        ScsTraceCanalLevelNote,
        [DefaultLocalizeValue("Scs trace cutting")]
        ScsTraceCutting,
        [DefaultLocalizeValue("Scs trace threads number")]
        ScsTraceThreadsNumber,
        [DefaultLocalizeValue("Scs trace tube trace")]
        ScsTraceTubeTrace,
        [DefaultLocalizeValue("Scs trace wire blocker lyr")]
        ScsTraceWireBlockerLyr,
        [DefaultLocalizeValue("Scs tube canal geom info db object opener can show")]
        ScsTubeCanalGeomInfoDbObjectOpenerCanShow,
        [DefaultLocalizeValue("Scs vertical trace content name")]
        ScsVerticalTraceContentName,
        /// <summary>
        /// Value 1174. One placeholder; the Up counterpart at 1177 has the same shape.
        /// </summary>
        [DefaultLocalizeValue("Scs vertical trace down height tooltip {0}")]
        ScsVerticalTraceDownHeightTooltip,
        [DefaultLocalizeValue("Scs vertical trace name")]
        ScsVerticalTraceName,
        [DefaultLocalizeValue("Scs vertical trace table")]
        ScsVerticalTraceTable,
        [DefaultLocalizeValue("Scs vertical trace up height tooltip {0}")]
        ScsVerticalTraceUpHeightTooltip,
        [DefaultLocalizeValue("Scs wire segments")]
        ScsWireSegments,
        [DefaultLocalizeValue("Section disbalance")]
        SectionDisbalance,
        [DefaultLocalizeValue("Section name")]
        SectionName,
        [DefaultLocalizeValue("Section out")]
        SectionOut,
        [DefaultLocalizeValue("Segment placement containers")]
        SegmentPlacementContainers,
        [DefaultLocalizeValue("Segments")]
        Segments,
        [DefaultLocalizeValue("Select cable slave")]
        SelectCableSlave,
        [DefaultLocalizeValue("Select entities for create shadow complex")]
        SelectEntitiesForCreateShadowComplex,
        [DefaultLocalizeValue("Select number of cables")]
        SelectNumberOfCables,
        [DefaultLocalizeValue("Selection type")]
        SelectionType,
        [DefaultLocalizeValue("Set auto mode")]
        SetAutoMode,
        [DefaultLocalizeValue("Set manual mode")]
        SetManualMode,
        [DefaultLocalizeValue("Setup method")]
        SetupMethod,
        /// <summary>
        /// Value 1191. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Shared canal {0}")]
        SharedCanal,
        [DefaultLocalizeValue("Shell exit spur")]
        ShellExitSpur,
        [DefaultLocalizeValue("Shell name")]
        ShellName,
        [DefaultLocalizeValue("Shell number")]
        ShellNumber,
        [DefaultLocalizeValue("Show control master")]
        ShowControlMaster,
        [DefaultLocalizeValue("Show train")]
        ShowTrain,
        [DefaultLocalizeValue("Simple cabinets")]
        SimpleCabinets,
        [DefaultLocalizeValue("Skipped characters pbx line name")]
        SkippedCharactersPbxLineName,
        [DefaultLocalizeValue("Skipped characters pbx node name")]
        SkippedCharactersPbxNodeName,
        [DefaultLocalizeValue("Slot index")]
        SlotIndex,
        [DefaultLocalizeValue("Slot name")]
        SlotName,
        [DefaultLocalizeValue("Slot number")]
        SlotNumber,
        [DefaultLocalizeValue("Slot number is occupied")]
        SlotNumberIsOccupied,
        [DefaultLocalizeValue("Slot numbers")]
        SlotNumbers,
        [DefaultLocalizeValue("Slot socket is po E")]
        SlotSocket_IsPoE,
        [DefaultLocalizeValue("Slot socket poe power")]
        SlotSocket_PoePower,
        [DefaultLocalizeValue("Sound level")]
        SoundLevel,
        [DefaultLocalizeValue("Sound level zone")]
        SoundLevelZone,
        [DefaultLocalizeValue("Sound level d BA")]
        SoundLevel_dBA,
        [DefaultLocalizeValue("Sparkle safe")]
        SparkleSafe,
        [DefaultLocalizeValue("Spec category gs element gf")]
        SpecCategoryGsElementGf,
        [DefaultLocalizeValue("Spec count by user select")]
        SpecCountByUserSelect,
        [DefaultLocalizeValue("Spec count measure unit")]
        SpecCountMeasureUnit,
        [DefaultLocalizeValue("Spec group marker designation")]
        SpecGroupMarkerDesignation,
        [DefaultLocalizeValue("Spec group marker number in group")]
        SpecGroupMarkerNumberInGroup,
        [DefaultLocalizeValue("Spec item list name")]
        SpecItemListName,
        /// <summary>
        /// SpecNameAndCount is 1217 and SpecRecordWithCount 1218. Each takes two arguments, in the
        /// order {0} then {1}.
        /// </summary>
        [DefaultLocalizeValue("Spec name and count {0} {1}")]
        SpecNameAndCount,
        [DefaultLocalizeValue("Spec record with count {0} {1}")]
        SpecRecordWithCount,
        [DefaultLocalizeValue("Spec table title gc fitting")]
        SpecTableTitleGcFitting,
        [DefaultLocalizeValue("Spec table title gutter bolting")]
        SpecTableTitleGutterBolting,
        [DefaultLocalizeValue("Specific resistance")]
        SpecificResistance,
        [DefaultLocalizeValue("Specification model description")]
        SpecificationModelDescription,
        [DefaultLocalizeValue("Specification model description description")]
        SpecificationModelDescriptionDescription,
        /// <summary>
        /// Value 1224. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Sqida {0}")]
        Sqida,
        /// <summary>
        /// StandDownHeight is 1225 and StandUpHeight 1226; both take one argument.
        /// </summary>
        [DefaultLocalizeValue("Stand down height {0}")]
        StandDownHeight,
        [DefaultLocalizeValue("Stand up height {0}")]
        StandUpHeight,
        [DefaultLocalizeValue("Step ceiling tiles")]
        StepCeilingTiles,
        [DefaultLocalizeValue("Str connection")]
        StrConnection,
        [DefaultLocalizeValue("Str connection as tree")]
        StrConnectionAsTree,
        [DefaultLocalizeValue("String segment cable thread label type")]
        StringSegmentCableThreadLabelType,
        /// <summary>
        /// Stub293 is 1231, Stub439 1232, Stub440 1233 and Stub96 1234. String order puts 96 last,
        /// and the digits in these names have no link to their values.
        /// </summary>
        [DefaultLocalizeValue("Stub 293")]
        Stub293,
        [DefaultLocalizeValue("Stub 439")]
        Stub439,
        [DefaultLocalizeValue("Stub 440")]
        Stub440,
        [DefaultLocalizeValue("Stub 96")]
        Stub96,
        [DefaultLocalizeValue("Switches")]
        Switches,
        [DefaultLocalizeValue("Switching")]
        Switching,
        [DefaultLocalizeValue("Sys scs wire blocker format")]
        SysScsWireBlockerFormat,
        [DefaultLocalizeValue("Sys scs trace")]
        Sys_ScsTrace,
        /// <summary>
        /// Value 1239. One placeholder for the file name.
        /// </summary>
        [DefaultLocalizeValue("System of room prototypes with file name {0}")]
        SystemOfRoomPrototypesWithFileName,
        [DefaultLocalizeValue("TCP wire common")]
        TCP_WireCommon,
        [DefaultLocalizeValue("Technical marking")]
        TECHNICAL_MARKING,
        /// <summary>
        /// Value 1242. Two placeholders, filled in order.
        /// </summary>
        [DefaultLocalizeValue("TID amount count {0} {1}")]
        TID_AMOUNT_COUNT,
        [DefaultLocalizeValue("Title SCS CC canal segment")]
        TITLE_SCS_CC_CANAL_SEGMENT,
        [DefaultLocalizeValue("Title SCS CC canal supplement")]
        TITLE_SCS_CC_CANAL_SUPPLEMENT,
        [DefaultLocalizeValue("Title SCS GC canal segment")]
        TITLE_SCS_GC_CANAL_SEGMENT,
        [DefaultLocalizeValue("Title SCS GC canal supplement")]
        TITLE_SCS_GC_CANAL_SUPPLEMENT,
        [DefaultLocalizeValue("Traces category")]
        TRACES_CATEGORY,
        [DefaultLocalizeValue("Traces text")]
        TRACES_TEXT,
        [DefaultLocalizeValue("Trace CUT creation")]
        TRACE_CUT_CREATION,
        /// <summary>
        /// Value 1250. One placeholder; Type (1342) and TypeLocalizationString (1343) have the same
        /// shape.
        /// </summary>
        [DefaultLocalizeValue("Type STR {0}")]
        TYPE_STR,
        [DefaultLocalizeValue("T CW quad menu copy grooming TO")]
        T_CW_QUAD_MENU_COPY_GROOMING_TO,
        [DefaultLocalizeValue("T CW quad menu grooming")]
        T_CW_QUAD_MENU_GROOMING,
        /// <summary>
        /// Value 1253. Each T_QUAD_MENU text is a separate key from the plain wording such as
        /// BreakTrain at 61.
        /// </summary>
        [DefaultLocalizeValue("T quad menu break train")]
        T_QUAD_MENU_BREAK_TRAIN,
        [DefaultLocalizeValue("T quad menu create train")]
        T_QUAD_MENU_CREATE_TRAIN,
        [DefaultLocalizeValue("T quad menu routle wire")]
        T_QUAD_MENU_ROUTLE_WIRE,
        [DefaultLocalizeValue("T quad menu show control master")]
        T_QUAD_MENU_SHOW_CONTROL_MASTER,
        [DefaultLocalizeValue("T quad menu show train")]
        T_QUAD_MENU_SHOW_TRAIN,
        [DefaultLocalizeValue("Te number dash")]
        TeNumberDash,
        [DefaultLocalizeValue("Te number dot")]
        TeNumberDot,
        [DefaultLocalizeValue("Te number full")]
        TeNumberFull,
        [DefaultLocalizeValue("Te number simple")]
        TeNumberSimple,
        [DefaultLocalizeValue("Temporary equip")]
        TemporaryEquip,
        [DefaultLocalizeValue("Term work place")]
        TermWorkPlace,
        [DefaultLocalizeValue("Terminal schema wiring")]
        TerminalSchemaWiring,
        [DefaultLocalizeValue("Text element")]
        TextElement,
        [DefaultLocalizeValue("Text record")]
        TextRecord,
        [DefaultLocalizeValue("Text auto build cables")]
        Text_AutoBuildCables,
        [DefaultLocalizeValue("Text begin auto build")]
        Text_BeginAutoBuild,
        [DefaultLocalizeValue("Text cable builder")]
        Text_CableBuilder,
        [DefaultLocalizeValue("Text clean introducer")]
        Text_CleanIntroducer,
        [DefaultLocalizeValue("Tg phi")]
        TgPhi,
        [DefaultLocalizeValue("Tg phi descr")]
        TgPhiDescr,
        [DefaultLocalizeValue("The input line")]
        TheInputLine,
        [DefaultLocalizeValue("The output line")]
        TheOutputLine,
        /// <summary>
        /// TipDbName is 1275 and TipMountingHeight 1276. Tooltip_DbName and Tooltip_MountingHeight,
        /// at 1288 and 1289, are separate keys with different wording, and all four take one
        /// argument.
        /// </summary>
        [DefaultLocalizeValue("Tip db name {0}")]
        TipDbName,
        [DefaultLocalizeValue("Tip mounting height {0}")]
        TipMountingHeight,
        [DefaultLocalizeValue("Title characteristics spec group")]
        TitleCharacteristicsSpecGroup,
        [DefaultLocalizeValue("Title db case spec")]
        TitleDbCaseSpec,
        [DefaultLocalizeValue("Title nku")]
        TitleNku,
        [DefaultLocalizeValue("Title nuku")]
        TitleNuku,
        [DefaultLocalizeValue("Title text size")]
        TitleTextSize,
        /// <summary>
        /// Value 1282. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Title text trace {0}")]
        TitleTextTrace,
        [DefaultLocalizeValue("Title embed sockets in canal")]
        Title_EmbedSocketsInCanal,
        [DefaultLocalizeValue("Tok kz V danoje tochke")]
        TokKzVDanojeTochke,
        [DefaultLocalizeValue("Tok kz value")]
        TokKzValue,
        /// <summary>
        /// Value 1286. Two placeholders.
        /// </summary>
        [DefaultLocalizeValue("Tool tip room slave {0} {1}")]
        ToolTipRoomSlave,
        /// <summary>
        /// Value 1287. Three placeholders, filled in order.
        /// </summary>
        [DefaultLocalizeValue("Tooltip lighting contour {0} {1} {2}")]
        TooltipLightingContour,
        [DefaultLocalizeValue("Tooltip db name {0}")]
        Tooltip_DbName,
        [DefaultLocalizeValue("Tooltip mounting height {0}")]
        Tooltip_MountingHeight,
        [DefaultLocalizeValue("Tr fitting type triple")]
        TrFittingTypeTriple,
        /// <summary>
        /// Value 1291. Two placeholders: the arguments "T1" and 4 give "Trace T1 4".
        /// </summary>
        [DefaultLocalizeValue("Trace {0} {1}")]
        Trace,
        [DefaultLocalizeValue("Trace building")]
        TraceBuilding,
        [DefaultLocalizeValue("Trace building number")]
        TraceBuildingNumber,
        [DefaultLocalizeValue("Trace calculation and diagnostics")]
        TraceCalculationAndDiagnostics,
        [DefaultLocalizeValue("Trace currentcalc")]
        TraceCurrentcalc,
        [DefaultLocalizeValue("Trace currentcalc dscr")]
        TraceCurrentcalcDscr,
        [DefaultLocalizeValue("Trace cut and canal change grips type")]
        TraceCutAndCanalChangeGripsType,
        [DefaultLocalizeValue("Trace cut distanses settings")]
        TraceCutDistansesSettings,
        [DefaultLocalizeValue("Trace cut notes pattern")]
        TraceCutNotesPattern,
        [DefaultLocalizeValue("Trace cut position settings")]
        TraceCutPositionSettings,
        [DefaultLocalizeValue("Trace cut settings")]
        TraceCutSettings,
        [DefaultLocalizeValue("Trace cut text settings")]
        TraceCutTextSettings,
        [DefaultLocalizeValue("Trace cut title pattern")]
        TraceCutTitlePattern,
        [DefaultLocalizeValue("Trace delta uup")]
        TraceDeltaUup,
        [DefaultLocalizeValue("Trace delta uup dscr")]
        TraceDeltaUupDscr,
        [DefaultLocalizeValue("Trace floor")]
        TraceFloor,
        [DefaultLocalizeValue("Trace floor number")]
        TraceFloorNumber,
        [DefaultLocalizeValue("Trace kzmax 1 f current")]
        TraceKzmax1fCurrent,
        [DefaultLocalizeValue("Trace kzmax 1 f current dscr")]
        TraceKzmax1fCurrentDscr,
        [DefaultLocalizeValue("Trace kzmax 3 f current")]
        TraceKzmax3fCurrent,
        [DefaultLocalizeValue("Trace kzmax 3 f current dscr")]
        TraceKzmax3fCurrentDscr,
        [DefaultLocalizeValue("Trace kzmin current")]
        TraceKzminCurrent,
        [DefaultLocalizeValue("Trace kzmin current dscr")]
        TraceKzminCurrentDscr,
        [DefaultLocalizeValue("Trace name")]
        TraceName,
        [DefaultLocalizeValue("Trace number")]
        TraceNumber,
        [DefaultLocalizeValue("Trace room")]
        TraceRoom,
        [DefaultLocalizeValue("Trace room number")]
        TraceRoomNumber,
        [DefaultLocalizeValue("Trace shock current")]
        TraceShockCurrent,
        [DefaultLocalizeValue("Trace shock current dscr")]
        TraceShockCurrentDscr,
        [DefaultLocalizeValue("Trace startingcurrent")]
        TraceStartingcurrent,
        [DefaultLocalizeValue("Trace startingcurrent dscr")]
        TraceStartingcurrentDscr,
        [DefaultLocalizeValue("Trace wire info")]
        Trace_Wire_Info,
        [DefaultLocalizeValue("Train")]
        Train,
        [DefaultLocalizeValue("Train number")]
        TrainNumber,
        [DefaultLocalizeValue("Trancer horiz mount schema")]
        TrancerHorizMountSchema,
        [DefaultLocalizeValue("Trancer mount schema on ceiling")]
        TrancerMountSchemaOnCeiling,
        [DefaultLocalizeValue("Trancer mount schema on floor")]
        TrancerMountSchemaOnFloor,
        [DefaultLocalizeValue("Trancer mount schema on wall")]
        TrancerMountSchemaOnWall,
        [DefaultLocalizeValue("Transparency")]
        Transparency,
        [DefaultLocalizeValue("Tray canal bolting units NAME")]
        TrayCanalBoltingUnits_NAME,
        [DefaultLocalizeValue("Tray canal cover unit NAME")]
        TrayCanalCoverUnit_NAME,
        [DefaultLocalizeValue("Tray canal title")]
        TrayCanalTitle,
        [DefaultLocalizeValue("Tray canal type")]
        TrayCanalType,
        [DefaultLocalizeValue("Triples")]
        Triples,
        [DefaultLocalizeValue("Tube cable mount canal")]
        TubeCableMountCanal,
        [DefaultLocalizeValue("Tube cable mount fitting")]
        TubeCableMountFitting,
        [DefaultLocalizeValue("Tube cable trays")]
        TubeCableTrays,
        [DefaultLocalizeValue("Tube canal")]
        TubeCanal,
        [DefaultLocalizeValue("Tubes automatic quantity")]
        TubesAutomaticQuantity,
        [DefaultLocalizeValue("Tubes quantity")]
        TubesQuantity,
        [DefaultLocalizeValue("Two side")]
        TwoSide,
        /// <summary>
        /// Value 1342. One placeholder, so passing "Tray" gives "Type Tray".
        /// </summary>
        [DefaultLocalizeValue("Type {0}")]
        Type,
        [DefaultLocalizeValue("Type localization string {0}")]
        TypeLocalizationString,
        [DefaultLocalizeValue("Tвозг темп нагр жил при проверке на невозгорание С")]
        Tвозг__Темп_Нагр_ЖилПриПроверкеНаНевозгорание___С,
        [DefaultLocalizeValue("Tд д длит допуст темп жилы С")]
        Tд_д__Длит_Допуст_Темп_Жилы___С,
        [DefaultLocalizeValue("Tприг макс значение температуры нагрева жил при определении пригодности кабелей К дальнейшей эксплуатации после короткого замыкания max С")]
        Tприг_макс__ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMax___С,
        [DefaultLocalizeValue("Tприг мин значение температуры нагрева жил при определении пригодности кабелей К дальнейшей эксплуатации после короткого замыкания min С")]
        Tприг_мин__ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMin___С,
        [DefaultLocalizeValue("U")]
        U,
        [DefaultLocalizeValue("UGO SCS cabel canal segment")]
        UGO_SCS_CABEL_CANAL_SEGMENT,
        [DefaultLocalizeValue("UGO SCS GC canal segment")]
        UGO_SCS_GC_CANAL_SEGMENT,
        [DefaultLocalizeValue("USE mask template PRP")]
        USE_MASK_TEMPLATE_PRP,
        [DefaultLocalizeValue("Udarnyj tok")]
        UdarnyjTok,
        [DefaultLocalizeValue("Ugo")]
        Ugo,
        [DefaultLocalizeValue("Ugo not found SCS CC CORK")]
        UgoNotFound_SCS_CC_CORK,
        [DefaultLocalizeValue("Ugo not found SCS GC CORK")]
        UgoNotFound_SCS_GC_CORK,
        /// <summary>
        /// Value 1356. Two placeholders.
        /// </summary>
        [DefaultLocalizeValue("Ugo title name fmt {0} {1}")]
        UgoTitleNameFmt,
        [DefaultLocalizeValue("Ugo tube canal")]
        UgoTubeCanal,
        /// <summary>
        /// Value 1358, the counterpart of AbovePowerCable at 11.
        /// </summary>
        [DefaultLocalizeValue("Under power cable")]
        UnderPowerCable,
        [DefaultLocalizeValue("Universal mount type")]
        UniversalMountType,
        [DefaultLocalizeValue("Unknown")]
        Unknown,
        [DefaultLocalizeValue("Unknown group name")]
        UnknownGroupName,
        [DefaultLocalizeValue("Unom")]
        Unom,
        [DefaultLocalizeValue("Upper delta U")]
        UpperDeltaU,
        [DefaultLocalizeValue("Use mark filter")]
        UseMarkFilter,
        [DefaultLocalizeValue("Used space")]
        UsedSpace,
        [DefaultLocalizeValue("Using cord")]
        UsingCord,
        [DefaultLocalizeValue("Using cord mark")]
        UsingCordMark,
        [DefaultLocalizeValue("Using cord name")]
        UsingCord_Name,
        [DefaultLocalizeValue("Utility cable catalog")]
        UtilityCableCatalog,
        [DefaultLocalizeValue("Utility kit for boards")]
        UtilityKitForBoards,
        [DefaultLocalizeValue("Utility kit for panels")]
        UtilityKitForPanels,
        [DefaultLocalizeValue("Utility kit for tables")]
        UtilityKitForTables,
        [DefaultLocalizeValue("Utility node")]
        UtilityNode,
        [DefaultLocalizeValue("Utility shell item")]
        UtilityShellItem,
        [DefaultLocalizeValue("Utility spec title")]
        Utility_Spec_Title,
        [DefaultLocalizeValue("Vertical size")]
        VERTICAL_SIZE,
        [DefaultLocalizeValue("Vertical chain vertical clearance")]
        VerticalChainVerticalClearance,
        [DefaultLocalizeValue("Vertical dimension offset 1")]
        VerticalDimensionOffset1,
        [DefaultLocalizeValue("Vertical dimension offset 2")]
        VerticalDimensionOffset2,
        [DefaultLocalizeValue("Vertical dimension offset levels clearance")]
        VerticalDimensionOffsetLevelsClearance,
        [DefaultLocalizeValue("Vertical limit between devices")]
        VerticalLimitBetweenDevices,
        [DefaultLocalizeValue("Vertical limit between shell and device")]
        VerticalLimitBetweenShellAndDevice,
        /// <summary>
        /// VerticalSizePositionLeft is 1383, then Plain 1384, PlainBack 1385 and Right 1386, in the
        /// same order as the Altitude keys at 37 to 40.
        /// </summary>
        [DefaultLocalizeValue("Vertical size position left")]
        VerticalSizePositionLeft,
        [DefaultLocalizeValue("Vertical size position plain")]
        VerticalSizePositionPlain,
        [DefaultLocalizeValue("Vertical size position plain back")]
        VerticalSizePositionPlainBack,
        [DefaultLocalizeValue("Vertical size position right")]
        VerticalSizePositionRight,
        [DefaultLocalizeValue("Vertical stand")]
        VerticalStand,
        [DefaultLocalizeValue("View by buildings")]
        ViewByBuildings,
        [DefaultLocalizeValue("View by rooms")]
        ViewByRooms,
        [DefaultLocalizeValue("Visible")]
        Visible,
        [DefaultLocalizeValue("Visual object desriptions")]
        VisualObjectDesriptions,
        [DefaultLocalizeValue("Voltage")]
        Voltage,
        [DefaultLocalizeValue("Voltage loss")]
        VoltageLoss,
        [DefaultLocalizeValue("Voltage V")]
        Voltage_V,
        [DefaultLocalizeValue("Volume label text")]
        VolumeLabelText,
        [DefaultLocalizeValue("Volume label values converter not attached")]
        VolumeLabelValuesConverterNotAttached,
        [DefaultLocalizeValue("Vном")]
        Vном,
        [DefaultLocalizeValue("Window already opened warning")]
        WINDOW_ALREADY_OPENED_WARNING,
        [DefaultLocalizeValue("Wires category")]
        WIRES_CATEGORY,
        [DefaultLocalizeValue("Wire canals group name")]
        WIRE_CANALS_GROUP_NAME,
        [DefaultLocalizeValue("Wire type")]
        WIRE_TYPE,
        [DefaultLocalizeValue("Wrecml EL BAN groupsegment title")]
        WRECML_EL_BAN_GROUPSEGMENT_TITLE,
        [DefaultLocalizeValue("Wrecml EL groupsegment PRP group")]
        WRECML_EL_GROUPSEGMENT_PRP_GROUP,
        [DefaultLocalizeValue("Wrecml EL groupsegment PRP group label")]
        WRECML_EL_GROUPSEGMENT_PRP_GROUP_LABEL,
        [DefaultLocalizeValue("Wrecml EL groupsegment PRP group number")]
        WRECML_EL_GROUPSEGMENT_PRP_GROUP_NUMBER,
        [DefaultLocalizeValue("Wrecml EL groupsegment PRP group owner name")]
        WRECML_EL_GROUPSEGMENT_PRP_GROUP_OWNER_NAME,
        [DefaultLocalizeValue("Wrecml EL groupsegment title")]
        WRECML_EL_GROUPSEGMENT_TITLE,
        [DefaultLocalizeValue("Wall")]
        Wall,
        [DefaultLocalizeValue("Wall mount type")]
        WallMountType,
        [DefaultLocalizeValue("Wall reflection")]
        WallReflection,
        [DefaultLocalizeValue("Wc check canal filling")]
        WcCheckCanalFilling,
        [DefaultLocalizeValue("Wc check canal filling caption")]
        WcCheckCanalFillingCaption,
        [DefaultLocalizeValue("Wc check equipment connected to contour")]
        WcCheckEquipmentConnectedToContour,
        [DefaultLocalizeValue("Wc check equipment connected to contour caption")]
        WcCheckEquipmentConnectedToContourCaption,
        [DefaultLocalizeValue("Wc check room and level numbers")]
        WcCheckRoomAndLevelNumbers,
        [DefaultLocalizeValue("Wc check room and level numbers caption")]
        WcCheckRoomAndLevelNumbersCaption,
        [DefaultLocalizeValue("Wc check room connected with floor")]
        WcCheckRoomConnectedWithFloor,
        [DefaultLocalizeValue("Wc check room connected with floor caption")]
        WcCheckRoomConnectedWithFloorCaption,
        /// <summary>
        /// Value 1419. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Wc double labeled {0}")]
        WcDoubleLabeled,
        [DefaultLocalizeValue("Wc illumination")]
        WcIllumination,
        [DefaultLocalizeValue("Wc illumination legend")]
        WcIlluminationLegend,
        [DefaultLocalizeValue("Wc illumination legend grid")]
        WcIlluminationLegendGrid,
        [DefaultLocalizeValue("Wc illumination legend grid title")]
        WcIlluminationLegendGridTitle,
        [DefaultLocalizeValue("Wc illumination settings")]
        WcIlluminationSettings,
        /// <summary>
        /// WcIlluminationSettingsLabelRoot is 1425 and WcIlluminationSettingsLabelSettings 1426;
        /// both take one argument.
        /// </summary>
        [DefaultLocalizeValue("Wc illumination settings label root {0}")]
        WcIlluminationSettingsLabelRoot,
        [DefaultLocalizeValue("Wc illumination settings label settings {0}")]
        WcIlluminationSettingsLabelSettings,
        [DefaultLocalizeValue("Wc label scale")]
        WcLabelScale,
        [DefaultLocalizeValue("Wc scs db ref check")]
        WcScsDbRefCheck,
        [DefaultLocalizeValue("Wc scs db ref check caption")]
        WcScsDbRefCheckCaption,
        /// <summary>
        /// Value 1430. One placeholder; the check's plain name and caption are the two keys just
        /// above.
        /// </summary>
        [DefaultLocalizeValue("Wc scs db ref check error message {0}")]
        WcScsDbRefCheckErrorMessage,
        [DefaultLocalizeValue("Wir len")]
        WirLen,
        [DefaultLocalizeValue("Wire all len round")]
        WireAllLenRound,
        [DefaultLocalizeValue("Wire board parameters")]
        WireBoardParameters,
        [DefaultLocalizeValue("Wire canal cable structure")]
        WireCanalCableStructure,
        [DefaultLocalizeValue("Wire canal spec category")]
        WireCanalSpecCategory,
        [DefaultLocalizeValue("Wire canal steel tray struct")]
        WireCanalSteelTrayStruct,
        [DefaultLocalizeValue("Wire canal tube struct")]
        WireCanalTubeStruct,
        /// <summary>
        /// Value 1438. One placeholder. The WireCommon height, slope and naming texts down to
        /// WireCommon_DbName at 1449 each take one argument, except the canal-id combo label, which
        /// takes two.
        /// </summary>
        [DefaultLocalizeValue("Wire common aroundly height {0}")]
        WireCommonAroundlyHeight,
        [DefaultLocalizeValue("Wire common canal adding name")]
        WireCommonCanalAddingName,
        [DefaultLocalizeValue("Wire common canal type")]
        WireCommonCanalType,
        [DefaultLocalizeValue("Wire common electrica channel")]
        WireCommonElectricaChannel,
        /// <summary>
        /// Value 1442. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Wire common finish height {0}")]
        WireCommonFinishHeight,
        /// <summary>
        /// Value 1443. Two placeholders, filled in order.
        /// </summary>
        [DefaultLocalizeValue("Wire common label for canal id combo {0} {1}")]
        WireCommonLabelForCanalIdCombo,
        [DefaultLocalizeValue("Wire common property category fitting arrangement")]
        WireCommonPropertyCategoryFittingArrangement,
        /// <summary>
        /// Value 1445. One placeholder: passing 15 gives "Wire common slope degree 15".
        /// </summary>
        [DefaultLocalizeValue("Wire common slope degree {0}")]
        WireCommonSlopeDegree,
        /// <summary>
        /// Value 1446. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Wire common start height {0}")]
        WireCommonStartHeight,
        [DefaultLocalizeValue("Wire common text")]
        WireCommonText,
        /// <summary>
        /// Value 1448. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Wire common trace naming {0}")]
        WireCommonTraceNaming,
        /// <summary>
        /// Value 1449. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Wire common db name {0}")]
        WireCommon_DbName,
        [DefaultLocalizeValue("Wire common group connect")]
        WireCommon_GroupConnect,
        [DefaultLocalizeValue("Wire common mark segment number")]
        WireCommon_MarkSegmentNumber,
        [DefaultLocalizeValue("Wire common trace name")]
        WireCommon_TraceName,
        [DefaultLocalizeValue("Wire localize dictionary")]
        WireLocalizeDictionary,
        [DefaultLocalizeValue("Wire move ok щит 19 дюйм")]
        WireMove_Ok_Щит_19_дюйм,
        [DefaultLocalizeValue("Wire move ok щит транзит")]
        WireMove_Ok_Щит_транзит,
        [DefaultLocalizeValue("Wire placeholder by text")]
        WirePlaceholderByText,
        [DefaultLocalizeValue("Wire prefixes")]
        WirePrefixes,
        [DefaultLocalizeValue("Wire routing")]
        WireRouting,
        [DefaultLocalizeValue("Wire segm note contained cable")]
        WireSegm_Note_ContainedCable,
        [DefaultLocalizeValue("Wire thread cable information ildd")]
        WireThreadCableInformation_Ildd,
        [DefaultLocalizeValue("Wire thread cable information layout")]
        WireThreadCableInformation_Layout,
        [DefaultLocalizeValue("Wire thread cable information length")]
        WireThreadCableInformation_Length,
        [DefaultLocalizeValue("Wire thread cable information name")]
        WireThreadCableInformation_Name,
        [DefaultLocalizeValue("Wire thread cable information number")]
        WireThreadCableInformation_Number,
        [DefaultLocalizeValue("Wire thread cable information rasch current")]
        WireThreadCableInformation_RaschCurrent,
        [DefaultLocalizeValue("Wire thread cable information T nagr")]
        WireThreadCableInformation_TNagr,
        [DefaultLocalizeValue("Wires contained")]
        WiresContained,
        [DefaultLocalizeValue("Work on repair mode")]
        WorkOnRepairMode,
        [DefaultLocalizeValue("Work place default")]
        WorkPlace_Default,
        [DefaultLocalizeValue("Work surface height")]
        WorkSurfaceHeight,
        /// <summary>
        /// X0_МОм_м is 1471 and X1_МОм_м 1472. The text spells the unit with spaces, while the name
        /// joins it with underscores.
        /// </summary>
        [DefaultLocalizeValue("X 0 М ом м")]
        X0_МОм_м,
        [DefaultLocalizeValue("X 1 М ом м")]
        X1_МОм_м,
        [DefaultLocalizeValue("X переход")]
        X_переход,
        [DefaultLocalizeValue("Xml files filter")]
        XmlFilesFilter,
        [DefaultLocalizeValue("Zipsp")]
        Zipsp,
        [DefaultLocalizeValue("Znull description")]
        ZnullDescription,
        [DefaultLocalizeValue("Zфаза ноль")]
        Zфаза_ноль,
        [DefaultLocalizeValue("Zфаза ноль М ом м")]
        Zфаза_ноль_МОм_м,
        /// <summary>
        /// Value 1479. The text begins with its placeholder, so passing 25 gives "25 iрзап". A C#
        /// identifier cannot begin with a brace or digit, so the name starts with an underscore
        /// instead.
        /// </summary>
        [DefaultLocalizeValue("{0} iрзап")]
        _0__Iрзап_,
        /// <summary>
        /// Value 1480. Two placeholders before the fixed ending: the arguments 3 and "x" give "3 x
        /// шт".
        /// </summary>
        [DefaultLocalizeValue("{0} {1} шт")]
        _0___1_шт__,
        /// <summary>
        /// Value 1481. Three placeholders before the fixed ending, one more than the key above.
        /// </summary>
        [DefaultLocalizeValue("{0} {1} {2} шт")]
        _0____1____2_шт__,
        /// <summary>
        /// Value 1482. One leading placeholder: passing 5 gives "5 жильные".
        /// </summary>
        [DefaultLocalizeValue("{0} жильные")]
        _0__жильные,
        /// <summary>
        /// Value 1483. C# does not allow an identifier to begin with a digit, so the leading 1 of
        /// the text appears after an underscore in the name; the 1 is literal and needs no
        /// argument.
        /// </summary>
        [DefaultLocalizeValue("1 несущее")]
        _1Несущее,
        [DefaultLocalizeValue("2 несущих по краям")]
        _2Несущих_поКраям_,
        [DefaultLocalizeValue("2 несущих спина К спине")]
        _2Несущих_спинаКСпине_,
        [DefaultLocalizeValue("C жилами сечением")]
        _CЖиламиСечением,
        [DefaultLocalizeValue("R D кратность минимального радиуса изгиба К диаметру кабеля О е")]
        _R_D_КратностьМинимальногоРадиусаИзгибаКДиаметруКабеля_О_е_,
        /// <summary>
        /// Value 1488. The three leading underscores belong to the identifier; the text itself is
        /// the single word.
        /// </summary>
        [DefaultLocalizeValue("Другой")]
        ___Другой,
        /// <summary>
        /// Value 1489. One placeholder at the end: passing 8 gives "Количество волокон 8".
        /// </summary>
        [DefaultLocalizeValue("Количество волокон {0}")]
        _КоличествоВолокон_0_,
        [DefaultLocalizeValue("Cable 137")]
        cable137,
        [DefaultLocalizeValue("Cable 139")]
        cable139,
        [DefaultLocalizeValue("Cable 562")]
        cable562,
        [DefaultLocalizeValue("Cable 565")]
        cable565,
        /// <summary>
        /// Value 1494. Unlike the other cable keys with digits in their names, this text has a
        /// placeholder and needs one argument.
        /// </summary>
        [DefaultLocalizeValue("Cable 566 {0}")]
        cable566,
        [DefaultLocalizeValue("Cable 572")]
        cable572,
        [DefaultLocalizeValue("Cable 573")]
        cable573,
        [DefaultLocalizeValue("Cable 574")]
        cable574,
        [DefaultLocalizeValue("Cable 602")]
        cable602,
        [DefaultLocalizeValue("Cable object selection type")]
        cableObjectSelectionType,
        [DefaultLocalizeValue("Category cords")]
        categoryCords,
        [DefaultLocalizeValue("Category mode cabel")]
        categoryModeCabel,
        [DefaultLocalizeValue("Db commutator panel")]
        dbCommutatorPanel,
        [DefaultLocalizeValue("I new group")]
        iNewGroup,
        [DefaultLocalizeValue("Lbl wire common db environment surrounding")]
        lblWireCommonDbEnvironmentSurrounding,
        [DefaultLocalizeValue("Lbl wire common db environment temp")]
        lblWireCommonDbEnvironmentTemp,
        [DefaultLocalizeValue("Lbl wire common db windows envexplcategory")]
        lblWireCommonDbWindowsEnvexplcategory,
        [DefaultLocalizeValue("Lbl wire common db windows environment explosive gas class")]
        lblWireCommonDbWindowsEnvironmentExplosiveGas_Class,
        [DefaultLocalizeValue("Lbl wire common db windows environment explosive gas group")]
        lblWireCommonDbWindowsEnvironmentExplosiveGas_Group,
        [DefaultLocalizeValue("Lbl wire common db wiring env fire category")]
        lblWireCommonDbWiringEnvFireCategory,
        [DefaultLocalizeValue("Lbl wire commondb lighting")]
        lblWireCommondbLighting,
        [DefaultLocalizeValue("Lbl wire commondb lighting actuallum count")]
        lblWireCommondbLightingActuallumCount,
        [DefaultLocalizeValue("Lbl wire commondb lighting alredy luminaires count")]
        lblWireCommondbLightingAlredyLuminairesCount,
        [DefaultLocalizeValue("Lbl wire commondb lighting calc lux")]
        lblWireCommondbLightingCalcLux,
        [DefaultLocalizeValue("Lbl wire commondb lighting data base id")]
        lblWireCommondbLightingDataBaseId,
        [DefaultLocalizeValue("Lbl wire commondb lighting safe coef")]
        lblWireCommondbLightingSafeCoef,
        [DefaultLocalizeValue("Lbl wire commondb lighting seria")]
        lblWireCommondbLightingSeria,
        [DefaultLocalizeValue("Lbl wire commondb lighting stepofceilingtiles")]
        lblWireCommondbLightingStepofceilingtiles,
        [DefaultLocalizeValue("Lbl wire commondb lightingcalcmode")]
        lblWireCommondbLightingcalcmode,
        [DefaultLocalizeValue("Lbl wire commondb lightingceiling")]
        lblWireCommondbLightingceiling,
        [DefaultLocalizeValue("Lbl wire commondb lightingroformpf")]
        lblWireCommondbLightingroformpf,
        [DefaultLocalizeValue("Lbl wire commondb lightingrowalls")]
        lblWireCommondbLightingrowalls,
        [DefaultLocalizeValue("Project params")]
        project_params,
        [DefaultLocalizeValue("Shell number mark")]
        shellNumberMark,
        [DefaultLocalizeValue("Sys from range")]
        sysFromRange,
        [DefaultLocalizeValue("Sys lighting mount height")]
        sysLightingMountHeight,
        [DefaultLocalizeValue("Sys more than zero value")]
        sysMoreThanZeroValue,
        [DefaultLocalizeValue("Sys wire common db lighting category calculation")]
        sysWireCommonDbLightingCategoryCalculation,
        [DefaultLocalizeValue("Sys wire common db lighting category general")]
        sysWireCommonDbLightingCategoryGeneral,
        [DefaultLocalizeValue("Sys wire common db lighting category reflection")]
        sysWireCommonDbLightingCategoryReflection,
        [DefaultLocalizeValue("Sys wire common db windows category environment")]
        sysWireCommonDbWindowsCategoryEnvironment,
        [DefaultLocalizeValue("Ty quantity hidden")]
        tyQuantityHidden,
        [DefaultLocalizeValue("Vzi 6232565")]
        vzi6232565,
        [DefaultLocalizeValue("Wire cable")]
        wireCable,
        [DefaultLocalizeValue("Wire wire")]
        wireWire,
        [DefaultLocalizeValue("Wire route")]
        wire_route,
        [DefaultLocalizeValue("Yacheyka na sheme ne assotsiirovana s simvolom")]
        yacheyka_na_sheme_ne_assotsiirovana_s_simvolom,
        [DefaultLocalizeValue("Z cable gutter cork text")]
        zCableGutterCork_Text,
        [DefaultLocalizeValue("Z cable gutter post text")]
        zCableGutterPost_Text,
        [DefaultLocalizeValue("Z cable gutter prop")]
        zCableGutter_Prop,
        [DefaultLocalizeValue("Z cork text")]
        zCork_Text,
        [DefaultLocalizeValue("Автоматический подбор ширины")]
        АвтоматическийПодборШирины,
        [DefaultLocalizeValue("Автоматическое заполнение параметров")]
        АвтоматическоеЗаполнениеПараметров,
        [DefaultLocalizeValue("Автоматическое описание В спецификации")]
        АвтоматическоеОписаниеВСпецификации,
        [DefaultLocalizeValue("Авторазводка корнуса 1207")]
        АвторазводкаКорнуса1207,
        [DefaultLocalizeValue("Аксессуары")]
        Аксессуары,
        [DefaultLocalizeValue("Аксессуары крепления")]
        АксессуарыКрепления,
        [DefaultLocalizeValue("Аксессуары лотков")]
        АксессуарыЛотков,
        [DefaultLocalizeValue("Аксессуары панелей")]
        АксессуарыПанелей,
        [DefaultLocalizeValue("Аксессуары шкафов")]
        АксессуарыШкафов,
        [DefaultLocalizeValue("Активное сопротивление контактных соединений М ом м")]
        АктивноеСопротивлениеКонтактныхСоединений_МОм_м,
        /// <summary>
        /// Value 1551. The 0 in the text is a literal digit, not {0}, so the text is shown as
        /// written and needs no argument.
        /// </summary>
        [DefaultLocalizeValue("База 0")]
        База__0_,
        [DefaultLocalizeValue("Без взрывозащиты")]
        БезВзрывозащиты,
        [DefaultLocalizeValue("Без жил")]
        БезЖил,
        [DefaultLocalizeValue("Без КНС")]
        БезКНС,
        [DefaultLocalizeValue("Без ОКЛ")]
        БезОКЛ,
        [DefaultLocalizeValue("Блоки вентиляторов")]
        БлокиВентиляторов,
        [DefaultLocalizeValue("Бронированный")]
        Бронированный,
        /// <summary>
        /// Value 1558. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("В где только рассч вт {0}")]
        ВГдеТолькоРассчВт,
        [DefaultLocalizeValue("В коробе")]
        ВКоробе,
        [DefaultLocalizeValue("ВЛ")]
        ВЛ,
        [DefaultLocalizeValue("ВЛ N")]
        ВЛ_N,
        [DefaultLocalizeValue("В лотке")]
        ВЛотке,
        [DefaultLocalizeValue("В трубе")]
        ВТрубе,
        [DefaultLocalizeValue("Вычислить ПРП")]
        ВЫЧИСЛИТЬ_ПРП,
        [DefaultLocalizeValue("Вводной")]
        Вводной,
        [DefaultLocalizeValue("Вводной ШРУ")]
        ВводнойШРУ,
        [DefaultLocalizeValue("Вертикальный угол")]
        ВертикальныйУгол,
        [DefaultLocalizeValue("Взрывозащита")]
        Взрывозащита,
        [DefaultLocalizeValue("Взрывозащита уровень")]
        ВзрывозащитаУровень,
        [DefaultLocalizeValue("Взрывозащищенное исполнение")]
        ВзрывозащищенноеИсполнение,
        [DefaultLocalizeValue("Взрывозащищенноеисполнение")]
        Взрывозащищенноеисполнение,
        [DefaultLocalizeValue("Взрывозащищенность")]
        Взрывозащищенность,
        [DefaultLocalizeValue("Вид")]
        Вид,
        [DefaultLocalizeValue("Вид зарезервирование ik")]
        Вид_зарезервированиеIk,
        [DefaultLocalizeValue("Вид панели УГО")]
        ВидПанели_УГО_,
        [DefaultLocalizeValue("Вид стойки")]
        ВидСтойки,
        [DefaultLocalizeValue("Видеокоммутаторы")]
        Видеокоммутаторы,
        [DefaultLocalizeValue("Внеш")]
        Внеш,
        [DefaultLocalizeValue("Внешний")]
        Внешний,
        [DefaultLocalizeValue("Внешний диаметр мм модуля")]
        Внешний_диаметр_мм_модуля,
        [DefaultLocalizeValue("Внешний диаметр мм")]
        ВнешнийДиаметр_Мм,
        [DefaultLocalizeValue("Внутр")]
        Внутр,
        [DefaultLocalizeValue("Внутренний")]
        Внутренний,
        [DefaultLocalizeValue("Внутренний диаметр мм")]
        ВнутреннийДиаметр_Мм,
        [DefaultLocalizeValue("Время сохранения работоспособности")]
        ВремяСохраненияРаботоспособности,
        [DefaultLocalizeValue("Вставить рабместв")]
        ВставитьРабместв,
        [DefaultLocalizeValue("Вулканизированный полиэтилен")]
        ВулканизированныйПолиэтилен,
        [DefaultLocalizeValue("Выбрать из каталога тип источника света")]
        ВыбратьИзКаталогаТипИсточникаСвета,
        [DefaultLocalizeValue("Вынос по вертикали устройства опс")]
        ВыносПоВертикалиУстройстваОпс,
        [DefaultLocalizeValue("Вынос У устройства опс")]
        ВыносУУстройстваОпс,
        [DefaultLocalizeValue("Выочена перекл цепь")]
        ВыоченаПереклЦепь,
        [DefaultLocalizeValue("Высота units")]
        Высота_Units_,
        [DefaultLocalizeValue("Высота борта мм")]
        ВысотаБорта_Мм,
        [DefaultLocalizeValue("Высота борта лотка мм")]
        ВысотаБортаЛотка_Мм,
        [DefaultLocalizeValue("Высота короба мм")]
        ВысотаКороба_Мм,
        [DefaultLocalizeValue("Высота перегородки мм")]
        ВысотаПерегородки_Мм,
        [DefaultLocalizeValue("Высота рабочей поверхности М")]
        ВысотаРабочейПоверхностиМ,
        [DefaultLocalizeValue("Высота установки светильника мм")]
        ВысотаУстановкиСветильника_Мм,
        [DefaultLocalizeValue("Высота фальш пола мм")]
        ВысотаФальшПолаМм,
        [DefaultLocalizeValue("Высота фальш потолка мм")]
        ВысотаФальшПотолкаМм,
        [DefaultLocalizeValue("Высотная отметка от низа трассы мм")]
        ВысотнаяОтметкаОтНизаТрассы_мм_,
        [DefaultLocalizeValue("Высшая допуст темп окружающей среды С")]
        ВысшаяДопуст_Темп_ОкружающейСреды__С,
        [DefaultLocalizeValue("Высшая допустимая температура окружающей среды С")]
        ВысшаяДопустимаяТемператураОкружающейСреды__С,
        [DefaultLocalizeValue("Геометрия")]
        ГЕОМЕТРИЯ,
        [DefaultLocalizeValue("Габариты канала")]
        ГабаритыКанала,
        [DefaultLocalizeValue("Габариты основной ветки")]
        ГабаритыОсновнойВетки,
        [DefaultLocalizeValue("Габариты отходящей ветки")]
        ГабаритыОтходящейВетки,
        [DefaultLocalizeValue("Гибкая")]
        Гибкая,
        [DefaultLocalizeValue("Глубина короба мм")]
        ГлубинаКороба_Мм,
        /// <summary>
        /// Value 1610. This text has no placeholder; the variant directly below at 1611 adds one.
        /// </summary>
        [DefaultLocalizeValue("График допустимых нагрузок")]
        ГрафикДопустимыхНагрузок,
        /// <summary>
        /// Value 1611. One placeholder after the same words as the key above.
        /// </summary>
        [DefaultLocalizeValue("График допустимых нагрузок {0}")]
        ГрафикДопустимыхНагрузок_0_,
        [DefaultLocalizeValue("Группа взрывоопасной смеси")]
        ГруппаВзрывоопаснойСмеси,
        [DefaultLocalizeValue("Двери шкафа")]
        ДвериШкафа,
        [DefaultLocalizeValue("Диаметр")]
        Диаметр,
        [DefaultLocalizeValue("Диаметр мм")]
        Диаметр_Мм,
        [DefaultLocalizeValue("Диаметр второй ветки мм")]
        ДиаметрВторойВетки_Мм,
        [DefaultLocalizeValue("Диаметр жилы мм")]
        ДиаметрЖилы_Мм,
        [DefaultLocalizeValue("Диаметр кабеля мм")]
        ДиаметрКабеля_Мм,
        [DefaultLocalizeValue("Диаметр основной ветки мм")]
        ДиаметрОсновнойВетки_Мм,
        [DefaultLocalizeValue("Диаметр отходящей ветки мм")]
        ДиаметрОтходящейВетки_Мм,
        [DefaultLocalizeValue("Диаметр первой ветки мм")]
        ДиаметрПервойВетки_Мм,
        [DefaultLocalizeValue("Динамическое сопротивление 380")]
        Динамическое_сопротивление_380,
        [DefaultLocalizeValue("Динамическое сопротивление 660")]
        Динамическое_сопротивление_660,
        [DefaultLocalizeValue("Длина")]
        Длина,
        [DefaultLocalizeValue("Длина коробка точность 005")]
        Длина_коробка_точность_005,
        [DefaultLocalizeValue("Длина коробка точность 0 01")]
        Длина_коробка_точность_0_01,
        [DefaultLocalizeValue("Длина коробка точность 0 1")]
        Длина_коробка_точность_0_1,
        [DefaultLocalizeValue("Длина огибающая м")]
        Длина_огибающая_м,
        [DefaultLocalizeValue("Длина огибающая точность 0 01")]
        Длина_огибающая_точность_0_01,
        [DefaultLocalizeValue("Длина огибающая точность 1 знак")]
        Длина_огибающая_точность_1_знак,
        [DefaultLocalizeValue("Длина огибающая точность 2 знака")]
        Длина_огибающая_точность_2_знака,
        [DefaultLocalizeValue("Длина кабеля М")]
        ДлинаКабеляМ,
        [DefaultLocalizeValue("Длина крепления ярусов мм")]
        ДлинаКрепленияЯрусов_Мм,
        [DefaultLocalizeValue("Длина крышки М")]
        ДлинаКрышки_М,
        [DefaultLocalizeValue("Длина крышки мм")]
        ДлинаКрышки_Мм,
        [DefaultLocalizeValue("Длина лотка М")]
        ДлинаЛотка_М,
        [DefaultLocalizeValue("Длина отрезка профиля мм")]
        ДлинаОтрезкаПрофиля_Мм,
        [DefaultLocalizeValue("Длина перегородки М")]
        ДлинаПерегородки_М,
        [DefaultLocalizeValue("Длина сегмента М")]
        ДлинаСегмента_М,
        [DefaultLocalizeValue("Длина сегмента мм")]
        ДлинаСегмента_Мм,
        [DefaultLocalizeValue("Длина трассы фокстроттм")]
        ДлинаТрассыФокстроттм,
        [DefaultLocalizeValue("Длительно допустимый ток А")]
        Длительно_допустимыйТок_А,
        [DefaultLocalizeValue("Длительно доп ток")]
        ДлительноДоп_Ток,
        [DefaultLocalizeValue("Добавить кабеленесущий элемент")]
        ДобавитьКабеленесущийЭлемент,
        [DefaultLocalizeValue("Добавить кабель")]
        ДобавитьКабель,
        [DefaultLocalizeValue("Добавить лоток")]
        ДобавитьЛоток,
        [DefaultLocalizeValue("Добавить материал")]
        ДобавитьМатериал,
        [DefaultLocalizeValue("Добавить монтажную коробку")]
        ДобавитьМонтажнуюКоробку,
        [DefaultLocalizeValue("Добавить подключение")]
        ДобавитьПодключение,
        [DefaultLocalizeValue("Добавить фидер")]
        ДобавитьФидер,
        [DefaultLocalizeValue("Дополнительная информация")]
        Дополнительная_информация,
        [DefaultLocalizeValue("Другая")]
        Другая,
        [DefaultLocalizeValue("Другое")]
        Другое,
        [DefaultLocalizeValue("Другое наименование")]
        ДругоеНаименование,
        [DefaultLocalizeValue("Единица измерения В упаковке")]
        ЕдиницаИзмеренияВУпаковке,
        [DefaultLocalizeValue("Единица измерения гофроканала")]
        ЕдиницаИзмеренияГофроканала,
        [DefaultLocalizeValue("Единица измерения для кабеля")]
        ЕдиницаИзмеренияДляКабеля,
        [DefaultLocalizeValue("Единица измерения для канала")]
        ЕдиницаИзмеренияДляКанала,
        [DefaultLocalizeValue("Единица измерения для лотков")]
        ЕдиницаИзмеренияДляЛотков,
        [DefaultLocalizeValue("Единица измерения кабельных каналов")]
        ЕдиницаИзмеренияКабельныхКаналов,
        [DefaultLocalizeValue("Единица измерения рабочих мест")]
        ЕдиницаИзмеренияРабочихМест,
        [DefaultLocalizeValue("Жесткая")]
        Жесткая,
        [DefaultLocalizeValue("Заголовок таблицы словаря кабелей")]
        Заголовок_таблицы_словаря_кабелей,
        [DefaultLocalizeValue("Заголовок таблицы кабельного регистра")]
        ЗаголовокТаблицыКабельногоРегистра,
        [DefaultLocalizeValue("Задать")]
        Задать,
        [DefaultLocalizeValue("Задать многобуквенный код пользователем")]
        Задать_многобуквенный_код_пользователем,
        [DefaultLocalizeValue("Задать параметры из справочных данных")]
        ЗадатьПараметрыИзСправочныхДанных,
        [DefaultLocalizeValue("Заземление 75")]
        Заземление_75,
        [DefaultLocalizeValue("Замки для запирания дверей")]
        ЗамкиДляЗапиранияДверей,
        [DefaultLocalizeValue("Запас В расчете длины кабеля")]
        ЗапасВРасчетеДлиныКабеля,
        [DefaultLocalizeValue("Запас для сетевого кабеля")]
        ЗапасДляСетевогоКабеля_,
        [DefaultLocalizeValue("Запустить расстановку рабмест")]
        ЗапуститьРасстановкуРабмест,
        [DefaultLocalizeValue("Запустить расстановку рабмест правильный")]
        ЗапуститьРасстановкуРабместПравильный,
        [DefaultLocalizeValue("Зафиксирована рукой")]
        ЗафиксированаРукой,
        [DefaultLocalizeValue("Защ IP для УГО")]
        Защ_IPДляУГО,
        [DefaultLocalizeValue("Защита")]
        Защита,
        [DefaultLocalizeValue("Защитаотвзрыва")]
        Защитаотвзрыва,
        [DefaultLocalizeValue("Защищенный IP 44 55")]
        Защищенный_IP44_55_,
        [DefaultLocalizeValue("Звуковое оповещение")]
        ЗвуковоеОповещение,
        /// <summary>
        /// Value 1680. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Значение П {0}")]
        ЗначениеП,
        [DefaultLocalizeValue("Значение расчетной длительнодопустимой температуры жилы С из циркуляра Ц 02 98 Э")]
        ЗначениеРасчетнойДлительнодопустимойТемпературыЖилы__С_ИзЦиркуляра_Ц_02_98_Э_,
        [DefaultLocalizeValue("Значение температуры нагрева жил при определении пригодности кабелей К дальнейшей эксплуатации после короткого замыкания max С из циркуляра Ц 02 98 Э")]
        ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMax__С_ИзЦиркуляра_Ц_02_98_Э_,
        [DefaultLocalizeValue("Значение температуры нагрева жил при определении пригодности кабелей К дальнейшей эксплуатации после короткого замыкания min С из циркуляра Ц 02 98 Э")]
        ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMin__С_ИзЦиркуляра_Ц_02_98_Э_,
        [DefaultLocalizeValue("Значение температуры нагрева жил при проверке на невозгорание С из циркуляра Ц 02 98 Э")]
        ЗначениеТемпературыНагреваЖилПриПроверкеНаНевозгорание__С_ИзЦиркуляра_Ц_02_98_Э_,
        [DefaultLocalizeValue("Значение уст ус цепь")]
        ЗначениеУстУсЦепь,
        [DefaultLocalizeValue("Зона")]
        Зона,
        [DefaultLocalizeValue("Зоны без установленного этажа")]
        ЗоныБезУстановленногоЭтажа,
        [DefaultLocalizeValue("И")]
        И,
        [DefaultLocalizeValue("Изолинии В счетной просторе")]
        ИЗОЛИНИИ_В_СЧЕТНОЙ_ПРОСТОРЕ,
        [DefaultLocalizeValue("ИЛ")]
        ИЛ,
        [DefaultLocalizeValue("Итоги")]
        ИТОГИ,
        [DefaultLocalizeValue("Ид секции")]
        ИдСекции,
        [DefaultLocalizeValue("Идетификатор панели")]
        ИдетификаторПанели,
        [DefaultLocalizeValue("Из В сети до последнего участка U U")]
        ИзВСетиДоПоследнегоУчастка_U_U_,
        /// <summary>
        /// Value 1695. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Измеренное значение tool tip {0}")]
        ИзмеренноеЗначениеToolTip,
        [DefaultLocalizeValue("Имя блока")]
        ИмяБлока,
        [DefaultLocalizeValue("Имя блока ни вид сзади")]
        ИмяБлокаНиВидСзади,
        [DefaultLocalizeValue("Имя блока УГО вид сзади")]
        ИмяБлокаУГОВидСзади,
        [DefaultLocalizeValue("Имя блока УГО вид спереди")]
        ИмяБлокаУГОВидСпереди,
        [DefaultLocalizeValue("Имя марки")]
        ИмяМарки,
        [DefaultLocalizeValue("Имя панели на виде")]
        ИмяПанелиНаВиде,
        [DefaultLocalizeValue("Имя трассы")]
        ИмяТрассы,
        [DefaultLocalizeValue("Имя файла блока")]
        ИмяФайлаБлока,
        [DefaultLocalizeValue("Имя файла блока вид сзади УГО")]
        ИмяФайлаБлокаВидСзадиУГО,
        [DefaultLocalizeValue("Имя файла блока УГО")]
        ИмяФайлаБлокаУГО,
        [DefaultLocalizeValue("Имя файла ни вид А")]
        ИмяФайлаНиВидА,
        [DefaultLocalizeValue("Индекс помещения")]
        Индекс_помещения,
        [DefaultLocalizeValue("Интерполировать")]
        Интерполировать,
        [DefaultLocalizeValue("Исполнение")]
        Исполнение,
        [DefaultLocalizeValue("Исполнение барьера")]
        Исполнение_барьера,
        [DefaultLocalizeValue("Исполнение климат")]
        Исполнение_климат,
        [DefaultLocalizeValue("Использовать консоль перекладину")]
        ИспользоватьКонсоль_перекладину,
        [DefaultLocalizeValue("Использовать типовой элемент")]
        ИспользоватьТиповойЭлемент,
        [DefaultLocalizeValue("Использовать типовую секцию элемент")]
        ИспользоватьТиповуюСекцию_элемент,
        [DefaultLocalizeValue("Используемый шнур")]
        ИспользуемыйШнур,
        [DefaultLocalizeValue("Используется")]
        Используется,
        [DefaultLocalizeValue("Исходные данные для расчета освещенности")]
        ИсходныеДанныеДляРасчетаОсвещенности,
        [DefaultLocalizeValue("КГ")]
        КГ,
        [DefaultLocalizeValue("КЛЛ")]
        КЛЛ,
        [DefaultLocalizeValue("К попети И однофазные КЗ iкз 1 ф min")]
        КПопетиИОднофазныеКЗIкз1фMin,
        [DefaultLocalizeValue("Кабеленесущие системы конфигурации КНС")]
        КабеленесущиеСистемы_КонфигурацииКНС,
        [DefaultLocalizeValue("Кабеленесущие системы короба")]
        КабеленесущиеСистемы_Короба,
        [DefaultLocalizeValue("Кабеленесущие системы крепления лотков")]
        КабеленесущиеСистемы_КрепленияЛотков,
        [DefaultLocalizeValue("Кабеленесущие системы лотки")]
        КабеленесущиеСистемы_Лотки,
        [DefaultLocalizeValue("Кабеленесущие системы лотки секции прямые")]
        КабеленесущиеСистемы_Лотки_СекцииПрямые,
        [DefaultLocalizeValue("Кабеленесущие системы лотки секции соединительные")]
        КабеленесущиеСистемы_Лотки_СекцииСоединительные,
        [DefaultLocalizeValue("Кабеленесущие системы трубы")]
        КабеленесущиеСистемы_Трубы,
        [DefaultLocalizeValue("Кабеленесущие элементы")]
        КабеленесущиеЭлементы,
        [DefaultLocalizeValue("Кабели с разными разъ ѐмами модуля и сбоки на кроссового типа")]
        Кабели_с_разными_разъѐмами_модуля_и_сбоки_на_кроссового_типа,
        [DefaultLocalizeValue("Кабели И провода")]
        КабелиИПровода,
        [DefaultLocalizeValue("Кабели И провода контрольные")]
        КабелиИПроводаКонтрольные,
        [DefaultLocalizeValue("Кабели информационные")]
        КабелиИнформационные,
        [DefaultLocalizeValue("Кабель")]
        Кабель,
        [DefaultLocalizeValue("Кабель контрольный")]
        КабельКонтрольный,
        [DefaultLocalizeValue("Кабель марка сечение")]
        КабельМаркаСечение,
        [DefaultLocalizeValue("Кабель силовой")]
        КабельСиловой,
        /// <summary>
        /// Value 1737. КабельнаяСистема at 1738 has the same text; the names differ only by the
        /// underscore.
        /// </summary>
        [DefaultLocalizeValue("Кабельная система")]
        Кабельная_система,
        [DefaultLocalizeValue("Кабельная система")]
        КабельнаяСистема,
        [DefaultLocalizeValue("Кабельно проводниковая продукция")]
        Кабельно_проводниковаяПродукция,
        [DefaultLocalizeValue("Кабельные организаторы")]
        КабельныеОрганизаторы,
        [DefaultLocalizeValue("Канал")]
        Канал,
        [DefaultLocalizeValue("Каналы для прокладки кабелей")]
        КаналыДляПрокладкиКабелей,
        [DefaultLocalizeValue("Каналы И трубы")]
        КаналыИТрубы,
        [DefaultLocalizeValue("Каналь короб")]
        КанальКороб,
        [DefaultLocalizeValue("Каналь лоток")]
        КанальЛоток,
        [DefaultLocalizeValue("Каналь несуще кабельный")]
        КанальНесуще_Кабельный,
        [DefaultLocalizeValue("Категория взрывоопасной смеси")]
        КатегорияВзрывоопаснойСмеси,
        [DefaultLocalizeValue("Категория взрывоопасности")]
        КатегорияВзрывоопасности,
        [DefaultLocalizeValue("Категория по взрывопожарной И пожарной опасноти")]
        КатегорияПоВзрывопожарнойИПожарнойОпасноти,
        [DefaultLocalizeValue("Категория рабочие места")]
        КатегорияРабочиеМеста,
        [DefaultLocalizeValue("Кв м на рабочее место")]
        Кв_мНаРабочееМесто,
        [DefaultLocalizeValue("Квад на что рассчитано рабочее место")]
        КвадНаЧтоРассчитаноРабочееМесто,
        [DefaultLocalizeValue("Кимп")]
        Кимп,
        [DefaultLocalizeValue("Климат")]
        Климат,
        [DefaultLocalizeValue("Климатическая модификация идиапазон температур")]
        КлиматическаяМодификацияИдиапазонТемператур,
        [DefaultLocalizeValue("Климатические исполнения")]
        КлиматическиеИсполнения,
        /// <summary>
        /// Value 1757. КлиматическоеИсполнение at 1758 has the same text, and
        /// Климатическоеисполнение at 1759 has the two words joined.
        /// </summary>
        [DefaultLocalizeValue("Климатическое исполнение")]
        Климатическое_исполнение,
        [DefaultLocalizeValue("Климатическое исполнение")]
        КлиматическоеИсполнение,
        [DefaultLocalizeValue("Климатическоеисполнение")]
        Климатическоеисполнение,
        [DefaultLocalizeValue("Кол во")]
        Кол_во,
        [DefaultLocalizeValue("Кол во В бухте М")]
        Кол_воВБухте_М,
        [DefaultLocalizeValue("Кол во В упаковке М")]
        Кол_воВУпаковке_М,
        [DefaultLocalizeValue("Кол во В упаковке шт")]
        Кол_воВУпаковке_Шт,
        [DefaultLocalizeValue("Кол во жил")]
        Кол_воЖил,
        [DefaultLocalizeValue("Кол во пар")]
        Кол_воПар,
        [DefaultLocalizeValue("Кол во перегородок")]
        Кол_воПерегородок,
        [DefaultLocalizeValue("Количество")]
        Количество,
        [DefaultLocalizeValue("Количество slots")]
        КоличествоSlots,
        [DefaultLocalizeValue("Количество модулей в кабеле")]
        Количество_модулей_в_кабеле,
        [DefaultLocalizeValue("Количество В бухте М")]
        КоличествоВБухте_М,
        [DefaultLocalizeValue("Количество жил")]
        КоличествоЖил,
        [DefaultLocalizeValue("Количество креплений ярусов")]
        КоличествоКрепленийЯрусов,
        [DefaultLocalizeValue("Количество модулей СООТВ КОЛ ВО")]
        КоличествоМодулейСООТВ_КОЛ_ВО,
        [DefaultLocalizeValue("Количество оптических волокон")]
        КоличествоОптическихВолокон,
        [DefaultLocalizeValue("Количество основных жил")]
        КоличествоОсновныхЖил,
        [DefaultLocalizeValue("Количество пар")]
        КоличествоПар,
        [DefaultLocalizeValue("Количество полюсов")]
        КоличествоПолюсов,
        [DefaultLocalizeValue("Количество портов")]
        КоличествоПортов,
        [DefaultLocalizeValue("Количество тонких жил")]
        КоличествоТонкихЖил,
        [DefaultLocalizeValue("Количество фаз")]
        КоличествоФаз,
        [DefaultLocalizeValue("Количество ярусов")]
        КоличествоЯрусов,
        [DefaultLocalizeValue("Комбинированное ОКЛ")]
        КомбинированноеОКЛ,
        [DefaultLocalizeValue("Комментарий")]
        Комментарий,
        [DefaultLocalizeValue("Коммутатор")]
        Коммутатор,
        [DefaultLocalizeValue("Комплектации монтажных шкафов")]
        КомплектацииМонтажныхШкафов,
        [DefaultLocalizeValue("Комплектации панелей")]
        КомплектацииПанелей,
        [DefaultLocalizeValue("Комплектация панелей")]
        КомплектацияПанелей,
        [DefaultLocalizeValue("Комплектация панели")]
        КомплектацияПанели,
        [DefaultLocalizeValue("Комплектация прямой секции")]
        КомплектацияПрямойСекции,
        [DefaultLocalizeValue("Комплектация соединительных элементов")]
        КомплектацияСоединительныхЭлементов,
        [DefaultLocalizeValue("Комплектация шкафа")]
        КомплектацияШкафа,
        /// <summary>
        /// Value 1792. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Конвертирование кабелей {0}")]
        КонвертированиеКабелей__0_,
        [DefaultLocalizeValue("Консоли")]
        Консоли,
        [DefaultLocalizeValue("Конструктивные строительные")]
        КонструктивныеСтроительные,
        [DefaultLocalizeValue("Контрольные")]
        Контрольные,
        [DefaultLocalizeValue("Контрольный")]
        Контрольный,
        [DefaultLocalizeValue("Контур")]
        Контур,
        [DefaultLocalizeValue("Конфигурации соединительных элементов")]
        КонфигурацииСоединительныхЭлементов,
        [DefaultLocalizeValue("Конфигурации трасс лотков")]
        КонфигурацииТрассЛотков,
        [DefaultLocalizeValue("Конфигурации трасс настенных коробов")]
        КонфигурацииТрассНастенныхКоробов,
        [DefaultLocalizeValue("Конфигурации трасс труб")]
        КонфигурацииТрассТруб,
        [DefaultLocalizeValue("Конфигурации узлов крепления")]
        КонфигурацииУзловКрепления,
        [DefaultLocalizeValue("Конфигурация соединений")]
        КонфигурацияСоединений,
        [DefaultLocalizeValue("Конфигурация соединительных элементов")]
        КонфигурацияСоединительныхЭлементов,
        [DefaultLocalizeValue("Конфигурация узла крепления")]
        КонфигурацияУзлаКрепления,
        [DefaultLocalizeValue("Копировать структуру внутри яруса")]
        КопироватьСтруктуруВнутриЯруса,
        [DefaultLocalizeValue("Копировать структуру для всех ярусов")]
        КопироватьСтруктуруДляВсехЯрусов,
        /// <summary>
        /// Value 1808. Короб_ at 1809 has the same text; the trailing underscore is the only
        /// difference between the names.
        /// </summary>
        [DefaultLocalizeValue("Короб")]
        Короб,
        [DefaultLocalizeValue("Короб")]
        Короб_,
        [DefaultLocalizeValue("Короб длина М")]
        КоробДлинаМ,
        [DefaultLocalizeValue("Короб номер")]
        КоробНомер,
        [DefaultLocalizeValue("Короба")]
        Короба,
        [DefaultLocalizeValue("Короба крышки перегородки")]
        Короба_крышки_Перегородки_,
        [DefaultLocalizeValue("Коробка")]
        Коробка,
        [DefaultLocalizeValue("Коробки монтажные огнестойкие")]
        КоробкиМонтажныеОгнестойкие,
        [DefaultLocalizeValue("Короткое имя")]
        КороткоеИмя,
        [DefaultLocalizeValue("Коэффициент использования мощности")]
        КоэффициентИспользованияМощности,
        [DefaultLocalizeValue("Крат мин радиуса изгиба К диаметру кабеля R D О е")]
        Крат_Мин_РадиусаИзгибаКДиаметруКабеля_R_D__О_е_,
        [DefaultLocalizeValue("Кратность минимального радиуса изгиба К диаметру кабеля R D О е")]
        КратностьМинимальногоРадиусаИзгибаКДиаметруКабеля_R_D__О_е_,
        [DefaultLocalizeValue("Крепление")]
        Крепление,
        [DefaultLocalizeValue("Крепление несущего элемента")]
        КреплениеНесущегоЭлемента,
        /// <summary>
        /// Value 1822. This one has no placeholder; КреплениеЯрусов__0_ at 1823 adds one.
        /// </summary>
        [DefaultLocalizeValue("Крепление ярусов")]
        КреплениеЯрусов,
        /// <summary>
        /// Value 1823. One placeholder after the words of the key above.
        /// </summary>
        [DefaultLocalizeValue("Крепление ярусов {0}")]
        КреплениеЯрусов__0_,
        [DefaultLocalizeValue("Крестовины")]
        Крестовины,
        [DefaultLocalizeValue("Кронштейны")]
        Кронштейны,
        [DefaultLocalizeValue("Круглая")]
        Круглая,
        [DefaultLocalizeValue("Круглыми")]
        Круглыми,
        [DefaultLocalizeValue("Крышка")]
        Крышка,
        [DefaultLocalizeValue("Крышка секция переходная горизонтальная")]
        Крышка_СекцияПереходнаяГоризонтальная_,
        [DefaultLocalizeValue("Крышка секция Т образная горизонтальная")]
        Крышка_СекцияТ_образнаяГоризонтальная_,
        [DefaultLocalizeValue("Крышка секция угловая")]
        Крышка_СекцияУгловая_,
        [DefaultLocalizeValue("Крышка секция угловая вертикальная внешняя")]
        Крышка_СекцияУгловаяВертикальнаяВнешняя_,
        [DefaultLocalizeValue("Крышка секция угловая вертикальная внутренняя")]
        Крышка_СекцияУгловаяВертикальнаяВнутренняя_,
        [DefaultLocalizeValue("Крышка секция Х образная горизонтальная")]
        Крышка_СекцияХ_образнаяГоризонтальная_,
        [DefaultLocalizeValue("Крышка В комплекте")]
        КрышкаВКомплекте,
        [DefaultLocalizeValue("Крышки")]
        Крышки,
        [DefaultLocalizeValue("Куда")]
        Куда,
        [DefaultLocalizeValue("ЛЛ")]
        ЛЛ,
        [DefaultLocalizeValue("ЛН")]
        ЛН,
        [DefaultLocalizeValue("Лампа В накаливании pascal")]
        ЛампаВНакаливанииPascal,
        [DefaultLocalizeValue("Лампы")]
        Лампы,
        [DefaultLocalizeValue("Лотки")]
        Лотки,
        [DefaultLocalizeValue("Лотки крышки перегородки")]
        Лотки_крышки_Перегородки_,
        /// <summary>
        /// Value 1844. The variant directly below at 1845 appends a placeholder.
        /// </summary>
        [DefaultLocalizeValue("Лоток")]
        Лоток,
        /// <summary>
        /// Value 1845. One placeholder: passing 2 gives "Лоток 2".
        /// </summary>
        [DefaultLocalizeValue("Лоток {0}")]
        Лоток__0_,
        [DefaultLocalizeValue("М")]
        М_,
        [DefaultLocalizeValue("Максимальное заполнение желоба")]
        МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_ЖЕЛОБА,
        [DefaultLocalizeValue("Максимальное заполнение канала")]
        МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_КАНАЛА,
        [DefaultLocalizeValue("Максимальное заполнение трубы")]
        МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_ТРУБЫ,
        [DefaultLocalizeValue("Максимальное количество точек В мозаике")]
        МАКСИМАЛЬНОЕ_КОЛИЧЕСТВО_ТОЧЕК_В_МОЗАИКЕ,
        [DefaultLocalizeValue("МГЛ")]
        МГЛ,
        [DefaultLocalizeValue("Минимальная освещенность")]
        МИНИМАЛЬНАЯ_ОСВЕЩЕННОСТЬ,
        [DefaultLocalizeValue("Макс сечение")]
        МаксСечение,
        [DefaultLocalizeValue("Максимальная коммутационная способность 380 В")]
        Максимальная_коммутационная_способность_380В,
        [DefaultLocalizeValue("Максимальная коммутационная способность 660 В")]
        Максимальная_коммутационная_способность_660В,
        [DefaultLocalizeValue("Максимальная нагрузка fmax КH")]
        МаксимальнаяНагрузкаFmax_КH,
        [DefaultLocalizeValue("Максимальная равномерно распределенная нагрузка на всю ширину элемента КН")]
        МаксимальнаяРавномерноРаспределеннаяНагрузкаНаВсюШиринуЭлемента_КН,
        [DefaultLocalizeValue("Максимальное заполнение канала процентов")]
        МаксимальноеЗаполнениеКаналаПроцентов,
        [DefaultLocalizeValue("Максимальное заполнение лотка процентов")]
        МаксимальноеЗаполнениеЛоткаПроцентов,
        [DefaultLocalizeValue("Максимальное заполнение трубы процентов")]
        МаксимальноеЗаполнениеТрубыПроцентов,
        [DefaultLocalizeValue("Максимальный момент mmax H м")]
        МаксимальныйМоментMmax_H_м,
        [DefaultLocalizeValue("Марки кабелей И проводов")]
        МаркиКабелейИПроводов,
        [DefaultLocalizeValue("Марки контрольных кабелей И проводов")]
        МаркиКонтрольныхКабелейИПроводов,
        [DefaultLocalizeValue("Маркировка обратной трассы SCS")]
        МаркировкаОбратнойТрассыSCS,
        [DefaultLocalizeValue("Маркировка освет прибора")]
        МаркировкаОсветПрибора,
        [DefaultLocalizeValue("Маркировка панели")]
        МаркировкаПанели,
        [DefaultLocalizeValue("Маркировка шнура")]
        МаркировкаШнура,
        [DefaultLocalizeValue("Маркировки по взрывозащите")]
        МаркировкиПоВзрывозащите,
        [DefaultLocalizeValue("Маршрутизация PР уstep pодводам спуска")]
        МаршрутизацияPРУstepPодводамСпуска,
        [DefaultLocalizeValue("Масса кг м")]
        Масса_Кг_м,
        [DefaultLocalizeValue("Материал жил")]
        МатериалЖил,
        [DefaultLocalizeValue("Материал изоляции")]
        МатериалИзоляции,
        [DefaultLocalizeValue("Материалы жил")]
        МатериалыЖил,
        [DefaultLocalizeValue("Материалы изоляции кабелей")]
        МатериалыИзоляцииКабелей,
        [DefaultLocalizeValue("Медные")]
        Медные,
        [DefaultLocalizeValue("Медный")]
        Медный,
        [DefaultLocalizeValue("Между")]
        Между,
        [DefaultLocalizeValue("Место подключения слаботочных кабелей К пассивной сети")]
        Место_ПодключенияСлаботочныхКабелей_КПассивнойСети___,
        [DefaultLocalizeValue("Метка scs уо")]
        Метка_scs_уо,
        [DefaultLocalizeValue("Метод задачи трассы")]
        МетодЗадачиТрассы,
        [DefaultLocalizeValue("Метод который использован при построении трассы кабеля")]
        МетодКоторыйИспользованПриПостроенииТрассыКабеля,
        [DefaultLocalizeValue("Метод расчета коэффициента использования на помещение")]
        МетодРасчетаКоэффициентаИспользованияНаПомещение,
        [DefaultLocalizeValue("Метод трассировки")]
        МетодТрассировки,
        [DefaultLocalizeValue("Многобквенный код")]
        МногобквенныйКод,
        [DefaultLocalizeValue("Многобуквенный код")]
        Многобуквенный_код,
        [DefaultLocalizeValue("Многопроволочная")]
        Многопроволочная,
        [DefaultLocalizeValue("Многопроволочными жилами сечением")]
        МногопроволочнымиЖиламиСечением,
        [DefaultLocalizeValue("Многоярусная")]
        Многоярусная,
        [DefaultLocalizeValue("Монтажные шкафы 19")]
        МонтажныеШкафы19,
        [DefaultLocalizeValue("Морской НК Р М ИС ТФ ВО ГОСТ Р")]
        Морской_НК_Р_М_ИС_ТФ_ВО_ГОСТ_Р,
        /// <summary>
        /// Value 1891 in this enum. PowerLocalizationDictionary also has a member named Мощность
        /// with the same text, but it is a different enum type whose member is 0, so the two values
        /// are not interchangeable.
        /// </summary>
        [DefaultLocalizeValue("Мощность")]
        Мощность,
        [DefaultLocalizeValue("Мощность КВ ар")]
        МощностьКВАр,
        [DefaultLocalizeValue("Нлвд")]
        НЛВД,
        [DefaultLocalizeValue("Нлнд")]
        НЛНД,
        [DefaultLocalizeValue("Н подключенной трассой GLB")]
        НПодключеннойТрассойGLB,
        [DefaultLocalizeValue("На метр")]
        НаМетр,
        [DefaultLocalizeValue("На сегмент")]
        НаСегмент,
        [DefaultLocalizeValue("Нагрузка")]
        Нагрузка,
        [DefaultLocalizeValue("Название изолирующего материала")]
        НазваниеИзолирующегоМатериала,
        [DefaultLocalizeValue("Наименование типа аксессуара")]
        НаименованиеТипаАксессуара,
        [DefaultLocalizeValue("Наимнования типы марки описания")]
        НаимнованияТипыМаркиОписания,
        [DefaultLocalizeValue("Наличие данного типа соединения")]
        НаличиеДанногоТипаСоединения,
        [DefaultLocalizeValue("Напряжение")]
        Напряжение,
        [DefaultLocalizeValue("Напряжение В")]
        Напряжение_В,
        [DefaultLocalizeValue("Настольный")]
        Настольный,
        [DefaultLocalizeValue("Не задана")]
        НеЗадана,
        [DefaultLocalizeValue("Не защищенный IP 20 23")]
        НеЗащищенный_IP20_23_,
        /// <summary>
        /// Value 1908. One placeholder between fixed words: passing 4 gives "Не найдено 4 шт".
        /// </summary>
        [DefaultLocalizeValue("Не найдено {0} шт")]
        НеНайдено__0_шт__,
        [DefaultLocalizeValue("Не указан")]
        НеУказан,
        [DefaultLocalizeValue("Небронированный")]
        Небронированный,
        [DefaultLocalizeValue("Неизвестно pascal")]
        НеизвестноPascal,
        /// <summary>
        /// Value 1912. The next two keys add one placeholder (1913) and two placeholders (1914) to
        /// the same words.
        /// </summary>
        [DefaultLocalizeValue("Несущий элемент")]
        НесущийЭлемент,
        /// <summary>
        /// Value 1913. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Несущий элемент {0}")]
        НесущийЭлемент_0_,
        /// <summary>
        /// Value 1914. Two placeholders, filled in order.
        /// </summary>
        [DefaultLocalizeValue("Несущий элемент {0} {1}")]
        НесущийЭлемент_0___1_,
        [DefaultLocalizeValue("Несущий элемент для установки лотка консоль перекладина")]
        НесущийЭлементДляУстановкиЛотка_Консоль_Перекладина_,
        [DefaultLocalizeValue("Низшая допуст темп окружающей среды С")]
        НизшаяДопуст_Темп_ОкружающейСреды__С,
        [DefaultLocalizeValue("Низшая допустимая температура окружающей среды С")]
        НизшаяДопустимаяТемператураОкружающейСреды__С,
        [DefaultLocalizeValue("Ниток")]
        Ниток,
        [DefaultLocalizeValue("Нить")]
        Нить,
        [DefaultLocalizeValue("Номер")]
        Номер,
        /// <summary>
        /// Value 1921. НомерПомещения at 1927 has the same text, "Номер помещения".
        /// </summary>
        [DefaultLocalizeValue("Номер помещения")]
        Номер_помещения,
        [DefaultLocalizeValue("Номер сегмента")]
        Номер_сегмента,
        [DefaultLocalizeValue("Номер В схеме")]
        НомерВСхеме,
        [DefaultLocalizeValue("Номер кабельной трассы")]
        НомерКабельнойТрассы,
        /// <summary>
        /// Value 1925. CordNumber at 2314 has the same text, "Номер кабеля".
        /// </summary>
        [DefaultLocalizeValue("Номер кабеля")]
        НомерКабеля,
        [DefaultLocalizeValue("Номер корпуса")]
        НомерКорпуса,
        [DefaultLocalizeValue("Номер помещения")]
        НомерПомещения,
        [DefaultLocalizeValue("Номер этажа")]
        НомерЭтажа,
        [DefaultLocalizeValue("Номер яруса")]
        НомерЯруса,
        /// <summary>
        /// Value 1930. НоминальнаяМощность at 1932 has the same text.
        /// </summary>
        [DefaultLocalizeValue("Номинальная мощность")]
        Номинальная_мощность,
        [DefaultLocalizeValue("Номинальная активная мощность")]
        НоминальнаяАктивнаяМощность,
        [DefaultLocalizeValue("Номинальная мощность")]
        НоминальнаяМощность,
        [DefaultLocalizeValue("Номинальная мощность к вт")]
        НоминальнаяМощность_кВт,
        [DefaultLocalizeValue("Номинальное напряжение")]
        Номинальное_напряжение,
        [DefaultLocalizeValue("Номинальное напряжение сети")]
        Номинальное_напряжение_сети,
        [DefaultLocalizeValue("Номинальное напряжение U В")]
        НоминальноеНапряжениеU__В,
        [DefaultLocalizeValue("Номинальное напряжение В")]
        НоминальноеНапряжение_В,
        [DefaultLocalizeValue("Номинальное рабочее напряжение")]
        НоминальноеРабочееНапряжение,
        /// <summary>
        /// Value 1939. НоминальныйТок at 1940 has the same text; only the underscore separates the
        /// names.
        /// </summary>
        [DefaultLocalizeValue("Номинальный ток")]
        Номинальный_ток,
        [DefaultLocalizeValue("Номинальный ток")]
        НоминальныйТок,
        [DefaultLocalizeValue("Общее количество светильников")]
        ОБЩЕЕ_КОЛИЧЕСТВО_СВЕТИЛЬНИКОВ,
        [DefaultLocalizeValue("ОКЛ")]
        ОКЛ,
        [DefaultLocalizeValue("Область освещения")]
        ОбластьОсвещения,
        [DefaultLocalizeValue("Обозначениe проводников")]
        ОбозначениeПроводников,
        [DefaultLocalizeValue("Обозначение ТО потребителя")]
        Обозначение_ТО_потребителя,
        [DefaultLocalizeValue("Обозначение документа")]
        ОбозначениеДокумента,
        [DefaultLocalizeValue("Обозначение лотка")]
        ОбозначениеЛотка,
        [DefaultLocalizeValue("Обозначение на схеме")]
        ОбозначениеНаСхеме,
        [DefaultLocalizeValue("Обозначение панели на виде")]
        ОбозначениеПанелиНаВиде,
        [DefaultLocalizeValue("Обозначение проводников")]
        ОбозначениеПроводников,
        [DefaultLocalizeValue("Оборудование")]
        Оборудование,
        [DefaultLocalizeValue("Общие данные")]
        ОбщиеДанные,
        [DefaultLocalizeValue("Огнестойкие защитные системы")]
        ОгнестойкиеЗащитныеСистемы,
        [DefaultLocalizeValue("Огнестойкие кабели")]
        ОгнестойкиеКабели,
        [DefaultLocalizeValue("Огнестойкие кабельные линии")]
        ОгнестойкиеКабельныеЛинии,
        [DefaultLocalizeValue("Огнестойкие матириалы")]
        ОгнестойкиеМатириалы,
        [DefaultLocalizeValue("Ограничение по числу кабелей в коробах")]
        Ограничение_по_числу_кабелей_в_коробах,
        [DefaultLocalizeValue("Ограничение по числу кабелей в трубах")]
        Ограничение_по_числу_кабелей_в_трубах,
        [DefaultLocalizeValue("Ограничение по числу кабелей в трубах группа")]
        Ограничение_по_числу_кабелей_в_трубах_группа,
        [DefaultLocalizeValue("Один лоток на полку")]
        ОдинЛотокНаПолку,
        [DefaultLocalizeValue("Однопроволочная")]
        Однопроволочная,
        [DefaultLocalizeValue("Однопроволочными жилами сечением")]
        ОднопроволочнымиЖиламиСечением,
        [DefaultLocalizeValue("Односторонняя двухсторонняя")]
        Односторонняя_Двухсторонняя,
        [DefaultLocalizeValue("Одноярусная")]
        Одноярусная,
        [DefaultLocalizeValue("Ок")]
        Ок,
        [DefaultLocalizeValue("Окружающая среда")]
        ОкружающаяСреда,
        [DefaultLocalizeValue("Окружениесреда")]
        Окружениесреда,
        [DefaultLocalizeValue("Описание В спец")]
        ОписаниеВСпец_,
        [DefaultLocalizeValue("Описание В спецификаци")]
        ОписаниеВСпецификаци,
        [DefaultLocalizeValue("Описание макс процент заполнения лотка")]
        ОписаниеМаксПроцентЗаполненияЛотка,
        [DefaultLocalizeValue("Описание максимальный процент заполнения канала")]
        ОписаниеМаксимальныйПроцентЗаполненияКанала,
        [DefaultLocalizeValue("Описание максимальный процент заполнения трубы")]
        ОписаниеМаксимальныйПроцентЗаполненияТрубы,
        [DefaultLocalizeValue("Описание трассировки по кратчайшему пути")]
        ОписаниеТрассировкиПоКратчайшемуПути,
        [DefaultLocalizeValue("Оптические")]
        Оптические,
        [DefaultLocalizeValue("Оптические панели {0}")]
        ОптическиеПанели,
        [DefaultLocalizeValue("Оптический")]
        Оптический,
        [DefaultLocalizeValue("Оптоволоконные")]
        Оптоволоконные,
        [DefaultLocalizeValue("Освещение pascal")]
        ОсвещениеPascal,
        [DefaultLocalizeValue("Освещение силовая нагрузка")]
        ОсвещениеСиловаяНагрузка,
        [DefaultLocalizeValue("Основания")]
        Основания,
        [DefaultLocalizeValue("Ответвители Т образные")]
        ОтветвителиТ_образные,
        [DefaultLocalizeValue("Ответвители универсальные")]
        ОтветвителиУниверсальные,
        [DefaultLocalizeValue("Ответвители Х образные")]
        ОтветвителиХ_образные,
        [DefaultLocalizeValue("Ответвитель Т образный")]
        ОтветвительТ_образный,
        [DefaultLocalizeValue("Ответвитель Х образный")]
        ОтветвительХ_образный,
        [DefaultLocalizeValue("Открытая прокладка")]
        ОткрытаяПрокладка,
        [DefaultLocalizeValue("Открытый")]
        Открытый,
        [DefaultLocalizeValue("Откуда")]
        Откуда,
        [DefaultLocalizeValue("Отходящий")]
        Отходящий,
        [DefaultLocalizeValue("Ошибки В проекте")]
        ОшибкиВПроекте,
        [DefaultLocalizeValue("Панели")]
        Панели,
        [DefaultLocalizeValue("Пара витая пара")]
        Пара_ВитаяПара,
        [DefaultLocalizeValue("Параметры")]
        Параметры,
        [DefaultLocalizeValue("Параметры aбсорции")]
        ПараметрыAбсорции,
        [DefaultLocalizeValue("Параметры исполнения")]
        ПараметрыИсполнения,
        [DefaultLocalizeValue("Параметры лотка")]
        ПараметрыЛотка,
        [DefaultLocalizeValue("Первичные данные электроустановки")]
        ПервичныеДанныеЭлектроустановки,
        [DefaultLocalizeValue("Перегородка В комплекте")]
        ПерегородкаВКомплекте,
        [DefaultLocalizeValue("Перегородки")]
        Перегородки,
        [DefaultLocalizeValue("Перекладины")]
        Перекладины,
        [DefaultLocalizeValue("Переменное расстояние от трассы до кабеля")]
        ПеременноеРасстояниеОтТрассыДоКабеля,
        [DefaultLocalizeValue("Перепад мм")]
        Перепад_Мм,
        [DefaultLocalizeValue("Перепад высоты лотка мм")]
        ПерепадВысотыЛотка_Мм,
        [DefaultLocalizeValue("Перепад ширины лотка мм")]
        ПерепадШириныЛотка_Мм,
        [DefaultLocalizeValue("Переходы горизонтальные")]
        ПереходыГоризонтальные,
        [DefaultLocalizeValue("Переходы универсальные вертикальные")]
        ПереходыУниверсальныеВертикальные,
        [DefaultLocalizeValue("Переходы универсальные горизонтальные")]
        ПереходыУниверсальныеГоризонтальные,
        [DefaultLocalizeValue("Пластины соединительные на борт")]
        ПластиныСоединительныеНаБорт,
        [DefaultLocalizeValue("Пластины соединительные на основание")]
        ПластиныСоединительныеНаОснование,
        [DefaultLocalizeValue("Плоский")]
        Плоский,
        [DefaultLocalizeValue("Площадь на рабочее место")]
        ПлощадьНаРабочееМесто,
        [DefaultLocalizeValue("Площадь помещения на одно рабочее место")]
        ПлощадьПомещенияНаОдноРабочееМесто,
        [DefaultLocalizeValue("По внутренему проводу В квартире U up")]
        По_ВнутренемуПроводуВКвартире_U_Up_,
        [DefaultLocalizeValue("Погонная масса кг км")]
        ПогоннаяМасса_Кг_км,
        [DefaultLocalizeValue("Погонная масса кг м")]
        ПогоннаяМасса_Кг_м,
        [DefaultLocalizeValue("Подбирать по размерам лотка")]
        ПодбиратьПоРазмерамЛотка,
        [DefaultLocalizeValue("Подвес")]
        Подвес,
        [DefaultLocalizeValue("Подобрать")]
        Подобрать___,
        [DefaultLocalizeValue("Подобрать параметры")]
        ПодобратьПараметры,
        [DefaultLocalizeValue("Подрозетник")]
        Подрозетник,
        [DefaultLocalizeValue("Подстановка значений автомат")]
        ПодстановкаЗначенийАвтомат,
        /// <summary>
        /// Value 2022. One placeholder: passing 3 gives "Подъезд 3".
        /// </summary>
        [DefaultLocalizeValue("Подъезд {0}")]
        Подъезд,
        [DefaultLocalizeValue("Пожарное оповещение")]
        ПожарноеОповещение,
        [DefaultLocalizeValue("Полезная высота мм")]
        ПолезнаяВысота_Мм,
        [DefaultLocalizeValue("Полезная ширина мм")]
        ПолезнаяШирина_Мм,
        [DefaultLocalizeValue("Полки")]
        Полки,
        [DefaultLocalizeValue("Полное сопротивление жилы кабеля Z ом км")]
        ПолноеСопротивлениеЖилыКабеляZ__Ом_км_,
        /// <summary>
        /// Value 2028. ПолноеУдельноеСопротивлениеПетли_Ом_км_ at 2030 has the same text; its name
        /// has one underscore fewer after "Петли".
        /// </summary>
        [DefaultLocalizeValue("Полное удельное сопротивление петли ом км")]
        ПолноеУдельноеСопротивлениеПетли__Ом_км_,
        [DefaultLocalizeValue("Полное удельное сопротивление петли м ом м")]
        ПолноеУдельноеСопротивлениеПетли__мОм_м_,
        [DefaultLocalizeValue("Полное удельное сопротивление петли ом км")]
        ПолноеУдельноеСопротивлениеПетли_Ом_км_,
        /// <summary>
        /// Value 2031. Пользов_тип at 2032 has the same text and differs only in the case of one
        /// letter in the name.
        /// </summary>
        [DefaultLocalizeValue("Пользов тип")]
        Пользов_Тип,
        [DefaultLocalizeValue("Пользов тип")]
        Пользов_тип,
        [DefaultLocalizeValue("Полюсность фидера")]
        ПолюсностьФидера,
        [DefaultLocalizeValue("Помещение")]
        Помещение,
        [DefaultLocalizeValue("Помещение подключения пожарных шлейфов")]
        ПомещениеПодключенияПожарныхШлейфов,
        [DefaultLocalizeValue("Помещения")]
        Помещения,
        [DefaultLocalizeValue("Помещения для защиты")]
        ПомещенияДляЗащиты,
        [DefaultLocalizeValue("Последние используемые")]
        ПоследниеИспользуемые,
        [DefaultLocalizeValue("Последняя состоящая проверка")]
        ПоследняяСостоящаяПроверка,
        [DefaultLocalizeValue("Поставляется С крышкой")]
        ПоставляетсяСКрышкой,
        [DefaultLocalizeValue("Правила захода В шиты")]
        Правила_ЗаходаВШиты___,
        [DefaultLocalizeValue("Представление")]
        Представление,
        [DefaultLocalizeValue("Проверить подбор соединительных элементов")]
        ПроверитьПодборСоединительныхЭлементов,
        [DefaultLocalizeValue("Проверка компоновки шкафов СКС")]
        ПроверкаКомпоновкиШкафовСКС,
        [DefaultLocalizeValue("Проверка нумерации кабелей")]
        ПроверкаНумерацииКабелей,
        [DefaultLocalizeValue("Проверка нумерации кабелей дублирование нумерации кабелей")]
        ПроверкаНумерацииКабелей_ДублированиеНумерацииКабелей,
        [DefaultLocalizeValue("Проверка подбора соединительных элементов")]
        ПроверкаПодбораСоединительныхЭлементов,
        [DefaultLocalizeValue("Проверка присоединённого кабеля В базе данных")]
        ПроверкаПрисоединённогоКабеляВБазеДанных,
        [DefaultLocalizeValue("Проверка существования кабеля В базе данных")]
        ПроверкаСуществованияКабеляВБазеДанных,
        [DefaultLocalizeValue("Провод")]
        Провод,
        [DefaultLocalizeValue("Проложить кабель по трудносгораемому В установленном прямом")]
        ПроложитьКабельПоТрудносгораемомуВУстановленномПрямом,
        [DefaultLocalizeValue("Протяженность")]
        Протяженность,
        [DefaultLocalizeValue("Профили")]
        Профили,
        [DefaultLocalizeValue("Прямые секции")]
        ПрямыеСекции,
        [DefaultLocalizeValue("Р вт КУ cos Ф")]
        Р_Вт_КУ_cos_Ф,
        [DefaultLocalizeValue("Расчет")]
        РАСЧЕТ,
        [DefaultLocalizeValue("Результаты расчета")]
        РЕЗУЛЬТАТЫ_РАСЧЕТА,
        [DefaultLocalizeValue("Рлвд")]
        РЛВД,
        [DefaultLocalizeValue("Рабочие условия")]
        Рабочие_условия,
        [DefaultLocalizeValue("Рабочие места")]
        РабочиеМеста,
        [DefaultLocalizeValue("Разветвительные коробки")]
        РазветвительныеКоробки,
        [DefaultLocalizeValue("Разное")]
        Разное,
        [DefaultLocalizeValue("Разъём")]
        Разъём,
        [DefaultLocalizeValue("Рамка")]
        Рамка,
        [DefaultLocalizeValue("Рамки")]
        Рамки,
        [DefaultLocalizeValue("Рассчетная освещенность L")]
        РассчетнаяОсвещенностьL,
        [DefaultLocalizeValue("Расчет путей эва вер")]
        РасчетПутейЭваВер,
        [DefaultLocalizeValue("Расчёт освещенности каталоги светильников PM")]
        Расчёт_освещенности_каталоги_светильников_PM,
        [DefaultLocalizeValue("Режим трассировки")]
        Режим_трассировки,
        [DefaultLocalizeValue("Режим трассировки плоских кабелей")]
        Режим_трассировки_плоских_кабелей,
        [DefaultLocalizeValue("Режим ОКЛ")]
        РежимОКЛ,
        [DefaultLocalizeValue("Рекомендуемая площадь на рабочее место")]
        РекомендуемаяПлощадьНаРабочееМесто,
        [DefaultLocalizeValue("Рекомендуемая площадь на рабочее место описание")]
        РекомендуемаяПлощадьНаРабочееМесто_Описание,
        [DefaultLocalizeValue("Рекомендуемая частота установки узлов креплений при максимальной нагрузке")]
        РекомендуемаяЧастотаУстановкиУзловКрепленийПриМаксимальнойНагрузке,
        [DefaultLocalizeValue("Рекомендуемая частота установки узлов крепления М")]
        РекомендуемаяЧастотаУстановкиУзловКрепления_М,
        [DefaultLocalizeValue("Реле")]
        Реле,
        [DefaultLocalizeValue("СД")]
        СД,
        [DefaultLocalizeValue("Светильник")]
        Светильник,
        [DefaultLocalizeValue("Секторная")]
        Секторная,
        [DefaultLocalizeValue("Секторными")]
        Секторными,
        [DefaultLocalizeValue("Секции переходные вертикальные")]
        СекцииПереходныеВертикальные,
        [DefaultLocalizeValue("Секции переходные горизонтальные")]
        СекцииПереходныеГоризонтальные,
        [DefaultLocalizeValue("Секции прямые")]
        СекцииПрямые,
        [DefaultLocalizeValue("Секции соединительные переходные вертикальные")]
        СекцииСоединительныеПереходныеВертикальные,
        [DefaultLocalizeValue("Секции соединительные переходные горизонтальные")]
        СекцииСоединительныеПереходныеГоризонтальные,
        [DefaultLocalizeValue("Секции Т образные горизонтальные")]
        СекцииТ_образныеГоризонтальные,
        [DefaultLocalizeValue("Секции угловые вертикальные внешние")]
        СекцииУгловыеВертикальныеВнешние,
        [DefaultLocalizeValue("Секции угловые вертикальные внутренние")]
        СекцииУгловыеВертикальныеВнутренние,
        [DefaultLocalizeValue("Секции угловые вертикальные универсальные")]
        СекцииУгловыеВертикальныеУниверсальные,
        [DefaultLocalizeValue("Секции угловые горизонтальные")]
        СекцииУгловыеГоризонтальные,
        [DefaultLocalizeValue("Секции Х образные горизонтальные")]
        СекцииХ_образныеГоризонтальные,
        [DefaultLocalizeValue("Секционный")]
        Секционный,
        [DefaultLocalizeValue("Секция X образная горизонтальная")]
        СекцияX_образнаяГоризонтальная,
        [DefaultLocalizeValue("Секция X образная горизонтальная без смены ширины лотка")]
        СекцияX_образнаяГоризонтальнаяБезСменыШириныЛотка,
        [DefaultLocalizeValue("Секция X образная горизонтальная со сменой ширины лотка")]
        СекцияX_образнаяГоризонтальнаяСоСменойШириныЛотка,
        [DefaultLocalizeValue("Секция крышки")]
        СекцияКрышки,
        [DefaultLocalizeValue("Секция переходная горизонтальная")]
        СекцияПереходнаяГоризонтальная,
        [DefaultLocalizeValue("Секция соединительная переходная")]
        СекцияСоединительнаяПереходная,
        [DefaultLocalizeValue("Секция соединительная переходная вертикальная")]
        СекцияСоединительнаяПереходнаяВертикальная,
        [DefaultLocalizeValue("Секция соединительная переходная горизонтальная")]
        СекцияСоединительнаяПереходнаяГоризонтальная,
        [DefaultLocalizeValue("Секция Т образная горизонтальная")]
        СекцияТ_образнаяГоризонтальная,
        [DefaultLocalizeValue("Секция Т образная горизонтальная без смены ширины лотка")]
        СекцияТ_образнаяГоризонтальнаяБезСменыШириныЛотка,
        [DefaultLocalizeValue("Секция Т образная горизонтальная со сменой ширины лотка")]
        СекцияТ_образнаяГоризонтальнаяСоСменойШириныЛотка,
        [DefaultLocalizeValue("Секция угловая")]
        СекцияУгловая,
        [DefaultLocalizeValue("Секция угловая вертикальная внешняя")]
        СекцияУгловаяВертикальнаяВнешняя,
        [DefaultLocalizeValue("Секция угловая вертикальная внутренняя")]
        СекцияУгловаяВертикальнаяВнутренняя,
        [DefaultLocalizeValue("Секция угловая вертикальная внутренняя на 0 90 градусов")]
        СекцияУгловаяВертикальнаяВнутренняяНа0_90Градусов,
        [DefaultLocalizeValue("Секция угловая вертикальная внутренняя на 45 градусов")]
        СекцияУгловаяВертикальнаяВнутренняяНа45Градусов,
        [DefaultLocalizeValue("Секция угловая вертикальная внутренняя на 90 градусов")]
        СекцияУгловаяВертикальнаяВнутренняяНа90Градусов,
        [DefaultLocalizeValue("Секция угловая вертикальная универсальная")]
        СекцияУгловаяВертикальнаяУниверсальная,
        [DefaultLocalizeValue("Секция угловая вертикальная универсальная 90 градусов")]
        СекцияУгловаяВертикальнаяУниверсальная___90Градусов,
        [DefaultLocalizeValue("Секция угловая внешняя на 0 90 градусов")]
        СекцияУгловаяВнешняяНа0_90Градусов,
        [DefaultLocalizeValue("Секция угловая внешняя на 45 градусов")]
        СекцияУгловаяВнешняяНа45Градусов,
        [DefaultLocalizeValue("Секция угловая внешняя на 90 градусов")]
        СекцияУгловаяВнешняяНа90Градусов,
        [DefaultLocalizeValue("Секция угловая горизонтальная")]
        СекцияУгловаяГоризонтальная,
        [DefaultLocalizeValue("Секция угловая горизонтальная на 0 45 градусов")]
        СекцияУгловаяГоризонтальнаяНа0_45Градусов,
        [DefaultLocalizeValue("Секция угловая горизонтальная на 0 90 градусов")]
        СекцияУгловаяГоризонтальнаяНа0_90Градусов,
        [DefaultLocalizeValue("Секция угловая горизонтальная на 45 градусов")]
        СекцияУгловаяГоризонтальнаяНа45Градусов,
        [DefaultLocalizeValue("Секция угловая горизонтальная на 90 градусов")]
        СекцияУгловаяГоризонтальнаяНа90Градусов,
        [DefaultLocalizeValue("Секция Х образная горизонтальная")]
        СекцияХ_образнаяГоризонтальная,
        [DefaultLocalizeValue("Сервер")]
        Сервер,
        [DefaultLocalizeValue("Серии конфигурации")]
        СерииКонфигурации,
        [DefaultLocalizeValue("Серия аксессуара")]
        СерияАксессуара,
        [DefaultLocalizeValue("Серия заглушки")]
        СерияЗаглушки,
        [DefaultLocalizeValue("Серия конфигурации")]
        СерияКонфигурации,
        [DefaultLocalizeValue("Серия крышки")]
        СерияКрышки,
        [DefaultLocalizeValue("Серия крышки секция прямая")]
        СерияКрышки_СекцияПрямая_,
        [DefaultLocalizeValue("Серия лотка")]
        СерияЛотка,
        [DefaultLocalizeValue("Серия несущего элемента")]
        СерияНесущегоЭлемента,
        [DefaultLocalizeValue("Серия перегородки")]
        СерияПерегородки,
        [DefaultLocalizeValue("Серия соединителя")]
        СерияСоединителя,
        [DefaultLocalizeValue("Серия угла")]
        СерияУгла,
        [DefaultLocalizeValue("Сетчатая")]
        Сетчатая,
        [DefaultLocalizeValue("Сечение")]
        Сечение,
        [DefaultLocalizeValue("Сечение жил")]
        СечениеЖил,
        [DefaultLocalizeValue("Сечение жилы мм")]
        СечениеЖилы_Мм_,
        [DefaultLocalizeValue("Сечение основной жилы мм")]
        СечениеОсновнойЖилы_Мм_,
        [DefaultLocalizeValue("Сечение основных жил мм")]
        СечениеОсновныхЖил_Мм_,
        [DefaultLocalizeValue("Сечение тонкой жилы мм")]
        СечениеТонкойЖилы_Мм_,
        [DefaultLocalizeValue("Силовая нагрузка")]
        СиловаяНагрузка,
        [DefaultLocalizeValue("Силовой")]
        Силовой,
        [DefaultLocalizeValue("Силовые")]
        Силовые,
        [DefaultLocalizeValue("Система пожаротушения")]
        СистемаПожаротушения,
        [DefaultLocalizeValue("Скопировать раскладку В соседние участки")]
        СкопироватьРаскладкуВСоседниеУчастки,
        [DefaultLocalizeValue("Скопировать раскладку из соседнего участка")]
        СкопироватьРаскладкуИзСоседнегоУчастка,
        [DefaultLocalizeValue("Скрытый")]
        Скрытый,
        [DefaultLocalizeValue("Скрыть неиспользуемые соединительные элементы")]
        СкрытьНеиспользуемыеСоединительныеЭлементы,
        [DefaultLocalizeValue("Словарь кабелей")]
        Словарь_кабелей,
        [DefaultLocalizeValue("Со взрывозащитой")]
        СоВзрывозащитой,
        [DefaultLocalizeValue("Содержание")]
        Содержание,
        [DefaultLocalizeValue("Содержимое таблицы словаря кабелей")]
        Содержимое_таблицы_словаря_кабелей,
        [DefaultLocalizeValue("Соеденение на стык")]
        СоеденениеНаСтык,
        [DefaultLocalizeValue("Соединения на стык")]
        СоединенияНаСтык,
        [DefaultLocalizeValue("Соединители")]
        Соединители,
        [DefaultLocalizeValue("Соединитель на стык")]
        СоединительНаСтык,
        [DefaultLocalizeValue("Соединитель переходной горизонтальный")]
        СоединительПереходнойГоризонтальный,
        [DefaultLocalizeValue("Сопротивление кабеля М ом м")]
        СопротивлениеКабеля_МОм_м,
        [DefaultLocalizeValue("Сопротивление контактов")]
        СопротивлениеКонтактов,
        [DefaultLocalizeValue("Сопротивление проводов")]
        СопротивлениеПроводов,
        [DefaultLocalizeValue("Состав крепления")]
        СоставКрепления,
        [DefaultLocalizeValue("Список параметров для автоматического заполнения")]
        СписокПараметровДляАвтоматическогоЗаполнения,
        [DefaultLocalizeValue("Среда передачи данных")]
        СредаПередачиДанных,
        [DefaultLocalizeValue("Ссылка на серию конфигураций лотков")]
        СсылкаНаСериюКонфигурацийЛотков,
        [DefaultLocalizeValue("Стан")]
        Стан,
        [DefaultLocalizeValue("Степень защиты IP")]
        Степень_защиты_IP,
        [DefaultLocalizeValue("Степень защиты от механических воздействий по группам")]
        Степень_защиты_от_механических_воздействий_по_группам,
        [DefaultLocalizeValue("Степень взрывозащищенности 1 gb")]
        СтепеньВзрывозащищенности1gb,
        [DefaultLocalizeValue("Степень защиты")]
        СтепеньЗащиты,
        [DefaultLocalizeValue("Степень защиты ik")]
        СтепеньЗащитыIk,
        [DefaultLocalizeValue("Степень защиты ip")]
        СтепеньЗащитыIp,
        [DefaultLocalizeValue("Степень защиты ip соответстветствует гост иec 529 2001")]
        СтепеньЗащитыIp_СоответстветствуетГостИec529_2001,
        [DefaultLocalizeValue("Степень защиты oт F begriff ik 10")]
        СтепеньЗащитыOтFBegriffIk10,
        [DefaultLocalizeValue("Степень защиты ик тип")]
        СтепеньЗащитыИкТип,
        [DefaultLocalizeValue("Степеньзащиты")]
        Степеньзащиты,
        [DefaultLocalizeValue("Стиль заголовка схем ШК")]
        Стиль_заголовка_схем_ШК,
        [DefaultLocalizeValue("Стиль строк кабельного журнала")]
        Стиль_строк_кабельного_журнала,
        [DefaultLocalizeValue("Стоечный")]
        Стоечный,
        [DefaultLocalizeValue("Стойки")]
        Стойки,
        /// <summary>
        /// Value 2179. One placeholder; the three Строка keys below (2180 to 2182) each also take
        /// one.
        /// </summary>
        [DefaultLocalizeValue("Строение М {0}")]
        СтроениеМ,
        /// <summary>
        /// Value 2180. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Строка высота монтажа {0}")]
        СтрокаВысотаМонтажа,
        /// <summary>
        /// Value 2181. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Строка источник {0}")]
        СтрокаИсточник,
        /// <summary>
        /// Value 2182. One placeholder.
        /// </summary>
        [DefaultLocalizeValue("Строка поместитси В кабельканал {0}")]
        СтрокаПоместитсиВКабельканал,
        [DefaultLocalizeValue("Структура жилы")]
        СтруктураЖилы,
        [DefaultLocalizeValue("Структура узла крепления")]
        СтруктураУзлаКрепления,
        [DefaultLocalizeValue("Суппорты")]
        Суппорты,
        [DefaultLocalizeValue("Схема кабелей")]
        Схема_кабелей,
        [DefaultLocalizeValue("Схема сети")]
        СхемаСети,
        [DefaultLocalizeValue("Сшитый полиэтилен")]
        СшитыйПолиэтилен,
        [DefaultLocalizeValue("Т переход")]
        Т_переход,
        [DefaultLocalizeValue("Т переход комплектация")]
        Т_переход_Комплектация_,
        [DefaultLocalizeValue("ТУ new")]
        ТУ_New,
        [DefaultLocalizeValue("Таблица кабельного регистра")]
        ТаблицаКабельногоРегистра,
        [DefaultLocalizeValue("Таблица магистральной кабельной сети расширенная F 406")]
        ТаблицаМагистральнойКабельнойСетиРасширеннаяF406,
        [DefaultLocalizeValue("Температура")]
        Температура,
        [DefaultLocalizeValue("Технические параметры")]
        ТехническиеПараметры,
        [DefaultLocalizeValue("Тип")]
        Тип,
        [DefaultLocalizeValue("Тип 1")]
        Тип1,
        /// <summary>
        /// Value 2198. ТипКабельнойСистемы at 2207 has the same text.
        /// </summary>
        [DefaultLocalizeValue("Тип кабельной системы")]
        Тип_кабельной_системы,
        [DefaultLocalizeValue("Тип кабеля R")]
        Тип_кабеля_R_,
        [DefaultLocalizeValue("Тип монтажа")]
        Тип_монтажа,
        /// <summary>
        /// Value 2201. ТипПрибора at 2218 has the same text, "Тип прибора".
        /// </summary>
        [DefaultLocalizeValue("Тип прибора")]
        Тип_прибора,
        /// <summary>
        /// Value 2202. ТипАксессуара_ at 2203 has the same text; only a trailing underscore
        /// separates the names.
        /// </summary>
        [DefaultLocalizeValue("Тип аксессуара")]
        ТипАксессуара,
        [DefaultLocalizeValue("Тип аксессуара")]
        ТипАксессуара_,
        [DefaultLocalizeValue("Тип взрывозащиты")]
        ТипВзрывозащиты,
        [DefaultLocalizeValue("Тип исполнения")]
        ТипИсполнения,
        [DefaultLocalizeValue("Тип источника света")]
        ТипИсточникаСвета,
        [DefaultLocalizeValue("Тип кабельной системы")]
        ТипКабельнойСистемы,
        /// <summary>
        /// Value 2208. CordType at 2315 has the same text, "Тип кабеля".
        /// </summary>
        [DefaultLocalizeValue("Тип кабеля")]
        ТипКабеля,
        [DefaultLocalizeValue("Тип комплектации")]
        ТипКомплектации,
        [DefaultLocalizeValue("Тип консоли")]
        ТипКонсоли,
        [DefaultLocalizeValue("Тип крепления трассировка")]
        ТипКрепления_Трассировка,
        [DefaultLocalizeValue("Тип крепления ярусов")]
        ТипКрепленияЯрусов,
        [DefaultLocalizeValue("Тип крышки")]
        ТипКрышки,
        [DefaultLocalizeValue("Тип лотка")]
        ТипЛотка,
        [DefaultLocalizeValue("Тип несущего элемента")]
        ТипНесущегоЭлемента,
        [DefaultLocalizeValue("Тип оболочки")]
        ТипОболочки,
        [DefaultLocalizeValue("Тип перехода")]
        ТипПерехода,
        [DefaultLocalizeValue("Тип прибора")]
        ТипПрибора,
        [DefaultLocalizeValue("Тип сборки")]
        ТипСборки,
        [DefaultLocalizeValue("Тип соединительной секции")]
        ТипСоединительнойСекции,
        [DefaultLocalizeValue("Тип трассы")]
        ТипТрассы,
        [DefaultLocalizeValue("Тип трубы")]
        ТипТрубы,
        [DefaultLocalizeValue("Тип установки")]
        ТипУстановки,
        [DefaultLocalizeValue("Тип фидера")]
        ТипФидера,
        [DefaultLocalizeValue("Тип шнура")]
        ТипШнура,
        /// <summary>
        /// Value 2226. ТипЭлемента_ at 2227 has the same text.
        /// </summary>
        [DefaultLocalizeValue("Тип элемента")]
        ТипЭлемента,
        [DefaultLocalizeValue("Тип элемента")]
        ТипЭлемента_,
        [DefaultLocalizeValue("Типы кабельных систем")]
        ТипыКабельныхСистем,
        [DefaultLocalizeValue("Ток А")]
        Ток_А,
        [DefaultLocalizeValue("Ток надежности А")]
        Ток_надежности_А,
        [DefaultLocalizeValue("Толщина изоляции")]
        ТолщинаИзоляции,
        [DefaultLocalizeValue("Толщина изоляции мм")]
        ТолщинаИзоляции_Мм,
        [DefaultLocalizeValue("Только ОКЛ")]
        ТолькоОКЛ,
        [DefaultLocalizeValue("Торцевая заглушка")]
        ТорцеваяЗаглушка,
        [DefaultLocalizeValue("Торцевые заглушки")]
        ТорцевыеЗаглушки,
        [DefaultLocalizeValue("Трасса")]
        Трасса,
        [DefaultLocalizeValue("Трасса не подключена")]
        ТрассаНеПодключена,
        [DefaultLocalizeValue("Трассировка")]
        Трассировка,
        [DefaultLocalizeValue("Труба")]
        Труба,
        [DefaultLocalizeValue("Трубы")]
        Трубы,
        /// <summary>
        /// Value 2241. The 0 in the text is a literal digit, so formatting adds nothing and the
        /// text is shown as written.
        /// </summary>
        [DefaultLocalizeValue("У порта 0 нет трассы")]
        УПорта__0__НетТрассы,
        [DefaultLocalizeValue("Углы")]
        Углы,
        [DefaultLocalizeValue("Углы вертикальные внешние")]
        УглыВертикальныеВнешние,
        [DefaultLocalizeValue("Углы вертикальные внутренние")]
        УглыВертикальныеВнутренние,
        [DefaultLocalizeValue("Углы горизонтальные")]
        УглыГоризонтальные,
        [DefaultLocalizeValue("Угол")]
        Угол,
        [DefaultLocalizeValue("Угол комплектация")]
        Угол_Комплектация_,
        [DefaultLocalizeValue("Угол вертикальный внешний")]
        УголВертикальныйВнешний,
        [DefaultLocalizeValue("Угол вертикальный внутренний")]
        УголВертикальныйВнутренний,
        [DefaultLocalizeValue("Угол внешний")]
        УголВнешний,
        [DefaultLocalizeValue("Угол внутренний")]
        УголВнутренний,
        [DefaultLocalizeValue("Угол горизонтальный")]
        УголГоризонтальный,
        [DefaultLocalizeValue("Угол плоский")]
        УголПлоский,
        [DefaultLocalizeValue("Угол поворота град")]
        УголПоворота_Град_,
        [DefaultLocalizeValue("Уголки опорные")]
        УголкиОпорные,
        /// <summary>
        /// Value 2256. One placeholder for the element: passing "Лоток 1" gives "Удалить элемент
        /// Лоток 1".
        /// </summary>
        [DefaultLocalizeValue("Удалить элемент {0}")]
        УдалитьЭлемент_0__,
        [DefaultLocalizeValue("Удельное активное сопротивление нулевой последовательности м ом м")]
        УдельноеАктивноеСопротивлениеНулевойПоследовательности__мОм_м_,
        [DefaultLocalizeValue("Удельное активное сопротивление прямой последовательности м ом м")]
        УдельноеАктивноеСопротивлениеПрямойПоследовательности__мОм_м_,
        [DefaultLocalizeValue("Удельное реактивное сопротивление нулевой последовательности м ом м")]
        УдельноеРеактивноеСопротивлениеНулевойПоследовательности__мОм_м_,
        [DefaultLocalizeValue("Удельное реактивное сопротивление прямой последовательности м ом м")]
        УдельноеРеактивноеСопротивлениеПрямойПоследовательности__мОм_м_,
        /// <summary>
        /// Value 2261. УровеньВзрывозащиты at 2262 has the same text, and Уровеньвзрывозащиты at
        /// 2266 joins the two words.
        /// </summary>
        [DefaultLocalizeValue("Уровень взрывозащиты")]
        Уровень_взрывозащиты,
        [DefaultLocalizeValue("Уровень взрывозащиты")]
        УровеньВзрывозащиты,
        [DefaultLocalizeValue("Уровень взрывозащиты по ППБГОВ")]
        УровеньВзрывозащитыПо_ППБГОВ_,
        [DefaultLocalizeValue("Уровень звукового давления шума")]
        УровеньЗвуковогоДавленияШума,
        [DefaultLocalizeValue("Уровень шума")]
        УровеньШума,
        [DefaultLocalizeValue("Уровеньвзрывозащиты")]
        Уровеньвзрывозащиты,
        [DefaultLocalizeValue("Условия эксплуатации or climate table")]
        УсловияЭксплуатацииOrClimateTable,
        [DefaultLocalizeValue("Условия эксплуатации исполнения")]
        УсловияЭксплуатацииИсполнения,
        [DefaultLocalizeValue("Установить все параметры по справочным данным")]
        УстановитьВсеПараметрыПоСправочнымДанным,
        [DefaultLocalizeValue("Установить значения параметров по эталонному изделию")]
        УстановитьЗначенияПараметровПоЭталонномуИзделию,
        /// <summary>
        /// Value 2271. One placeholder at the end.
        /// </summary>
        [DefaultLocalizeValue("Установленная мощность pуст {0}")]
        УстановленнаяМощность_Pуст_0,
        [DefaultLocalizeValue("Установочные подрозетники")]
        УстановочныеПодрозетники,
        [DefaultLocalizeValue("ФЗК")]
        ФЗК,
        [DefaultLocalizeValue("Фаза")]
        Фаза,
        [DefaultLocalizeValue("Фазность")]
        Фазность,
        [DefaultLocalizeValue("Фальш пол")]
        ФальшПол,
        [DefaultLocalizeValue("Фальш потолок")]
        ФальшПотолок,
        [DefaultLocalizeValue("Флаг защищенный не защищенный для УГО диапазон IP 20 23 или IP 44 55 для фильтра УГО")]
        Флаг_Защищенный_НеЗащищенный_ДляУГО__ДиапазонIP20_23ИлиIP44_55ДляФильтраУГО_,
        [DefaultLocalizeValue("Форма жилы")]
        ФормаЖилы,
        [DefaultLocalizeValue("Х переход")]
        Х_переход,
        [DefaultLocalizeValue("Х переход комплектация")]
        Х_переход_Комплектация_,
        [DefaultLocalizeValue("Характеристики изоляции")]
        ХарактеристикиИзоляции,
        [DefaultLocalizeValue("Хомуты")]
        Хомуты,
        [DefaultLocalizeValue("Частота установки стоек М")]
        ЧастотаУстановкиСтоек_М,
        [DefaultLocalizeValue("Частота установки узлов крепления М")]
        ЧастотаУстановкиУзловКрепления_М,
        [DefaultLocalizeValue("Число жил кабеля кабель бухточный")]
        Число_жил_кабеля_кабель_бухточный,
        [DefaultLocalizeValue("Число фаз")]
        ЧислоФаз,
        [DefaultLocalizeValue("ШЛ")]
        ШЛ,
        [DefaultLocalizeValue("ШЛ N")]
        ШЛ_N,
        [DefaultLocalizeValue("Шаблон экранного модуля")]
        ШаблонЭкранногоМодуля,
        [DefaultLocalizeValue("Шарниры вертикальные")]
        ШарнирыВертикальные,
        [DefaultLocalizeValue("Шарниры горизонтальные")]
        ШарнирыГоризонтальные,
        [DefaultLocalizeValue("Ширина m")]
        Ширина_m,
        [DefaultLocalizeValue("Ширина крышки мм")]
        ШиринаКрышки_Мм,
        [DefaultLocalizeValue("Ширина лотка мм")]
        ШиринаЛотка_Мм,
        [DefaultLocalizeValue("Ширина основной ветки мм")]
        ШиринаОсновнойВетки_Мм,
        [DefaultLocalizeValue("Ширина отходящей ветки мм")]
        ШиринаОтходящейВетки_Мм,
        [DefaultLocalizeValue("Ширина элемента мм")]
        ШиринаЭлемента_Мм,
        [DefaultLocalizeValue("Шкаф распределительный")]
        ШкафРаспределительный,
        [DefaultLocalizeValue("Шкаф ШПС")]
        ШкафШПС,
        [DefaultLocalizeValue("Шпильки")]
        Шпильки,
        [DefaultLocalizeValue("Экранированный")]
        Экранированный,
        [DefaultLocalizeValue("Эксплуатационные параметры")]
        ЭксплуатационныеПараметры,
        [DefaultLocalizeValue("Электрические параметры В нешнюю voltage")]
        ЭлектрическиеПараметры_ВНешнюю_Voltage,
        [DefaultLocalizeValue("Электроприемник")]
        Электроприемник,
        [DefaultLocalizeValue("Электроустановочные изделия")]
        ЭлектроустановочныеИзделия,
        [DefaultLocalizeValue("Элемент кабеля")]
        ЭлементКабеля,
        [DefaultLocalizeValue("Элементы крепления")]
        ЭлементыКрепления,
        /// <summary>
        /// Value 2309. One placeholder: passing 2 gives "Ярус 2".
        /// </summary>
        [DefaultLocalizeValue("Ярус {0}")]
        Ярус_0_,
        /// <summary>
        /// Value 2310, the last key in name order. Everything after it is appended outside the
        /// sort.
        /// </summary>
        [DefaultLocalizeValue("Алрд")]
        алрд,
        /// <summary>
        /// Value 2311. ConnectTo through MinLoadSectionIsFind (2311 to 2329) are appended after the
        /// sorted list, so their names have no link to their place. The English name carries a
        /// Russian default text.
        /// </summary>
        [DefaultLocalizeValue("Подключено к")]
        ConnectTo,
        [DefaultLocalizeValue("Подключение")]
        Connection,
        /// <summary>
        /// Value 2313. The name is in Latin letters, while the default text is the Cyrillic
        /// abbreviation.
        /// </summary>
        [DefaultLocalizeValue("СКС")]
        Scs,
        /// <summary>
        /// Value 2314, same text as НомерКабеля at 1925.
        /// </summary>
        [DefaultLocalizeValue("Номер кабеля")]
        CordNumber,
        /// <summary>
        /// Value 2315, same text as ТипКабеля at 2208.
        /// </summary>
        [DefaultLocalizeValue("Тип кабеля")]
        CordType,
        /// <summary>
        /// Value 2316. A plain text with no placeholder.
        /// </summary>
        [DefaultLocalizeValue("Whole vertical object")]
        WholeVerticalObject,
        /// <summary>
        /// Value 2317. Four placeholders laid out with literal punctuation: the arguments "Riser",
        /// 0, 3.2 and 3.2 give "Riser (0 - 3.2, 3.2 m)". A caller passing three values gets
        /// FormatException from string.Format at {3}.
        /// </summary>
        [DefaultLocalizeValue("{0} ({1} - {2}, {3} m)")]
        VerticalSegmentChoiceItemFormat,
        /// <summary>
        /// Value 2318. This text ends in a colon, and the next key holds a full sentence; each is a
        /// separate key.
        /// </summary>
        [DefaultLocalizeValue("The connections form a cycle:")]
        Cycleerror_errormessage,
        /// <summary>
        /// Value 2319. A full sentence with no placeholder.
        /// </summary>
        [DefaultLocalizeValue("Break one of these connections.")]
        Breakconnection_inputobject,
        /// <summary>
        /// Value 2320. A short caption text.
        /// </summary>
        [DefaultLocalizeValue("Connection error")]
        Connecterror_caption,
        /// <summary>
        /// Value 2321. UserPromt_SelectControlThatShouldBeConnectedToTrain follows at 2322; the
        /// prefix is spelled UserPromt in both names.
        /// </summary>
        [DefaultLocalizeValue("Select devices to add to the train")]
        UserPromt_SelectDeviceForAddToSshs,
        /// <summary>
        /// Value 2322. A plain prompt with no placeholder.
        /// </summary>
        [DefaultLocalizeValue("Select the control device the train is connected to")]
        UserPromt_SelectControlThatShouldBeConnectedToTrain,
        // The prompts of the Electrica train builder (ElBuildTrainService), from their keys and where it shows them.
        [DefaultLocalizeValue("Select the Electrica objects")]
        Selectelectricaobjects,
        /// <summary>
        /// Value 2324, right after Selectelectricaobjects at 2323.
        /// </summary>
        [DefaultLocalizeValue("Please select all the electrical elements")]
        Pleaseselectalltheelectricalelements,
        /// <summary>
        /// Value 2325. The default text is English; the name is used exactly as written.
        /// </summary>
        [DefaultLocalizeValue("No train was found on the selected objects")]
        Nevisyventsyavlenienatinog,
        /// <summary>
        /// Value 2326. The colon in the text is literal, and there is no placeholder.
        /// </summary>
        [DefaultLocalizeValue("The train is highlighted: select the wire to cut")]
        Vyselectetevozhdisushd,
        /// <summary>
        /// Value 2327. A plain text with no arguments.
        /// </summary>
        [DefaultLocalizeValue("Cancel or continue rebuilding the train")]
        Otmenaprodolzhenaperstros,
        /// <summary>
        /// Value 2328. A plain prompt.
        /// </summary>
        [DefaultLocalizeValue("Select the wire to be cut")]
        Vyberiteprovodpodlezas,
        /// <summary>
        /// Value 2329, the last member. A key added after it gets 2330 and leaves every existing
        /// number unchanged. One placeholder, matching MaxLoadSectionIsFind at 784.
        /// </summary>
        [DefaultLocalizeValue("Min load section is find {0}")]
        MinLoadSectionIsFind,
    }
}
