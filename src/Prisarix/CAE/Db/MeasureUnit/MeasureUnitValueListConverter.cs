/*
 * Produces measure-unit names for a field's value list. It combines the seven localized names with
 * whatever the base converter returns, removes duplicates and blank entries, and sorts the result.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.Studio;

namespace Prisarix.CAE.Db.MeasureUnit;

public sealed class MeasureUnitValueListConverter : DbCurrentFieldValueListConverter<string>
{
	protected override List<string> GetValues(object? obj)
	{
		// The HashSet uses its default comparer, so only exactly equal strings merge; a base value
		// equal to a localized name appears once.
		var result = new HashSet<string>
		{
			DataBaseLocalizationDictionary.ТурЕдИзмШты.GetLocalizedString(),
			DataBaseLocalizationDictionary.МУИзмМетры.GetLocalizedString(),
			DataBaseLocalizationDictionary.МУИзмКвадратныеМетры.GetLocalizedString(),
			DataBaseLocalizationDictionary.МУИзмКубическиеМетры.GetLocalizedString(),
			DataBaseLocalizationDictionary.МУИзмПогМетры.GetLocalizedString(),
			DataBaseLocalizationDictionary.МУИзмКилограммы.GetLocalizedString(),
			DataBaseLocalizationDictionary.МУИзмТонны.GetLocalizedString()
		};
		result.AddRange(base.GetValues(obj));

		var str = result
			.Where(v => !string.IsNullOrWhiteSpace(v))
			.ToList();

		// The filtered list is sorted in place and then returned.
		CollectionUtills.InsertionSort(str);
		return str;
	}
}
