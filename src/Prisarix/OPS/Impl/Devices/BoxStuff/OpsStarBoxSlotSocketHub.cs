/*
 * Models a hub that sits under a device and drives a set of hub-out child objects. Setting
 * HubOutTopology pushes the new value to every hub-out child and marks each one modified.
 * NumberOfOuts reads the current child count, and its setter hands the requested count to
 * OpsStarBoxHubOutCreator. The title combines three parts: the parent device's marking, the
 * marking of the slot socket that SlotSocket references, and a contact label. Changes to topology
 * or contacts refresh that title, but not while serialization is in progress.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Enums;
using static Prisarix.OPS.Impl.Devices.BoxStuff.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Kit.Reflection;
using Prisarix.SCS;
using Prisarix.OPS.Impl.Devices.BoxStuff.PropertyVisible;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    [MainImplementedInterface(typeof (IOpsStarBoxSlotSocketHub), DeviceCreateType.Create)]
    [UgoType(5063, Version = Version, Text = ObjectLibOpsLocalizationDictionary.ON_START_LINE_HUB_TEXT)]
    public sealed class OpsStarBoxSlotSocketHub : AcadData, IOpsStarBoxSlotSocketHub
    {
        /// <summary>
        /// Starts at -1 and is independent of GetDbId below, which always returns -2.
        /// </summary>
        public int DbId { get; set; } = -1;

        public const int Version = 3;

        /// <summary>
        /// "-" is what ContactLabel shows until contacts are assigned.
        /// </summary>
        private string _contacts = "-";
        private string _returnContacts = "-";
        private OpsHubOutTopology _hubOutTopology = 0;


        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.MARKING_TEXT, Category = PlatformLocalizationDictionary.INFO_CATEGORY)]
        [SpecField(Text = PlatformLocalizationDictionary.MARKING_TEXT)]
        public string Marking { get; set; } = "XD";

        [Property(Text =  PlatformLocalizationDictionary.IS_DO_MARKING_TEXT, Category = PlatformLocalizationDictionary.INFO_CATEGORY)]
        [PropertyOrder(110)]
        [UgoProperty(DefValue = true)]
        public bool IsDoMarking { get; set; } = true;

        public OpsStarBoxSlotSocketHub(IAcadNet net) : base(net)
        {
            // The reference is created empty, so TrainName falls back to "X" until it resolves to
            // an IOpsSlotSocket.
            SlotSocket = new AcadObjectRef(this);
        }

        /// <summary>
        /// Constant -2 whatever DbId holds.
        /// </summary>
        protected override int GetDbId()
        {
            return -2;
        }

        [UgoProperty]
        [PropertyOrder(140)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.NB_CONTACTS, Category = WireCommonLocalizationDictionary.WIRES_CATEGORY)]
        public OpsHubOutTopology HubOutTopology
        {
            get { return _hubOutTopology; }
            set
            {
                // Children are only touched when the value actually changes and no serialization
                // is running, so loading a saved hub leaves the children's own stored topology
                // intact; the field itself is assigned in every case.
                if (value != _hubOutTopology && !SerializationInProgress)
                {
                    GetChildren<IOpsStarBoxSlotSocketHubOut>().ForEach(hubOut =>
                    {
                        // ReSharper disable once SuspiciousTypeConversion.Global
                        ((IOpsBoxHubContacts)hubOut).HubOutTopology = value;
                        // Marks each child changed after its topology is replaced.
                        hubOut.Modify();
                    });
                }
                _hubOutTopology = value;
                // Runs after the field is set so the rebuilt title already reflects the new
                // topology.
                UpdateTitle();
            }
        }

        /// <summary>
        /// Falls back to the origin point when there is no MainAcadNodeOwner.
        /// </summary>
        public Point3d AreaPosition => (MainAcadNodeOwner)?.AreaPosition ?? new Point3d();
        public bool IsPosition => true;
        /// <summary>
        /// Delegates to the parent IOpsDevice; without one, the getter returns a new empty set on
        /// each call and the setter discards the value.
        /// </summary>
        public HashSet<Type> AreaContoursTypeAttached
        {
            get
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                if (!(ParentObject is IOpsDevice owner)) return new HashSet<Type>();
                return owner.AreaContoursTypeAttached;
            }
            set
            {
                // ReSharper disable once SuspiciousTypeConversion.Global
                if (ParentObject is IOpsDevice owner) owner.AreaContoursTypeAttached = value;
            }
        }

        public bool IsMasterDevice => false;
        public bool IsCanConnectWith(IBusDevice device)
        {
            return true;
        }

        public GlobalId UgoId => new GlobalId();


        [UgoProperty]
        [PropertyOrder(120)]
        [Property(Text = PlatformLocalizationDictionary.COMMENT_TEXT, Category = PlatformLocalizationDictionary.INFO_CATEGORY)]
        [SpecField(Text = PlatformLocalizationDictionary.COMMENT_TEXT)]
        public string Comment { get; set; }

        [PropertyOrder(120)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.NUMBER_OUTS_TEXT, Category = PlatformLocalizationDictionary.COMMON_CATEGORY)]
        public int NumberOfOuts
        {
            // Derived from the child list, so it never disagrees with the actual hub-outs.
            get => GetChildren<IOpsStarBoxSlotSocketHubOut>().Count;
            // Building or removing hub-outs to match the value is left entirely to MakeHubOuts.
            set => OpsStarBoxHubOutCreator.MakeHubOuts(this, value);
        }

        [PropertyOrder(130)]
        [Property(Text = OpsCoreLocalizationDictionary.LINE_NAME_TEXT, Category = PlatformLocalizationDictionary.COMMON_CATEGORY, ReadOnly = true)]
        public string TrainName => (SlotSocket.RefObject as IOpsSlotSocket)?.Marking ?? "X";

        [UgoProperty]
        [PropertyOrder(150)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.CONTACTS_PROP, Category = WireCommonLocalizationDictionary.WIRES_CATEGORY)]
        public string Contacts
        {
            get => _contacts; set
            {
                _contacts = value;
                UpdateTitle();
            }
        }
        
        [UgoProperty]
        [PropertyOrder(160)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.RETURN_CONTACTS_PROP, Category = WireCommonLocalizationDictionary.WIRES_CATEGORY)]
        [DynamicPropertyFilterAttribute(typeof(ReturnContactsOfHub))]
        public string ReturnContacts
        {
            get => _returnContacts; set
            {
                _returnContacts = value;
                UpdateTitle();
            }
        }

        /// <summary>
        /// Re-assigns the composed TitleName through the inherited setter so the current title is
        /// pushed out; skipped during serialization so half-loaded values are not used.
        /// </summary>
        private void UpdateTitle()
        {
            if (!SerializationInProgress) TitleName = TitleName;
        }

        public string ContactLabel
        {
            get
            {
                // Example: Contacts "1,2", ReturnContacts "3,4" with TwoWire gives "=>(1,2) /
                // <=(3,4)"; any other topology gives "=>(1,2)".
                if (HubOutTopology == OpsHubOutTopology.TwoWire)
                    return $"=>({Contacts}) / <=({ReturnContacts})";
                return "=>(" + Contacts + ")";
            }
        }

        /// <summary>
        /// Falls back to "X" when there is no parent device.
        /// </summary>
        public string HubDeviceName => (GetParent<IOpsDevice>() as IOpsDevice)?.Marking ?? "X";
        /// <summary>
        /// Example: device marking "D1" and slot socket marking "L2" give "D1 [L2]".
        /// </summary>
        public string HubName => HubDeviceName + " [" + TrainName + "]";


        [UgoProperty(PrpType = PropertyType.ObjRef)]
        public AcadObjectRef SlotSocket { get; set; }


        /// <summary>
        /// Unlike UpdateTitle, this has no serialization check; it refreshes this hub's title and
        /// then the title of each hub-out child.
        /// </summary>
        public void DeviceAttributesChanged()
        {
            TitleName = TitleName;
            GetChildren<IOpsStarBoxSlotSocketHubOut>()
                .ForEach(hubOut => hubOut.TitleName = hubOut.TitleName);
        }

        /// <summary>
        /// With default contacts and a non-two-wire topology the title reads like "D1 [L2]
        /// =&gt;(-)".
        /// </summary>
        public override string TitleName => HubName + " " + ContactLabel;


        public override Enum Image => OpsImages.OpsImages.MotorHubInput;


        /// <summary>
        /// A new list on each call, holding only the parent device when one exists and otherwise
        /// empty.
        /// </summary>
        public IReadOnlyList<ILabeledObject> LabelDependencyObjects
        {
            get
            {
                var list = new List<ILabeledObject>();
                if (GetParent<IOpsDevice>() is IOpsDevice device) list.Add(device);
                return list;
            }
        }


        public IRoomContour RoomObj { get; set; }
        public IBuildingModelFloorContour FloorObj { get; set; }

        public string BuildingMark { get; set; }
        public string FloorMark { get; set; }
        public string RoomMark { get; set; }
        public string NumberInProjectMark { get; set; }
        public string NumberInBuildingMark { get; set; }
        public string NumberInFloorMark { get; set; }
        public string NumberInRoomMark { get; set; }


        public bool IsCanAddToObj => false;


        public bool IsCanRemoveObj => true;

        public bool IsCanUpObj => false;

        public bool IsCanDownObj => false;


        /// <summary>
        /// Only IOpsSlotSocket children that also implement IPort are included, copied into a new
        /// list on each call.
        /// </summary>
        public List<IPort> PortList => GetChildren<IOpsSlotSocket>().OfType<IPort>().ToList();


        public bool IsDictate => false;


        public bool IsPortExpandable => true;
        /// <summary>
        /// Explicit interface member that exposes the inherited Db through IBusDevice.
        /// </summary>
        IDbObject IBusDevice.Db => Db;

        /// <summary>
        /// Starts empty; nothing in this class adds to it.
        /// </summary>
        public List<IAreaContour> AreaContours { get; } = new List<IAreaContour>();
    }
}
