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
	/// The CAD host application; Cad and AutoCad are other names of it that the piping and heating parts use.
	/// </summary>
	Acad = 10,

	Cad = Acad,

	AutoCad = Acad,

	CAD = Acad,

	/// <summary>
	/// The engineering calculation (CAE) application.
	/// </summary>
	CAE = 11,

	Cae = CAE,

	/// <summary>
	/// The piping application common to water supply and heating.
	/// </summary>
	Piping = 12,

	Kit = 13,

	Panel = 14,

	Pneumatic = 15,

	Toolware = 16,

	/// <summary>
	/// Office documents (reports opened in a word processor or spreadsheet).
	/// </summary>
	Office = 17,

	/// <summary>
	/// The Studio (project and document manager) application.
	/// </summary>
	Studio = 18,

	Wire = 19,

	/// <summary>
	/// Project documents (reports) as an application that shows a property.
	/// </summary>
	Document = 20,

	WebServiceClient = 21,

	CosmoplanDesignStudio = 22,

	FireSafety = 23,

	ModelServer = 24,

	Model = 25,

	RepInsert = 26,

	Waterspray = 27,

	DataBaseAndDoc = 28,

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
}
