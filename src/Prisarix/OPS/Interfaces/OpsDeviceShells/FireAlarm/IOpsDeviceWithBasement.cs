/*
 * Adds an optional sensor base to IOpsDevice: a hidden HasBase flag, the base's database id picked
 * through a DbIdEditorT editor, and the matching DbOpsFireSensorBase record.
 */
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm
{
	/// <summary>
	/// РАСШИРЕНИЕ ДЛЯ плэйсхолдерв с FireBasement
	/// </summary> 
	public interface IOpsDeviceWithBasement : IOpsDevice
	{
		[Property(Text = ObjectLibOpsLocalizationDictionary.HasBaseText,
				  Name = "HasBase",
				  Category = PlatformLocalizationDictionary.ExtentionsText, Visible = false)]
		bool HasBase { get; set; }

		[Property(Name = "SensorBase",
				  Text = ObjectLibOpsLocalizationDictionary.WhatBaseIsUsedText,
				  Category = PlatformLocalizationDictionary.NameCategory,
				  EditorType = typeof(DbIdEditorT<DbOpsFireSensorBase>))]
		int SensorBaseId { get; set; }

		/// <summary>
		/// It has no setter, so through this interface the base can only be changed via
		/// SensorBaseId.
		/// </summary>
		DbOpsFireSensorBase SensorBase { get; }
	}
}
