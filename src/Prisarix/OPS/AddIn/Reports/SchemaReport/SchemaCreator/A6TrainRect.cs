/*
 * Builds and draws one horizontal train of devices on a schema row. InitObject turns DeviceList
 * into positioned SchemaObjects, note texts, room spans and connection records; LinkObjects then
 * joins them with paths; RecalcCoords and Draw place and render them. Devices sit every Config.D1
 * along x, rising from D1 when IsLr is set and falling from the last whole D1 step otherwise.
 * Objects under a short-circuit protection device are collected per protector and later hung under
 * the protector's object, and rows consult Row.PrevRow/NextRow and the shared SchemaGenerator so a
 * device already created elsewhere is connected rather than created again.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.SCS;
using Prisarix.Studio.Drawing;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator;

internal sealed class A6TrainRect : ARect
{
	private readonly SchemaGenerator _generator;

	private readonly IOpsSlotSocket _slotSocket;
	private OpsSchemaArrow? _bottomArrow;
	/// <summary>
	/// Schema objects for devices whose protector lookup returned a device, keyed by that
	/// protector; they stay out of ObjectList until ConnectProtectorWithNextDevice adds them as
	/// children of the protector's object.
	/// </summary>
	private readonly Dictionary<IOpsShortCircuitProtectionDevice, List<SchemaObject>> _underProtectionDevices = new();
	private readonly List<RoomData> _roomsData = new();

	public List<SchemaObject> SubTrainObjectList { get; } = new();

	/// <summary>
	/// Protectors that have an object on this row: a placed protection device, or the proxy point
	/// from AddStartItems. Several methods take the last key via Keys.ToList() as the protector the
	/// row ends under.
	/// </summary>
	private readonly Dictionary<IOpsShortCircuitProtectionDevice, SchemaObject> _protectionDevices = new();
	/// <summary>
	/// Note texts keyed by position; Dictionary.Add throws on a duplicate key, so two notes at the
	/// same point cannot both be stored.
	/// </summary>
	private readonly IDictionary<Point3d, string> _texts = new Dictionary<Point3d, string>();
	/// <summary>
	/// Filled by CreateSubConnections and read by AddTrainItems; without it no sub-train devices
	/// are placed.
	/// </summary>
	private readonly IDictionary<OpsObjectWrapper, SubTrainsContainer> _subTrainDic = new Dictionary<OpsObjectWrapper, SubTrainsContainer>();

	public TrainConnectionContainer ConnectionContainer { get; } = new();

	public DifferentRowConnectionContainer DifferentConnectionContainer { get; } = new();

	public List<SchemaObject> ExtraObjects { get; } = new();

	/// <summary>
	/// Pairs of consecutive sub-train devices hanging off the same master socket; LinkSubTrains
	/// joins them with no intermediate path points.
	/// </summary>
	private readonly IList<SchemaObjectConnection> _sameTrainConnection = new List<SchemaObjectConnection>();

	public ExecutiveConnectionContainer ExecutiveConnections { get; } = new();


	/// <summary>
	/// DeviceList starts empty and has to be filled by the caller before InitObject.
	/// </summary>
	public A6TrainRect([NotNull] ARect rect, [NotNull] IOpsSlotSocket slotSocket,  [NotNull] SchemaGenerator generator, [NotNull] OpsSchemaRow row)
		: base(rect)
	{
		Guard.ThrowIf.Argument.IsNull(row);
		Guard.ThrowIf.Argument.IsNull(generator);
		Guard.ThrowIf.Argument.IsNull(slotSocket);

		_slotSocket = slotSocket;
		DeviceList = new List<OpsObjectWrapper>();
		_generator = generator;
		Row = row;
	}

	public OpsSchemaRow Row { get; }

	/// <summary>
	/// Recomputed on each access from this train's own slot socket.
	/// </summary>
	private OpsSchemaLayerSettings TrainLayer => GetSlotSocketLayer(_slotSocket);

	/// <summary>
	/// Draw order is base, objects, notes, extra objects, then rooms only for a FULL report with
	/// IsDrawRooms set.
	/// </summary>
	public override void Draw(IDrawContext context, Point3d basePoint)
	{
		base.Draw(context, basePoint);
		foreach (var schemaObject in ObjectList)
		{
			schemaObject.Draw(context);
		}

		foreach (var pair in _texts)
		{
			SetText(context, basePoint, pair.Key, pair.Value);
		}

		foreach (var extraObject in ExtraObjects)
		{
			extraObject.Draw(context);
		}

		if (Config is {ReportType: OpsSchemaReportType.FULL, IsDrawRooms: true})
		{
			DrawRooms(context, basePoint);
		}
	}

	/// <summary>
	/// Lays rooms out in _roomsData order, each Length wide with a D1/5 gap after it. Example with
	/// D1 = 10 on the rising path: x starts at 6, a room of length 8 spans 6..14, and the next
	/// starts at 6 + 8 + 2 = 16.
	/// </summary>
	private void DrawRooms(IDrawContext context, Point3d basePoint)
	{
		double x, factor;
		var trainHeight = GetTrainHeight();

		var drawHeight = basePoint.Y + trainHeight / 2;

		if (IsProlongation && !IsLr)
		{
			// Starts right of the last whole D1 step and walks leftward, each room ending at x.
			// Example: W = 95, D1 = 10 gives (int)9.5 = 9, so the offset is 10 · 9.4 = 94.
			x = Coord.X + basePoint.X + Config.D1 * ((int) (W / Config.D1) + 0.4);
			factor = -1;
		}
		else
		{
			x = Coord.X + basePoint.X + Config.D1 * 3 / 5;
			factor = 1;
		}
		double earlyX = Coord.X + basePoint.X;
		double lateX = Coord.X + basePoint.X + Config.W6 + Config.D1 * 2 / 5;
		foreach (RoomData room in _roomsData)
		{
			double realRoomCoord;
			if (IsProlongation && !IsLr)
			{
				realRoomCoord = x - room.Length;
			}
			else
			{
				realRoomCoord = x;
			}
			// Rooms lying wholly left of earlyX or starting right of lateX are not drawn.
			if (realRoomCoord + room.Length < earlyX || realRoomCoord > lateX)
			{
				continue;
			}
			context.DrawRectangle(new DrawPen(Config.RoomLayer.LayerColor, (int) Config.EquipmentLayer.LayerLineWeigh),
				realRoomCoord, drawHeight, room.Length, GetTrainHeight());

			// The name is centred over the room span using its measured width.
			var center = new Point3d(realRoomCoord + room.Length / (double) 2, basePoint.Y, 0);
			var size = context.MeasureString(room.RoomName,
				IsUseDefaultStyle? ARect.FONT_NAME : Config.StyleName, (int) Config.NoteFontHeight);
			var pos = new PointF((float) (center.X - size.Width/2), (float) (center.Y + size.Height));
			context.DrawString(room.RoomName,
				IsUseDefaultStyle? ARect.FONT_NAME : Config.StyleName,
				(int) Config.NoteFontHeight, context.Brushes.Black, pos);
			x += factor * (room.Length + Config.D1 * 1 / 5);
		}
	}

	/// <summary>
	/// Sub-train objects, extra objects and the three connection containers are moved to one base
	/// point built from the plan coordinate, the given base point and this rect's Coord, with Y
	/// offsets subtracted.
	/// </summary>
	public override void RecalcCoords(Point3d basePoint, Point3d planCoord)
	{
		base.RecalcCoords(basePoint, planCoord);
		var newBasePoint = new Point3d(planCoord.X + basePoint.X + Coord.X, planCoord.Y - basePoint.Y - Coord.Y, 0);
		foreach (var schemaObject in SubTrainObjectList)
		{
			schemaObject.RecalcCoords(newBasePoint);
		}

		foreach (var schemaObject in ExtraObjects)
		{
			schemaObject.RecalcCoords(newBasePoint);
		}

		ConnectionContainer.RecalcCoords(newBasePoint);
		DifferentConnectionContainer.RecalcCoords(newBasePoint, Row);
		ExecutiveConnections.RecalcCoords(newBasePoint, Row);
	}

	/// <summary>
	/// Main objects and their children are chained first; sub-train and cross-row links come after.
	/// </summary>
	public override void LinkObjects()
	{
		LinkObjects(ObjectList);
		LinkSubTrains();
	}

	/// <summary>
	/// Joins each object to the one before it, then recurses into its children with the object
	/// itself as the first predecessor, so a first child is linked to its parent. Children of a
	/// control and operation device are not chained here; they are joined through LinkSubTrains.
	/// </summary>
	private void LinkObjects(IReadOnlyList<SchemaObject> schemaObjects, SchemaObject? parent = null)
	{
		if (parent is not {Device: IOpsControlAndOperationDevice})
		{
			var prevSO = parent;
			foreach (var schemaObject in schemaObjects)
			{
				if (prevSO is not null)
				{
					// The two adjacent markers from AddShortRecord are never joined to each other,
					// leaving a break in the line.
					if (prevSO is not OpsShortSchemaObject || schemaObject is not OpsShortSchemaObject)
					{
						var path = LinkTwoSchemaObjects(prevSO, schemaObject, TrainLayer.Layer, SlotSocketTooltip, 
							new List<Point3d>());

						if (path is not null)
						{
							// The cable name is empty when the socket has no cord or the cord has
							// no Db name.
							path.CableData = _slotSocket.UsingCord?.Db?.DbName?? string.Empty;
							path.SaveMe();
						}
					}
				}

				prevSO = schemaObject;
				LinkObjects(schemaObject.Children, schemaObject);
			}
		}
	}

	/// <summary>
	/// Links from four sources: same-row sub-train paths, paths crossing into this row, direct
	/// same-train pairs and executive device paths.
	/// </summary>
	private void LinkSubTrains()
	{
		foreach (var data in ConnectionContainer.SameRowConnection)
		{
			LinkTwoShemaObjects(data.MasterObject, data.SlaveObject, GetSlotSocketLayer(data.Socket).Layer, data.Path.PathPointsRes);
		}
		foreach (var data in DifferentConnectionContainer.DifferentRowConnectionList)
		{
			var rowData = data.Dic[Row];
			// A null entry for this row throws through the guard.
			if (rowData == null)
			{
				Guard.ThrowIf.Variable.IsNull(rowData);
			}
			else
			{
				LinkTwoShemaObjects(rowData.Path.StartObject, rowData.Path.EndObject,
					GetSlotSocketLayer(data.SlotSocket).Layer, rowData.Path.PathPointsRes);
			}
		}

		foreach (var connection in _sameTrainConnection)
		{
			LinkTwoShemaObjects(connection.FirstObject, connection.SecondObject,
				GetSlotSocketLayer(connection.Socket).Layer, new List<Point3d>());
		}

		foreach (var executivePath in ExecutiveConnections.Pathes)
		{
			// Only executive paths whose stored owner is this rect are linked here, on this
			// train's layer.
			if (executivePath.Value == this)
			{
				LinkTwoShemaObjects(executivePath.Key.StartObject, executivePath.Key.EndObject,
					TrainLayer.Layer, executivePath.Key.PathPointsRes);
			}
		}
	}

	public List<OpsObjectWrapper> DeviceList { get; }


	/// <summary>
	/// When set, AddEndItems adds the closing point and the down arrow for the continuation.
	/// </summary>
	public bool HasProlongation { get; set; }

	/// <summary>
	/// When set, AddStartItems adds the incoming arrow and possibly the protector route from the
	/// previous row.
	/// </summary>
	public bool IsProlongation { get; set; }

	public bool IsFirstRow { get; set; }

	/// <summary>
	/// Selects direction: rising x from D1 when true, falling from the last whole D1 step when
	/// false.
	/// </summary>
	public bool IsLr { get; set; }

	/// <summary>
	/// Triggers AddReturnItem and makes GetHasDevicesOnNextRow stop at this row.
	/// </summary>
	public bool ReturnCable { get; set; }

	/// <summary>
	/// Only the notes are cleared here. The order matters: AddRoomsData reads ObjectList and its
	/// children built by the two steps before it.
	/// </summary>
	public void InitObject()
	{
		_texts.Clear();
		var trainHeight = GetTrainHeight();
		AddStartItems(trainHeight);
		AddTrainItems(trainHeight);
		AddRoomsData(trainHeight);
		AddEndItems(trainHeight);
	}

	/// <summary>
	/// Ends the train with a return line. The last device object is used, unless it is a protection
	/// device or absent while protectors exist; then the last protector's protected objects are
	/// used, so the return starts past the last protected device. nextX lies one D2 beyond that
	/// object in the train's direction.
	/// </summary>
	private void AddReturnItem(double y)
	{
		if (ObjectList.Count == 0)
		{
			return;
		}
		var objectList = ObjectList;
		var protector = ObjectList.FindLast(so => so?.Device != null);
		double nextX;
		if ((protector == null || protector.Device is IOpsShortCircuitProtectionDevice) && _protectionDevices.Count > 0)
		{
			var device = _protectionDevices.Keys.ToList()[_protectionDevices.Count - 1];
			if (device is null)
			{
				Guard.ThrowIf.Variable.IsNull(device);
			}

			if (_underProtectionDevices.TryGetValue(device, out var list))
			{
				objectList = list;
			}
		}


		if (IsLr)
		{
			// With IsLr an empty chosen list ends here with no return item.
			if (objectList.Count == 0)
			{
				return;
			}

			nextX = objectList[objectList.Count - 1].Coord.X + Config.D2;
		}
		else
		{
			nextX = objectList[objectList.Count - 1].Coord.X - Config.D2;
		}

		if (IsLr)
		{
			// With IsLr two circles form a vertical drop from y to H - H2, and the return runs at
			// that lower height.
			var returnPoint = new SchemaObject(null, new Point3d(nextX, y, 0), TrainLayer.Layer)
				{BlockName = "SS_CIRCLE_LITTLE"};
			ObjectList.Add(returnPoint);
			y = H - Config.H2;
			var secondPoint = new SchemaObject(null, new Point3d(nextX, y, 0), TrainLayer.Layer)
				{BlockName = "SS_CIRCLE_LITTLE"};
			ObjectList.Add(secondPoint);
		}

		ReturnHeight = y;

		TrainReturnPoint = new SchemaObject(null, new Point3d(0, y, 0), TrainLayer.Layer);
		TrainReturnPoint.BlockName = "SS_ARROW_LEFT";
		ObjectList.Add(TrainReturnPoint);
	}

	/// <summary>
	/// Walks DeviceList, advancing x by D1 per entry: with D1 = 10, IsLr gives 10, 20, 30…,
	/// otherwise W = 95 gives 90, 80, 70…. d counts columns already taken by sub-train devices
	/// beyond their parent's own: a parent with three sub-devices places them at offsets 0, 1, 2
	/// and leaves d = 2; a following plain device lowers it to 1; the next parent then starts its
	/// first sub-device at offset 0 + 1, one column past the previous ones.
	/// </summary>
	private void AddTrainItems(double y)
	{
		int lrFactor = IsLr ? 1 : -1;
		double x;
		x = IsLr ? Config.D1 : Config.D1 * (int) (W / Config.D1);
		
		var d = 0;
		int subTrainIndex = int.MinValue;
		for (int i = 0; i < DeviceList.Count; i++)
		{
			// Short record entries get two break markers D1/4 either side of x instead of a
			// device.
			if (DeviceList[i] is OpsShotRecordItem)
			{
				AddShortRecord(x, y, 4, DeviceList[i].Device);
				if (d != 0)
				{
					d--;
				}
			}
			else
			{
				subTrainIndex = Math.Max(subTrainIndex, i);
				// An executive device already created elsewhere, on a socket with exactly one
				// slave, gets only a junction circle, registered with the generator so it is
				// joined to the existing device.
				if (_slotSocket.Slaves.Count == 1 && DeviceList[i].Device is IOpsExecutiveDevice 
				                    && _generator.IsExecutiveDeviceCreated(DeviceList[i].Device.AcId))
				{
					var executivePoint = new SchemaObject(null, new Point3d(x, y, 0), TrainLayer.Layer)
					{
						TrainIndex = i,
						BlockName = "SS_CIRCLE_LITTLE"
					};
					ObjectList.Add(executivePoint);
					_generator.AddExecutiveDeviceConnection(DeviceList[i].Device.AcId, executivePoint, Row);
					x += lrFactor * Config.D1;
					continue;
				}
				
				AddDeviceNote(x, DeviceList[i]?.Device?.TitleName ?? "-");
				var schemaObject = new SchemaObject(DeviceList[i].Device, new Point3d(x, y, 0), 
					Config.EquipmentLayer.Layer)
				{
					TrainIndex = i
				};

				if (_slotSocket.Slaves.Count == 1 && DeviceList[i].Device is IOpsExecutiveDevice)
				{
					_generator.AddExecutiveDevice(schemaObject, Row);
				}

				var shortCircuitProtectionDevice = 
					OpsSettingFields.GetShortCircuitProtectionDevice(DeviceList[i].Device);
				// Protected devices are held back per protector; unprotected ones go on the main
				// list, and protection devices among them are recorded for
				// ConnectProtectorWithNextDevice.
				if (shortCircuitProtectionDevice is not null)
				{
					if (!_underProtectionDevices.TryGetValue(shortCircuitProtectionDevice, out var underProtection))
					{
						underProtection = new List<SchemaObject>();
						_underProtectionDevices.Add(shortCircuitProtectionDevice, underProtection);
					}

					underProtection.Add(schemaObject);
				}
				else
				{
					ObjectList.Add(schemaObject);
					if (schemaObject.Device is IOpsShortCircuitProtectionDevice device)
					{
						_protectionDevices.Add(device, schemaObject);
					}
				}

				subTrainIndex = Math.Max(subTrainIndex, i + 1);

				if (_subTrainDic.ContainsKey(DeviceList[i]))
				{
					SubTrainsContainer subTrainContainer = _subTrainDic[DeviceList[i]];

					// j is not reset between trains of the same container, so successive trains
					// continue in the next free columns.
					int j = 0;
					foreach (var train in subTrainContainer.Trains)
					{
						IOpsSlotSocket? curMaster = null;
						SchemaObject? prevSchemaObject = null;

						foreach (var socket in train.TrainSockets)
						{
							// A socket not owned by a device breaks the chain, so the next device
							// is not paired with the previous one.
							if (socket.MainAcadNodeOwner is not IOpsDevice device)
							{
								prevSchemaObject = null;
								continue;
							}

							// A device already created on this row is connected through the
							// same-row container, one on another row through the generator; either
							// way it breaks the chain.
							if (_generator.IsObjectCreated(device.AcId, out var row))
							{
								if (Row == row)
								{
									ConnectionContainer.AddSameRowConnection(socket, this);
								}
								else
								{
									_generator.AddExtraConnection(this, socket);
								}

								prevSchemaObject = null;
								continue;
							}

							// Each sub-train device is offset by H4 in y and by j + d columns from
							// its parent.
							var subsubSchemaObject = new SchemaObject(device,
								new Point3d(x + lrFactor * Config.D1 * (j + d), y + Config.H4, 0),
								   Config.EquipmentLayer.Layer) {TrainIndex = j + d + i};
							subTrainIndex = Math.Max(subTrainIndex, j + d + i);
							if (!string.IsNullOrEmpty(device.TitleName))
							{
								_texts.Add(new Point3d(
									x + lrFactor * Config.D1 * (j + d), 
									y + Config.H4 + Config.NoteHeight, 0), device.TitleName);
							}

							schemaObject.Children.Add(subsubSchemaObject);
							// Registering the device lets later trains find it through
							// IsObjectCreated instead of creating it again.
							_generator.AddCreatedObjects(this, device.AcId);

							SubTrainObjectList.Add(subsubSchemaObject);
							// Consecutive devices on the same master socket are paired directly;
							// any other device gets a path from its master socket via
							// ConnectionContainer.
							if (curMaster == socket.Master as IOpsSlotSocket && prevSchemaObject != null)
							{
								_sameTrainConnection.Add(
									new SchemaObjectConnection(subsubSchemaObject, prevSchemaObject, train.Slot));
							}
							else
							{
								ConnectionContainer.AddSameRowConnection(socket, this);
							}

							// j goes 0 to 1 and then stays at 1 while d grows, so positions j + d
							// run 0, 1, 2, 3….
							if (j == 1)
							{
								d++;
							}
							else
							{
								j++;
							}

							curMaster = socket.Master as IOpsSlotSocket;
							prevSchemaObject = subsubSchemaObject;
						}
					}
				}
				else if (d != 0)
				{
					d--;
				}
			}

			x += lrFactor * Config.D1;
		}

		// Proxy points come first; ConnectProtectorWithNextDevice then adds the return item and
		// inserts junction points after protector objects.
		AddProtectionDeviceProxyPoints();
		ConnectProtectorWithNextDevice();
	}

	/// <summary>
	/// When protected devices continue on later rows, two circles at the row's far end form a drop
	/// from the train to H. They are shifted by the StepShortCircDev offsets only when the very
	/// next row holds devices under one of this row's protectors.
	/// </summary>
	private void AddProtectionDeviceProxyPoints()
	{
		if (GetHasDevicesOnNextRow(Row))
		{
			var dx = Config.StepShortCircDevX;
			var dy = Config.StepShortCircDevY;

			if (!GetHasDeviceUnderProtectOnNextRow())
			{
				dx = 0;
				dy = 0;
			}

			double x;
			if (IsLr)
			{
				x = Config.D1 * (int) (W / Config.D1) + dx;
			}
			else
			{
				x = Config.D1 - dx;
			}

			ObjectList.Add(new SchemaObject(null, 
				new Point3d(x, 
				GetTrainHeight() - dy, 0), TrainLayer.Layer)
			{
				BlockName = "SS_CIRCLE_LITTLE"
			});

			// послежний на длину шлейфа
			ObjectList.Add(new SchemaObject(null, new Point3d(x, H, 0), TrainLayer.Layer)
			{
				BlockName = "SS_CIRCLE_LITTLE"
			});
		}
	}

	/// <summary>
	/// True when the next row's train holds any device whose protector is one of this row's
	/// recorded protectors.
	/// </summary>
	private bool GetHasDeviceUnderProtectOnNextRow()
	{
		foreach (var protectionDev in _protectionDevices)
		{
			var obj = (Row.NextRow?.A6) as A6TrainRect;
			if (obj != null && obj.DeviceList.Any(d => OpsSettingFields.GetShortCircuitProtectionDevice(d.Device) == protectionDev.Key))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false when the row has ReturnCable, has no protectors, or its last device object is
	/// not its last protector. Otherwise it scans every following row until one holds a device with
	/// no protector or has ReturnCable. Example: row 1 ends on protector P, row 2 is entirely
	/// protected and row 3 has an unprotected device, so the result is true.
	/// </summary>
	private static bool GetHasDevicesOnNextRow(OpsSchemaRow row)
	{
		if (row is not null && (row.A6 as A6TrainRect)?.ReturnCable == true)
		{
			return false;
		}
		if (row?.A6 is A6TrainRect thisA6)
		{
			var protectors = thisA6._protectionDevices;
			if (protectors.Keys.Count == 0)
			{
				return false;
			}

			var device = protectors.Keys.ToList()[protectors.Keys.Count - 1];
			var protector = thisA6.ObjectList.FindLast(so => so?.Device is not null);

			if (protector is not null && !ReferenceEquals(protector.Device, device))
			{
				return false;
			}

			bool hasDevices = false;
			if (row.NextRow is not null && device is not null)
			{
				for (var r = row; r.NextRow is not null && !hasDevices; r = r.NextRow)
				{
					if (r.NextRow.A6 is A6TrainRect nextA6)
					{
						foreach (var wrapper in nextA6.DeviceList)
						{
							if (OpsSettingFields.GetShortCircuitProtectionDevice(wrapper.Device) == null)
							{
								hasDevices = true;
								break;
							}
						}

						if (!hasDevices)
						{
							hasDevices = nextA6.ReturnCable;
						}
					}
				}
			}

			return hasDevices;
		}

		return false;
	}

	/// <summary>
	/// Runs the return item first, before protectors are dropped from the dictionary. A protector
	/// with no protected objects on this row that the next row does not use is dropped without
	/// changes.
	/// </summary>
	private void ConnectProtectorWithNextDevice()
	{
		if (ReturnCable)
		{
			AddReturnItem(GetTrainHeight());
		}

		var removed = new List<IOpsShortCircuitProtectionDevice>();
		foreach (var protectionDev in _protectionDevices)
		{
			var isNextContains = (Row.NextRow?.A6) is A6TrainRect {DeviceList: { } list } r &&
			                     list.Any(d => OpsSettingFields.GetShortCircuitProtectionDevice(d.Device) == protectionDev.Key);

			if (!_underProtectionDevices.TryGetValue(protectionDev.Key, out var underProtectSO) || underProtectSO.Count == 0)
			{
				if (!isNextContains)
				{
					removed.Add(protectionDev.Key);
					continue;
				}
			}

			if (underProtectSO is not null)
			{
				// The protected objects become the protector's children, so LinkObjects chains
				// them from the protector.
				protectionDev.Value.Children.AddRange(underProtectSO);
			}

			var deviceObjIndex = ObjectList.IndexOf(protectionDev.Value);
			// A protector that is the last entry in ObjectList gets no junction points and stays
			// in the dictionary.
			if (deviceObjIndex + 1 < ObjectList.Count)
			{
				var nextObject = ObjectList[deviceObjIndex + 1];
				var lastChild = underProtectSO is not null ? underProtectSO[underProtectSO.Count - 1] : protectionDev.Value;
				var firstChild = underProtectSO is not null ? underProtectSO[0] : protectionDev.Value;

				Guard.ThrowIf.Variable.IsNull(lastChild);
				Guard.ThrowIf.Variable.IsNull(firstChild);

				// Example with IsLr, D1 = 10: protector at 10, protected at 20 and 30, next object
				// at 40. The points are (15, childY - StepShortCircDevY), (35, same y) and (35,
				// next object's y); the last is skipped when it coincides with the second.
				var forSizePoint = new SchemaObject(null,
					new Point3d((firstChild.Coord.X + ObjectList[deviceObjIndex].Coord.X) / 2,
						firstChild.Coord.Y - Config.StepShortCircDevY, 0), TrainLayer.Layer)
				{
					BlockName = "SS_CIRCLE_LITTLE"
				};
				var firstPoint = new SchemaObject(null, new Point3d((lastChild.Coord.X + nextObject.Coord.X) / 2,
					forSizePoint.Coord.Y, 0), TrainLayer.Layer)
				{
					BlockName = "SS_CIRCLE_LITTLE"
				};

				var secondPoint = new SchemaObject(null, new Point3d((lastChild.Coord.X + nextObject.Coord.X) / 2,
					nextObject.Coord.Y, 0),
					TrainLayer.Layer)
				{
					BlockName = "SS_CIRCLE_LITTLE"
				};
				ObjectList.InsertRange(deviceObjIndex + 1, new[] {forSizePoint, firstPoint});
				if (firstPoint.Coord != secondPoint.Coord)
				{
					// если вторая точка не находится на первой
					ObjectList.Insert(deviceObjIndex + 3, secondPoint);
				}

				if (!isNextContains)
				{
					removed.Add(protectionDev.Key);
				}
			}
		}

		// Removal is deferred because changing a Dictionary while enumerating it throws.
		foreach (var protectionRemove in removed)
		{
			_protectionDevices.Remove(protectionRemove);
		}
	}

	/// <summary>
	/// Walks each top-level object and then its device children, merging consecutive objects with
	/// the same room number into one span.
	/// </summary>
	private void AddRoomsData(double y)
	{
		var curRoomName = string.Empty;
		RoomData? curRoom = null;
		var curIndex = 0;
		_roomsData.Clear();

		foreach (var schemaObject in ObjectList)
		{
			AddRoomsDataForSchemaObject(schemaObject, ref curRoomName, ref curRoom, ref curIndex);
			foreach (var child in schemaObject.Children)
			{
				if (child.Device is not null)
				{
					AddRoomsDataForSchemaObject(child, ref curRoomName, ref curRoom, ref curIndex);
				}
			}
		}
	}

	/// <summary>
	/// A new room starts 4/5 · D1 long and each further consecutive object adds D1: three in a row
	/// with D1 = 10 give 8 + 10 + 10 = 28. An object without a room number is skipped without
	/// ending the current run.
	/// </summary>
	private void AddRoomsDataForSchemaObject(SchemaObject schemaObject, ref string curRoomName, ref RoomData? curRoom,
		ref int curIndex)
	{
		if (string.IsNullOrEmpty(schemaObject.RoomNumber))
		{
			return;
		}

		if (schemaObject.RoomNumber == curRoomName && curRoom is not null)
		{
			curRoom.Length += Config.D1;
			return;
		}

		curRoom = new RoomData {RoomName = schemaObject.RoomNumber, Index = curIndex, Length = Config.D1 * 4 / 5};
		curRoomName = schemaObject.RoomNumber;
		_roomsData.Add(curRoom);
		curIndex++;
	}

	/// <summary>
	/// Places two break markers at curX ∓ D1/factor, their order depending on IsLr: with factor 4,
	/// D1 = 10, IsLr and curX = 30 they sit at 27.5 and 32.5. They go into the protector's list
	/// only if that list already exists, otherwise onto ObjectList.
	/// </summary>
	private void AddShortRecord(double curX, double y, double factor, IBusDevice? device)
	{
		var lastList = ObjectList;
		var protector = OpsSettingFields.GetShortCircuitProtectionDevice(device);
		if (protector is not null)
		{
			if (!_underProtectionDevices.TryGetValue(protector, out lastList))
			{
				lastList = ObjectList;
			}
		}


		var lastPoint = IsLr
			? new Point3d(curX - Config.D1 / factor, y, 0)
			: new Point3d(curX + Config.D1 / factor, y, 0);
		var last = new OpsShortSchemaObject(IsLr, true, lastPoint, Config.EquipmentLayer.Layer);
		lastList.Add(last);
		var nextPoint = IsLr
			? new Point3d(curX + Config.D1 / factor, y, 0)
			: new Point3d(curX - Config.D1 / factor, y, 0);
		var next = new OpsShortSchemaObject(IsLr, false, nextPoint, Config.EquipmentLayer.Layer);
		lastList.Add(next);
	}

	private void AddDeviceNote(double x, string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return;
		}

		// Notes sit NoteHeight below the train height at the device's x.
		var noteY = GetTrainHeight() - Config.NoteHeight;

		_texts.Add(new Point3d(x, noteY, 0), text);
	}

	/// <summary>
	/// The first row with devices gets a right arrow at x 0. A prolongation row gets a down arrow
	/// at its starting x and y 0.
	/// </summary>
	private void AddStartItems(double y)
	{
		if (DeviceList.Count > 0 && IsFirstRow)
		{
			var a = new SchemaObject(null, new Point3d(0, y, 0), TrainLayer.Layer)
				{BlockName = "SS_ARROW_RIGHT"};
			ObjectList.Add(a);
		}

		if (IsProlongation)
		{
			double x;
			if (IsLr)
			{
				x = Config.D1;
			}
			else
			{
				x = Config.D1 * (int) (W / Config.D1);
			}

			var shleif = new SchemaObject(null, new Point3d(x, 0, 0), TrainLayer.Layer)
				{BlockName = "SS_ARROW_DOWN_UPC"};
			ObjectList.Add(shleif);
			

			var currentList = ObjectList;
			var preRow = Row.PrevRow?.A6 as A6TrainRect;
			var dic = preRow?._protectionDevices;
			// When the previous row's last protector still carries devices onward, a circle route
			// is drawn and its final point is recorded as this row's object for that protector.
			// Protected devices on this row then become its children, and an empty row's single
			// point goes under it as well.
			if (dic is not null && dic.Count != 0 && ObjectList.Count > 0)
			{
				var device = dic.Keys.ToList()[dic.Keys.Count -1];
				if (device is not null && GetHasDevicesOnNextRow(Row.PrevRow!))
				{
					double nextX;
					if (IsLr)
					{
						nextX = x - Config.StepShortCircDevX;
					}
					else
					{
						nextX = x + Config.StepShortCircDevX;
					}
					var firstPoint = new SchemaObject(null, 
						new Point3d(x, y - Config.StepShortCircDevY, 0), TrainLayer.Layer)
					{
						BlockName = "SS_CIRCLE_LITTLE"
					};
					ObjectList.Add(firstPoint);
					firstPoint.Children.Add(new SchemaObject(null, 
						new Point3d(nextX, y - Config.StepShortCircDevY, 0), TrainLayer.Layer)
					{
						BlockName = "SS_CIRCLE_LITTLE"
					});
					firstPoint.Children.Add(new SchemaObject(null, 
						new Point3d(nextX, 0, 0), TrainLayer.Layer)
					{
						BlockName = "SS_CIRCLE_LITTLE"
					});
					var lastPoint = new SchemaObject(null, 
						new Point3d(x, y - Config.StepShortCircDevY, 0), TrainLayer.Layer)
					{
						BlockName = "SS_CIRCLE_LITTLE"
					};
					ObjectList.Add(lastPoint);
					_protectionDevices.Add(device, lastPoint);
					currentList = lastPoint.Children;
				}
			}

			if (DeviceList.Count == 0)
			{
				var schemaObject = new SchemaObject(null, new Point3d(x, y, 0), TrainLayer.Layer)
				{
					BlockName = "SS_CIRCLE_LITTLE"
				};
				currentList.Add(schemaObject);
			}
		}
	}

	private void AddEndItems(double y)
	{
		// Only rows that continue onto another row get end items.
		if (!HasProlongation)
		{
			return;
		}

		var curentList = ObjectList;
		// End items go under the last protector still recorded, since
		// ConnectProtectorWithNextDevice has already dropped closed ones.
		if (_protectionDevices.Keys.Count > 0)
		{
			var lastDevice = _protectionDevices.Keys.ToList()[_protectionDevices.Keys.Count - 1];
			if (lastDevice is not null)
			{
				curentList = _protectionDevices[lastDevice].Children;
			}
		}
		double x;
		if (IsLr)
		{
			x = Config.D1 * (int) (W / Config.D1);
		}
		else
		{
			x = Config.D1;
		}

		// The closing circle is added only when the devices do not fill every whole D1 step of the
		// width.
		if (DeviceList.Count < (int) (W / Config.D1))
		{
			var schemaObject = new SchemaObject(null, new Point3d(x, y, 0), TrainLayer.Layer)
			{
				BlockName = "SS_CIRCLE_LITTLE"
			};
			curentList.Add(schemaObject);
		}


		// The arrow is kept so ShowBottomArrow can update it later.
		var downArrow = new OpsSchemaArrow(AllignSides.BOTTOM, ArrowDirection.DOWN, new Point3d(x, H, 0), TrainLayer.Layer);
		_bottomArrow = downArrow;
		curentList.Add(downArrow);
	}

	public void ShowBottomArrow()
	{
		// Has no effect on rows without a continuation, where no arrow was created.
		_bottomArrow?.SetRealArrows(AllignSides.BOTTOM);
	}

	/// <summary>
	/// Passed as the tooltip of every path created in LinkObjects.
	/// </summary>
	public string SlotSocketTooltip { private get; set; }

	/// <summary>
	/// Set only by AddReturnItem; it is the y at which the return line runs.
	/// </summary>
	public double ReturnHeight { get; private set; }

	/// <summary>
	/// Stays null until AddReturnItem runs.
	/// </summary>
	public SchemaObject TrainReturnPoint { get; private set; }

	/// <summary>
	/// First pass picks control and operation devices having a slot socket with slaves and a
	/// WithCord link, each once. Second pass turns each of their master slot sockets with slaves
	/// and WithCord into a train of slave slot sockets owned by a device, in SlaveList order. Empty
	/// trains, and devices left with no trains, are not stored.
	/// </summary>
	internal void CreateSubConnections()
	{
		var result = new List<OpsObjectWrapper>();
		foreach (var wrapper in DeviceList)
		{
			if (wrapper.Device is IOpsControlAndOperationDevice device)
			{
				foreach (var socket in device.SlotSockets)
				{
					if (socket.Slaves.Count != 0 && socket.LinkType == OpsLinkTypeEnum.WithCord && !result.Contains(wrapper))
					{
						result.Add(wrapper);
					}
				}
			}
		}

		_subTrainDic.Clear();
		foreach (OpsObjectWrapper wrapper in result)
		{
			var subTrainContainer = new SubTrainsContainer();
			foreach (var socket in wrapper.Device.GetMasterSlotSockets())
			{
				if (socket.Slaves.Count != 0 && socket.LinkType == OpsLinkTypeEnum.WithCord)
				{
					var train = new List<IOpsSlotSocket>();
					foreach (var slaveSlotRefObject in socket.SlaveList)
					{
						if (slaveSlotRefObject.RefObject is not IOpsSlotSocket oslotSocket)
						{
							continue;
						}

						if (oslotSocket.MainAcadNodeOwner is IOpsDevice)
						{
							train.Add(oslotSocket);
						}
					}

					if (train.Count != 0)
					{
						subTrainContainer.AddTrain(socket, train);
					}
				}
			}

			if (subTrainContainer.Trains.Count != 0)
			{
				_subTrainDic.Add(wrapper, subTrainContainer);
			}
		}
	}

	/// <summary>
	/// Ordered trains of one device; AddTrainItems lays them out in this order in consecutive
	/// columns.
	/// </summary>
	private sealed class SubTrainsContainer
	{
		private readonly List<SubSlotTrain> _trains = new();

		public void AddTrain([NotNull] IOpsSlotSocket slot, [NotNull] IReadOnlyList<IOpsSlotSocket> trainSockets)
		{
			Guard.ThrowIf.Argument.IsNull(trainSockets);
			Guard.ThrowIf.Argument.IsNull(slot);

			_trains.Add(new SubSlotTrain(slot, trainSockets));
		}

		public IReadOnlyList<SubSlotTrain> Trains => _trains;
	}

	/// <summary>
	/// A master socket and its ordered slave sockets; Slot becomes the socket of direct same-train
	/// connections.
	/// </summary>
	private sealed class SubSlotTrain
	{
		public IOpsSlotSocket Slot { get; }

		public IReadOnlyList<IOpsSlotSocket> TrainSockets { get; }

		public SubSlotTrain([NotNull] IOpsSlotSocket slot, [NotNull] IReadOnlyList<IOpsSlotSocket> trainSockets)
		{
			Guard.ThrowIf.Argument.IsNull(slot);
			Guard.ThrowIf.Argument.IsNull(trainSockets);

			Slot = slot;
			TrainSockets = trainSockets;
		}
	}
}
