/*
 * Models an electrical enclosure that is bound to a DbElBox record. ElBox groups child ElFider
 * objects, renumbers their groups and names their cable outputs, and exposes those outputs as
 * ports. It computes phase threads through the linked feeder and caches them in PhaseThreads until
 * ClearPhaseThreads is called. It finds its TE object by walking feeder slaves, using a visited
 * list to stop at loops. It draws a box view from the record's dimensions. The file also holds a
 * consumable casing type, two type selectors for the DbId editors, and a component that creates a
 * default layer for ElFrequenceTransformerBox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.CAE.Db.DbObjects;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using IPort = Prisarix.CAE.IPort;
using I3DObjectView = Prisarix.Acad.I3DObjectView;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Electrica
{
    /// <summary>
    /// щит/панель
    /// </summary>
    [DbMapType(typeof(DbElBox))]
    [SpecTable(Text = ElsLocalizationDictionary.Box, Category = ElsLocalizationDictionary.Box)]
    [SpecTableSb(Text = ElsLocalizationDictionary.Box, Category = ElsLocalizationDictionary.Box)]
    [UgoType(3058, Text = ElsLocalizationDictionary.BoxUgo, Version = ElBox.Version)]
    [EvosProductInstanceAttribute(typeof(SimpleDbProductInstancePublisher))]
    public sealed class ElBox : ScsVerticalCableObject,
                                IElBox, IFiderBus, IPortMaster, IWireThreadObject, IFiderObject, ITeInfoMark, IPortSlave, IAdditionalCableObject, IComposeRenumberDevice
    {
        /// <summary>
        /// Passed to the UgoType attribute on the class, so the attribute and any code reading
        /// ElBox.Version share this one value.
        /// </summary>
        public const int Version = 18;

        /// <summary>
        /// Resolved from the container in the constructor; RequiredPhaseThreads uses it to append
        /// earthing threads after the phase threads.
        /// </summary>
        private readonly IElEarthingService _elEarthingService;
        #region keys

        /// <summary>
        /// Null when DbRef is not a DbElBox. Image and GetGraphicDefaultViewParts check for that,
        /// but ToString, the tooltip and the IElBox members dereference it directly.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Type)]
        public DbElBox Db => DbRef as DbElBox;

        /// <summary>
        /// DbIdType takes its runtime type from this empty reference, so the id editor and the
        /// record type stay in step.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbElBox.EmptyObjRef;
        }

        #endregion

        /// <summary>
        /// Null PhaseThreads means the threads are not yet computed. Label is assigned through its
        /// setter so that TitleName gets the same localized text.
        /// </summary>
        public ElBox(IAcadNet net, IContainer container) : base(net, container)
        {
            PhaseThreads = null;
            Label = ElsLocalizationDictionary.ENCLOSURE.GetLocalizedString();
            IsSlave = true;
            _elEarthingService = container.Resolve<IElEarthingService>();
        }

        /// <summary>
        /// Resolves the container from the platform and then runs the main constructor.
        /// </summary>
        public ElBox(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        [PropertyOrder(190)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.LeaveInSpecification, Category = PlatformLocalizationDictionary.Common)]
        public override bool IsSpec { get; set; } = true;

        [PropertyOrder(120)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.PropLabel, Category = PlatformLocalizationDictionary.Note)]
        [SpecField(Text = PlatformLocalizationDictionary.PropLabel)]
        public override string Comment { get; set; } = ElsLocalizationDictionary.ENCLOSURE.GetLocalizedString();

        /// <summary>
        /// Backing field for Label. The constructor assigns Label again so that TitleName is
        /// synchronized with this value.
        /// </summary>
        private string _label = ElsLocalizationDictionary.ENCLOSURE.GetLocalizedString();
        [Property(Text = PlatformLocalizationDictionary.Label, Category = PlatformLocalizationDictionary.Note)]
        [NoteField(Text = WireCommonLocalizationDictionary.PropNoteTitleBoxPanelTitlePage)]
        [SpecField(Text = PlatformLocalizationDictionary.Label)]
        [PropertyOrder(100)]
        [UgoProperty]
        public override string Label
        {
            get => _label;
            // Every assignment also overwrites TitleName, which the tooltip shows, so changing
            // TitleName on its own is undone by the next Label set.
            set
            {
                _label = value;
                TitleName = value;
            }
        }


        [Property(Text = PlatformLocalizationDictionary.InsertTeNumber, Category = PlatformLocalizationDictionary.Note)]
        [PropertyOrder(110)]
        [UgoProperty(DefValue = true)]
        public override bool IsDoMarking { get; set; } = true;

        /// <summary>
        /// The getter always returns true and the setter discards the value, so stored values have
        /// no effect.
        /// </summary>
        [UgoProperty]
        public bool IsAutoMark
        {
            get { return true; }
            set { }
        }

        [PropertyOrder(111)]
        [UgoProperty]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<BusTypeDbIdChangerButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ElBoxDbIdSekector>))]
        [NotEditableId]
        [PropPageButton(Text = PlatformLocalizationDictionary.Type, HandlerType = typeof(BusTypeDbIdChangerButtonHandler), Icon = Images.ObjectSelector32)]
        [Property(Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.Common, HasResetMenuItem = true, ReadOnly = false)]
        public override int DbId { get; set; }


        public Type DbIdType => EmptyDbRef().GetType();

        /// <summary>
        /// Hands the base class the id held in DbId.
        /// </summary>
        protected override int GetDbId()
        {
            return DbId;
        }

        [PropertyOrder(130)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EarthingMode, Category = PlatformLocalizationDictionary.Common)]
        public EarthingObjectMode EartingMode { get; set; }

        /// <summary>
        /// Builds the box title line, the record name and the mounting height, then appends the
        /// feeder part. Db must be non-null here.
        /// </summary>
        protected override string GetTooltipString()
        {
            var builder = new StringBuilder();

            builder.AppendFormat(ElsLocalizationDictionary.BoxTooltip.GetLocalizedString(), TitleName);
            builder.AppendLine();

            builder.AppendFormat(WireCommonLocalizationDictionary.DbName.GetLocalizedString(), Db.DbName);
            builder.AppendLine();
            builder.AppendFormat(WireCommonLocalizationDictionary.DbHBuilder.GetLocalizedString(), MountingHeightMm);

            builder.Append(GetMasterTooltip());

            return builder.ToString();
        }

        /// <summary>
        /// Returns an empty string when no feeder is linked. Otherwise returns a newline, the
        /// formatted line naming the feeder's main owner, a newline and the feeder's own title.
        /// </summary>
        private string GetMasterTooltip()
        {
            var master = GetFider();
            if (master == null)
            {
                return string.Empty;
            }

            return "\n" + string.Format(ElsLocalizationDictionary.TooltipSlaveMaster.GetLocalizedString(), master.MainOwner.TitleName) + "\n" + master.TitleName;
        }

        public override string ToString()
        {
            return Db.DbName;
        }

        /// <summary>
        /// Keeps one counter per feeder type. For example, children Backed, Shell, Backed,
        /// Attachment with prefix "Q" get the numbers 1, Q1, 2 and 1. Feeders of any other type
        /// keep their GroupNumber, but they still get GroupDefName and their cable names rewritten.
        /// </summary>
        public void RenumberGroups(string prefix)
        {
            int backNumber = 0;
            int attacmentNumber = 0;
            int shellNumber = 0;

            IEnumerable<ElFider> elFiders = GetChildren<ElFider>();

            foreach (ElFider item in elFiders)
            {
                item.GroupDefName = ElsLocalizationDictionary.FiderOutNum.GetLocalizedString();
                switch (item.FiderType)
                {
                    case FiderTypeEnum.Backed:
                        backNumber++;
                        item.GroupNumber = backNumber.ToString();
                        break;

                    case FiderTypeEnum.Shell:
                        shellNumber++;
                        item.GroupNumber = prefix + shellNumber.ToString();
                        break;

                    case FiderTypeEnum.Attachment:
                        attacmentNumber++;
                        item.GroupNumber = attacmentNumber.ToString();
                        break;

                    default:
                        break;
                }


                // Done after the group number is set, so the virtual out and slave names are
                // formatted from the feeder's DescriptionName at that point.
                var scsCableOut = item.GetChild<ScsCableOut>();
                if (scsCableOut != null)
                {
                    scsCableOut.TitleName = string.Format(WireCommonLocalizationDictionary.ScsCableVirtualOutName.GetLocalizedString(), item.DescriptionName);
                }
                var scsCableSlave = item.GetChild<ScsCableSlave>();
                if (scsCableSlave != null)
                {
                    scsCableSlave.TitleName = string.Format(WireCommonLocalizationDictionary.ScsCableVirtualSlaveName.GetLocalizedString(), item.DescriptionName);
                }
            }
        }

        public override bool IsCanAddToObj
        {
            get
            {
                return true;
            }
        }

        public override bool IsCanReplaceObj
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// An empty prefix numbers shell groups plainly as 1, 2 and so on, the same as
        /// RenumberStructureElements.
        /// </summary>
        public void RenumberShellGroups()
        {
            RenumberGroups(string.Empty);
        }

        public void RenumberStructureElements()
        {
            RenumberGroups(string.Empty);
        }

        public override string Category => LocalizationManager.Localize(ElsLocalizationDictionary.Box);

        /// <summary>
        /// Builds a new list on every call, holding the ScsCableOut of each child feeder that has
        /// one. Feeders without an out are skipped. This is the same set that CabelOuts returns.
        /// </summary>
        List<CAE.IPort> IPortMaster.PortList
        {
            get
            {
                var ports = new List<CAE.IPort>();
                foreach (ElFider item in GetChildren<ElFider>())
                {
                    var scsCableOut = item.GetChild<ScsCableOut>();
                    if (scsCableOut != null) { ports.Add(scsCableOut); }
                }

                return ports;
            }
        }

        bool IPortMaster.IsDictate { get { return false; } }

        public override bool IsSingleOut { get { return false; } }

        /// <summary>
        /// Same collection as PortList, typed as ScsCableOut and rebuilt on each read.
        /// </summary>
        public override List<ScsCableOut> CabelOuts
        {
            get
            {
                var list = new List<ScsCableOut>();
                foreach (ElFider item in GetChildren<ElFider>())
                {
                    var scsCableOut = item.GetChild<ScsCableOut>();
                    if (scsCableOut != null) { list.Add(scsCableOut); }
                }

                return list;
            }
        }

        [PropertyOrder(180)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.Phases, Category = PlatformLocalizationDictionary.Common)]
        public ElPhaseEnum PhaseVal { get; set; }
        /// <summary>
        /// Cache for RequiredPhaseThreads. Null means the threads are not yet computed.
        /// </summary>
        private List<ElPhaseThread> PhaseThreads { get; set; }

        /// <summary>
        /// The getter does not notice changes to PhaseVal, EartingMode or the feeder link, so it
        /// must be cleared after such changes to force a rebuild.
        /// </summary>
        void IWireThreadObject.ClearPhaseThreads()
        {
            PhaseThreads = null;
        }
        List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
        {
            get
            {
                // A cached list is returned as is, even if the inputs have changed since it was
                // built.
                if (PhaseThreads != null) { return PhaseThreads; }
                var fider = GetFider();

                // With no linked feeder, an empty list is returned and is not cached, so the next
                // read tries again.
                if (fider == null) { return new List<ElPhaseThread>(); }
                GlobalId parentId = fider.AcId;
                var idSlave = new GlobalId();

                // When this box's own ScsCableSlave has a master, the threads are keyed to that
                // master and to the master's parent instead of the feeder. Otherwise idSlave stays
                // a default GlobalId.
                var scsCableSlave = GetChild<ScsCableSlave>();
                if (scsCableSlave?.Master != null)
                {
                    idSlave = scsCableSlave.Master.AcId;
                    parentId = scsCableSlave.Master.ParentObject.AcId;
                }

                var res = new List<ElPhaseThread>();
                // ABC yields three threads A, B and C. Any other value yields the single thread
                // that the converter maps it to.
                if (PhaseVal == ElPhaseEnum.ABC)
                {
                    res.Add(new ElPhaseThread(parentId, idSlave, ThreadLabel.A));
                    res.Add(new ElPhaseThread(parentId, idSlave, ThreadLabel.B));
                    res.Add(new ElPhaseThread(parentId, idSlave, ThreadLabel.C));
                }
                else
                {
                    res.Add(new ElPhaseThread(parentId, idSlave, ThreadTypeConverter.GetThreadType(PhaseVal)));
                }

                // Receives the phase thread count, for example 3 for ABC or 1 for a single phase,
                // together with the earthing mode. Every label it returns becomes one more thread.
                var waresPe = _elEarthingService.GetThreadEarth(res.Count, EartingMode, true);
                foreach (ThreadLabel label in waresPe)
                {
                    res.Add(new ElPhaseThread(parentId, idSlave, label));
                }

                PhaseThreads = res;
                return res;
            }
        }

        bool IPortMaster.IsPortExpandable
        {
            get { return true; }
        }

        /// <summary>
        /// Follows the ElFiderSlave child to its master. Returns null if there is no slave child,
        /// the slave has no master, or the master is not an ElFider.
        /// </summary>
        public ElFider GetFider()
        {
            return GetChild<ElFiderSlave>()?.Master as ElFider;
        }

        ICaeFider IFiderObject.GetFider()
        {
            return GetFider();
        }

        /// <summary>
        /// A null record or the Tap appointment selects the icon for a box with devices, and every
        /// other case selects the plain box icon.
        /// </summary>
        public override Enum Image
        {
            get
            {
                if (Db == null || Db.BoxAppointment == ElBoxAppointment.Tap)
                {
                    return ElectricaImages.BoxWithAparats;
                }
                else
                {
                    return ElectricaImages.Box;
                }
            }
        }

        /// <summary>
        /// Black means there is no feeder slave child, green means the slave is linked to a master,
        /// and magenta means the slave exists but is unlinked.
        /// </summary>
        CwColor IPortSlave.TextColor
        {
            get
            {
                var fiderSlave = GetChild<ElFiderSlave>();
                if (fiderSlave == null)
                {
                    return CwColors.Black;
                }
                if (fiderSlave.Master != null)
                {
                    return CwColors.Green;
                }

                return CwColors.Magenta;
            }
        }

        string IElBox.DbName => Db.DbName;
        /// <summary>
        /// Returns the record name, the same value as DbName.
        /// </summary>
        string IElBox.NkuName => Db.DbName;

        string IElBox.DbSeries => Db.DbSeries;

        /// <summary>
        /// The marking is the Label text, which is also kept in TitleName.
        /// </summary>
        string IElBox.Marking => Label;

        string IElBox.BoxFiderType => string.Empty;

        string IElBox.BoxFiderIn => string.Empty;

        /// <summary>
        /// Uses the first child feeder only, and within it its ScsCableOut. The loop returns on its
        /// first iteration, so the result is the main node owner of the first slave. It is null
        /// when there is no feeder, no out or no slaves.
        /// </summary>
        public IAcadObject TeSubSlave
        {
            get
            {
                IPort scsCableBoardSlave = GetChild<ElFider>()?.GetChild<ScsCableOut>();

                if (scsCableBoardSlave != null)
                {
                    foreach (IPortSlave masterPortsSlaf in scsCableBoardSlave.Slaves)
                    {
                        return masterPortsSlaf.MainAcadNodeOwner;
                    }
                }

                return null;
            }
        }

        [Markable(WireCommonLocalizationDictionary.TeNumberFull)]
        public string TePosition
        {
            // Each read starts a fresh visited list; the setter discards values.
            get => GetTePosition(new List<ITeInfoMark>());
            set { }
        }

        /// <summary>
        /// Returns the loop text if this object was already visited, "X" when no TE object is
        /// found, the Marking of a labeled object, and otherwise the object's TitleName.
        /// </summary>
        public string GetTePosition(List<ITeInfoMark> list)
        {
            if (list.Contains(this))
            {
                return ElsLocalizationDictionary.TePositionLoop.GetLocalizedString();
            }
            var acadObject = ((ITeInfoMark)this).GetTeObject(list);
            if (acadObject == null)
            {
                return "X";
            }
            if (acadObject is ILabeledObject labeled)
            {
                return labeled.Marking;
            }

            return acadObject.TitleName;
        }

        /// <summary>
        /// Adds itself to the shared visited list before following TeSubSlave. It recurses with the
        /// same list when the next object is also an ITeInfoMark. For a chain A to B to A, A and B
        /// are added, and B's call finds A already listed and returns null instead of recursing
        /// without end.
        /// </summary>
        IAcadObject ITeInfoMark.GetTeObject(List<ITeInfoMark> list)
        {
            if (list.Contains(this))
            {
                return null;
            }
            else
            {
                list.Add(this);
            }

            var teObj = TeSubSlave;
            if (teObj == null) { return null; }
            if (teObj is ITeInfoMark acadObjectTe)
            {
                return acadObjectTe.GetTeObject(list);
            }
            return teObj;
        }

        #region work with TE

        /// <summary>
        /// Written from outside through the interface; the three Te properties below format it.
        /// </summary>
        string ITeInfoMark.TePositionNumber { get => _tePositionNumber; set => _tePositionNumber = value; }
        private string _tePositionNumber = string.Empty;

        [Markable(WireCommonLocalizationDictionary.TeNumberSimple)]
        public string TeNumber
        {
            get
            {
                // An empty number is shown as "1", while the dot and dash forms below show nothing
                // for it.
                if (string.IsNullOrEmpty(_tePositionNumber)) { return "1"; }
                return _tePositionNumber;
            }
        }

        [Markable(WireCommonLocalizationDictionary.TeNumberDot)]
        public string TeNumberPoint
        {
            get
            {
                // For example, number "3" gives ".3" here and "-3" in TeNumberDash.
                if (string.IsNullOrEmpty(_tePositionNumber)) { return string.Empty; }

                return "." + _tePositionNumber;
            }
        }

        [Markable(WireCommonLocalizationDictionary.TeNumberDash)]
        public string TeNumberDash
        {
            get
            {
                if (string.IsNullOrEmpty(_tePositionNumber)) { return string.Empty; }

                return "-" + _tePositionNumber;
            }
        }
        #endregion

        /// <summary>
        /// Stored value, where -1 means no additional length is set. The UgoProperty default
        /// matches this sentinel.
        /// </summary>
        [UgoProperty(DefValue = -1d)]
        private double AdditionalCableLen { get; set; } = -1d;

        [Property(Text = ElsLocalizationDictionary.PropUseAddCable, Category = PlatformLocalizationDictionary.Data,
                   TypeConverter = typeof(AddLengthConverter), HasResetMenuItem = true)]
        public double? AdditionalCableLength
        {
            get
            {
                if (AdditionalCableLen < 0)
                {
                    return null;
                }

                return AdditionalCableLen;
            }
            // Null resets to the sentinel, and negative values are ignored. For example, setting
            // 2.5 stores 2.5, a later -1 leaves 2.5, and null makes the getter return null.
            set
            {
                if (!value.HasValue)
                {
                    AdditionalCableLen = -1d;
                    return;
                }

                if (value.Value < 0)
                {
                    return;
                }

                AdditionalCableLen = value.Value;
            }
        }
        /// <summary>
        /// Returns an empty list when there is no record or any dimension is zero.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            List<IViewPart> result = new List<IViewPart>();
            if (Db == null)
            {
                return result;
            }

            double boxWidht = Db.DbWidth;
            double boxHight = Db.DbHeight;
            double boxDepht = Db.DbDepth;

            // double.Epsilon is the smallest positive double, so these checks hold only for an
            // exact zero. Negative dimensions pass through.
            const double ep = double.Epsilon;
            if (Math.Abs(boxWidht) < ep ||
                Math.Abs(boxHight) < ep ||
                Math.Abs(boxDepht) < ep)
            {
                return result;
            }

            // The centre is placed at half the height so the box rests on z = 0. For example, a
            // height of 600 puts the centre at z = 300.
            result.Add(new BoxViewPart(new Point3d(0, 0, boxHight / 2), boxWidht, boxDepht, boxHight));
            return result;
        }
    }

    /// <summary>
    /// The DbId type converter on ElBox uses this selector to choose the DbElBox record type.
    /// </summary>
    public class ElBoxDbIdSekector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return DbElBox.EmptyObjRef.GetType();
        }
    }

    /// <summary>
    /// футляр под ТТ
    /// </summary>
    [DbMapType(typeof(DbElCasing))]
    [SpecTable(Text = ElsLocalizationDictionary.Casing, Category = WireCommonLocalizationDictionary.Consumable)]
    public sealed class ElCasing : RefToDbObject, IDbSpecificationObject
    {
        #region keys

        /// <summary>
        /// Null when DbRef is not a DbElCasing. ToString dereferences it without a check.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Type)]
        public DbElCasing Db => DbRef as DbElCasing;

        protected override IDbObject EmptyDbRef()
        {
            return DbElCasing.EmptyObjRef;
        }

        #endregion

        /// <summary>
        /// -1 is both the initial value and the UgoProperty default.
        /// </summary>
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ElCasingDbIdSelector>))]
        [UgoProperty(DefValue = -1)]
        [Property(Text = PlatformLocalizationDictionary.Type, Category = PlatformLocalizationDictionary.Common,
                  ReadOnly = false, HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [PropPageButton(Text = PlatformLocalizationDictionary.Type, HandlerType = typeof(DbIdEditorButtonHandler), Icon = Images.ObjectSelector32)]
        public int DbId { get; set; } = -1;

        /// <summary>
        /// Quantity reported in the specification, with a default of 1.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Count)]
        public double SpecCount { get; set; } = 1;


        #region IDbSpecificationObject

        /// <summary>
        /// A casing reports no child objects, so an empty list is returned on every call.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new();
        }

        /// <summary>
        /// Always included in the specification; the setter discards values.
        /// </summary>
        public bool IsSpec
        {
            get { return true; }
            set { }
        }

        public Type DbIdType => EmptyDbRef().GetType();

        protected override int GetDbId()
        {
            return DbId;
        }

        #endregion
        public override string ToString()
        {
            return Db.DbName;
        }

    }

    /// <summary>
    /// Supplies the DbElCasing record type to the casing's DbId type converter.
    /// </summary>
    public class ElCasingDbIdSelector : IObjectTypeSelector
    {

        public Type SelectType()
        {
            return DbElCasing.EmptyObjRef.GetType();
        }
    }

    /// <summary>
    /// Registered as a component and run as the default-data setter for ElFrequenceTransformerBox
    /// objects.
    /// </summary>
    [Component]
    internal sealed class ElFrequenceTransformerBoxDefaultLayerSetter : IDefaultDataSetterT<ElFrequenceTransformerBox>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ElFrequenceTransformerBoxDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // Throws if the layer setter is null, so SetupObject can use the field without checks.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ElFrequenceTransformerBox objToSetup)
        {
            // Creates the fixed layer name on the object's paper id. The object must already have
            // an AcId.
            _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "ElFrequenceTransformerBox");
        }
    }
}
