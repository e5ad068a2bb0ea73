/*
 * Models a switch mounted in an electrical cabinet: a cable object whose child sections act as
 * output ports, and which is itself fed by a feeder through a child feeder slave. Marking, note
 * and tooltip strings are built from that feeder, with fixed fallbacks when none is linked. The
 * required phase threads are gathered from downstream objects wired to the switch's own sections,
 * filtered by the cable supply mode, joined with the feeder's phase and cached until cleared.
 * Calculated current is summed recursively over attached objects. The 3D box is sized from the
 * database record and placed by a transform matrix, which is recomputed when the mount type
 * changes. A small component also assigns the default layer to ElCSwitch objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.ObjectMount;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Electrica.Checks;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.ESN.Equipment.Switches;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ObjectMount;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Registers the switch for note and specification tables, maps it to the DbElSwitch database
    /// type and declares its UGO type with the Version constant below.
    /// </summary>
    [NoteTable(Text = ElsLocalizationDictionary.ElectricalCabinet)]
    [SpecTable(Text = ElsLocalizationDictionary.ElectricalCabinet, Category = WireCommonLocalizationDictionary.SimpleCabinets)]
    [SpecTableSb(Text = ElsLocalizationDictionary.ElectricalCabinet, Category = WireCommonLocalizationDictionary.SimpleCabinets)]
    [DbMapType(typeof(DbElSwitch))]
    [UgoType((int)ElDevices.Switch, Version = Version, Text = ElsLocalizationDictionary.ElectricalSwitch)]
    [Prisarix.Reflection.CategoryOrders(PlatformLocalizationDictionary.Markings, 1,
        PlatformLocalizationDictionary.Info, 2)]
    [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
    public sealed class ElSwitch : ScsVerticalCableObject, IElSwitcher, IAcadNode, IRefToDb, IItemContainerOwner, INotifyPropertyChanged,
        I3DObjectView, IComparable, IMarkableObject, IExtensionableObject, IAreaObject, IComplexOwnerProvider, IPortMaster, IFiderObject,
        IWireThreadObject, IElCurrentObject, IPortSlave, IAutoRotateOnInstall, IPlaneMountObject, IElSwitch
    {
        private readonly IAcadNetService _acadNetService;
        private readonly IElSwitchCableSupplyModeService _elSwitchCableSupplyModeService;
        /// <summary>
        /// Reentrancy guard for RequiredPhaseThreads: while it is true, a nested query that loops
        /// back to this switch gets an empty list instead of recursing without end.
        /// </summary>
        private bool _requiredPhaseThreadsAccounted;

        /// <summary>
        /// Passed to the UgoType attribute on the class.
        /// </summary>
        public const int Version = 21;

        [PropertyOrder(190)]
        [UgoProperty]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Spec, Category = PlatformLocalizationDictionary.Info)]
        public override bool IsSpec { get; set; } = true;

        [PropertyAttribute(Text = PlatformLocalizationDictionary.Marking, Category = PlatformLocalizationDictionary.Markings)]
        [PropertyOrder(110)]
        [UgoProperty(DefValue = true)]
        public override bool IsDoMarking { get; set; } = true;

        /// <summary>
        /// Backing field for Label; the Label setter also copies the value into TitleName.
        /// </summary>
        private string _label;

        [PropertyOrder(120)]
        [UgoProperty]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Note, Category = PlatformLocalizationDictionary.Markings)]
        [SpecField(Text = PlatformLocalizationDictionary.Note)]
        public override string Comment { get; set; } = ElsLocalizationDictionary.Switch.GetLocalizedString();

        /// <summary>
        /// Both services are resolved eagerly and ResolveNotNull is used, so construction fails if
        /// either is unregistered. Assigning Label here also sets TitleName. The switch is flagged
        /// as both master and slave because its sections serve ports while the switch itself hangs
        /// off a feeder.
        /// </summary>
        public ElSwitch(IAcadNet net, IContainer container) : base(net, container)
        {
            _acadNetService = container.ResolveNotNull<IAcadNetService>();
            _elSwitchCableSupplyModeService = container.ResolveNotNull<IElSwitchCableSupplyModeService>();
            Label = ElsLocalizationDictionary.Switch.GetLocalizedString();
            IsMaster = true;
            IsSlave = true;
            IsRenamingContent = false;
        }

        /// <summary>
        /// Convenience overload that takes the container from the platform.
        /// </summary>
        public ElSwitch(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        [UgoProperty]
        [PropertyOrder(210)]
        public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();

        /// <summary>
        /// Yields null when DbRef holds some other database type.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DataObject)]
        public DbElSwitch Db => DbRef as DbElSwitch;

        /// <summary>
        /// Also supplies the type reported by DbIdType.
        /// </summary>
        protected override IDbObject EmptyDbRef() => DbElSwitch.EmptyObjRef;

        /// <summary>
        /// Tooltip layout: title, type name, mounting height, then the feeder block from
        /// GetMasterTooltip, which is empty when no feeder is linked.
        /// </summary>
        protected override string GetTooltipString()
        {
            var sb = new StringBuilder();
            sb.AppendLine(TitleName);
            sb.AppendFormat(WireCommonLocalizationDictionary.NameType.GetLocalizedString(), Db.DbName);
            sb.AppendLine();
            sb.AppendFormat(WireCommonLocalizationDictionary.HeightMounting.GetLocalizedString(), MountingHeightMm);
            sb.Append(GetMasterTooltip());
            return sb.ToString();
        }

        /// <summary>
        /// Lists the station (the feeder's main owner), the feeder title and the phase letters. The
        /// letters are appended with no separator, so threads for phases A and C give "AC". Phase
        /// ids other than A, B and C add nothing.
        /// </summary>
        private string GetMasterTooltip()
        {
            var fider = GetFider();

            if (fider == null)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendFormat(ElsLocalizationDictionary.StationTreeElement.GetLocalizedString(), fider.MainOwner.TitleName);
            sb.AppendLine();
            sb.Append(fider.TitleName);
            sb.AppendLine(ElsLocalizationDictionary.connectedToTheNetworkYWithPhase.GetLocalizedString());
            
            foreach (var phaseThread in ((IWireThreadObject)this).RequiredPhaseThreads)
            {
                switch (phaseThread.Phase.Id)
                {
                    case PhaseId.A:
                        sb.Append("A");
                        break;
                    case PhaseId.B:
                        sb.Append("B");
                        break;
                    case PhaseId.C:
                        sb.Append("C");
                        break;
                }
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Falls back to "X" both when there is no feeder and when the feeder's main owner has no
        /// marking interface.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.BoardPosition)]
        [Markable(WireCommonLocalizationDictionary.BoardPosition)]
        public string MarkBoardPosition
        {
            get
            {
                var fider = GetFider();
                var labeledOwner = fider?.MainOwner as ILabeledObject;

                if (labeledOwner == null)
                {
                    return "X";
                }

                return labeledOwner.Marking;
            }
        }

        /// <summary>
        /// "X" when no feeder is linked; otherwise the feeder's group number as stored.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.Group)]
        [Markable(WireCommonLocalizationDictionary.Group)]
        public string MarkGroupNumber
        {
            get
            {
                var fider = GetFider();

                if (fider == null)
                {
                    return "X";
                }

                return fider.GroupNumber;
            }
        }

        /// <summary>
        /// The localized unknown-group text also replaces a feeder whose Label is null.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.FiderName)]
        [Markable(WireCommonLocalizationDictionary.FiderName)]
        public string MarkGroupLabel =>
            GetFider()
                ?.Label ??
            WireCommonLocalizationDictionary.UnknownGroupName
                .GetLocalizedString();

        [NoteField(Text = WireCommonLocalizationDictionary.FiderDescription)]
        [Markable(WireCommonLocalizationDictionary.FiderDescription)]
        public string MarkGroupName =>
            GetFider()
                ?.UserDescription ??
            WireCommonLocalizationDictionary.UnknownGroupName
                .GetLocalizedString();

        /// <summary>
        /// Gives a 1-based position among the feeder's slaves of this exact runtime type. Index 0
        /// becomes "1"; -1, meaning not found, gives the unknown-group text.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.NumberInGroup)]
        [Markable(WireCommonLocalizationDictionary.NumberInGroup)]
        public string NumberInGroup
        {
            get
            {
                var fider = GetFider();

                if (fider == null)
                {
                    return WireCommonLocalizationDictionary.UnknownGroupName.GetLocalizedString();
                }

                var index = fider.GetSlaveTypeIndex(GetType(), this);

                if (index == -1)
                {
                    return WireCommonLocalizationDictionary.UnknownGroupName.GetLocalizedString();
                }

                return (index + 1).ToString();
            }
        }


        /// <summary>
        /// Joins section markings with a bare comma, e.g. "Q1,Q2,Q3". With no sections the result
        /// is empty. The separator is only added once the text is non-empty, so leading empty
        /// markings vanish without leaving commas.
        /// </summary>
        [NoteField(Text = ElsLocalizationDictionary.SwitchSectionsList)]
        [Markable(ElsLocalizationDictionary.ListSwitchSections)]
        public string SwitchSectionsNote
        {
            get
            {
                var sections = GetChildren<ElSwitchSection>();
                var s = string.Empty;
                
                foreach (var section in sections)
                {
                    if (!s.IsEmpty())
                    {
                        s += ",";
                    }
                    
                    s += section.Marking;
                }
                
                return s;
            }
        }
        
        /// <summary>
        /// Database record selector. RefreshProperties.All makes the property grid reread every
        /// property after a change, since the record drives size and current.
        /// </summary>
        [PropertyOrder(101)]
        [UgoProperty]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.DataObject, Category = PlatformLocalizationDictionary.Info,
            HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<BusTypeDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<SwitchDbIdSelector>))]
        [PropPageButton(Icon = Images.Properties_BusType,
            HandlerType = typeof(BusTypeDbIdChangerButtonHandler), Text = PlatformLocalizationDictionary.DataObject)]
        public override int DbId { get; set; }

        public Type DbIdType => this.EmptyDbRef().GetType();

        protected override int GetDbId() => DbId;

        /// <summary>
        /// The icon is chosen by the number of ElSwitchSection children. Any count other than 2 or
        /// 3 uses the plain switch icon.
        /// </summary>
        public override Enum Image
        {
            get
            {
                var slavesCount = GetChildren<ElSwitchSection>().Count;

                switch (slavesCount)
                {
                    case 3:
                        return ElectricaImages.Switch2Section;
                    case 2:
                        return ElectricaImages.Switch3Section;
                    case 1:
                        return ElectricaImages.Switch; //Пока что оставим эту иконку для одного слота.
                    default:
                        return ElectricaImages.Switch;
                }
            }
        }

        /// <summary>
        /// Walks every port on every section and collects the main owner node of each slave. A node
        /// reached through several ports appears more than once; GetCurrent filters such repeats
        /// with its ignore list.
        /// </summary>
        public List<IAcadNode> GetAttachedObjects()
        {
            var sens = new List<IAcadNode>();
            var outPortList = GetChildren<IPort, ElSwitchSection>();

            foreach (var outPort in outPortList)
            {
                foreach (var slave in outPort.Slaves)
                {
                    var node = slave.MainAcadNodeOwner as AcadNode;

                    if (node != null)
                    {
                        sens.Add(node);
                    }
                }
            }

            return sens;
        }

        /// <summary>
        /// Read from the service on every access rather than stored on the switch.
        /// </summary>
        public ElSwitchCableSupplyMode SwitchCableSupplyMode => _elSwitchCableSupplyModeService.SwitchSupplyMode;

        #region IWireThreadObject

        /// <summary>
        /// Cache for RequiredPhaseThreads; null means not yet computed. ClearPhaseThreads resets it
        /// so the next read recomputes.
        /// </summary>
        private List<ElPhaseThread> PhaseThreads { get; set; }

        void IWireThreadObject.ClearPhaseThreads()
        {
            PhaseThreads = null;
        }

        /// <summary>
        /// Returns the cached list when present. Otherwise it needs an ElFider master behind the
        /// feeder slave. It collects phases that downstream objects draw from this switch's
        /// sections, adds the feeder's phase, sorts them and wraps each in a thread tied to the
        /// supplying cable. If there is no feeder, an empty list is returned without caching, so it
        /// is recomputed on the next read.
        /// </summary>
        List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
        {
            get
            {
                var result = new List<ElPhaseThread>();

                if (_requiredPhaseThreadsAccounted)
                {
                    return result;
                }

                try
                {
                    // Set before any early return so that downstream objects querying this switch
                    // during the loop below hit the guard.
                    _requiredPhaseThreadsAccounted = true;

                    if (PhaseThreads != null)
                    {
                        return PhaseThreads;
                    }

                    var fiderSlave = FiderSlave;

                    if (fiderSlave == null)
                    {
                        return result;
                    }

                    var fider = fiderSlave.Master as ElFider;

                    if (fider == null)
                    {
                        return result;
                    }

                    // By default the thread refers to the feeder itself with an empty cable id.
                    // When a cable feeds the switch, the cable's parent and the cable are used
                    // instead.
                    var scsCableSlave = GetChild<ScsCableSlave>();
                    var masterCabelAcId = new GlobalId();
                    var masterCabelNetAcId = fider.AcId;

                    if (scsCableSlave?.Master != null)
                    {
                        masterCabelNetAcId = scsCableSlave.Master.ParentObject.AcId;
                        masterCabelAcId = scsCableSlave.Master.AcId;
                    }

                    // The set removes phases that arrive more than once through different sections
                    // or slaves.
                    var phases = new HashSet<ThreadLabel>();

                    foreach (var section in GetChildren<ElSwitchSection>())
                    {
                        foreach (var slave in section.Slaves)
                        {
                            var sectionThreadObject = slave.ParentObject as IWireThreadObject;

                            if (sectionThreadObject == null)
                            {
                                continue;
                            }

                            // Each downstream object computes its own threads here, which may
                            // recurse back up through this switch.
                            foreach (var phaseThread in sectionThreadObject.RequiredPhaseThreads)
                            {
                                // Если выходная сторона автомата не пуста (в ней есть проводка), то нужно подключить фидер только
                                // к тем фазам автомата, которые подключены к его выходной стороне. Иначе фаза фидера может
                                // быть напрямую соединена с фазой на выходной стороне автомата, минуя его слоты.

                                if (section.AcId != phaseThread.SourceId)
                                {
                                    // Only threads whose source is this very section count;
                                    // threads that pass through from elsewhere are skipped.
                                    continue;
                                }

                                ThreadLabel phaseLabel = default;

                                // Phase ids that have no ThreadLabel are ignored.
                                if (!ThreadLabel.TryGetThread(phaseThread.Phase.Id, out phaseLabel))
                                {
                                    continue;
                                }

                                if (phases.Contains(phaseLabel))
                                {
                                    continue;
                                }

                                // In three-phase supply only A, B and C pass this check; in single
                                // supply every label passes.
                                if (!IsValidThreadForCableSupplySchema(phaseLabel))
                                {
                                    continue;
                                }

                                phases.Add(phaseLabel);
                            }
                        }
                    }

                    // The feeder's own phase is added without the supply-mode filter, so it is
                    // present whenever it is set.
                    if (fider.PhaseVal != ElPhaseEnum.None)
                    {
                        var phase = fider.PhaseVal.GetThreadType();
                        phases.Add(phase);
                    }

                    var phaseList = phases.ToList();
                    // Sorted by ThreadLabel's default ordering so that the output order does not
                    // depend on the order of sections or slaves.
                    phaseList.Sort();

                    foreach (var phase in phaseList)
                    {
                        result.Add(new ElPhaseThread(masterCabelNetAcId, masterCabelAcId, phase));
                    }

                    // Caches the result; later reads return this same list instance until
                    // ClearPhaseThreads is called.
                    PhaseThreads = result;
                }
                finally
                {
                    // Always clears the guard, including after the cached return and after an
                    // exception from the mode check.
                    _requiredPhaseThreadsAccounted = false;
                }

                return result;
            }
        }

        /// <summary>
        /// Any supply mode other than the two handled throws ArgumentOutOfRangeException, which
        /// propagates out of RequiredPhaseThreads.
        /// </summary>
        private bool IsValidThreadForCableSupplySchema(ThreadLabel tLabel)
        {
            var model = SwitchCableSupplyMode;
            switch (model)
            {
                case ElSwitchCableSupplyMode.ThreePhase:
                    return _validThreadsLabelsForThreadCableSupplyMode.Contains(tLabel);
                case ElSwitchCableSupplyMode.Single:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        /// <summary>
        /// Static, so it is one set for all switches; it holds the labels allowed in three-phase
        /// cable supply.
        /// </summary>
        private static HashSet<ThreadLabel>
            _validThreadsLabelsForThreadCableSupplyMode = new HashSet<ThreadLabel>()
            {
                ThreadLabel.A,
                ThreadLabel.B,
                ThreadLabel.C
            };

        /// <summary>
        /// Null when there is no feeder slave child or when its master is not an ElFider.
        /// </summary>
        public ElFider GetFider() => GetChild<ElFiderSlave>()?.Master as ElFider;

        ICaeFider IFiderObject.GetFider() => GetFider();


        /// <summary>
        /// Scans ContentList and returns the first ElFiderSlave found, or null.
        /// </summary>
        private ElFiderSlave FiderSlave
        {
            get
            {
                foreach (var acadObject in ContentList)
                {
                    var slave = acadObject as ElFiderSlave;
                    if (slave != null)
                        return slave;
                }

                return null;
            }
        }

        public List<ElSwitchSection> SwitchSections => GetChildren<ElSwitchSection>();

        /// <summary>
        /// The setter keeps TitleName equal to the label, so tooltips and titles follow renames.
        /// </summary>
        [PropertyOrder(100)]
        [UgoProperty]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.Markings)]
        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public override string Label
        {
            get => _label;
            set
            {
                _label = value;
                TitleName = value;
            }
        }

        /// <summary>
        /// The ports are those owned by the sections, not ports placed directly on the switch.
        /// </summary>
        List<IPort> IPortMaster.PortList => GetChildren<IPort, ElSwitchSection>();

        bool IPortMaster.IsDictate => false;

        bool IPortMaster.IsPortExpandable => true;
        /// <summary>
        /// Not a single-output object: CabelOuts yields one cable out per section.
        /// </summary>
        public override bool IsSingleOut => false;

        /// <summary>
        /// One entry per section, in the order of SwitchSections.
        /// </summary>
        public override List<ScsCableOut> CabelOuts
        {
            get
            {
                var res = new List<ScsCableOut>();
                foreach (var section in SwitchSections)
                {
                    res.Add(section.GetChild<ScsCableOut>());
                }

                return res;
            }
        }


        public override string Category
            => ElsLocalizationDictionary.ElectricalCabinet.GetLocalizedString();

        /// <summary>
        /// Looks only at the first ElFiderSlave in ContentList. It is true only when that slave has
        /// a master.
        /// </summary>
        private bool HasMasterObj
        {
            get
            {
                foreach (var acadObject in ContentList)
                {
                    var slave = acadObject as ElFiderSlave;
                    if (slave != null)
                    {
                        if (slave.Master == null)
                            return false;
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Green when the switch is linked to a feeder, magenta otherwise.
        /// </summary>
        CwColor IPortSlave.TextColor
        {
            get
            {
                if (HasMasterObj)
                    return CwColors.Green;

                return CwColors.Magenta;
            }
        }

        public override Type PersonalUtilityType => typeof(ElSocketUtilitySet);
        public override bool IsCanReplaceObj => true;

        /// <summary>
        /// Persisted with a default of -1; RoomIndex simply forwards to it.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        public int RoomIndexOrder { get; set; }

        public override int RoomIndex
        {
            get => RoomIndexOrder;
            set => RoomIndexOrder = value;
        }

        #region IElCurrentObject

        /// <summary>
        /// Нужно ли проверять этот объект.
        /// </summary>
        public bool IsNominalCurrentCheckable => true;

        /// <summary>
        /// Максимально допустимый ток //Номинальный , действующее значение тока рассчитанное из мощности кВт.
        /// </summary>
        public double NominalCurrent => Db?.DbInom ?? default;

        /// <summary>
        /// Фактический ток, проходящий через объект.
        /// </summary>
        /// <param name="ignoreObjects">
        /// СпикСок объектов, которые должны быть проигнорированны. При вызове данного
        /// метода его следует инициализировать пустым списком.
        /// </param>
        public double GetCurrent(List<IElCurrentObject> ignoreObjects)
        {
            var amperage = 0.0;
            // The switch adds itself before recursing, and the same list is shared across the
            // whole traversal. Each current object is therefore counted once and cycles end. The
            // switch contributes no current of its own; for example, attached loads of 0.5 A and
            // 1.2 A give 1.7.
            ignoreObjects.Add(this);

            foreach (var node in GetAttachedObjects())
            {
                var ec = node as IElCurrentObject;

                if (ec != null && !ignoreObjects.Contains(ec))
                {
                    amperage += ec.GetCurrent(ignoreObjects);
                }
            }

            return amperage;
        }

        /// <summary>
        /// Starts a fresh ignore list on each read and rounds to two decimals, e.g. 1.234 becomes
        /// 1.23.
        /// </summary>
        [PropertyOrder(140)]
        [Prisarix.Reflection.PropertyAttribute(Text = WireCommonLocalizationDictionary.CalculatedCurrent, Category = PlatformLocalizationDictionary.Info)]
        public double CalcCur => Math.Round(GetCurrent(new List<IElCurrentObject>()), 2);

        #endregion 

        /// <summary>
        /// A single box at the local origin, sized by the database width, depth and height. Its
        /// placement comes from the transform below.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            return new List<IViewPart>()
            {
                new BoxViewPart(new Point3d(0.0, 0.0, 0.0),
                    Db.DbWidth, Db.DbDepth, Db.DbHeight, true, 0.0, 0.0, 0.0)
            };
        }

        /// <summary>
        /// The switch requests automatic rotation when installed.
        /// </summary>
        public bool IsAutoRotate => true;

        [UgoProperty]
        [PropertyOrder(200)]
        [PropertyAttribute(Text = CadToolwareLocalizationDictionary.ObjectMount,
            Category = CadToolwareLocalizationDictionary.Adjustment)]
        public ObjectMountType PlaneMountType
        {
            get => _planeMountType;
            set
            {
                // A recalculation happens only for a real change outside deserialization, so a
                // transform loaded from saved data is not overwritten during load.
                bool needToRecalc = !SerializationInProgress && _planeMountType != value;

                _planeMountType = value;

                if (needToRecalc)
                {
                    RecalcTransform();
                }
            }
        }

        /// <summary>
        /// Hands the switch to the mount transform service, built with the horizontal trace
        /// resolver and the net service, which updates its placement for the current mount type.
        /// </summary>
        private void RecalcTransform()
        {
            var resolver = HorizontalTraceResolver;
            var ts = new MountTransformService(resolver, _acadNetService);

            ts.ProcessObject(this);
        }

        private ObjectMountType _planeMountType;

        /// <summary>
        /// The 3D position comes directly from the translation stored in TransformMatrix.
        /// </summary>
        public override Point3d Get3DObjectPosition()
        {
            return new Point3d(TransformMatrix.X, TransformMatrix.Y, TransformMatrix.Z);
        }

        /// <summary>
        /// The stored angle goes through ToRadians before it is returned; the Beta and Gamma
        /// overrides below follow the same pattern.
        /// </summary>
        protected override double Get3DAlphaRotation()
        {
            return TransformMatrix.AlphaAngle.ToRadians();
        }

        protected override double Get3DBetaRotation()
        {
            return TransformMatrix.BetaAngle.ToRadians();
        }

        protected override double Get3DGammaRotation()
        {
            return TransformMatrix.GammaAngle.ToRadians();
        }
    }

    /// <summary>
    /// A registered component that gives new ElCSwitch objects their default layer under the key
    /// "ElCSwitch". The constructor throws when no layer setter is passed.
    /// </summary>
    [Component]
    internal sealed class ElCSwitchDefaultLayerSetter : IDefaultDataSetterT<ElCSwitch>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ElCSwitchDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject([NotNull] ElCSwitch objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "ElCSwitch");
        }
    }
}
