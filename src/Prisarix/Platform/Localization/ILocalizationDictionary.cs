using System;
using System.Collections.Generic;

namespace Prisarix.Platform.Localization;

/// <summary>
/// main interface for localization
/// </summary>
public interface ILocalizationDictionary
{
	/// <summary>
	/// Локализует строку
	/// </summary>
	/// <param name="key">Исходная строка</param>
	/// <returns>Локализованная строка (если строки апсутствует,то возвращется исходная строка)</returns>
	string Localize(object key);

	/// <summary>
	/// ValueCount and Count are separate members; this interface does not say they are equal.
	/// </summary>
	int ValueCount { get; }

	int Count { get; }

	string DictionaryName { get; }


	Type Type { get; }


	/// <summary>
	/// Yields LocalizationStringInfo, the same type ILocalizationSerializer.Serialize accepts, so
	/// Values can be written out directly.
	/// </summary>
	IEnumerable<LocalizationStringInfo> Values { get; }

}
