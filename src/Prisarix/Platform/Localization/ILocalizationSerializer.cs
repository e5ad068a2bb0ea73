/*
 * Writes localization strings to a file and reads them back as a collection, naming the file
 * extension it handles.
 */
using System.Collections.Generic;

namespace Prisarix.Platform.Localization;

public interface ILocalizationSerializer
{
	string Extension
	{
		get;
	}

	void Serialize(string filePath, IEnumerable<LocalizationStringInfo> localizationStrings);

	ICollection<LocalizationStringInfo> Deserialize(string filePath);
}
