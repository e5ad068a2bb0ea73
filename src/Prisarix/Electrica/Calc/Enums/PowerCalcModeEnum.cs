using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Reflection;

namespace Prisarix.Electrica.Calc.Enums
{
	/// <summary>
	/// режим работы нового расчета силового оборудования
	/// </summary>
	[EnumAttribute(PowerCalcModeEnum.SP31_110, ElsLocalizationDictionary.SP_31_110, PowerCalcModeEnum.RTM, ElectricaCalcLocalizationDictionary.РТМ36_18_32_4_92_НТП_96, PowerCalcModeEnum.TEP, ElectricaCalcLocalizationDictionary.ТЭП)]
	public enum PowerCalcModeEnum
	{
		/// <summary>
		/// The numbering starts at 1, so a default value of 0 does not match any mode.
		/// </summary>
		SP31_110 = 1,
		RTM = 2,
		TEP = 3,

		// Members the callers name beyond the ones above.
		Normal = 4,
		SP = 5,
		СП256 = 6,
		ТУ = 7
	}
}
