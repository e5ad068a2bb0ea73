/*
 * Reads the stored localization pairs, lets the string extractor add to them through a ref
 * parameter, and serializes the result back.
 */
using System.Collections.Generic;

namespace Prisarix.Acad.UgoBase
{
	public sealed class FillLocalizeDictionaryCommand : IFillLocalizeDictionaryCommand
	{
		private readonly UgoBaseStringExtractor _stringExtractor;
		private readonly UgoBaseLocalizeSerializer _serializer;
		public FillLocalizeDictionaryCommand(UgoBaseStringExtractor stringExtractor,
			UgoBaseLocalizeSerializer serializer)
		{
			_stringExtractor = stringExtractor;
			_serializer = serializer;
		}

		public void Do()
		{
			IDictionary<string, string> existingPairs = _serializer.Deserialize();
			// Because the dictionary is passed by ref, whatever the variable holds after this call
			// is what gets serialized.
			_stringExtractor.GetLocalizeUgoBaseDictionary(ref existingPairs);
			_serializer.Serialize(existingPairs);
		}
	}
}
