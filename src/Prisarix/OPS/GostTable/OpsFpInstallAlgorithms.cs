/*
 * Install algorithms for OPS devices. The Enum attribute pairs each value with a localization
 * dictionary entry used as its display text, so a new member needs an entry there as well.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.GostTable
{
	[Enum(OpsFpInstallAlgorithms.AlgorithmA, ObjectLibOpsLocalizationDictionary.Алгоритм_А,
		OpsFpInstallAlgorithms.AlgorithmB, ObjectLibOpsLocalizationDictionary.Алгоритм_Б,
		OpsFpInstallAlgorithms.AlgorithmC, ObjectLibOpsLocalizationDictionary.Алгоритм_В,
		OpsFpInstallAlgorithms.AlgorithmNo, ObjectLibOpsLocalizationDictionary.Нет)]
	public enum OpsFpInstallAlgorithms
	{
		AlgorithmA,
		AlgorithmB,
		AlgorithmC,
		AlgorithmNo
	}
}
