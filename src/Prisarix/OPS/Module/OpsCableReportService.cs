/*
 * Builds cable report rows for bus controllers, one title row per qualifying slot socket followed
 * by one row per counted bus segment. BuildCableReport loads a fresh net, lets the bus-net builder
 * route wires, orders the devices by control device number and fills a per-device list through
 * CreateReportForController, which other services also call directly. For each socket, the marker
 * filter and the link-type rules decide whether it is reported. Segment data is first gathered
 * into private SmallRecord objects and then turned into OpsCableRecordRec rows.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markers;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ObjectLib.WireCommon.Traces;
using Prisarix.ObjectLib.WireCommon.Traces.Wire;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.BusNet;
using Prisarix.OPS.Interfaces.CableUnion;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using Prisarix.Extensions;

namespace Prisarix.OPS.Module;


[Component]
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public sealed class OpsCableReportService : IOpsCableReportService
{
	private readonly IOpsBusNetBuilder _opsBusNetBuilder;

	private readonly IMarkersFiltersInfo _markersFiltersInfo;

	private readonly IAcadNetFactory _netFactory;

	public OpsCableReportService(IOpsBusNetBuilder opsBusNetBuilder, IMarkersFiltersInfo markersFiltersInfo, IAcadNetFactory netFactory)
	{
		Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
		Guard.ThrowIf.Argument.IsNull(markersFiltersInfo, "markersFiltersInfo");
		Guard.ThrowIf.Argument.IsNull(opsBusNetBuilder, "opsBusNetBuilder");
		_opsBusNetBuilder = opsBusNetBuilder;
		_markersFiltersInfo = markersFiltersInfo;
		_netFactory = netFactory;
	}

	public Dictionary<IBusDevice, List<OpsCableRecordRec>> BuildCableReport(OpsLinkTypeEnum socketType)
	{
		var dictionary = new Dictionary<IBusDevice, List<OpsCableRecordRec>>();
		// The net must be loaded before RouteWires, because routing reads it to produce the device
		// list.
		IAcadNet net = _netFactory.NewNet();
		net.Load();
		List<IBusDevice> busDevices = _opsBusNetBuilder.RouteWires(net);
		// DeviceComparer treats any pair where either side is not a control device as equal, so
		// only control devices are actually ordered among themselves.
		CollectionUtills.InsertionSort(busDevices, new DeviceComparer());
		foreach (IBusDevice device in busDevices)
		{
			// A device that appears more than once in the routed list keeps appending to the same
			// record list.
			if (!dictionary.TryGetValue(device, out List<OpsCableRecordRec> list))
			{
				list = new List<OpsCableRecordRec>();
				dictionary.Add(device, list);
			}

			Guard.ThrowIf.Variable.IsNull(list, "records");
			// Because setSocketType is false, every socket is checked against the caller's
			// socketType filter.
			CreateReportForController(device, list, setSocketType: false, _markersFiltersInfo, socketType);
		}

		return dictionary;
	}

	public void CreateReportForController(IBusDevice device, List<OpsCableRecordRec> busDeviceRecords, bool setSocketType, IMarkersFiltersInfo specFiltersInfo, OpsLinkTypeEnum socketType = 0)
	{
		List<IOpsSlotSocket> slots = device.GetMasterSlotSockets();
		// Markers are copied from the device onto its sockets before filtering, because ShowObject
		// below judges each socket by its own markers.
		slots.ForEach(delegate (IOpsSlotSocket s)
		{
			((IMarkableObject)s).CopyMarkersFromObjectIfEmpty((IMarkableObject)device);
		});
		foreach (IOpsSlotSocket slotSocket in from sock in slots
											  where specFiltersInfo.ShowObject(sock)
											  select sock)
		{
			Guard.ThrowIf.Variable.IsNull(slotSocket, "slotIter");
			OpsLinkTypeEnum opsLinkTypeEnum = (setSocketType ? slotSocket.LinkType : socketType);
			// A FireAlarm socket with no link type is treated as RS485. Without this, its own type
			// None would fail IsLinkTypeSuitable, which accepts such a socket only under an RS485
			// filter.
			if (setSocketType && slotSocket.LinkType == OpsLinkTypeEnum.None && slotSocket.BusPurposeEnum == OpsTrainPurpose.FireAlarm)
			{
				opsLinkTypeEnum = OpsLinkTypeEnum.RS485;
			}

			CreateReportForSlot(device, slotSocket, busDeviceRecords, opsLinkTypeEnum);
		}
	}

	private void CreateReportForSlot(IAcadObject device, IOpsSlotSocket slotSocket, ICollection<OpsCableRecordRec> list, OpsLinkTypeEnum socketType)
	{
		// Radio sockets, sockets of an unsuitable link type and bus nets whose root has at most
		// one child give no rows at all.
		if (slotSocket.ConnectionType == OpsSlotSocketConnectionType.Radio || !IsLinkTypeSuitable(socketType, slotSocket) || slotSocket.BusNet.RootItem.Children.Count <= 1)
		{
			return;
		}

		List<SmallRecord> smallRecords = CreateSmallRecords(slotSocket);
		// The title row is written only when at least one segment row follows it, so empty trains
		// leave no orphan headers.
		if (smallRecords.Count != 0)
		{
			list.Add(CreateTitleRecord(device, slotSocket));
			foreach (SmallRecord smallRec in smallRecords)
			{
				list.Add(CreateFromSmallRecord(smallRec));
			}
		}
	}

	/// <summary>
	/// Three rules apply. A FireAlarm socket without a link type matches only an RS485 filter.
	/// Otherwise an exact match passes. A None filter also accepts RS485A sockets.
	/// </summary>
	private bool IsLinkTypeSuitable(OpsLinkTypeEnum filterType, IOpsSlotSocket slotSocket)
	{
		OpsLinkTypeEnum opsLinkTypeEnum = slotSocket.LinkType;
		if (slotSocket.LinkType == OpsLinkTypeEnum.None && slotSocket.BusPurposeEnum == OpsTrainPurpose.FireAlarm)
		{
			return filterType == OpsLinkTypeEnum.RS485;
		}

		if (filterType == opsLinkTypeEnum)
		{
			return true;
		}

		if (filterType == OpsLinkTypeEnum.None && opsLinkTypeEnum == OpsLinkTypeEnum.RS485A)
		{
			return true;
		}

		return false;
	}

	private List<SmallRecord> CreateSmallRecords(IOpsSlotSocket slotSocket)
	{
		List<SmallRecord> list = new List<SmallRecord>();
		CreateRecordsFromTrain(slotSocket.BusNet.RootItem, list, slotSocket);
		return list;
	}

	private void CreateRecordsFromTrain(IBusMainPointItem rootItem, ICollection<SmallRecord> records, IOpsSlotSocket slotSocket)
	{
		bool isFireProtectSystem = slotSocket.IsFireProtectSystem;
		// Only the segments listed directly on the root item are read, and segments with
		// TakeIntoAccount false are skipped.
		foreach (BusSegmentItem busSegment in rootItem.BusSegments)
		{
			if (busSegment.TakeIntoAccount)
			{
				SmallRecord smallRecord = new SmallRecord(GetPointItemLabel(busSegment.FromPoint as IPointItem))
				{
					SocketNumber = slotSocket.TrainName,
					Wire = busSegment.Wire,
					Length = Math.Round(busSegment.Length / 1000.0, 2),
					SafeLength = busSegment.LengthWithSafePrp,
					End = GetPointItemLabel(busSegment.ToPoint as IPointItem),
					SegmentMarking = busSegment.GetMarking(slotSocket),
					IsCableUnion = (busSegment.CableUnion != null),
					IsFireProtectSystem = isFireProtectSystem
				};
				records.Add(smallRecord);
			}
		}
	}

	private string GetPointItemLabel(IPointItem pointItem)
	{
		// An endpoint that is missing, or is not an IPointItem, gives an empty label.
		if (pointItem == null)
		{
			return string.Empty;
		}

		if (pointItem.MainObject is ILabeledObject labeledObject)
		{
			// A labeled object's marking is preferred, and its title name is used when the marking
			// is null.
			return labeledObject.Marking ?? pointItem.MainObject.TitleName;
		}

		return pointItem.MainObject.TitleName;
	}

	private OpsCableRecordRec CreateFromSmallRecord(SmallRecord smallRec)
	{
		return new OpsCableRecordRec
		{
			SocketNumber = smallRec.SocketNumber,
			UsingCord = smallRec.Wire,
			CableType = smallRec.Wire?.Db?.DbName ?? "-",
			Start = smallRec.Start,
			End = smallRec.End,
			CableNumber = smallRec.SegmentMarking,
			GeneralLength = DoubleParser.ToString(smallRec.Length),
			Length = smallRec.Length,
			GeneralLengthWithSafe = smallRec.SafeLength,
			IsCableUnion = smallRec.IsCableUnion,
			IsFireProtectSystem = smallRec.IsFireProtectSystem
		};
	}

	private OpsCableRecordRec CreateTitleRecord(IAcadObject device, IOpsSlotSocket slotSocket)
	{
		string controlDeviceNumber = string.Empty;
		if (device is IControlDevice controlDevice)
		{
			controlDeviceNumber = controlDevice.ControlDeviceNumber;
		}

		string typeNames;
		// The layout follows the socket's own link type, not the filter type. A FireAlarm socket
		// with type None that was reported under an RS485 filter still gets the localized layout.
		if (slotSocket.LinkType != OpsLinkTypeEnum.RS485)
		{
			typeNames = string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary._0__ШС_1___2_), device.TitleName, controlDeviceNumber, slotSocket.TrainName);
		}
		else
		{
			string text = (device as IPortSlave)?.SlaveDbName ?? string.Empty;
			typeNames = device.TitleName + " [[" + text + "]]: " + slotSocket.Name;
		}

		// Title rows carry NaN lengths and no wire, which sets them apart from segment rows.
		return new OpsCableRecordRec
		{
			CableType = typeNames,
			IsTraintTitle = true,
			Length = double.NaN,
			GeneralLengthWithSafe = double.NaN
		};
	}

	[DebuggerDisplay("Start = {Start} End = {End}")]
	private sealed class SmallRecord
	{
		public string SocketNumber { get; set; }

		public string Start { get; }

		public string End { get; set; }

		public double Length { get; set; }

		public double SafeLength { get; set; }

		public string SegmentMarking { get; set; }

		public ScsCord Wire { get; set; }

		public bool IsCableUnion { get; set; }

		public bool IsFireProtectSystem { get; set; }

		public SmallRecord(string start)
		{
			Start = start;
		}
	}
	public sealed class DeviceComparer : IComparer<IAcadObject>
	{
		public int Compare(IAcadObject x, IAcadObject y)
		{
			if (!(x is IControlDevice controlDevice) || !(y is IControlDevice controlDevice2))
			{
				return 0;
			}

			return controlDevice.ControlDeviceNumber.CompareTo(controlDevice2.ControlDeviceNumber);
		}
	}
}
