/*
 * Models one output of a star box slot-socket hub as a master object whose slaves are hub inputs
 * placed on slot sockets of other devices. AddSlave finds, on each given device, the slot socket
 * whose Master is the parent hub's own slot socket. It creates a hub input under that socket when
 * none exists and attaches the input as a slave. Marking, comment and part of the title are read
 * from the parent, and the contact and topology setters refresh TitleName. GetHighlightInfo
 * gathers IDs of the owner, the slaves, sibling outputs' slaves and the feeding output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.OpsLinkSystem;
using Prisarix.OPS.Interfaces.Gui;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Markers;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
	[Prisarix.Acad.UgoType(5064, Version = OpsStarBoxSlotSocketHubOut.Version, Text = ObjectLibOpsLocalizationDictionary.RadialRelayLinkSystemHubOutText)]
	[MainImplementedInterface(typeof(IOpsStarBoxSlotSocketHubOut), DeviceCreateType.VisualObjectContainer)]
	[CategoryOrders(PlatformLocalizationDictionary.Marking,1,WireCommonLocalizationDictionary.PropertyUsingCord,2)]
	[PublicAPI]
	public sealed class OpsStarBoxSlotSocketHubOut : AcadData, IOpsStarBoxSlotSocketHubOut
	{
		public List<IAreaContour> AreaContours { get; } = new List<IAreaContour>();

		public OpsStarBoxSlotSocketHubOut([NotNull] Prisarix.Acad.IAcadNet net)
			: base(net)
		{
			// The output is fixed as the master side of its master–slave links. A new ScsCord on
			// the same net serves as the default cable.
			IsMaster = true;
			IsSlave = false;
			UsingCord = new ScsCord(net);
		}
		public IReadOnlyList<IOpsSlotSocket> SlaveSlotSockets
		{
			get
			{
				// Rebuilt on every read. Slaves that are not hub inputs, or whose input has no
				// slot socket, are skipped, and the rest are ordered with
				// OpsSlotSocketComparerByTrainNumber.
				var result = new List<IOpsSlotSocket>();
				foreach (var slave in SlaveList)
				{
					var slotSocket = (slave.RefObject as IOpsStarBoxSlotSocketHubIn)?.SlotSocket;
					if (slotSocket != null)
					{
						result.Add(slotSocket);
					}
				}
				result.Sort(new OpsSlotSocketComparerByTrainNumber());
				return result;
			}
		}
		public Point3d AreaPosition
		{
			get
			{
				// A direct cast: an owner that is not an IAreaObject throws InvalidCastException,
				// while a null owner gives a default Point3d.
				var owner = (IAreaObject)MainAcadNodeOwner;
				return owner?.AreaPosition ?? new Point3d();
			}
		}
		public bool IsPosition
		{
			get { return true; }
		}
		public HashSet<Type> AreaContoursTypeAttached
		{
			get
			{
				// Delegates to the parent device. Without an IOpsDevice parent the getter returns
				// a new empty set each time and the setter drops the value.
				var owner = ParentObject as IOpsDevice;
				return owner?.AreaContoursTypeAttached ?? new HashSet<Type>();
			}
			set
			{
				var owner = ParentObject as IOpsDevice;
				if (owner != null)
				{
					owner.AreaContoursTypeAttached = value;
				}
			}
		}

		/// <summary>
		/// Referenced objects that are not IPortSlave are filtered out, and a new list is built on
		/// each read.
		/// </summary>
		public List<IPortSlave> Slaves => SlaveList.Select(slaveRef => slaveRef.RefObject).OfType<IPortSlave>().ToList();

		public string GetPortName()
		{
			return TitleName;
		}
		public override Enum Image
		{
			get
			{
				return OpsImages.OpsImages.OpsRelayHubOutWithVertices;
			}
		}
		public void AddSlave(List<IAcadMasterSlaveObject> slaveList)
		{
			// Without a parent hub there is no master slot socket to match against, so nothing is
			// attached and nothing is saved.
			if (Hub == null)
			{
				return;
			}
			foreach (var slave in slaveList)
			{
				AddSlaveToHubOut(slave);
			}
			// Saved once, after every device in the list has been processed.
			SaveMe();
		}
		private void AddSlaveToHubOut(IAcadMasterSlaveObject slave)
		{
			var masterSlotSocket = Hub?.SlotSocket.RefObject as IOpsSlotSocket;
			// Only slot sockets anywhere under the device that are slaved to the hub's own slot
			// socket qualify as attachment points. A device with none is skipped.
			List<IOpsSlotSocket> slaveSlotSockets = slave.GetChildrenRecursively<IOpsSlotSocket>().Where(ss => ss.Master == masterSlotSocket).ToList();
			if (slaveSlotSockets.Count == 0)
			{
				return;
			}
			IOpsSlotSocket slotSocket = slaveSlotSockets[0];
			// With several candidates the user picks one through the GUI selector. If no selector
			// is set, or the pick is not an IOpsSlotSocket, the device is skipped.
			if (slaveSlotSockets.Count > 1)
			{
				slotSocket = GetConnectedObject(slave, slaveSlotSockets) as IOpsSlotSocket;
			}
			if (slotSocket == null)
			{
				return;
			}
			var hubIn = GetSocketHubIn(slotSocket);

			// The slave attached here is the hub input on the socket, not the slot socket itself;
			// SlaveSlotSockets later maps it back to the socket.
			base.AddSlave(hubIn);
		}
		private IOpsStarBoxSlotSocketHubIn GetSocketHubIn(IOpsSlotSocket slotToAttach)
		{
			// Reuses an existing hub input so repeated attachment does not create duplicates.
			// Otherwise it creates one on the socket's paper, adds it as a child and saves both
			// objects.
			IOpsStarBoxSlotSocketHubIn hubIn = slotToAttach.GetChild<IOpsStarBoxSlotSocketHubIn>();
			if (hubIn == null)
			{
				hubIn = (IOpsStarBoxSlotSocketHubIn)slotToAttach.Net.ObjectFactory.CreateDo<OpsStarBoxSlotSocketHubIn>(slotToAttach.AcId.paperId);
				slotToAttach.AddChild(hubIn);
				slotToAttach.SaveMe();
				hubIn.SaveMe();
			}
			return hubIn;
		}
		private IAcadMasterSlaveObject GetConnectedObject(IAcadObject device, List<IOpsSlotSocket> slotSockets)
		{
			if (GuiGate.GuiSelectOpsSlotSocket == null)
			{
				return null;
			}
			return GuiGate.GuiSelectOpsSlotSocket.SelectDevice(device, slotSockets);
		}
		public void Remove(List<IAcadMasterSlaveObject> objList)
		{
		}
		public IOpsStarBoxSlotSocketHub Hub
		{
			// Null when GetParent finds no hub. AddSlave and GetMasterHubOut then do nothing.
			get { return GetParent<IOpsStarBoxSlotSocketHub>() as IOpsStarBoxSlotSocketHub; }
		}

		/// <summary>
		/// Version reported through the UgoType attribute on this class.
		/// </summary>
		public const int Version = 3;

		#region OutNumber
		/// <summary>
		/// Номер выхода в хаббе.
		/// </summary>
		[UgoProperty]
		#region PropertyAttribute
		[Property(
			Text = ObjectLibOpsLocalizationDictionary.PropertyOut,
			Category = PlatformLocalizationDictionary.Marking)]
		#endregion
		[PropertyOrder(120)]
		public string OutNumber { get; set; }
		#endregion

		#region UsingCord
		/// <summary>
		/// Используемый кабель
		/// </summary>
		[UgoProperty]
		#region PropertyAttribute
		[Property(
			Text = WireCommonLocalizationDictionary.PropertyUsingCord,
			Category = WireCommonLocalizationDictionary.OpsObjectLibCable)]
		[Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
		#endregion
		[PropertyOrder(130)]
		public ScsCord UsingCord { get; set; }
		#endregion

		#region HubOutTopology
		/// <summary>
		/// Топология расключения
		/// </summary>
		[UgoProperty]
		#region PropertyAttribute
		[Property(
			Text = ObjectLibOpsLocalizationDictionary.HubOutTopology,
			Category = WireCommonLocalizationDictionary.OpsObjectLibCable)]
		#endregion
		[PropertyOrder(140)]
		public OpsHubOutTopology HubOutTopology
		{
			get { return _hubOutTopology; }
			set
			{
				_hubOutTopology = value;
				UpdateTitle();
			}
		}
		#endregion HubOutTopology

		#region Contacts
		/// <summary>
		/// Размыкания контактов
		/// </summary>
		[UgoProperty]
		#region PropertyAttribute
		[Property(
			Text = ObjectLibOpsLocalizationDictionary.HubOutContacts,
			Category = WireCommonLocalizationDictionary.OpsObjectLibCable)]
		#endregion
		[PropertyOrder(150)]
		public String Contacts
		{
			get { return _contacts; }
			set
			{
				_contacts = value;
				UpdateTitle();
			}
		}
		#endregion 

		#region ReturnContacts
		/// <summary>
		/// Размыкания контактов для хабб-выхода возврата
		/// </summary>
		[UgoProperty]
		#region PropertyAttribute
		[Property(
			Text = ObjectLibOpsLocalizationDictionary.OpsBoxContactGroupReturnContacts,
			Category = WireCommonLocalizationDictionary.OpsObjectLibCable)]
		[DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ReturnContactsOfHubOut))]
		#endregion
		[PropertyOrder(160)]
		public String ReturnContacts
		{
			get { return _returnContacts; }
			set
			{
				_returnContacts = value;
				UpdateTitle();
			}
		}
		#endregion

		private void UpdateTitle()
		{
			if (!SerializationInProgress)
			{
				// Self-assignment sends the computed title, built from the current topology and
				// contacts, to the inherited TitleName setter. It is skipped while
				// SerializationInProgress is set.
				TitleName = TitleName;
			}
		}

		public string ContactLabel
		{
			get
			{
				// Example: Indirect topology with Contacts "1" and ReturnContacts "2" gives "=>(1)
				// / <=(2)". Any other topology shows only "=>(1)".
				if (HubOutTopology == OpsHubOutTopology.Indirect)
				{
					return $"=>({Contacts}) / <=({ReturnContacts})";
				}
				return $"=>({Contacts})";
			}
		}
		public override string TitleName
		{
			// Example: parent hub named "H", OutNumber "3", Contacts "1" and a non-Indirect
			// topology give "H-3 =>(1)". With no hub parent or a null HubName the prefix is "Out".
			get { return $"{(ParentObject as IOpsStarBoxSlotSocketHub)?.HubName ?? "Out"}-{OutNumber} {ContactLabel}"; }
		}
		public string OutLabel { get; }
		private string _contacts;
		private string _returnContacts;
		private OpsHubOutTopology _hubOutTopology;

		public string Comment {
			// Taken from the parent's label, or "X" when the parent has none. The setter ignores
			// the value, so the comment cannot be changed on the output.
			get { return (ParentObject as ILabeledObject)?.Comment??"X"; }
			set { }
		}

		public string Marking
		{
			// Same fallback as Comment: the parent's marking or "X", and assignments are ignored.
			get { return (ParentObject as ILabeledObject)?.Marking??"X"; }
			set { }
		}

		public bool IsDoMarking
		{
			// Reported as false, and the setter ignores assignments.
			get { return false; }

			set { }
		}

		/// <summary>
		/// Информация о подсвечиваемых на схеме объектов
		/// </summary>
		public ConnectHighlightInfo GetHighlightInfo()
		{
			ConnectHighlightInfo info = new ConnectHighlightInfo();
			// The owner of this output goes into the yellow set. Owners of its own slaves go into
			// the green set.
			GlobalId parentAcId = MainOwner.AcId;

			info.YellowObjects.Add(parentAcId);

			foreach (AcadObjectRef slave in SlaveList)
			{
				info.GreenObjects.Add(slave.RefObject.MainOwner.AcId);
			}

			// Sibling outputs of the same parent contribute the owners of their slaves to the
			// yellow-green set.
			IEnumerable<OpsStarBoxSlotSocketHubOut> slaveHubOuts = ParentObject.GetChildren<OpsStarBoxSlotSocketHubOut>();
			foreach (OpsStarBoxSlotSocketHubOut slaveHubOut in slaveHubOuts)
			{
				// skip this hubOut
				if (this == slaveHubOut)
				{
					continue;
				}
				foreach (AcadObjectRef slave in slaveHubOut.SlaveList)
				{
					info.YellowGreenObjects.Add(slave.RefObject.MainOwner.AcId);
				}
			}
			// The output that feeds this hub is also added as yellow-green, when it can be found.
			IOpsStarBoxSlotSocketHubOut masterHubOut = GetMasterHubOut();
			if (masterHubOut != null)
			{
				info.YellowGreenObjects.Add(masterHubOut.MainOwner.AcId);
			}
			return info;
		}
		private IOpsStarBoxSlotSocketHubOut GetMasterHubOut()
		{
			// Each step of the chain from hub to slot socket to hub input may give null, and then
			// no master is reported. A master that is not a hub output also gives null.
			var hub = (IAcadObject)Hub;
			return hub?.GetChild<IOpsSlotSocket>()
				?.GetChild<IOpsStarBoxSlotSocketHubIn>()
				?.Master as IOpsStarBoxSlotSocketHubOut;
		}
	}
}
