/*
 * Loads the stored localization pairs and hands them to the string extractor to apply; unlike the
 * fill command, nothing is written back.
 */
using System.Collections.Generic;

namespace Prisarix.Acad.UgoBase
{
	public sealed class SetUgoLocalizationCommand : ISetUgoLocalizationCommand
	{
		private readonly UgoBaseStringExtractor _stringExtractor;
		private readonly UgoBaseLocalizeSerializer _serializer;
		
		public SetUgoLocalizationCommand(UgoBaseStringExtractor stringExtractor,
			UgoBaseLocalizeSerializer serializer)
		{
			_stringExtractor = stringExtractor;
			_serializer = serializer;
		}

		public void Do()
		{
			IDictionary<string, string> dict = _serializer.Deserialize();
			_stringExtractor.SetLocalizeUgoBase(ref dict);
		}
	}
}
