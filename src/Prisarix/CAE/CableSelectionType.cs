using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.CAE
{
	/// <summary>
	/// Whether the cable cross-section is chosen automatically or by hand.
	/// </summary>
	[Enum(CableSelectionType.AUTO, WireCommonLocalizationDictionary.AutoCableSection,
		CableSelectionType.MANUAL, WireCommonLocalizationDictionary.ManualCableSection)]
	public enum CableSelectionType
	{
		AUTO,
		MANUAL,

		// Members the callers name beyond the ones above.
		COMMON,
		USER,
	}
}
