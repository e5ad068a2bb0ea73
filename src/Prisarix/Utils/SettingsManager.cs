/*
 * Keeps named sets of setting records in memory and persists each set through a serializer type to
 * a file named after the set in the user's local settings directory. AddSettings registers a set
 * with its record and serializer types. Records then arrive through AddSettingRecord, or are
 * loaded the first time a Get method finds the set unloaded. The two static dictionaries share the
 * set name as key and are kept in step by AddSettings and RemoveSetting. Saving and loading
 * swallow every exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Prisarix.OS;
using Prisarix.Studio.Core;

namespace Prisarix.Utils
{
	public static class SettingsManager
	{
		private static readonly Dictionary<String, List<ISettingItem>> _settings = new Dictionary<String, List<ISettingItem>>();
		private static readonly Dictionary<String, SettingInfo> _settingInfos = new Dictionary<String, SettingInfo>();

		/// <summary>
		/// Registering an existing name replaces its info and empties its record list, and the set
		/// starts again as unloaded.
		/// </summary>
		public static void AddSettings<TSettingType, TSerializerType>(String setName, ISettingInitializer initializer = null, TSerializerType serializer = default)
			where TSettingType : class, ISettingItem, new()
			where TSerializerType : class, ISettingsSerializer, new()
		{
			if (_settings.Keys.Contains(setName)) {
				_settings.Remove(setName);
			}
			if (_settingInfos.Keys.Contains(setName)) {
				_settingInfos.Remove(setName);
			}

			var si = new SettingInfo {Serializer = serializer, SerializerType = typeof(TSerializerType), RecordType = typeof(TSettingType)};
			si.Initializer = initializer;

			_settingInfos.Add(setName, si);
			_settings.Add(setName, new List<ISettingItem>());

			if (initializer != null) {
				// The initializer runs after the set is registered, so the set already exists if
				// the initializer calls back into this class.
				initializer.InitSetting( );
			}
		}

		public static void AddSettingRecord(String name, ISettingItem record)
		{
			if (!_settings.TryGetValue(name, out var lst)) {
				return;
			}
			if (lst == null) {
				return;
			}

			if (!_settingInfos.TryGetValue(name, out var si)) {
				return;
			}
			if (si == null) {
				return;
			}

			// Only records of exactly the registered type are accepted; a record of a derived type
			// is dropped without notice.
			if (record.GetType( ) != si.RecordType) {
				return;
			}
			lst.Add(record);
		}

		public static TSetType GetSettingRecord<TSetType>(String name, String valueName)
			where TSetType : class, ISettingItem, new()
		{
			if (!_settings.TryGetValue(name, out var lst)) {
				return default;
			}
			if (lst == null) {
				return default;
			}

			if (!_settingInfos.TryGetValue(name, out var si)) {
				return default;
			}
			if (si == null) {
				return default;
			}

			if (!si.IsLoaded) {
				// LoadSetting sets IsLoaded only when it finishes without an exception, so a set
				// whose load fails is loaded again on every Get.
				LoadSetting(name);
			}

			foreach (var r in lst) {
				if (r is TSetType searchedSetting) {
					// Returns the first record with that name, compared with string equality;
					// returns null when none matches.
					if (searchedSetting.SettingName == valueName) {
						return searchedSetting;
					}
				}
			}

			return default(TSetType);
		}

		public static List<TSetType> GetSettingRecords<TSetType>(String name)
			where TSetType : class, ISettingItem, new()
		{
			if (!_settings.TryGetValue(name, out var lst)) {
				return null;
			}
			if (lst == null) {
				return null;
			}

			if (!_settingInfos.TryGetValue(name, out var si)) {
				return null;
			}
			if (si == null) {
				return null;
			}

			if (!si.IsLoaded) {
				LoadSetting(name);
			}

			var result = new List<TSetType>( );
			foreach (var r in lst) {
				if (r is TSetType searchedSetting) {
					result.Add(searchedSetting);
				}
			}

			return result;
		}

		public static void SaveSetting(String name)
		{
			try {
				if (!_settingInfos.TryGetValue(name, out var si)) {
					return;
				}
				if (si == null) {
					return;
				}

				if (!_settings.TryGetValue(name, out var lst)) {
					return;
				}

				var fileName = PathCombiner.Combine(SettingsDirectory, name);
				if (si.SerializerType == null) {
					return;
				}

				// A fresh serializer is created from SerializerType on each save or load, which is
				// why TSerializerType needs a parameterless constructor.
				if (!(Activator.CreateInstance(si.SerializerType) is ISettingsSerializer serializer)) {
					return;
				}

				serializer.Save(fileName, lst, si.RecordType);
			}
			catch (Exception) {
				// ignored
			}
		}

		public static void LoadSetting(String name)
		{
			try {
				if (!_settingInfos.TryGetValue(name, out var si)) {
					return;
				}
				if (si == null) {
					return;
				}

				if (!_settings.TryGetValue(name, out var lst)) {
					return;
				}

				CwPlatform.ResolveNotNull<IDirectories>( ).MoveLocalSettings(name);

				var fileName = PathCombiner.Combine(SettingsDirectory, name);
				if (si.SerializerType == null) {
					return;
				}

				if (!(Activator.CreateInstance(si.SerializerType) is ISettingsSerializer serializer)) {
					return;
				}

				serializer.Load(lst, fileName, si.RecordType);

				si.IsLoaded = true;
			}
			catch (Exception) {
				// ignored
			}
		}

		public static void RemoveSetting(String setName)
		{
			if (_settings.Keys.Contains(setName)) {
				_settings.Remove(setName);
			}
			if (_settingInfos.Keys.Contains(setName)) {
				_settingInfos.Remove(setName);
			}
		}

		public static void RemoveSettingRecord(string setName, string recName)
		{
			if (!_settings.TryGetValue(setName, out var lst)) {
				return;
			}
			if (lst == null) {
				return;
			}

			// Only the first record with the given name is removed.
			for (var i = 0; i < lst.Count; i++) {
				if (lst[i].SettingName == recName) {
					lst.RemoveAt(i);
					break;
				}
			}
		}

		public static string SettingsDirectory => CwPlatform.ResolveNotNull<IDirectories>( ).LocalUserSettings;
	}

	public class SettingInfo
	{
		public Type RecordType { get; set; }
		public Type SerializerType { get; set; }
		public Object Serializer { get; set; }
		public Object Initializer { get; set; }
		public Boolean IsLoaded { get; set; }
	}
}
