using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.Studio;

/// <summary>
/// Values start at 1, so default(ApplicationTypeEnum) is 0, which matches no member. Check
/// Enum.IsDefined when a value comes from storage.
/// </summary>
public enum ApplicationTypeEnum
{
	[EnumValue(PlatformLocalizationDictionary.Electrica)]
	[CadPlatforSpecificProductName(CadPlatform.EvviVel, PlatformLocalizationDictionary.Electro)]
	Electrica = 1,

	[EnumValue(PlatformLocalizationDictionary.SCS)]
	SCS = 2,

	[EnumValue(PlatformLocalizationDictionary.OPS)]
	OPS = 3,

	/// <summary>
	/// Attribute order has no effect; both attributes attach to WaterSupply either way.
	/// </summary>
	[CadPlatforSpecificProductName(CadPlatform.EvviVel, PlatformLocalizationDictionary.WS)]
	[EnumValue(PlatformLocalizationDictionary.WaterSupply)]
	WaterSupply = 4,

	[EnumValue(PlatformLocalizationDictionary.Heating)]
	Heating = 5,

	[EnumValue(PlatformLocalizationDictionary.ASU)]
	ASU = 6,

	/// <summary>
	/// The document management system (server side) and its client; AcadObject hides its markers there.
	/// </summary>
	PdmSystem = 7,

	PdmClient = 8,

	/// <summary>
	/// A second CAD process run in batch mode; some properties are hidden there.
	/// </summary>
	AcadBatchSecond = 9,

	/// <summary>
	/// The server side, which runs without a drawing.
	/// </summary>
	Server = 10,

	// Products of the suite that its CAD parts name when they choose icons and menu groups.
	Cad = 11,

	CadMini = 12,

	CadReport = 13,

	Hess = 14,

	Systems = 15,

	Mains = 16,

	Vik = 17,

	CadToolware = 18,

	Nis = 19,

	Domovoy = 20,

	/// <summary>
	/// Applications and targets that CAE documents and extensions name in their attributes.
	/// </summary>
	CAEModelEditor = 100,
	CwCollaboration = 101,
	CwMonolith = 102,
	CwServer = 103,
	CwPlatform = 104,
	CwStudio = 105,
	CadToolWare = CadToolware,
	Graphic = 107,
	Word = 108,
	Excel = 109,
	Windows = 110,
	Tablet = 111,
	Phone = 112,
	AcadFloor = 113,
	Bioprotect = 114,
	Firesafety = 115,
	HydroGassDynamic = 116,
	ElectricalLoads = 117,
	Cad3D = 118,
	Revit = 119,
	Web3D = 120,
	Other = 121,
	evviVel = 122,
	welterenCAM = 123,
	welterenELECTRICAL = 124,
	welterenVENT = 125,
	welterenFLEX = 126,
	ForWeb = 127,
	ForSolutionExplorer = 128,
	ForMenu = 129,

	/// <summary>
	/// Other names of the CAD host application that the piping and heating parts use.
	/// </summary>
	Acad = Cad,

	AutoCad = Cad,

	CAD = Cad,

	/// <summary>
	/// The engineering calculation (CAE) application.
	/// </summary>
	CAE = 200,

	Cae = CAE,

	/// <summary>
	/// The piping application common to water supply and heating.
	/// </summary>
	Piping = 201,

	Kit = 202,

	Panel = 203,

	Pneumatic = 204,

	Toolware = CadToolware,

	/// <summary>
	/// Office documents (reports opened in a word processor or spreadsheet).
	/// </summary>
	Office = 205,

	/// <summary>
	/// The Studio (project and document manager) application.
	/// </summary>
	Studio = 206,

	Wire = 207,

	/// <summary>
	/// Project documents (reports) as an application that shows a property.
	/// </summary>
	Document = 208,

	WebServiceClient = 209,

	CosmoplanDesignStudio = 210,

	FireSafety = Firesafety,

	ModelServer = 211,

	Model = 212,

	RepInsert = 213,

	Waterspray = 214,

	DataBaseAndDoc = 215,

	/// <summary>
	/// Other names of WaterSupply and Heating that the piping parts use; they carry the same
	/// attributes, so an application is named alike whichever name ToString gives.
	/// </summary>
	[CadPlatforSpecificProductName(CadPlatform.EvviVel, PlatformLocalizationDictionary.WS)]
	[EnumValue(PlatformLocalizationDictionary.WaterSupply)]
	Water = WaterSupply,

