/*
 * Two text builders that fill a localized message with the maximum or minimum load section number
 * from a power calculation result. Each keeps the result it is given and formats the text again on
 * every read of Text.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyBuilder
{
	public class PropertyBuilder
	{
		public PropertyBuilder()
		{
		}

		public sealed class MaxLoadSectionText : ITextPropertyBuilder
		{
			private readonly IScsPwCalcResult _result;

			public MaxLoadSectionText(IScsPwCalcResult result)
			{
				// Null is not rejected here; it surfaces only when Text is read.
				_result = result;
			}

			public string Text => string.Format(WireCommonLocalizationDictionary.MaxLoadSectionIsFind.GetLocalizedString(), _result.MaxLoadSectionNumber);
		}

		public sealed class MinLoadSectionText : ITextPropertyBuilder
		{
			private readonly IScsPwCalcResult _result;

			public MinLoadSectionText(IScsPwCalcResult result)
			{
				_result = result;
			}

			public string Text => string.Format(WireCommonLocalizationDictionary.MinLoadSectionIsFind.GetLocalizedString(), _result.MinLoadSectionNumber);
		}
	}
}
