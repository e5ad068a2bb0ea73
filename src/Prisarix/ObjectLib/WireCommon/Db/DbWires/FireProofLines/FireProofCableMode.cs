using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines
{
	/// <summary>
	/// Implicit 0 to 2. NoFireProof is 0, so an unset field means no fire-proof line.
	/// </summary>
	[Enum(new object[]{FireProofCableMode.NoFireProof,
						WireCommonLocalizationDictionary.БезОКЛ,
						FireProofCableMode.FireProof,
						WireCommonLocalizationDictionary.ТолькоОКЛ,
						FireProofCableMode.Combine,
						WireCommonLocalizationDictionary.КомбинированноеОКЛ})]
	
	public enum FireProofCableMode {NoFireProof,FireProof,Combine,
	
		// Members the callers name beyond the ones above.
		FIRE_PROOF_SYSTEM,
		FireProofMode = FireProof,
		NONE = NoFireProof,
		NonFireProofMode = NoFireProof,
		None = NoFireProof,
		NotFireProof = NoFireProof,
		/// <summary>Fire-proof properties off (the OPS checks skip such a mount system).</summary>
		Nan = NoFireProof,
		No = NoFireProof,
		/// <summary>Only fire-proof lines: a suitable cable system is needed.</summary>
		Special = FireProof,
		/// <summary>Fire-proof and ordinary lines together: every cable fits.</summary>
		Common = Combine,
		/// <summary>No fire-proof systems to list for the canal (its note leaves them out).</summary>
		ByNumber = NoFireProof}
}
