/*
 * Pairs one control zone name with the OPS room extensions of its room contours. Renaming the zone
 * rewrites the matching fire zone entries in those extensions in memory. Save then persists each
 * extension.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsContours;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.OPS.BuildingModels.FireAlarmControlZone.ViewModels;

public sealed class FireAlarmControlZonePropertyItem
{
	public FireAlarmControlZonePropertyItem(string fireAlarmControlZone, IReadOnlyList<IRoomContour> roomContours)
	{
		Guard.ThrowIf.Argument.IsNull(fireAlarmControlZone);
		Guard.ThrowIf.Argument.IsNull(roomContours);
		_fireAlarmControlZone = fireAlarmControlZone;
		// Contours with no OPS extension are dropped, so they are neither renamed nor saved.
		_opsRoomContours = roomContours.Select(r => r.GetExtension<OpsRoomExtension>()).WhereNotNull().ToList();
	}

	[Property(Text = CaeProjectLocalizationDictionary.Наименование_ЗКСПС, Category = OpsCoreLocalizationDictionary.ЗоныКонтроляСистемыПожарнойСигнализации)]
	public string ZoneName
	{
		get => _fireAlarmControlZone;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);
			// Only entries equal to the current name change. Renaming "Z1" to "Z2" rewrites every
			// "Z1" entry, and those entries then merge with any existing "Z2" entries. Nothing is
			// persisted until Save.
			foreach (var roomExtension in _opsRoomContours)
			{
				foreach (var roomFireZone in roomExtension.AllRoomFireZones)
				{
					if (roomFireZone.FireZoneName == _fireAlarmControlZone)
					{
						roomFireZone.FireZoneName = value;
					}
				}
			}

			// This is updated after the loop because the loop compares against the old name.
			_fireAlarmControlZone = value;
		}
	}

	public void Save()
	{
		foreach (var roomExtension in _opsRoomContours)
		{
			roomExtension.Save();
		}
	}

	private string _fireAlarmControlZone;
	private readonly List<OpsRoomExtension> _opsRoomContours;
}
