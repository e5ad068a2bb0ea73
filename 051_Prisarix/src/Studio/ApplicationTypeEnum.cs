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
	/// The fire alarm application under the spelling the OPS parts use.
	/// </summary>
	Ops = OPS,

	/// <summary>
	/// Design (layout) mode of the drawing applications; properties that only matter when laying out
	/// equipment in enclosures are shown there.
	/// </summary>
	Design = 10,

	/// <summary>
	/// The security alarm application; the OPS enclosure spacing properties are shown there.
	/// </summary>
	Otsu = 11,

	/// <summary>
	/// The graphic (document) editor, where reports open by default.
	/// </summary>
	Graphic = 12,
}
