/*
 * Lists mount-place codes, with an attribute that pairs some values with display strings.
 */
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Only L, LL, LLL and N are paired here, each with its own member name.
    /// </summary>
    [EnumAttribute(new object[] { MountPlace.L, "L", MountPlace.LL, "LL", MountPlace.LLL, "LLL", MountPlace.N, "N" })]
	public enum MountPlace
	{
		L = 0,
		LL = 1,
		LLL = 2,
		N = 3,

		// Members the callers name beyond the ones above.
		Adter = 4,
		BetweenFiders = 5,
		BetweenLabile = 6,
		DOUBLE = 7,
		InFider = 8,
		Neutral = 9,
		OTHER = 10,
		SINGLE = 11,
		UZO = 12
	}
}
