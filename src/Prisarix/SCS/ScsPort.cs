/*
 * Models one cable-system port (socket) in a drawing, holding cord lengths, port and cord marks,
 * master shell and panel details and room data, and showing them as property-grid and markable
 * values. Much of this comes from the optional DbPort kit: when it is set, the cord mark, port
 * type, purpose, usage, pairs, mask and cord are read from it, and otherwise fixed fallbacks or
 * the local mark configuration are used. Lengths are kept in millimetres, scaled by a shared
 * static coefficient plus shared and per-port extras, and shown as whole metres. Master-related
 * marks are read live through MasterPanel, which is Master cast to a switch panel. Load must run
 * after deserialization so the stored mark records rebuild MarkPortConfig.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.StampInfo;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using static Prisarix.ObjectLib.SCS.Db.DbPorts.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.SCS.Db.DbWp;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

#endregion

namespace Prisarix.SCS
{
    /// <summary>
    /// Registered as UGO type 2009 with the Version constant below; the IPortSlave and
    /// IDbIdProvider members are implemented explicitly, so callers reach them only through those
    /// interfaces.
    /// </summary>
    [Serializable]
    [UgoType(2009, Text = ObjectLibScsLocalizationDictionary.UTP5E_Socket_RJ45, Version = Version)]
    public sealed class ScsPort : AcadData, IScsPort, IPortSlave, IDbSpecificationObject, IDbIdProvider,
        IPortPourposeProvider, IMarkableScsPort, IMultipleMarkObject
    {
        /// <summary>
        /// Per-port extra cord length in metres; GetExtraLength multiplies it by 1000 before adding
        /// it to millimetre lengths.
        /// </summary>
        private double _addLength;

        /// <summary>
        /// A single cord object is reused for every read of UsingCord; when a DbPort exists, its
        /// DbId is overwritten and it is reloaded on each read.
        /// </summary>
        private ScsCord _usingCord;


        /// <summary>
        /// -1 means no length has been calculated yet.
        /// </summary>
        private double _cabelLength = -1;
        /// <summary>
        /// Optional database kit; while it is null, the read-only properties below return fallbacks
        /// such as "LU", ScsPortType.EmptyPortType and ScsPortPourposeEnum.Scs.
        /// </summary>
        private ScsPortDbKit _dbPort;
        private int _numTypeIndex;
        private string _portMark = "P";
        /// <summary>
        /// Must be a compile-time constant because the UgoType attribute on the class takes it.
        /// </summary>
        public const int Version = 18;
        private string _cordMarkFull = string.Empty;
        private string _portName = string.Empty;

        /// <summary>
        /// The "-" default matches the DefValue declared on the MasterPort UGO property.
        /// </summary>
        private string _masterPort = "-";


        /// <summary>
        /// Evaluated once per instance at construction, so each master name starts as the localized
        /// Unknown text of that moment.
        /// </summary>
        private string _masterShellName = LocalizationManagerExtension
            .GetLocalizedString(ObjectLibScsLocalizationDictionary.Unknown);

        private string _masterPanelName = LocalizationManagerExtension
            .GetLocalizedString(ObjectLibScsLocalizationDictionary.Unknown);

        private string _masterPanelMarkName = LocalizationManagerExtension
            .GetLocalizedString(ObjectLibScsLocalizationDictionary.Unknown);

        /// <summary>
        /// A value of -1 stands for no master shell or panel id assigned.
        /// </summary>
        private int _masterShellId = -1;
        private int _masterPanelId = -1;

        /// <summary>
        /// The -1 default matches the DefValue on PanelPortIndex.
        /// </summary>
        private int _panelPortIndex = -1;
        /// <summary>
        /// Getter-only, so the instance is fixed; Load refills it from the serialized records, and
        /// Mask walks its MarkData when there is no DbPort.
        /// </summary>
        public ScsMarkPortConfiguration MarkPortConfig { get; } = new();

        private int _numTypeRoomIndex = -1;

        private double _specCount = 1;
        /// <summary>
        /// Static, so AddCabelLength and SafeCabelLengthCoef apply to every ScsPort at once, not to
        /// one port.
        /// </summary>
        private static double _addCabelLength;
        /// <summary>
        /// A coefficient of 1.0 leaves CabelLength unscaled in SafeCabelLength.
        /// </summary>
        private static double _safeCabelLengthCoef = 1.0;

        /// <summary>
        /// Exposed by reference through IScsPort.PostsWay, so callers add posts to this list
        /// directly; readonly fixes only the reference.
        /// </summary>
        private readonly List<IWcPostObject> _postsWay = new();

        /// <summary>
        /// "X" placeholders for building, floor and room are kept until a caller assigns real
        /// values.
        /// </summary>
        private string _buildingIndex = "X";
        private string _roomFloor = "X";
        private string _roomName = "X";

        /// <summary>
        /// A new port starts as a slave with an empty record list and its own cord instance, so
        /// UsingCord never returns null.
        /// </summary>
        public ScsPort(IAcadNet net) : base(net)
        {
            // Giving the list a starting empty value lets Load read Count on a port whose records
            // were never filled.
            MarkPortRecsForSerialization = new List<ScsMarkRec>();
            _usingCord = new ScsCord(net);
            IsMaster = false;
            IsSlave = true;
        }

        /// <summary>
        /// The default content name is the localized "Port" text.
        /// </summary>
        protected override string ContentNameDefault =>
            LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.Port);

        /// <summary>
        /// Serialized mark records replace the mark configuration only when some were stored; an
        /// empty list keeps the configuration built in the constructor.
        /// </summary>
        public override void Load()
        {
            // The base load runs before the record list is examined.
            base.Load();
            if (MarkPortRecsForSerialization.Count != 0)
            {
                // The stored records replace the whole configuration built in the constructor.
                MarkPortConfig.SetFromArray(MarkPortRecsForSerialization);
            }
        }

        /// <summary>
        /// A plain accessor: changing DbPort raises no change notification, although most read-only
        /// properties below switch source when it does.
        /// </summary>
        public ScsPortDbKit DbPort
        {
            get => _dbPort;
            set => _dbPort = value;
        }

        [PropertyAttribute(Text = WireCommonLocalizationDictionary.CableName,
            Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public string CordMark => DbPort != null ? DbPort.CordMark : "LU";

        [PropertyOrderAttribute(105)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.PortType,
            Category = PlatformLocalizationDictionary.Data, ReadOnly = true)]
        public ScsPortType PortType => DbPort != null ? DbPort.PortType : ScsPortType.EmptyPortType;

        /// <summary>
        /// The setter has no checks; until it is assigned, the -1 marker flows into
        /// SafeCabelLength, for example -1 × 1.0 + 0 = -1 with no extras.
        /// </summary>
        [UgoProperty]
        public double CabelLength
        {
            get => _cabelLength;
            set => _cabelLength = value;
        }

        /// <summary>
        /// Scaled length plus extra, all in CabelLength's unit. Example: 20000 with coefficient 1.1
        /// and no extra gives 22000.
        /// </summary>
        public double SafeCabelLength => CabelLength * SafeCabelLengthCoef + GetExtraLength();

        /// <summary>
        /// The shared static extra and this port's own extra are summed; SafeCabelLength adds the
        /// sum after applying the coefficient, so neither extra is scaled.
        /// </summary>
        public double GetExtraLength()
        {
            // AddLength is multiplied by 1000 to join the millimetre scale used by CabelLength, so
            // AddLength 2 adds 2000 on top of the static AddCabelLength.
            return AddCabelLength + AddLength * 1000;
        }

        [PropertyOrderAttribute(200)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.CabelLenght,
            Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public string CabelLengthInMeters => ((int)(CabelLength / 1000 + 1)).ToString();

        [PropertyOrderAttribute(201)]
        [UgoProperty]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.AddLength,
            Category = WireCommonLocalizationDictionary.Cable)]
        public double AddLength
        {
            get => _addLength;
            set => _addLength = value;
        }

        [PropertyOrderAttribute(202)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.SafeCabelLength,
            Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public string RealCabelLengthInMeters => ((int)Math.Round(SafeCabelLength / 1000)).ToString();

        [UgoProperty]
        [PropertyOrderAttribute(102)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.PortMark,
            Category = PlatformLocalizationDictionary.Data, ReadOnly = true)]
        [Markable(ObjectLibScsLocalizationDictionary.PortMarking, true)]
        public string PortMark
        {
            get => _portMark;
            set
            {
                _portMark = value;
                OnObjectChanged();
            }
        }

        [Markable(ObjectLibScsLocalizationDictionary.PortMark)]
        public string PortMarking => PortMark;
        [UgoProperty]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.CordMarkFull,
            Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public string CordMarkFull
        {
            get => _cordMarkFull;
            set => _cordMarkFull = value;
        }

        [PropertyOrderAttribute(100)]
        [UgoProperty]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.PortName,
            Category = PlatformLocalizationDictionary.Data)]
        public string PortName
        {
            get => _portName;
            set
            {
                _portName = value;
                OnObjectChanged();
            }
        }

        [PropertyAttribute(Text = WireCommonLocalizationDictionary.CableSystemAssignment,
            Category = WireCommonLocalizationDictionary.Cable, ReadOnly = false)]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
        public ScsCord UsingCord
        {
            // Without a database port the cord is returned as it stands; with one, the cord is
            // reloaded from the database id on every read.
            get
            {
                if (DbPort == null)
                {
                    return _usingCord;
                }

                // The database cord's id is copied into the owned cord, so the data loaded next
                // matches the database record.
                _usingCord.DbId = DbPort.UsingCord.DbId;
                // Loading after the id change refreshes the cord's fields from the new id.
                _usingCord.Load();
                return _usingCord;
            }
        }

        [PropertyOrderAttribute(103)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.PortPourpose,
            Category = PlatformLocalizationDictionary.Data, ReadOnly = true)]
        public ScsPortPourposeEnum PortPourpose => DbPort != null ? DbPort.PortPourpose : ScsPortPourposeEnum.Scs;

        [DynamicPropertyFilter(typeof(PortPourposeIsScs))]
        [PropertyOrderAttribute(104)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.PortUsing,
            Category = PlatformLocalizationDictionary.Data, ReadOnly = true)]
        public ScsPortUsingEnum PortUsing => DbPort != null ? DbPort.PortUsing : ScsPortUsingEnum.Satelliteurk;

        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.UsingContacts,
            Category = WireCommonLocalizationDictionary.Cable, ReadOnly = true)]
        public string UsingPairs => DbPort != null ? DbPort.UsingPairs : string.Empty;

        /// <summary>
        /// Always a one-item list holding the current UsingCord with a count of 1.
        /// </summary>
        public List<CabelRecord> UsingCords => new List<CabelRecord>
        {
            new CabelRecord() { CabelCount = 1, UsingCord = UsingCord }
        };

        [PropertyOrderAttribute(305)]
        [UgoProperty(DefValue = "-")]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.MasterPort,
            Category = ObjectLibScsLocalizationDictionary.masterDevice, ReadOnly = true)]
        [Markable(ObjectLibScsLocalizationDictionary.MasterPortMark)]
        public string MasterPort
        {
            get => _masterPort;
            set => _masterPort = value;
        }


        [PropertyOrderAttribute(300)]
        [UgoProperty]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.MasterName,
            Category = ObjectLibScsLocalizationDictionary.masterDevice, ReadOnly = true)]
        [Markable(ObjectLibScsLocalizationDictionary.MasterShellName)]
        public string MasterShellName
        {
            get => _masterShellName;
            set => _masterShellName = value;
        }

        [PropertyOrderAttribute(301)]
        [UgoProperty]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.MasterPanelName,
            Category = ObjectLibScsLocalizationDictionary.masterDevice, ReadOnly = true)]
        [Markable(ObjectLibScsLocalizationDictionary.MasterPanelName, true)]
        public string MasterPanelName
        {
            get => _masterPanelName;
            set => _masterPanelName = value;
        }

        [PropertyOrderAttribute(302)]
        [UgoProperty]
        [PropertyAttribute(Text = WireCommonLocalizationDictionary.MasterPanelMark,
            Category = ObjectLibScsLocalizationDictionary.masterDevice, ReadOnly = true)]
        [Markable(WireCommonLocalizationDictionary.MasterPanelMark, true)]
        public string MasterPanelMarkName
        {
            get => _masterPanelMarkName;
            set => _masterPanelMarkName = value;
        }

        [PropertyOrderAttribute(303)]
        [UgoProperty]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.MasterShellId,
            Category = ObjectLibScsLocalizationDictionary.masterDevice, ReadOnly = true)]
        [Markable(ObjectLibScsLocalizationDictionary.MasterShellId)]
        public int MasterShellId
        {
            get => _masterShellId;
            set => _masterShellId = value;
        }

        /// <summary>
        /// "-" when there is no master panel or its owner gives no multi-letter code.
        /// </summary>
        [PropertyOrderAttribute(199)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.MultiLetterCode,
            Category = ObjectLibScsLocalizationDictionary.masterDevice)]
        [Markable(ObjectLibScsLocalizationDictionary.MultiLetterCode)]
        public string MultiLetterCode => (MasterPanel?.MainAcadNodeOwner as IMultiLetterCodeProvider)?.MultiLetterCode ?? "-";



        [PropertyOrderAttribute(303)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.MasterShellNumber,
            Category = ObjectLibScsLocalizationDictionary.masterDevice, ReadOnly = true)]
        [Markable(ObjectLibScsLocalizationDictionary.MasterShellNumber)]
        public string MasterShellNumber => (MasterPanel?.MainAcadNodeOwner as IScsShell)?.ShellNumber;

        [PropertyOrderAttribute(304)]
        [UgoProperty]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.MasterPanelId,
            Category = ObjectLibScsLocalizationDictionary.masterDevice, ReadOnly = true)]
        public int MasterPanelId
        {
            get => _masterPanelId;
            set => _masterPanelId = value;
        }

        [UgoProperty]
        [Markable(ObjectLibScsLocalizationDictionary.NumTypeIndex)]
        public int NumTypeIndex
        {
            get => _numTypeIndex;
            set => _numTypeIndex = value;
        }

        /// <summary>
        /// The DefValue of -1 matches the field's starting value.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        public int PanelPortIndex
        {
            get => _panelPortIndex;
            set => _panelPortIndex = value;
        }

        /// <summary>
        /// Shared by all ports; GetExtraLength adds it to every port's extra length in millimetres.
        /// </summary>
        public static double AddCabelLength
        {
            get => _addCabelLength;
            set => _addCabelLength = value;
        }

        /// <summary>
        /// Shared scale applied to CabelLength in SafeCabelLength for every port.
        /// </summary>
        public static double SafeCabelLengthCoef
        {
            get => _safeCabelLengthCoef;
            set => _safeCabelLengthCoef = value;
        }

        public override Enum Image => Images.SCS_PORT_JACK_OK;

        /// <summary>
        /// Taken from MainOwner when it is an area object; PortRoom below instead asks a workplace
        /// owner, so the two can differ.
        /// </summary>
        public RoomContour Room => (MainOwner as IAreaObject)?.GetContour<RoomContour>();

        [PropertyOrderAttribute(101)]
        [PropertyAttribute(Text = ObjectLibScsLocalizationDictionary.Mask,
            Category = PlatformLocalizationDictionary.Data, EditorType = typeof(CaeNumberEditor), ReadOnly = true)]
        public string Mask
        {
            // A database port supplies its own mask; otherwise the mask is built from the mark
            // configuration.
            get
            {
                if (DbPort != null)
                {
                    return DbPort.Mask;
                }

                var sb = new StringBuilder();
                // Each record becomes Prefix<name>Suffix, with records joined by dots, for example
                // "A<X>1.B<Y>2". An empty configuration gives an empty string.
                foreach (var markRec in MarkPortConfig.MarkData)
                {
                    if (sb.Length != 0)
                    {
                        sb.Append(".");
                    }

                    sb.Append(markRec.Prefix);
                    sb.Append("<");
                    // Each record's purpose name is passed through GetNewMarking, so a
                    // workplace-marking name is written out as the workplace mark name.
                    sb.Append(GetNewMarking(markRec.PurposeName));
                    sb.Append(">");
                    sb.Append(markRec.Suffix);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// The mask text is handed to the markable service together with this port, which supplies
        /// the values for the placeholders.
        /// </summary>
        public string MaskPrp => CaeMarkableService.MakeTextForMultipleObject(this, Mask);

        /// <summary>
        /// The private setter means only deserialization or this class replace the list; Load
        /// copies it into MarkPortConfig.
        /// </summary>
        [UgoProperty(ItemType = typeof(ScsMarkRec), PrpType = PropertyType.List)]
        public List<ScsMarkRec> MarkPortRecsForSerialization { get; private set; }

        /// <summary>
        /// Both dictionaries are created empty with the port, and nothing in this class writes to
        /// them.
        /// </summary>
        public Dictionary<string, Dictionary<int, object>> MarkData { get; } = new();
        public Dictionary<int, object> ResultMarkData { get; } = new();

        [UgoProperty]
        [Markable(ObjectLibScsLocalizationDictionary.NumTypeRoomIndex)]
        public int NumTypeRoomIndex
        {
            get => _numTypeRoomIndex;
            set => _numTypeRoomIndex = value;
        }

        /// <summary>
        /// Null unless the node owner is an ScsWorkPlace.
        /// </summary>
        public RoomContour PortRoom => (MainAcadNodeOwner as ScsWorkPlace)?.GetContour<RoomContour>();

        #region IPortSlave Members

        /// <summary>
        /// An empty PortName falls back to PortMark; a null PortName is returned as it stands.
        /// </summary>
        string IPortSlave.SlaveName
        {
            get { return PortName == string.Empty ? PortMark : PortName; }
        }

        string IPortSlave.SlaveDbName
        {
            // Slaves of this type report no database name, only an empty string.
            get { return string.Empty; }
        }

        object IPortSlave.SlaveOwner
        {
            // The port itself is given as its slave owner.
            get { return this; }
        }

        CwColor IPortSlave.TextColor
        {
            // Magenta marks a port with no master, green one that has a master.
            get { return Master == null ? CwColors.Magenta : CwColors.Green; }
        }

        /// <summary>
        /// A port has no child report objects: each call returns a new empty list and ignores the
        /// filters.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        /// <summary>
        /// Starts at 1 and, unlike IsSpec, keeps whatever is assigned.
        /// </summary>
        public double SpecCount
        {
            get => _specCount;
            set => _specCount = value;
        }

        /// <summary>
        /// Always true; assignments are ignored.
        /// </summary>
        public bool IsSpec
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Always 1; assignments are ignored.
        /// </summary>
        int IDbIdProvider.DbId
        {
            get { return 1; }
            set { }
        }

        #endregion

        /// <summary>
        /// Returns the live backing list, not a copy.
        /// </summary>
        IList<IWcPostObject> IScsPort.PostsWay => _postsWay;

        /// <summary>
        /// A thread type is given only for a port owned by a workplace and connected to a master. A
        /// cross owner of the master wins over the cord type; any other cord type gives None.
        /// </summary>
        ScsThreadType IScsPort.GetThreadType()
        {
            if (Master == null)
            {
                return ScsThreadType.None;
            }

            // A port whose owner is not a workplace yields None even when it has a master.
            if (MainAcadNodeOwner is ScsWorkPlace)
            {
                if (Master.MainAcadNodeOwner is ScsBaseCross)
                {
                    return ScsThreadType.WP_SHELL_CROSS;
                }

                // For example, a workplace port whose master is owned by something other than a
                // cross and whose port type is copper yields WP_SHELL_CUPRUM.
                if (PortType.EnvType == CordTypeEnum.Copper)
                {
                    return ScsThreadType.WP_SHELL_CUPRUM;
                }

                if (PortType.EnvType == CordTypeEnum.Optical)
                {
                    return ScsThreadType.WP_SHELL_OPTIC;
                }
            }

            return ScsThreadType.None;
        }

        [Markable(CaeProjectLocalizationDictionary.BuildingIndex)]
        public string BuildingIndex
        {
            get => _buildingIndex;
            set => _buildingIndex = value;
        }

        [Markable(CaeProjectLocalizationDictionary.FloorName)]
        public string RoomFloor
        {
            get => _roomFloor;
            set => _roomFloor = value;
        }

        [Markable(ObjectLibScsLocalizationDictionary.WpMark)]
        public string WpMark => (MainAcadNodeOwner as ScsWorkPlace)?.Mark ?? string.Empty;



        [Markable(WireCommonLocalizationDictionary.RoomName)]
        public string RoomName
        {
            get => _roomName;
            set => _roomName = value;
        }

        [Markable(ObjectLibScsLocalizationDictionary.WpNumFloor)]
        public string WpNumFloorIndex => (MainAcadNodeOwner as ScsWorkPlace)?.NumFloorIndex.ToString() ?? string.Empty;

        [Markable(ObjectLibScsLocalizationDictionary.WpNumRoomIndex)]
        public string WpNumRoomIndex => (MainAcadNodeOwner as ScsWorkPlace)?.NumRoomIndex.ToString() ?? string.Empty;

        [Markable(ObjectLibScsLocalizationDictionary.ParentPortType)]
        public string ParentPortType => (((Item)DbPort)?.Parent as ScsPortObjectDbKit)?.Db?.PortType?.PortType ?? string.Empty;

        [Markable(ObjectLibScsLocalizationDictionary.ParentCableType)]
        public string ParentCableType
        {
            get
            {
                // Empty when there is no database port, its parent is not a socket kit, or the
                // socket has no cable system type.
                return ((((Item)DbPort)?.Parent as ScsPortObjectDbKit)?.Db as DbScsUtpSocket)?.CableSystemType
                           ?.DbName ??
                       string.Empty;
            }
        }

        [Markable(WireCommonLocalizationDictionary.MasterPanelMarkName)]
        public string MasterPanelMark => MasterPanelMarkName;

        /// <summary>
        /// Null, not "X", when there is no master panel, unlike the neighbouring panel marks.
        /// </summary>
        [Markable(WireCommonLocalizationDictionary.MasterPanelIdMark)]
        public string MasterPanelIdMark => MasterPanel?.PanelIndexPrp.ToString();

        [Markable(WireCommonLocalizationDictionary.MasterPanelMarking)]
        public string MasterPanelMarking => MasterPanel?.DesignationMark ?? "X";

        [Markable(WireCommonLocalizationDictionary.MultiLetterCode)]
        public string MasterPanelMultyLetterCode => MasterPanel?.MultiLetterPanelCodeMark ?? "X";

        [Markable(ObjectLibScsLocalizationDictionary.SlotNumber)]
        public string MasterPanelUnitMark => MasterPanel?.SlotMark ?? "X";

        [Markable(ObjectLibScsLocalizationDictionary.SCSLinesType)]
        public string MasterPanelCableType => MasterPanel?.CableSystemMark ?? "X";

        [Markable(ObjectLibScsLocalizationDictionary.ScsPortType)]
        public string MasterPanelPortType => MasterPanel?.PortTypeMark ?? "X";

        /// <summary>
        /// Null when the master is missing or is not a switch panel, so every property built on it
        /// falls back to its default.
        /// </summary>
        private ScsSwitchUtpPanel MasterPanel => Master as ScsSwitchUtpPanel;

        /// <summary>
        /// Returns ParentObject directly.
        /// </summary>
        private IAcadObject GetParentModule()
        {
            return ParentObject;
        }

        /// <summary>
        /// Swaps the workplace marking name for the workplace mark name; any other name passes
        /// through unchanged.
        /// </summary>
        private string GetNewMarking(string name)
        {
            // The name is compared with the WpMarking text in the current localization.
            if (name == LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.WpMarking))
            {
                return LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.WpMark);
            }

            return name;
        }


        /// <summary>
        /// Prefers the parent text of the port's database record; any other case, including a slave
        /// that is not an ScsPort, uses the title of the parent object.
        /// </summary>
        public static string GetPortDbName(IScsPort slavePort)
        {
            // The slave is cast so the database record can be reached; a null DbPort or a null
            // parent falls through to the title.
            var port = slavePort as ScsPort;
            if (port != null)
            {
                if (port.DbPort != null)
                {
                    var par = port.DbPort.Parent;
                    if (par != null)
                    {
                        return par.Text;
                    }
                }
            }

            // The slave is cast to IAcadObject, and the title of its parent object is used.
            return ((IAcadObject)slavePort).ParentObject.TitleName;
        }

        /// <summary>
        /// Without a database port this counts as one object; otherwise it is the inlet cord count
        /// of the port type, with zero or a negative count raised to 1.
        /// </summary>
        public int ObjectsCount
        {
            get
            {
                // Example: an inlet cord count of 2 counts as 2 objects, while 0 counts as 1.
                ScsPortDbKit portDbKit = DbPort;
                if (portDbKit == null)
                {
                    return 1;
                }

                int addPortCount = portDbKit.PortType.InletCordCount;
                return addPortCount > 0 ? addPortCount : 1;
            }
        }
    }
}
