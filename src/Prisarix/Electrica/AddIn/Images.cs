#pragma warning disable 1591

namespace Prisarix.Electrica.AddIn
{
	/// <summary>
	/// Image indices; the 16 suffix marks the small variants of the same pictures.
	/// </summary>
	public enum Images
	{
		db = 0,
		wsprj = 1,
		CalcLightRep = 2,
		ShortCircuitRep = 3,
		wsprj16 = 4,
		CalcLightRep16 = 5,
		ShortCircuitRep16 = 6,

		// Members the callers name beyond the ones above.
		Specification = 7
	}
}
