/*
 * Supplies the three localized choices offered for StampObjectUsing and builds a new list on each
 * call.
 */
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using System.Collections.Generic;

namespace Prisarix.CAE.Project
{
	
	public sealed class StampObjectUsingValuesProvider : ValueListConverterNonExclusive<object, string>
	{
		/// <summary>
		/// The argument is ignored, and the captions are looked up at call time, so the choices
		/// follow the current language.
		/// </summary>
		protected override List<string> GetValues(object objects)
		{
			return new List<string>
			{
				CaeProjectLocalizationDictionary.ПроизводственногоНазначения.GetLocalizedString(),
				CaeProjectLocalizationDictionary.НепроизводственногоНазначения.GetLocalizedString(),
				CaeProjectLocalizationDictionary.ЛинейныйОбъект.GetLocalizedString(),				
			};
		}
	}
}