	[CadPlatforSpecificProductName(CadPlatform.EvviVel, PlatformLocalizationDictionary.WS)]
	[EnumValue(PlatformLocalizationDictionary.WaterSupply)]
	WaterSystem = WaterSupply,

	[EnumValue(PlatformLocalizationDictionary.Heating)]
	HeatingSystem = Heating,

	/// <summary>
	/// The fire alarm application under the spelling the OPS parts use.
	/// </summary>
	Ops = OPS,

	/// <summary>
	/// Design (layout) mode of the drawing applications; properties that only matter when laying out
	/// equipment in enclosures are shown there.
	/// </summary>
	Design = 216,

	/// <summary>
	/// The security alarm application; the OPS enclosure spacing properties are shown there.
	/// </summary>
	Otsu = 217,
	AHT = 130,
	Automation = 131,
	AuxServicesCollaboration = 132,
	BIM = 133,
	Cable = 134,
	CableChannel = 135,
	CaeAsu = 136,
	CaeBoM = 137,
	CaeCommunications = 138,
	CaeElectric = 139,
	CaeFireAlarm = 140,
	CaeGvs = 141,
	CaeHvs = 142,
	CaeProject = 143,
	ControlPanel = 144,
	Development = 145,
	Electricity = 146,
	FireAlarm = 147,
	Hvac = 148,
	Pano = 149,
	Pipe = 150,
	PlantCAD = 151,
	RdStandAlone = 152,
	RemoteControlPanel = 153,
	SP73 = 154,
	Shaft = 155,
	SteelCAD = 156,
	Telecommunications = 157,
	TruBIM = 158,
	TzStandAlone = 159,
	Ventilation = 160,
	WEB = 161,

	/// <summary>
	/// Other spellings of the automation (ASU) application, the CAD host and the Studio's
	/// document manager that the ASU reports name.
	/// </summary>
	Asu = ASU,

	AutoCAD = Cad,

	DocumentManager = Studio,

	/// <summary>
	/// Cable laying of the automation application: the cables it lays on the trace segments are
	/// kept apart from the other applications' cables by this value.
	/// </summary>
	CableConstruction = 218,
	/// <summary>
	/// The SCS application under the spelling its database editor uses.
	/// </summary>
	Scs = SCS,

	/// <summary>
	/// The database editor of the electrical application.
	/// </summary>
	DB = 219,

	/// <summary>
	/// The database editor of the automation (ASU) application.
	/// </summary>
	AsuDbEditor = 220,

	/// <summary>
	/// The Studio's editions that open one product's files (automation, cabling, fire alarm,
	/// water, heating, electrical); each has its own user guide.
	/// </summary>
	ASUFile = 221,
	SKSFile = 222,
	OPSFile = 223,
	VKFile = 224,
	OtoplenieFile = 225,
	EOMFile = 226,

	/// <summary>
	/// Other names the cable-laying (wire, SCS, OPS) parts give to the products: the application
	/// whose cables a trace segment holds, or the running application.
	/// </summary>
	Electrical = Electrica,
	ELECTRICAL = Electrica,
	ELECTRIC = Electrica,
	Electronic = Electrica,
	Txl = Electrica,
	CAP = Electrica,
	ETM = Electrica,
	ScsApplication = SCS,
	ScsEquipment = SCS,
	SITESC = SCS,

	/// <summary>
	/// The cabling application, which hosts the grooming of the cables in the trays.
	/// </summary>
	Host = SCS,
	OpsApplication = OPS,
	Optic = OPS,
	ОПС = OPS,

	/// <summary>
	/// The fire alarm application's own power cables (not the automation's).
	/// </summary>
	AplOtherNotAuto = OPS,

	/// <summary>
	/// The automation (control) application: its cables are control cables.
	/// </summary>
	Control = ASU,
	Водопровод = WaterSupply,

	/// <summary>
	/// The Studio and the document manager, where the trace tree is only looked at.
	/// </summary>
	Study = Studio,
	Manager = PdmClient,

	/// <summary>
	/// Editions with a narrower set of features: the model operator, the calculator and the viewer
	/// (which take any tray configuration), the cell edition and two editions without shelf grooming.
	/// </summary>
	ModelOperator = 227,
	Сalculator = 228,
	Viewer = 229,
	Cell = 230,
	KOMPACT = 231,
	SIMENS = 232
}
