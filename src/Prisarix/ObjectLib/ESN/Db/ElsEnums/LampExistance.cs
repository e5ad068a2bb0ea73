using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Each enum value is followed by its display label. Keep the pairs together when adding
    /// members.
    /// </summary>
    [EnumAttribute(new object[] { LampExistance.EXIST, Localization.ElsLocalizationDictionary.СъемнаяЛампа, LampExistance.UNEXIST, Localization.ElsLocalizationDictionary.ЧастьКонструкцииСветильника })]
	public enum LampExistance
	{
		// The numbers are explicit, so renumbering changes what any stored integer maps to.
		EXIST = 0,
		UNEXIST = 1,

		// Members the callers name beyond the ones above.
		LampsPreviosly = 2
	}
}
