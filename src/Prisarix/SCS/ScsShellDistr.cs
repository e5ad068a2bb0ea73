/*
 * Models a distribution cabinet that holds panels in numbered slots and keeps its content list
 * ordered by object type and slot. Slot occupancy comes only from panels whose SlotNumber is
 * non-zero: LastFreeCellIndex gives the cell after the highest-started panel, IsSlotPosFree tests
 * inclusive range overlap, and changing MarkingType mirrors every placed panel against that index.
 * The same object exposes its panels and children as ports, room-slave data, feeders, spec rows
 * and a bus master. For drawing and building models, PanelOffsetCalculator supplies each panel's
 * transform, and the panel geometry is rotated and moved into the cabinet's frame. Optional
 * behaviour comes from static service hooks, which the members below check for null before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using static Prisarix.ObjectLib.WireCommon._Common.PropertyVisible;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.SCS.Utility;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS
{
    /// <summary>
    /// The UgoType attribute registers the object as the Shell device type and tags it with the
    /// Version constant declared below.
    /// </summary>
    [Serializable]
    [DbMapType(typeof(DbScsShellDistr))]
    [NoteTable(Text = WireCommonLocalizationDictionary.ElectricalShell)]
    [SpecTable(Text = WireCommonLocalizationDictionary.ElectricalShell, Category = WireCommonLocalizationDictionary.Control)]
    [UgoType((int)ScsDevices.Shell, Text = WireCommonLocalizationDictionary.ElectricalShell, Version = Version)]
    public sealed class ScsShellDistr : ScsShell, IStretchObject, IRoomSlave, IPortSlave, IPortMaster, IRoomSlavePortsProvider,
        IContainerMenuItemsProvider, ICaeSubFiderObjects, IFidersShell, IBusDevice, IScsShellDistr, IMultiLetterCodeProvider
    {
        /// <summary>
        /// Resolved once in the constructor. GeneratePanelModelObjects uses it to build a
        /// replacement model for a panel that generates no model objects of its own.
        /// </summary>
        private readonly IElementModelCreator _elementModelCreator;
        public static IShellSchemaGenerator SchemaGenerator;
        /// <summary>
        /// Static, so every instance shares it. When it is null, the context menu has no items and
        /// AddConnectionGroup does nothing.
        /// </summary>
        public static IShellGroupCreator GroupDefaultValueSetter;
        /// <summary>
        /// Static and shared. When it is null, highlighting returns its argument unchanged, room
        /// text is green and the room-slave port list is empty.
        /// </summary>
        public static IAppShellResolver ShellResolver;
        /// <summary>
        /// Backing field for MarkingType. It is written only through the property setter, which
        /// also renumbers the slots.
        /// </summary>
        private ScsMarkingType _markingType;

        public const int Version = 22;

        [SpecField(Text = PlatformLocalizationDictionary.Description)]
        DbScsShellDistr IScsShellDistr.Db => DbRef as DbScsShellDistr;

        /// <summary>
        /// Supplies the shared empty database record used when no real one is attached.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbScsShellDistr.EmptyObjRef;
        }

        #region Serializable Properties

        [UgoProperty(DefValue = false)]
        [Property(Text = PlatformLocalizationDictionary.DrawPosition, Category = PlatformLocalizationDictionary.Drawing)]
        [PropertyOrder(102)]
        public override bool IsDoMarking { get; set; } = true;

        private bool _isStretchPrp = true;
        /// <summary>
        /// Also serves as the value read through NumberInFloorMark.
        /// </summary>
        [UgoProperty(DefValue = "0")]
        [Property(Text = WireCommonLocalizationDictionary.DesignationPFE, Category = PlatformLocalizationDictionary.Drawing)]
        [Markable(WireCommonLocalizationDictionary.DesignationPFE)]
        public override string ShellNumber { get; set; } = "0";

        #endregion

        /// <summary>
        /// Fixes the cabinet's role as a port slave rather than a master and turns off renaming of
        /// content. The container must provide an IElementModelCreator, or ResolveNotNull fails.
        /// </summary>
        public ScsShellDistr(IAcadNet net, IContainer container) : base(net, container)
        {
            IsRenamingContent = false;
            IsMaster = false;
            IsSlave = true;
            _elementModelCreator = container.ResolveNotNull<IElementModelCreator>();
        }

        /// <summary>
        /// The view is not redrawn while the object is being deserialized. The base handler still
        /// runs in both cases.
        /// </summary>
        public override void OnObjectStructChanged()
        {
            if (!SerializationInProgress)
                UpdateView(false);

            base.OnObjectStructChanged();
        }


        /// <summary>
        /// Uses the platform-wide container, so it needs the same IElementModelCreator registration
        /// as the main constructor.
        /// </summary>
        public ScsShellDistr(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        public string ShellDbName => Db.DbName;

        /// <summary>
        /// Builds a localized header from the label and database name, then one line per panel
        /// title. For panels "A" and "B" the result is header + "\n" + "A\n" + "B\n".
        /// </summary>
        protected override string GetTooltipString()
        {
            string mess =
                string.Format(WireCommonLocalizationDictionary.ElectricalShellInTree.GetLocalizedString(), Label, Db.DbName) + "\n";

            return PanelList.Aggregate(mess, (current, panel) => current + (panel.TitleName + "\n"));
        }

        protected override string ContentNameDefault => WireCommonLocalizationDictionary.PanelList.GetLocalizedString();

        /// <summary>
        /// Slot 0 marks an unplaced panel and is ignored. With no placed panels the result is 1.
        /// Otherwise it is the start plus size of the panel with the highest SlotNumber, so a panel
        /// at slot 3 with size 2 gives 5.
        /// </summary>
        public int LastFreeCellIndex
        {
            get
            {
                List<IScsPanel> arrangedPanels = PanelList.Where(p => p.SlotNumber != 0).ToList();
                if (arrangedPanels.IsEmpty())
                    return 1;

                var lastPanel = arrangedPanels.Aggregate((first, second) => first.SlotNumber > second.SlotNumber ? first : second);
                return lastPanel.SlotNumber + lastPanel.SlotSize;
            }
        }

        /// <summary>
        /// Positions below 1 are never free, and anything at or past LastFreeCellIndex always is.
        /// In between, a position is taken when another panel starts exactly there or its inclusive
        /// range overlaps pos..pos+size-1. The excluding panel is skipped so a panel can be tested
        /// against the others while it is being moved.
        /// </summary>
        public bool IsSlotPosFree(int pos, int size, IScsPanel excluding = null)
        {
            if (pos < 1)
                return false;

            if (pos >= LastFreeCellIndex)
                return true;

            var arrangedPanels = GetChildren<IScsPanel>().Where(p => p.SlotNumber != 0).ToList();
            if (arrangedPanels.FirstOrDefault(p => p != excluding && p.SlotNumber == pos) != null)
                return false;

            return arrangedPanels.FirstOrDefault(panel =>
            {
                if (panel == excluding)
                    return false;

                var pan_start = panel.SlotNumber;
                var pan_size = panel.SlotSize;
                var pan_end = pan_start + pan_size - 1;
                var new_end = pos + size - 1;

                // Example: a panel at 3 with size 2 covers cells 3 to 4. Asking for pos 4 with
                // size 1 overlaps it, so the result is false.
                if (pan_end < pos)
                    return false;

                if (pan_start > new_end)
                    return false;

                return true;
            }) == null;
        }

        /// <summary>
        /// Content is first sorted by Priority in descending order, so panels come before joints,
        /// canals and other objects. The new panel is then inserted before the first panel whose
        /// slot is at or after its own for UpDown, or at or before for DownUp. Otherwise it goes
        /// before the first non-panel entry, or at the end. Every path saves the object.
        /// </summary>
        public void InsertScsPanel(IScsPanel panel)
        {
            CollectionUtills.InsertionSort(ContentList, (o1, o2) => Priority(o2) - Priority(o1));
            for (int i = 0; i < ContentList.Count; i++)
            {
                var panelEx = ContentList[i] as IScsPanel;

                var slotNumber = panelEx?.SlotNumber;
                // SlotNumber is nullable here, and a comparison with null is false. Non-panel
                // entries are therefore caught only by the null check below.
                if (MarkingType is ScsMarkingType.UpDown && slotNumber >= panel.SlotNumber
                    || MarkingType is ScsMarkingType.DownUp && slotNumber <= panel.SlotNumber)
                {
                    ContentList.Insert(i, panel);
                    SaveMe();
                    return;
                }

                if (panelEx == null)
                {
                    ContentList.Insert(i, panel);
                    SaveMe();
                    return;
                }
            }

            ContentList.Add(panel);
            SaveMe();
        }

        /// <summary>
        /// Ranks used as the sort key in InsertScsPanel; a higher value sorts earlier.
        /// </summary>
        private static int Priority(IAcadObject acadObject)
        {
            switch (acadObject)
            {
                case IScsPanel: return 4;
                case IVerticalStructObjectJoint: return 3;
                case IScsCanal: return 2;
                default: return 1;
            }
        }

        public IReadOnlyList<IScsPanel> PanelList => GetChildren<IScsPanel>();

        /// <summary>
        /// Each direct panel is followed immediately by its InnerPanels, which keeps the
        /// parent-then-children order.
        /// </summary>
        public IReadOnlyList<IScsPanel> RecursivePanelList
        {
            get
            {
                var resultList = new List<IScsPanel>();
                foreach (var item in PanelList)
                {
                    resultList.Add(item);
                    resultList.AddRange(item.InnerPanels);
                }

                return resultList;
            }
        }

        /// <summary>
        /// Assigning the current value does nothing. Any real change renumbers all placed panels at
        /// once.
        /// </summary>
        [PropertyOrder(211)]
        [UgoProperty(DefValue = ScsMarkingType.UpDown)]
        [Property(Text = WireCommonLocalizationDictionary.NumberingDirection)]
        public ScsMarkingType MarkingType
        {
            get => _markingType;
            set
            {
                if (value == _markingType) return;
                _markingType = value;
                RemarkUnits();
            }
        }

        /// <summary>
        /// LastFreeCellIndex is read once before the loop, so moving panels does not shift the
        /// reference point. Each placed panel gets that index minus its SlotEndNumber, which
        /// reverses the slot order. Unplaced panels keep slot 0.
        /// </summary>
        private void RemarkUnits()
        {
            int firstBus = LastFreeCellIndex;
            foreach (IScsPanel panel in ContentList.OfType<IScsPanel>().Where(x => x.SlotNumber != 0))
            {
                panel.SetSlotDirect(firstBus - panel.SlotEndNumber);
            }
        }

        public string DescriptionName => Label;

        /// <summary>
        /// In the tree, children can be added to the cabinet, but it cannot be removed, moved up or
        /// down, or replaced.
        /// </summary>
        public override bool IsCanAddToObj => true;

        public override bool IsCanRemoveObj => false;

        public override bool IsCanUpObj => false;

        public override bool IsCanDownObj => false;

        public override bool IsCanReplaceObj => false;

        public override Enum Image
        {
            get { return Prisarix.ObjectLib.WireCommon.Db.Images.ElectrShell; }
        }

        public ConnectHighlightInfo GetHighlightShellInfo(IAcadObject activePanel, ConnectHighlightInfo hlArg)
        {
            return ShellResolver != null ? ShellResolver.GetHighlightShellInfo(activePanel, hlArg, this) : hlArg;
        }

        #region Implementation of IPort

        string IPortSlave.SlaveName => TitleName;

        string IPortSlave.SlaveDbName => Db.DbName;

        object IPortSlave.SlaveOwner => this;

        #endregion

        #region Implementation of IRoomSlave

        string IRoomSlave.Category => WireCommonLocalizationDictionary.Fiders.GetLocalizedString();

        /// <summary>
        /// The room index is always -1, and assignments are ignored.
        /// </summary>
        int IRoomSlave.RoomIndex { get => -1; set { } }

        CwColor IPortSlave.TextColor => ShellResolver != null ? ShellResolver.RoomTextColor(this) : CwColors.Green;

        #endregion

        #region Implementation of IPortMaster

        /// <summary>
        /// Only panels flagged ShowPanelInConnectionSevice appear as ports.
        /// </summary>
        List<IPort> IPortMaster.PortList => PanelList
                                                .Where(panel => panel.ShowPanelInConnectionSevice)
                                                .Select(panel => panel as IPort)
                                                .ToList();

        /// <summary>
        /// The cabinet is declared the dictating master with a fixed port list.
        /// </summary>
        bool IPortMaster.IsDictate => true;

        bool IPortMaster.IsPortExpandable => false;

        List<IAcadObject> IRoomSlavePortsProvider.Ports => ShellResolver == null ? new List<IAcadObject>() : ShellResolver.RoomSlavePorts(this);

        /// <summary>
        /// Starts from the base report objects and adds the panels that pass the spec filter.
        /// </summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var result = base.GetChildReportObjects(specFiltersInfo);
            result.AddRange(PanelList.Where(specFiltersInfo.ShowObject));
            return result;
        }

        #endregion

        public override Type PersonalUtilityType => typeof(ScsShellUtilitySet);

        private void AddConnectionGroup()
        {
            GroupDefaultValueSetter?.AddConnectionGroup(this);
        }

        /// <summary>
        /// A cabinet without a group creator offers no menu items. Otherwise it offers one item
        /// that runs AddConnectionGroup.
        /// </summary>
        List<ContextMenuCommandItem> IContainerMenuItemsProvider.GetMenuItems()
        {
            var result = new List<ContextMenuCommandItem>();
            if (GroupDefaultValueSetter == null) return result;

            var addConnectionGroup = new ContextMenuCommandItem("_addConnectionGroup",
                WireCommonLocalizationDictionary.ElectricalConnectionGroup.GetLocalizedString())
            {
                DisplayStyle = ItemDisplayStyle.TextAndImage,
                Image = Prisarix.CAE.Images.CaeGroup,
                ClickDelegate = eventArgs => AddConnectionGroup()
            };

            result.Add(addConnectionGroup);
            return result;
        }

        /// <summary>
        /// A missing Db, or a width or depth under 50, reports 0. For example, a width of 40 gives
        /// 0 and a width of 600 gives 600.
        /// </summary>
        double IStretchObject.StretchSizeX => Db == null || Db.DbWidth < 50 ? 0 : Db.DbWidth;

        double IStretchObject.StretchSizeY => Db == null || Db.DbDepth < 50 ? 0 : Db.DbDepth;

        [UgoProperty(DefValue = true)]
        [Obsolete]
        public bool IsStretchPrp
        {
            get => _isStretchPrp;
            set => _isStretchPrp = value;
        }

        [PropertyOrder(198)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.IsUseCommonMultiLetterCode, Category = PlatformLocalizationDictionary.Drawing)]
        public bool IsOwnMultiLetterCode { get; set; }

        /// <summary>
        /// The property grid shows this field depending on IsOwnMultiLetterCode.
        /// </summary>
        [PropertyOrder(199)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(IsOwnMultiLetterCode))]
        [Property(Text = WireCommonLocalizationDictionary.MultipleLatinLetterLatin, Category = PlatformLocalizationDictionary.Drawing)]
        [Markable(WireCommonLocalizationDictionary.MultipleLatinLetterLatin)]
        public override string MultiLetterCode { get; set; }

        /// <summary>
        /// Reads come from ShellNumber while writes go to the base property. The value read back
        /// therefore follows ShellNumber.
        /// </summary>
        public override string NumberInFloorMark
        {
            get { return ShellNumber; }
            set
            {
                base.NumberInFloorMark = value;
            }
        }

        #region Реализация интерфейса IFidersShell

        /// <summary>
        /// Collects the feeders of the direct children that implement ICaeSubFiderObjects, in child
        /// order.
        /// </summary>
        List<ICaeFider> ICaeSubFiderObjects.Fiders
        {
            get
            {
                IEnumerable<ICaeSubFiderObjects> subFiderObjects = GetChildren<ICaeSubFiderObjects>();
                var resultList = new List<ICaeFider>();
                foreach (ICaeSubFiderObjects item in subFiderObjects)
                {
                    resultList.AddRange(item.Fiders);
                }
                return resultList;
            }
        }

        List<IFiderObject> ICaeSubFiderObjects.FiderObjects
        {
            get
            {
                IEnumerable<ICaeSubFiderObjects> subFiderObjects = GetChildren<ICaeSubFiderObjects>();
                var resultList = new List<IFiderObject>();
                foreach (ICaeSubFiderObjects item in subFiderObjects)
                {
                    resultList.AddRange(item.FiderObjects);
                }
                return resultList;
            }
        }

        /// <summary>
        /// The cabinet reports itself as a main shell, not a sub-board.
        /// </summary>
        bool IFidersShell.IsMainShell => true;
        bool IFidersShell.IsSubBoard => false;

        void IFidersShell.RenumberGroups(string prefix)
        {
        }

        List<IPort> IFidersShell.ShellFilling => GetChildren<IPort>(typeof(ICaeSubFiderObjects));

        /// <summary>
        /// It has no input feeders, and both the full feeder list and the outgoing feeder list come
        /// from the children's feeders.
        /// </summary>
        List<ICaeFider> IFidersShell.InputFiders => new List<ICaeFider>();

        List<ICaeFider> IFidersShell.AllFiders => ((ICaeSubFiderObjects)this).Fiders;

        List<ICaeFider> IFidersShell.OutFiders => ((ICaeSubFiderObjects)this).Fiders;

        /// <summary>
        /// No upstream voltage drop is added, and the upstream resistance is a default result.
        /// </summary>
        double IFidersShell.GetUpWireDeltaU(ICaeFider inFider) => 0;

        UpperSystemRResult IFidersShell.GetUpperSystemR()
        {
            return new UpperSystemRResult();
        }

        #endregion

        #region Implementation of IMasterDeviceNumberProvider, IBusDevice

        /// <summary>
        /// The cabinet is a bus master whose number is its Label, and it accepts a connection with
        /// any device.
        /// </summary>
        public string MasterDeviceNumber => Label;

        public bool IsMasterDevice => true;

        public bool IsCanConnectWith(IBusDevice device)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// With no Db there is no default graphic. Otherwise the graphic is a single box of the
        /// record's width, depth and height, placed at half its height above the origin.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            return Db == null
                ? new List<IViewPart>()
                : new List<IViewPart> { new BoxViewPart(new Point3d(0, 0, Db.DbHeight / 2), Db.DbWidth, Db.DbDepth, Db.DbHeight, true) };
        }


        #region Implementation of IManyModelsProvider

        /// <summary>
        /// Panels that PanelOffsetCalculator cannot position are skipped. For the rest, the
        /// transform is split into an origin and axes, and the axes are turned into three rotation
        /// angles. Each view part is rotated first and then moved, so it turns about its own origin
        /// before it is placed.
        /// </summary>
        protected override List<IViewPart> GetAdditionalGraphics()
        {
            var viewParts = new List<IViewPart>();
            var helper = new PanelOffsetCalculator(this);
            Point3d basePoint = default, axisX = default, axisY = default, axisZ = default;
            foreach (var panel in PanelList)
            {
                if (!helper.TryGetPanelPosition(panel, out Matrix3d transformMatrix))
                    continue;

                transformMatrix.GetCoordinateSystem(ref basePoint, ref axisX, ref axisY, ref axisZ);

                var rotation = AlphaBetaGamaRotation.ConvertFromAxis(axisX, axisY, axisZ);
                foreach (var viewPart in panel.Get3DView())
                {
                    viewPart.Rotate(rotation.Alpha, rotation.Beta, rotation.Gamma);
                    viewPart.Move(basePoint.X, basePoint.Y, basePoint.Z);
                    viewParts.Add(viewPart);
                }
            }

            return viewParts;
        }


        /// <summary>
        /// Base objects come first, followed by the objects generated from the panels.
        /// </summary>
        public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var result = base.GenerateModelObjects(context);
            result.AddRange(GeneratePanelModelObjects());
            return result;
        }

        /// <summary>
        /// The cabinet frame is a rotation about Z by the angle between the X axis and the UGO
        /// direction. Its base point is AreaPosition raised by MountingHeightMm. Only children that
        /// are positioned panels contribute, and their models are generated with a null context.
        /// </summary>
        private IEnumerable<IBuildingModelObject> GeneratePanelModelObjects()
        {
            var helper = new PanelOffsetCalculator(this);
            List<IBuildingModelObject> resultList = new List<IBuildingModelObject>();
            var shellBasePoint = AreaPosition;
            var shellBaseDelta = new Point3d(0, 0, MountingHeightMm);
            var angle = MathUtils.AngleBetweenVectors(Point3d.AxeX, GetUgoRotation(), Point3d.AxeZ);
            var shellTransformMatrix = Matrix3d.CreateRotation(angle, Point3d.AxeZ);
            Point3d origin = default, axisX = default, axisY = default, axisZ = default;
            foreach (var gen in GetChildren<IBuildingModelObjectProvider>())
            {
                if (gen is IScsPanel panel && helper.TryGetPanelPosition(panel, out Matrix3d panelTransform))
                {
                    var innerElements = gen.GenerateModelObjects(null);

                    // When a panel produces nothing, a replacement is built from the panel's own
                    // transform and added directly. It does not pass through the cabinet rotation
                    // and offset applied below.
                    if (innerElements.Count == 0)
                    {
                        if (!(gen is AcadObject acadObj))
                            continue;

                        var replacer = _elementModelCreator.CreateInnerElement(acadObj, panelTransform);
                        if (replacer != null)
                            resultList.Add(replacer);
                    }

                    // The cabinet rotation is combined with the panel transform, so elements pick
                    // up both. The axes taken from the combined matrix become every element's
                    // orientation.
                    var rotateMatrix = shellTransformMatrix * panelTransform;
                    rotateMatrix.GetCoordinateSystem(ref origin, ref axisX, ref axisY, ref axisZ);

                    foreach (var innerElement in innerElements)
                    {
                        // An element whose local centre is the origin ends up at AreaPosition
                        // raised by MountingHeightMm, shifted by the combined matrix's
                        // translation.
                        innerElement.Center = shellBasePoint + shellBaseDelta + innerElement.Center * rotateMatrix;
                        innerElement.AxisX = axisX;
                        innerElement.AxisY = axisY;
                        innerElement.AxisZ = axisZ;
                    }

                    resultList.AddRange(innerElements);
                }
            }

            return resultList;
        }

        #endregion

        IDbObject IBusDevice.Db => Db;
    }
}
