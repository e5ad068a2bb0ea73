/*
 * Defines one row of the guard annunciator installation table and the attribute types that tie it
 * to a report schema. Each property tagged with GuardAnnunciatorTableFieldAttribute becomes a
 * column, and RoomTitle is derived from Room. The table attribute points the schema at
 * OpsGuardAnnunciatorTablePatternTableItem.
 */
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Reports.GuardAnnuciatorReport;

/// <summary>
///     Запись для табличной части отчета.
/// </summary>
[GuardAnnunciatorTable(Text = OpsAddinLocalizationDictionary.ЗаписьДляОтчета_ТаблицаУстановкиОхранныхИзвещателей_)]
public sealed class GuardAnnunciatorReportRecord
{
	[GuardAnnunciatorTableField(Text = OpsAddinLocalizationDictionary.НомерИзвещателя)]
	public string AnnunciatorLabel { get; set; }

	[GuardAnnunciatorTableField(Text = OpsAddinLocalizationDictionary.Извещатель)]
	public IOpsGuardAnnunciator GuardAnnunciator { get; set; }

	[GuardAnnunciatorTableField(Text = WireCommonLocalizationDictionary.Помещение)]
	public RoomContour Room { get; set; }

	[GuardAnnunciatorTableField(Text = OpsAddinLocalizationDictionary.НомерПомпещенияИОбозначениеПомещения)]
	public string RoomTitle
	{
		get
		{
			// With no room the title is an empty string, an empty room name becomes "-", and a
			// description is appended after a comma. For example, name 101 with description Hall
			// gives "101, Hall", an empty name with Hall gives "-, Hall", and 101 with no
			// description gives "101".
			if (Room == null)
			{
				return string.Empty;
			}

			var roomName = string.IsNullOrEmpty(Room.RoomName) ? "-" : Room.RoomName;
			if (string.IsNullOrEmpty(Room.RoomDescription))
			{
				return roomName;
			}

			return $"{roomName}, {Room.RoomDescription}";
		}
	}

	[GuardAnnunciatorTableField(Text = OpsAddinLocalizationDictionary._ППК_СУ)]
	public IOpsDevice MasterDevice { get; set; }

	[GuardAnnunciatorTableField(Text = WireCommonLocalizationDictionary.Разъём)]
	public IOpsSlotSocket MasterSocket { get; set; }
		

	[GuardAnnunciatorTableField(Text = PlatformLocalizationDictionary.Количество)]
	public string Count { get; set; }
}

public sealed class GuardAnnunciatorTableAttribute : DocSchemaTableAttribute
{
	public GuardAnnunciatorTableAttribute()
	{
		PatternTableItemType = typeof(OpsGuardAnnunciatorTablePatternTableItem);
	}
}

[ItemSerializable]
public class OpsGuardAnnunciatorTablePatternTableItem : PatternTableItem
{
	public OpsGuardAnnunciatorTablePatternTableItem()
	{
	}
}

public class GuardAnnunciatorTableFieldAttribute : ItemAttribute
{
}
