/*
 * Saves a list of setting items to a path and loads them back, for a given record type.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Utils;

/// <summary>
/// Сериализатор всех настроек
/// </summary>
public interface ISettingsSerializer
{
	void Save(string path, List<ISettingItem> settings, Type recordType);

	/// <summary>
	/// Takes the list before the path, the reverse of Save.
	/// </summary>
	void Load(List<ISettingItem> settings, string path, Type recordType);
}
