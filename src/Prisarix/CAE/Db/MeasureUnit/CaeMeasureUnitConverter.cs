/*
 * Supplies measure-unit pairs for an old enum field. Values is a flat array that alternates a
 * CaeMeasureUnitEnum value with its localized name, giving seven pairs in fourteen slots.
 */
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Db.MeasureUnit;

public sealed class CaeMeasureUnitConverter : IDataOldFieldEnumConverter
{
	public object[] Values
	{
		// The array is rebuilt on every read and calls GetLocalizedString each time. Index 2k
		// holds the enum value and 2k+1 holds its text, so UNIT_M2 sits at 4 and its name at 5.
		get =>
		[
			CaeMeasureUnitEnum.UNIT_PCS, DataBaseLocalizationDictionary.ТурЕдИзмШты.GetLocalizedString(),
			CaeMeasureUnitEnum.UNIT_MS, DataBaseLocalizationDictionary.МУИзмМетры.GetLocalizedString(),
			CaeMeasureUnitEnum.UNIT_M2, DataBaseLocalizationDictionary.МУИзмКвадратныеМетры.GetLocalizedString(),
			CaeMeasureUnitEnum.UNIT_M3, DataBaseLocalizationDictionary.МУИзмКубическиеМетры.GetLocalizedString(),
			CaeMeasureUnitEnum.UNIT_KMS, DataBaseLocalizationDictionary.МУИзмПогМетры.GetLocalizedString(),
			CaeMeasureUnitEnum.UNIT_KGS, DataBaseLocalizationDictionary.МУИзмКилограммы.GetLocalizedString(),
			CaeMeasureUnitEnum.UNIT_TS, DataBaseLocalizationDictionary.МУИзмТонны.GetLocalizedString()
		];
	}
}
