/*
 * Models one contact group inside a bus box. It holds two contact sets (A and B), a cable
 * reference, a routing mode and links to whatever the group is wired to. Those links are
 * OpsBoxLink objects kept in the group's slave list. Each link is parented by a served device
 * socket or by another box's contact group, and is marked as direct or return. Property-grid edits
 * drive selection: picking a device either opens a selection form at once or closes the structure
 * form and sets a flag that DoAction later turns into selection on the plan. AddConnection sends
 * each choice to box-to-box or box-to-device linking, then refreshes the parent box image. Every
 * assignment of BoxCableRouting recomputes TitleName from the contact sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Editors;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Impl.Devices.BoxStuff.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Platform.FormExtension;
using static Prisarix.Platform.Images;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Impl.Devices.BoxStuff.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
	[UgoType(5038, Text = "BoxContactGroup", Version = Version)]
	[DebuggerDisplay("Label = {TitleName}")]
	public sealed class OpsBoxContactGroup : AcadData, IOpsBoxContactGroup, ICustomPropetyPage, IPropertyGridImageProvider
	{

		/// <summary>
		/// Both contact sets and the cord are created here, so GetContacts, UpdateTitle and
		/// Category can read A, B and UsingCord without null checks. A new group starts as master
		/// and not used together.
		/// </summary>
		public OpsBoxContactGroup(IAcadNet net) : base(net)
		{
			UsingCord = new SCS.ScsCord(net);
			BBoxContacts = new OpsBoxContact();
			ABoxContacts = new OpsBoxContact();
			UseTogether = false; 
			IsMaster = true;
			_caeObjectHighlightService = CwPlatform.ResolveNotNull<ICaeObjectHighlightService>();
			_dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();
			_scaledSelectionService = CwPlatform.ResolveNotNull<IScaledSelectionService>();
		}

		/// <summary>
		/// Set by CreateBoxConnection just before it closes the structure form, and cleared by
		/// DoAction the first time that runs, so each request triggers one selection on the plan.
		/// </summary>
		private bool _doAction;
		/// <summary>
		/// Remembers which direction (return or direct) the pending selection on the plan should
		/// link.
		/// </summary>
		private bool _isReturnEditingObject;
		private readonly ICaeObjectHighlightService _caeObjectHighlightService;
		private IDialogStack _dialogStack;
		private readonly IScaledSelectionService _scaledSelectionService;

		/// <summary>
		/// These private persisted sets back ABoxContacts and BBoxContacts. Their setters use an
		/// `as` cast, so assigning an IOpsBoxContact that is not an OpsBoxContact stores null.
		/// </summary>
		[UgoProperty]
		private OpsBoxContact AContacts { get; set; }

        [UgoProperty]
		private OpsBoxContact BContacts { get; set; }

        public IOpsBoxContact ABoxContacts
        {
	        get => AContacts;
	        set => AContacts = value as OpsBoxContact;
        }

        public IOpsBoxContact BBoxContacts
        {
	        get => BContacts;
	        set => BContacts = value as OpsBoxContact;
        }

        /// <summary>
        /// Only non-empty sets are returned, A before B. The resulting count of 0, 1 or 2 drives
        /// the title, the category and the rule that blocks routing None.
        /// </summary>
        public List<IOpsBoxContact> GetContacts()
		{
			var contacts = new List<IOpsBoxContact>();
			if (ABoxContacts.Contacts.Count != 0)
				contacts.Add(ABoxContacts);
			if (BBoxContacts.Contacts.Count != 0)
				contacts.Add(BBoxContacts);
			return contacts;
		}

		[Property(
			Text = ObjectLibOpsLocalizationDictionary.DeviceSelectionType,
			Category = WireCommonLocalizationDictionary.BlockParametersCategory), 
			PropertyOrder(101)]
		public OpsDeviceSelectionTypeEnum DeviceSelectionType { get; set; }

		[Property(
			Text = ObjectLibOpsLocalizationDictionary.UseTogether,
			Category = WireCommonLocalizationDictionary.BlockParametersCategory),
			PropertyOrder(102)]
		[UgoProperty]
		public bool UseTogether { get; set; }

		public const int Version = 6;

		[UgoProperty]
		public GlobalId TogetherContactGroup { get; set; }

		/// <summary>
		/// Offers the groups that can be used together with this one: other groups in the same bus
		/// box whose device has the same MainAcadNodeOwner as this group's device. Returns an empty
		/// list when the parent is not a bus box or this group has no connected device.
		/// </summary>
		private class UseTogetherWithValues : ValueListConverter<OpsBoxContactGroup, string>
		{
			protected override List<string> GetValues(OpsBoxContactGroup group)
			{
				var result = new List<string>();
				if (!(group.ParentObject is IOpsBusBox bus)
					|| group.Device == null)
					return result;
				var node = group.Device.MainAcadNodeOwner;
                var groups = bus.GetChildren<OpsBoxContactGroup>().WhereAsList(g =>
                {
                    return g.Device != null && g != group && g.Device.MainAcadNodeOwner == node;
                });
				// The leading empty entry lets the user clear the pairing, because the setter maps
				// an unmatched title to the default id.
				result.Add(string.Empty);
				result.AddRange(groups.Select(g => g.TitleName));
				return result;
			}
		}


		[Property(
			Text = ObjectLibOpsLocalizationDictionary.UseTogetherWith,
			Category = WireCommonLocalizationDictionary.BlockParametersCategory,
			TypeConverter = typeof(UseTogetherWithValues)),
		DynamicPropertyFilter(typeof(IsUseTogether)),			
		PropertyOrder(103)]
        public string UseTogetherWith
		{
			get
			{
				// Empty text covers both an unset id and an id that no longer opens as a contact
				// group.
				if (TogetherContactGroup.IsNull)
					return string.Empty;
				var group = Net.OpenObject(TogetherContactGroup) as OpsBoxContactGroup;
				return group != null ? group.TitleName : string.Empty;
			}
			set
			{
				// The setter only works under an OpsBox parent; otherwise the stored id is left
				// unchanged. Matching is by TitleName, so with duplicate titles the first child
				// wins, and a value that matches nothing resets the id to default.
				if (!(ParentObject is OpsBox box))
					return;
				var children = box.GetChildren<OpsBoxContactGroup>();
				foreach (var child in children)
				{
					if (child.TitleName == value)
					{
						TogetherContactGroup = child.AcId;
						return;
					}
				}
				TogetherContactGroup = default;
			}
		}

		[UgoProperty]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
		[Property(
			Text = WireCommonLocalizationDictionary.WireRouting,
			Category = WireCommonLocalizationDictionary.BlockParametersCategory), 
		DynamicPropertyFilter(typeof(IsNotUseTogether)),
		PropertyOrder(104)]
		public ScsCord UsingCord { get; set; }

		[Property(
			Text = WireCommonLocalizationDictionary.WireRouting,
			Category = WireCommonLocalizationDictionary.BlockParametersCategory, 
			ReadOnly = true),
		DynamicPropertyFilter(typeof(IsUseTogether)),
        PropertyOrder(104)]
        public string UsingCordTogether
		{
			get
			{
				if (TogetherContactGroup.IsNull)
					return string.Empty;
				var group = Net.OpenObject(TogetherContactGroup) as OpsBoxContactGroup;
				// An unset partner gives empty text, while a stored partner that cannot be opened
				// gives the localized "absent" text.
				return group == null
					? LocalizationManager.Localize(PlatformLocalizationDictionary.Absent)
					: group.UsingCord.Db.DbName;
			}
            set { }
		}

	    private OpsBoxCableRoutingEnum _boxCableRouting;

	    [Property(
	        Text = ObjectLibOpsLocalizationDictionary.BoxCableRouting,
	        Category = WireCommonLocalizationDictionary.BlockParametersCategory),
	     PropertyOrder(105)]
	    public OpsBoxCableRoutingEnum BoxCableRoutingPrp
	    {
	        get => BoxCableRouting;
	        // Routing None is refused while both contact sets are non-empty. For example, if A and
	        // B each hold contacts and the user picks None, nothing changes. Switching to None
	        // from another mode deletes this group's return link. The value then goes through
	        // BoxCableRouting, so the title is rebuilt, and finally the parent box image is
	        // refreshed.
	        set
	        {
                if (GetContacts().Count == 2 && value == OpsBoxCableRoutingEnum.None)
                {
                    return;
                }

                if (value != BoxCableRouting && value == OpsBoxCableRoutingEnum.None)
                {
                    DeleteBoxConnection(true);
                }

                BoxCableRouting = value;
                (ParentObject as IOpsBusBox)?.UpdateImage();
            }
        }

        [UgoProperty]
		public OpsBoxCableRoutingEnum BoxCableRouting
        {
            get => _boxCableRouting;
            // Every assignment, including those made on partner groups in AddBoxToBoxConnection,
            // rebuilds TitleName.
            set
            {
                _boxCableRouting = value;
                UpdateTitle();
            }
        }

        [Property(Visible = false)]
        public bool ShowDevice => BoxCableRouting != OpsBoxCableRoutingEnum.ReturnOnly;
        

        [Property(
			Text = ObjectLibOpsLocalizationDictionary.BoxDevice,
			Category = WireCommonLocalizationDictionary.BlockParametersCategory, 
			EditorType = typeof(SelectObjectEditor<DevicePrpSelector>)),
		DynamicPropertyFilter(typeof(BoxCableRoutingIsNotReturnCable)),
		PropertyOrder(104)]
		public string DevicePrp
		{
			// Read-only text describing the direct link; the empty setter means grid edits never
			// change the link.
			get => GetConnectedObjectStr(false);
			set { }
		}

		/// <summary>
		/// Starts direct-link selection. The parent image is refreshed here because the
		/// plan-selection branch only defers its work.
		/// </summary>
		public object SelectDevicePrp()
		{
			CreateBoxConnection(false);
			(ParentObject as IOpsBusBox)?.UpdateImage();
			return string.Empty;
		}

		public IAcadObject Device
        {
            get => GetConnectedObject(false);

            set
            {
            }
        }

        [Property(
			Text = ObjectLibOpsLocalizationDictionary.BoxDeviceReturn,
			Category = WireCommonLocalizationDictionary.BlockParametersCategory, 
			EditorType = typeof(SelectObjectEditor<DeviceReturnPrpSelector>)),
			DynamicPropertyFilter(typeof(DeviceIsNotOpsBoxContactGroupAndBoxCableRoutingIsNotWithoutReturn)),
			PropertyOrder(105)]
        public string DeviceReturnPrp
        {
	        get => GetConnectedObjectStr(true);
	        set { }
        }

        public object SelectDeviceReturnPrp()
        {
            CreateBoxConnection(true);
            return string.Empty;
        }

		public IAcadObject DeviceReturn
        {
            get => GetConnectedObject(true);

            set
            {
            }
        }

        /// <summary>
        /// Scans the slave list for box links in the requested direction; if several match, the
        /// last one wins. Returns the link's parent, either a socket or a partner contact group, or
        /// null when there is none.
        /// </summary>
        private IAcadObject GetConnectedObject(bool isReturn)
		{
			OpsBoxLink connected = null;
			foreach (var acadObjectRef in SlaveList)
			{
				if (!(acadObjectRef.RefObject is OpsBoxLink link))
                    continue;
				if (link.IsReturn == isReturn)
				{
					connected = link;
				}
			}
			return connected?.ParentObject;
		}

		/// <summary>
		/// Formats the link's target. A socket gives its device title, or device plus train through
		/// the localized format when TrainName is not blank. A socket whose parent is not an
		/// IOpsDevice gives empty text. A partner group gives "box : group", and any other parent
		/// gives its own title.
		/// </summary>
		private string GetConnectedObjectStr(bool isReturn)
		{
			OpsBoxLink connected = null;
			foreach (var acadObjectRef in SlaveList)
			{
				if (!(acadObjectRef.RefObject is OpsBoxLink link))
					continue;
				if (link.IsReturn == isReturn)
				{
					connected = link;
				}
			}
			if (connected == null)
				return string.Empty;
			if (connected.ParentObject is IOpsSlotSocket terminalSocket)
            {
                if (!(terminalSocket.ParentObject is IOpsDevice terminalDevice))
                    return string.Empty;
                return string.IsNullOrWhiteSpace(terminalSocket.TrainName)
                    ? terminalDevice.TitleName
                    : string.Format(LocalizationManager.GetLocalizedString(ObjectLibOpsLocalizationDictionary.DeviceNameString), 
                        terminalDevice.TitleName, terminalSocket.TrainName);
            }
            // box
            if (connected.ParentObject is OpsBoxContactGroup cg2)
            {
                var ob = cg2.ParentObject;
                return ob == null ? string.Empty : ob.TitleName + " : " + cg2.TitleName;
            }
            return connected.ParentObject == null ? string.Empty : connected.ParentObject.TitleName;
        }

        /// <summary>
        /// In bus-selection mode a form lists the served sockets and all boxes. Cancelling it
        /// deletes the existing link in that direction, so cancel clears the choice. In the other
        /// mode nothing happens without a StructureForm. Otherwise the flags are set and the form
        /// is closed, and the link is made later by DoAction.
        /// </summary>
        private void CreateBoxConnection(bool isReturn)
        {
			if (DeviceSelectionType == OpsDeviceSelectionTypeEnum.BusSelection)
			{
				if (!(ParentObject is IOpsBusBox bus))
					return;
				var servedTrain = bus.GetServeSocketList();
				using (var form = new OpsContactGroupDeviceSelectionForm())
				{
					form.SetData(servedTrain, GetBoxes());
					if (form.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
					{
						DeleteBoxConnection(isReturn);
						return;
					}
					AddConnection(form.SelectedDevice, isReturn);
				}
			}
			else
			{
				if (StructureForm == null)
					return;
				_doAction = true;
				_isReturnEditingObject = isReturn;
				StructureForm.Close();
			}
        }

		/// <summary>
		/// Loads the bank, reads the ids stored under the given collection key, and keeps only
		/// those that open as bus boxes.
		/// </summary>
		private List<IOpsBusBox> GetBoxes()
		{
			var bankCollection = CwPlatform.ResolveNotNull<IWoBankCollection>();
			bankCollection.LoadBank();
			bankCollection.GetBankColl(out var ids, 5037);
			var result = new List<IOpsBusBox>();
			foreach (var id in ids)
			{
				if (Net.OpenObject(id) is IOpsBusBox box)
				{
					result.Add(box);
				}
			}
			return result;
		}

		/// <summary>
		/// Removes only the last matching link in that direction: it is taken out of the slave list
		/// and deleted. Does nothing when no link matches.
		/// </summary>
		private void DeleteBoxConnection(bool isReturn)
		{
			OpsBoxLink connected = null;
			foreach (var acadObjectRef in SlaveList)
			{
				if (!(acadObjectRef.RefObject is OpsBoxLink link))
					continue;
				if (link.IsReturn == isReturn)
				{
					connected = link;
				}
			}
			if (connected != null)
			{
				RemoveSlave(connected);
				connected.Delete();
			}
		}

		/// <summary>
		/// A bus-box target gets a box-to-box link and the isReturn argument is not used. Every
		/// other device gets a socket link in the requested direction.
		/// </summary>
		public void AddConnection(IBusDevice device, bool isReturn)
		{
			if (device is IOpsBusBox box)
			{
				AddBoxToBoxConnection(box);
			}
			else
			{
				AddBoxLinkToDevice(device, isReturn);
			}
			(ParentObject as IOpsBusBox)?.UpdateImage();
			OnPropertyGridImageChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Copies the cord id from the first socket that has a master. The search stops at that
		/// socket, so if its master is not a slot socket, or the master's DbId is not positive, the
		/// cord stays as it is.
		/// </summary>
		private void SelectCableFromMaster(IBusDevice device)
		{
			IOpsSlotSocket master = null;
			foreach (var socket in device.GetChildren<IOpsSlotSocket>())
			{
				if (socket.Master == null)
					continue;
				master = socket.Master as IOpsSlotSocket;
				break;
			}
			if (master == null)
				return;
			if (master.UsingCord.DbId <= 0)
				return;
			UsingCord.DbId = master.UsingCord.DbId;
		}

		private void AddBoxToBoxConnection(IOpsBusBox slaveBusBox)
		{
			// Cancelling, or confirming without choosing a group, leaves both groups untouched.
			// After linking, the partner takes this group's cord (when the reference is valid) and
			// its routing, and then the partner is saved.
			using (var form = new BoxContactGroupViewerForm(slaveBusBox))
			{
				if (form.ShowDialogOnOwner(_dialogStack) != DialogResult.OK
					|| form.SelectedContactGroup == null)
					return;
				MakeCgToCgConnection(this, form.SelectedContactGroup);
				if (UsingCord.IsValidDbRef())
					form.SelectedContactGroup.UsingCord.DbId = UsingCord.DbId;
				form.SelectedContactGroup.BoxCableRouting = BoxCableRouting;
				form.SelectedContactGroup.SaveMe();
			}
		}


		/// <summary>
		/// Both directions on both groups are cleared first. Each group then gets a direct link
		/// parented by the other, so GetConnectedObject(false) on either side returns its partner,
		/// and neither keeps a return link.
		/// </summary>
		private static void MakeCgToCgConnection(OpsBoxContactGroup cg1, OpsBoxContactGroup cg2)
		{
			cg1.DeleteBoxConnection(false);
			cg1.DeleteBoxConnection(true);
			cg2.DeleteBoxConnection(false);
			cg2.DeleteBoxConnection(true);
			cg2.AddSlave(CreateBoxLink(cg1, false));
			cg1.AddSlave(CreateBoxLink(cg2, false));
		}

		private void AddBoxLinkToDevice(IBusDevice device, bool isReturn)
		{
			// Box links left without a master on the device's sockets are deleted before anything
			// else.
			DeleteFreeBoxLinks(device);
			IOpsBoxLink newLink = null;
			IOpsSlotSocket finalSSocket = null;
			if (!(ParentObject is IOpsBusBox parentBox))
				return;
			var isControlDevice = device is IControlDevice;
			// A non-control device with exactly one socket that has a master uses that socket
			// without prompting; otherwise the user must pick one.
			if (!(device is IControlDevice))
			{
				var socketList = device.GetChildren<IOpsSlotSocket>().Where
					(slotSocket => slotSocket.Master != null).ToList();
				if (socketList.Count == 1)
					finalSSocket = socketList[0];
			}
			// select terminal
			if (isControlDevice || finalSSocket == null)
			{
				using (var form = new OpsServeTrainSelectionForm())
				{
					var list = new List<IBusDevice> { device };
					form.SetData(list, new List<GlobalId>());
					if (form.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
						return;
					if (form.SelectedSocket == null)
						return;
					finalSSocket = form.SelectedSocket;
				}
			}
			parentBox.AddServeTrain(finalSSocket);
			// A link from this group in the same direction already under the socket is reused
			// instead of duplicated.
			foreach (var link in finalSSocket.GetChildren<IOpsBoxLink>())
			{
				if (link.Master == this
					&& link.IsReturn == isReturn)
				{
					newLink = link;
				}
			}
			var reused = newLink != null;
			if (newLink == null)
			{
				newLink = CreateBoxLink(finalSSocket, isReturn);
				if (newLink == null)
					return;
				newLink.IsReturn = isReturn;
			}
			// A new link replaces any existing link in that direction in the slave list. A reused
			// link already has this group as master, so it is left in place.
			if (!reused)
			{
				DeleteBoxConnection(isReturn);
				AddSlave(newLink);
			}
			newLink.Modify();
			// Cord inheritance only fills an empty cord. When the socket's master is a slot
			// socket, that master is also registered as served and its cord is copied. Otherwise a
			// socket that has slaves supplies its own cord.
			if (finalSSocket.Master != null)
			{
				if (finalSSocket.Master is IOpsSlotSocket socket)
				{
					parentBox.AddServeTrain(socket);
					if (UsingCord.IsEmptyDbRef())
						UsingCord.DbId = socket.UsingCord.DbId;
				}
			}
			else if (finalSSocket.Slaves.Count > 0 && UsingCord.IsEmptyDbRef())
				UsingCord.DbId = finalSSocket.UsingCord.DbId;
			Net.ModelObjects.SaveMeModifiedObjects();
		}

		private static void DeleteFreeBoxLinks(IBusDevice device)
		{
			foreach (var socket in device.GetChildren<IOpsSlotSocket>())
			{
				socket.GetChildren<IOpsBoxLink>()
					.Where(child => child.Master == null)
					.ForEach(child => child.Delete());
			}
		}

		/// <summary>
		/// The link is created on the target's paper, added as its child and marked modified. Null
		/// is returned when the factory does not produce an OpsBoxLink.
		/// </summary>
		private static OpsBoxLink CreateBoxLink(IAcadObject device, bool isReturn)
		{
			var newBoxLink = device.Net.ObjectFactory.CreateDo(typeof(OpsBoxLink), device.AcId.paperId) as OpsBoxLink;
			if (newBoxLink == null)
				return null;
			device.AddChild(newBoxLink);
			newBoxLink.IsReturn = isReturn;
			device.Modify();
			device.Modify();
			newBoxLink.Modify();
			return newBoxLink;
		}

		/// <summary>
		/// With no contacts, the title is the localized no-wire text. In routing None each set
		/// becomes "side: contacts", and sets are joined by "; "; for example, set A on the Left
		/// side with contacts 1 and 2 gives "Left: 1, 2". In any other routing the title is built
		/// from the contact names given by GetContactName, joined by "; ".
		/// </summary>
		public void UpdateTitle()
		{
			var contacts = GetContacts();
			if (contacts.Count == 0)
			{
				TitleName = LocalizationManager.GetLocalizedString(ObjectLibOpsLocalizationDictionary.BoxNoWire);
				return;
			}
			if (BoxCableRouting == OpsBoxCableRoutingEnum.None)
			{
				string result = string.Empty;
				foreach (var boxContact in contacts)
				{
					var btb = new StringBuilder();
					for (var i = 0; i < boxContact.Contacts.Count; i++)
					{
						if (i != 0)
							btb.Append(", ");
						btb.Append(boxContact.Contacts[i]);
					}
					if (!string.IsNullOrEmpty(result))
						result += "; ";
					result += $"{boxContact.ContactSide}: {btb}";
				}
				TitleName = result;
			}
			else
			{
				if (contacts.Count == 1)
					TitleName = contacts[0].GetContactName();
				else if (contacts.Count == 2)
				{
					string result = string.Empty;
					result += contacts[0].GetContactName();
					if (!string.IsNullOrEmpty(result))
						result += "; ";
					result += contacts[1].GetContactName();
					TitleName = result;
				}
			}
		}


		public bool WireRouted { get; set; }

		/// <summary>
		/// The side facing away from the group's first contact set (A), as the contact itself
		/// reckons it.
		/// </summary>
		public OpsBoxLinkContactSide GetOpositeSide() =>
			OpsBoxContact.GetOpositeSide(ABoxContacts.ContactSide);

        /// <summary>
        /// Of these tree-editing flags, only removal is allowed.
        /// </summary>
        public bool IsCanAddToObj => false;

        public bool IsCanRemoveObj => true;

        public bool IsCanUpObj => false;

        public bool IsCanDownObj => false;

        public bool IsCanReplaceObj => false;

		/// <summary>
		/// One non-empty set gives the wire-begin text when it is on the Left side and the
		/// contact-group text otherwise. Two sets give wire-pass, and no sets give empty text.
		/// </summary>
		public string Category
		{
			get
			{
				var contacts = GetContacts();
				if (contacts.Count == 1)
				{
					if (contacts[0].ContactSide != OpsBoxLinkContactSide.Left)
						return LocalizationManager.GetLocalizedString(ObjectLibOpsLocalizationDictionary.BoxContactGroup);
					return LocalizationManager.GetLocalizedString(ObjectLibOpsLocalizationDictionary.BoxWireBegin);
				}
				else if (contacts.Count == 2)
					return LocalizationManager.GetLocalizedString(ObjectLibOpsLocalizationDictionary.BoxWirePass);
				return string.Empty;
			}
        }

        public override Enum Image => OpsImages.OpsImages.FreeBoxContact;

		#region Implementation of ICustomPropetyPage

		/// <summary>
		/// Returns true only on the first call after CreateBoxConnection set the flag. That call
		/// runs the selection on the plan.
		/// </summary>
		bool ICustomPropetyPage.DoAction()
		{
			if (_doAction)
			{
				_doAction = false;
				SelectDeviceFromPlan();
				return true;
			}
			return false;
		}

		bool ICustomPropetyPage.IsOwnPropertyPage() => false;

		void ICustomPropetyPage.ShowProprtyPage() { }

		void ICustomPropetyPage.BeforShowPropPage() { }

		void ICustomPropetyPage.AfterShowPropPage() { }

		/// <summary>
		/// Highlights the served sockets and asks the user to pick an object. For a plain device
		/// not yet served by the box, its first slot-socket master is added as a served train
		/// before linking; if it has no such master, nothing is linked. Control devices and bus
		/// boxes skip this step. The finally block clears the highlighting on every exit path.
		/// </summary>
		private void SelectDeviceFromPlan()
		{
			if (!(ParentObject is IOpsBusBox bus))
				return;
			var sockets = bus.GetServeSocketList();
			try
			{
				HightLight(sockets);
				var connectedDevices = GetConnectedDevices(sockets);
				var text = "\n" + LocalizationManager.GetLocalizedString(CaeProjectLocalizationDictionary.SelectPartOrSpec);
				var groupId = _scaledSelectionService.SelectWo(text);
				if (groupId.IsNull)
					return;
				var selectedObject = Net.OpenObject(groupId) as IOpsDevice;
				if (selectedObject == null)
					return;
				if (!(selectedObject is IControlDevice)
					&& !(selectedObject is IOpsBusBox)
					&& !connectedDevices.Contains(groupId))
				{
					IOpsSlotSocket master = null;
					foreach (var socket in selectedObject.GetChildren<IOpsSlotSocket>())
					{
						if (socket.Master == null)
							continue;
						master = socket.Master as IOpsSlotSocket;
						if (master != null)
							break;
					}
					if (master == null)
						return;
					bus.AddServeTrain(master);
				}
				AddConnection(selectedObject, _isReturnEditingObject);
			}
			finally
			{
				_caeObjectHighlightService.Reset();
			}
		}

		/// <summary>
		/// Merges the four colour lists from every served socket into one highlight request.
		/// </summary>
		private void HightLight(List<IOpsSlotSocket> sockets)
		{
			var objectHightInfo = new ConnectHighlightInfo();
			foreach (var socket in sockets)
			{
				var info = socket.GetHighlightInfo();
				objectHightInfo.GreenObjects.AddRange(info.GreenObjects);
				objectHightInfo.YellowObjects.AddRange(info.YellowObjects);
				objectHightInfo.YellowGreenObjects.AddRange(info.YellowGreenObjects);
				objectHightInfo.RedObjects.AddRange(info.RedObjects);
			}
			_caeObjectHighlightService.HighlightStructure(objectHightInfo);
		}

		/// <summary>
		/// Collects the ids of devices that own slot-socket slaves of the served sockets. An id can
		/// appear more than once.
		/// </summary>
		private static List<GlobalId> GetConnectedDevices(List<IOpsSlotSocket> sockets)
		{
			var result = new List<GlobalId>();
			foreach (var socket in sockets)
			{
				foreach (var slave in socket.Slaves)
				{
					if ((slave as IOpsSlotSocket)?.ParentObject is IOpsDevice device)
						result.Add(device.AcId);
				}
			}
			return result;
		}

		public Form StructureForm { get; set; }

		#endregion

		#region Implementation of IPropertyGridImageProvider

        /// <summary>
        /// Uses the parent bus box's image; it is null when the parent is not one.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => (ParentObject as IOpsBusBox as IPropertyGridImageProvider)?.PropertyGridImage;


		public event EventHandler PropertyGridImageChanged;

		private void OnPropertyGridImageChanged(EventArgs e)
		{
			PropertyGridImageChanged?.Invoke(this, e);
		}

		#endregion

		public override string ToString() => TitleName;
    }
}
