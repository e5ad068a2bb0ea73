/*
 * Builds a report of ScsWorkPlace counts from the loaded net, grouped by building, then floor,
 * then room. DoImpl walks buildings in BuildingIndex order and floors in RoomFloor order, and
 * takes per-room rows from GetRecordsFromRoom. It then adds floor and building total rows through
 * MergeRoomRecords. GetPortField supplies the port text of every row. The flat row list is then
 * passed to DocBuilder with the pattern, and the result is stored as the document's Report.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS.AddIn.Localization;
using Prisarix.SCS.Reports;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;

namespace Prisarix.SCS.AddIn.Reports.WorkPlaceReport
{
	public sealed class WpDictUpdateCommand : DocReportCommand<WorkPlaceDictionary>
	{
		private readonly IAcadNetFactory _netFactory;

		public WpDictUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings,
			IAcadNetFactory netFactory)
			: base(caeApplication, messageBoxOutput, docReportSettings)
		{
			Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

			_netFactory = netFactory;
		}

		public override void DoImpl()
		{
			// Rows in output order: room rows, then floor totals, then an empty separator record
			// after each floor, then building totals after the building's last floor.
			var objdata = new List<ScsWpRecord>();
			var net = _netFactory.NewNet();
			net.Load();
			foreach (var item in GetBuildingDic(net))
			{
				var buildingFlrdata = new List<ScsWpRecord>();
				var buildingIndex = item.Key.ToString();

				foreach (var floor in item.Value)
				{
					// For example, building index 2 and floor 3 give "2.3".
					var floorBuildingIndex = $"{buildingIndex}.{floor.RoomFloor}";
					var floordata = new List<ScsWpRecord>();
					foreach (var room in GetRoomDic(floor))
					{
						var roomRecord = GetRecordsFromRoom(room.Value);
						// floordata stays empty while rooms yield no rows, so this label goes to
						// the first room on the floor that actually has workplaces.
						if (floordata.Count == 0 && roomRecord.Count > 0)
						{
							//Первая запись для этажа содержит номер здания и этажа и начало списка розеток
							roomRecord[0].LevelBuilding = floorBuildingIndex;
						}
						if (roomRecord.Count > 0)
						{
							// Only the first row of a room carries its name and description; the
							// room's other rows leave them unset.
							roomRecord[0].RoomName = room.Value.RoomName;
							roomRecord[0].RoomDescription = room.Value.RoomDescription;
						}
						floordata.AddRange(roomRecord);
						objdata.AddRange(roomRecord);
					}

					// The totals are new records whose RecObj is the floor, so relabelling them
					// does not change the room rows.
					var floorMerged = MergeRoomRecords(floordata, floor);
					if (floorMerged.Count > 0)
					{
						//Первая запись Объединённого для этажа  содержит надпись "Всего для этажа"
						floorMerged[0].LevelBuilding = ScsAddinLocalizationDictionary.ВсегоПоЭтажу.GetLocalizedString();
					}
					objdata.AddRange(floorMerged);
					objdata.Add(new ScsWpRecord());

					buildingFlrdata.AddRange(floorMerged);
				}

				// The building totals are summed from the floor totals, which gives the same
				// counts as summing every room row of the building.
				var buildingMerged = MergeRoomRecords(buildingFlrdata, item.Key);
				if (buildingMerged.Count > 0)
				{
					//Первая запись Объединённого для здания  содержит надпись "Всего по зданию"
					buildingMerged[0].LevelBuilding = ScsAddinLocalizationDictionary.ВсегоПоЗданию.GetLocalizedString();
				}
				objdata.AddRange(buildingMerged);
			}

			var pattern = GetPattern();
			var builder = new DocBuilder(null);
			DocumentObject.Report = builder.BuildDocument(objdata, pattern, DocumentTypeName);
			DocumentObject.OnChange();
		}

		/// <summary>
		/// Groups the records by WorkPlaceDbName and sums their Count. Each group keeps the
		/// ScsWorkPlace of its first record and takes obj as RecObj. For example, rows with counts
		/// 2 and 3 for the same name become one row with Count 5, and its port text is recomputed
		/// for 5.
		/// </summary>
		private List<ScsWpRecord> MergeRoomRecords(List<ScsWpRecord> recs, object obj)
		{
			var dic = new Dictionary<string, ScsWpRecord>();
			foreach (var item in recs)
			{
				ScsWpRecord rec;
				if (dic.TryGetValue(item.WP.WorkPlaceDbName, out rec))
				{
					rec.Count += item.Count;
				}
				else
				{
					rec = new ScsWpRecord {RecObj = obj, WP = item.WP, Count = item.Count};
					rec.WpName = rec.WP.WorkPlaceDbName;
					dic.Add(rec.WP.WorkPlaceDbName, rec);
				}
			}

			foreach (var item in dic.Values)
			{
				item.PortData = GetPortField(item.WP, item.Count);
			}

			return new List<ScsWpRecord>(dic.Values);
		}

		/// <summary>
		/// Creates one record per distinct WorkPlaceDbName among the room's ScsWorkPlace objects,
		/// with Count set to how many share that name; the first of them stands for the group. A
		/// null room gives an empty list.
		/// </summary>
		private List<ScsWpRecord> GetRecordsFromRoom(IAreaContour room)
		{
			var dic = new Dictionary<string, List<ScsWorkPlace>>();
			var res = new List<ScsWpRecord>();
			var cnt = room as IAreaContour;
			if (cnt == null)
			{
				return res;
			}

			foreach (var area in cnt.AreaObjects.OfType<ScsWorkPlace>())
			{
				List<ScsWorkPlace> list;
				if (!dic.TryGetValue(area.WorkPlaceDbName, out list))
				{
					list = new List<ScsWorkPlace>();
					dic.Add(area.WorkPlaceDbName, list);
				}
				list.Add(area);
			}

			foreach (var item in dic)
			{
				var rec = new ScsWpRecord {RecObj = room, WP = item.Value[0], Count = item.Value.Count};
				rec.WpName = rec.WP.WorkPlaceDbName;
				rec.PortData = GetPortField(rec.WP, rec.Count);
				res.Add(rec);
			}
			return res;
		}

		/// <summary>
		/// Rooms keyed and ordered by RoomName. If two rooms share a name, only the first one met
		/// is kept, and the second one's workplaces are not reported.
		/// </summary>
		private IDictionary<string, RoomContour> GetRoomDic(IAreaContour floor)
		{
			IDictionary<string, RoomContour> res = new SortedDictionary<string, RoomContour>();
			var flr = floor as IAreaContour;
			if (flr == null)
			{
				return res;
			}

			foreach (var area in flr.AreaObjects)
			{
				var roomCnt = area as RoomContour;
				if (roomCnt != null && !res.ContainsKey(roomCnt.RoomName))
				{
					res.Add(roomCnt.RoomName, roomCnt);
				}
			}
			return res;
		}

		/// <summary>
		/// Groups floor contours by BuildingIndex, in ascending index order, and sorts each
		/// building's floors by RoomFloor. Nodes that are not ScsFloorContour are skipped.
		/// </summary>
		private IDictionary<int, List<ScsFloorContour>> GetBuildingDic(IAcadNet net)
		{
			var res = new SortedDictionary<int, List<ScsFloorContour>>();
			foreach (var node in net.Nodes)
			{
				var contour = node as ScsFloorContour;
				if (contour == null)
				{
					continue;
				}

				List<ScsFloorContour> contours;
				if (!res.TryGetValue(contour.BuildingIndex, out contours))
				{
					contours = new List<ScsFloorContour>();
					res.Add(contour.BuildingIndex, contours);
				}
				contours.Add(contour);
			}

			foreach (var item in res.Values)
			{
				item.InsertionSort((p1, p2) => p1.RoomFloor.CompareTo(p2.RoomFloor));
			}
			return res;
		}

		/// <summary>
		/// Counts ports per PortType on one workplace, multiplies each count by wpCount, and joins
		/// the lines with newlines. For example, ports A, A, B with wpCount 3 give "6 x A" and "3 x
		/// B". A workplace with no ports gives an empty string.
		/// </summary>
		private string GetPortField(ScsWorkPlace wp, int wpCount)
		{
			var res = string.Empty;
			var dic = new Dictionary<string, int>();
			foreach (var port in wp.WpPorts)
			{
				if (dic.ContainsKey(port.PortType.PortType))
				{
					dic[port.PortType.PortType] += 1;
				}
				else
				{
					dic.Add(port.PortType.PortType, 1);
				}
			}

			foreach (var item in dic)
			{
				if (!string.IsNullOrEmpty(res))
				{
					res += "\n";
				}
				res += $"{wpCount * item.Value} x {item.Key}";
			}
			return res;
		}
	}
}
