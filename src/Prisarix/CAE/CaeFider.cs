/*
 * Models a switchboard feeder that can be an entry, output or section line; its type, phase and
 * group number drive its name, label and the titles of its child outgoing and slave cables. As a
 * port master it links boards, consumers and other feeders through ElFiderSlave objects and its
 * SlaveList. The branch depends on FiderType: entry feeders attach cables to their ScsCableOut,
 * while other feeders attach fider slaves. Load calculation starts at GetSupplyCalcObjects, and
 * the calculator hands results back through SetCalculationData and SetSectionCalculationData. When
 * a board or consumer offers several candidate feeders, a modal tree dialog on the dialog stack
 * lets the user choose one.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Et;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using static Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet.PropertyReadOnly.PropertyReadOnly;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Design;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

using Prisarix.Electrica;
using Prisarix.Electrica.Reports.ShellReport;

namespace Prisarix.CAE
{
    [UgoType(3097, Text = "CaeFider", Version = CaeFider.Version)]
    public class CaeFider : AcadData,ICableSupplyObject, INotifyPropertyChanged, I3DObjectView, IMarkableObject, IExtensionableObject, IFiderSlave, ISectionSlave, BrineRiaDoMarkingProvider, IAcadMasterSlaveObject, ILabeledObject, IPowerCalcObject, ICaeFider, IConnNetObject, IElSupplyObject, IFiderTypeProvider, IFiderPort, IPortSlave, IPortMaster, IPort
    {
        #region Ctors

        /// <summary>
        /// Serialization version passed to the UgoType attribute on the class.
        /// </summary>
        public const int Version = 7;

        /// <summary>
        /// Stack on which the tree selection dialogs are shown when a board or consumer has several
        /// candidate feeders.
        /// </summary>
        private readonly IDialogStack _dialogStack;

        /// <summary>
        /// Supplies extra calculation objects for entry feeders and lists a board's output feeders
        /// for highlighting.
        /// </summary>
        private readonly IShellBusBuilder _shellBusBuilder;

        /// <summary>
        /// Raw feeder type carrying the UgoProperty mark; set it through FiderType when the
        /// description and group numbering must follow the change.
        /// </summary>
        [UgoProperty]
        public FiderTypeEnum FiderTypeDwgProp { get; set; } = FiderTypeEnum.Output;

        [UgoProperty]
        public string GroupDefName { get; set; } = string.Empty;

        /// <summary>
        /// Full load results; returned for the EMERGENCY mode and stored by SetCalculationData.
        /// </summary>
        private PowerCalculationItems _calculationData;
        /// <summary>
        /// Section load results; returned for the NORMAL mode and stored by
        /// SetSectionCalculationData.
        /// </summary>
        private PowerCalculationItems _sectionCalculationData;
        private string _groupNumber;
        /// <summary>
        /// While true, every read of Label replaces the stored label with GroupFiderName.
        /// </summary>
        private bool _isDoMarking = true;
        private string _label = string.Empty;
        private ElPhaseEnum _phaseVal;
        private ElGroupNet _fiderGroupNet;

        [PropertyOrder(124)]
        [UgoProperty]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.UserDescription, Category = PlatformLocalizationDictionary.CategoryBehavior)]
        public string UserDescription { get; set; } = string.Empty;

        public ScsElKzResult KzResistUp { get; } = new ScsElKzResult();

        /// <summary>
        /// Main constructor. All three services are required, and a null one throws before any
        /// field is assigned. The feeder starts as a master and not a slave, with no cached supply
        /// chain and the generic localized feeder description.
        /// </summary>
        public CaeFider(IAcadNet net, IShellBusBuilder shellBusBuilder, IDialogStack dialogStack) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(shellBusBuilder, nameof(shellBusBuilder));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            _dialogStack = dialogStack;
            _shellBusBuilder = shellBusBuilder;
            SupplyFidersCache = null;

            DescriptionName = WireCommonLocalizationDictionary.CaeFider.GetLocalizedString<WireCommonLocalizationDictionary>();

            IsMaster = true;
            IsSlave = false;

            IsRenamingContent = false;
        }

        /// <summary>
        /// Convenience constructor that resolves the bus builder and the dialog stack from the
        /// platform container.
        /// </summary>
        public CaeFider(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IShellBusBuilder>(),
                                             CwPlatform.ResolveNotNull<IDialogStack>()) { }

        #endregion

        #region ISchemaTextObject Members

        /// <summary>
        /// Tree caption joins the label with the group and device info that derived feeders supply;
        /// assignments are ignored.
        /// </summary>
        [UsedImplicitly] public override String TreeText { get { return Label + GroupInfo + DevicesInfo; } set { } }

        public override string ToString()
        {
            return this.TitleName;
        }

        /// <summary>
        /// Display name built from a type tag, then a phase tag, then ContentName. Example: an
        /// entry feeder on a three-phase supply gives "[ IN: 3P] " plus ContentName, and a
        /// one-phase output feeder gives "[OUT: 1P] ". Values assigned to the setter are discarded.
        /// </summary>
        [PropertyOrder(100)]
        public string Name
        {
            get
            {
                var calcStr = new StringBuilder();

                switch (this.FiderType)
                {
                    case FiderTypeEnum.Entry:
                        calcStr.Append("[ IN: ");
                        break;
                    case FiderTypeEnum.Output:
                        calcStr.Append("[OUT: ");
                        break;
                    case FiderTypeEnum.Section:
                        calcStr.Append("[SEC: ");
                        break;
                }
                switch (this.PhaseCount)
                {
                    case PhaseCountEnum.OnePhase:
                        calcStr.Append("1P] ");
                        break;
                    case PhaseCountEnum.ThreePhase:
                        calcStr.Append("3P] ");
                        break;
                }

                return calcStr + ContentName;
            }
            set { }
        }

        /// <summary>
        /// Empty here; derived feeders append their own content to Name through this.
        /// </summary>
        protected virtual string ContentName
        {
            get { return string.Empty; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setting the type also sets DescriptionName to the localized input or section name; an
        /// output feeder keeps its current description. It then asks the owning board to renumber
        /// its groups and raises a change for the rectangle image.
        /// </summary>
        [PropertyOrder(110)]
        [PropertyAttribute(Text = WireCommonLocalizationDictionary.FiderType,
            Category = PlatformLocalizationDictionary.CategoryBehavior,
            Application = new[] { ApplicationTypeEnum.Electrica })]
        public FiderTypeEnum FiderType
        {
            get { return this.FiderTypeDwgProp; }
            set
            {
                this.FiderTypeDwgProp = value;
                if (FiderType == FiderTypeEnum.Entry)
                {
                    DescriptionName = WireCommonLocalizationDictionary.FiderInputName.GetLocalizedString<WireCommonLocalizationDictionary>();
                }
                if (FiderType == FiderTypeEnum.Section)
                {
                    DescriptionName = WireCommonLocalizationDictionary.SectionName.GetLocalizedString<WireCommonLocalizationDictionary>();
                }
                // Does nothing when the main owner is not a feeder shell.
                RenameParentFiders();
                NotifyPropertyChanged(nameof(Prisarix.Platform.PlatformIfaces.IRectPropertyItem.RectImage));
            }
        }

        /// <summary>
        /// Alias of TitleName, exposed to notes and shell reports.
        /// </summary>
        [UgoProperty]
        [NoteField(Text = WireCommonLocalizationDictionary.DescriptionName)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.DescriptionName)]
        public string DescriptionName
        {
            get { return TitleName; }
            set { TitleName = value; }
        }
        
        [PropertyOrder(123)]
        [UgoProperty]
        public EarthingModeEnum EarthingMode { get; set; } = default;

        /// <summary>
        /// Hidden, read-only number. Each assignment copies the value into FiderNumber and rebuilds
        /// the description and the cable titles.
        /// </summary>
        [PropertyOrder(121)]
        [UgoProperty]
        [PropertyAttribute(Text = WireCommonLocalizationDictionary.FiderNumber,
            Category = PlatformLocalizationDictionary.CategoryBehavior, ReadOnly = true,
            Application = new[] { ApplicationTypeEnum.Electrica }, Visible = false)]
        public string GroupNumber
        {
            get { return _groupNumber; }
            set
            {
                FiderNumber = value;
                _groupNumber = value;
                UpdateDescription();
            }
        }

        /// <summary>
        /// Rebuilds DescriptionName as Label plus GroupInfo and retitles the child cables with it;
        /// nothing happens while serialization is in progress. The outgoing cable gets the
        /// input-cable format on entry feeders and the output-cable format otherwise. The slave
        /// cable always gets the connection format. Ends with a change notice for the rectangle
        /// title.
        /// </summary>
        private void UpdateDescription()
        {
            if (SerializationInProgress)
            {
                return;
            }

            DescriptionName = Label + GroupInfo;
            var cabelOut = GetChild<ScsCableOut>();
            var cabelSlave = GetChild<ScsCableSlave>();

            if (cabelOut != null)
            {
                cabelOut.TitleName = string.Format(IsInputFider()
                    ? WireCommonLocalizationDictionary.Fider_CableIn_DescrF.GetLocalizedString<WireCommonLocalizationDictionary>()
                    : WireCommonLocalizationDictionary.Fider_CableOut_DescrF.GetLocalizedString<WireCommonLocalizationDictionary>(),
                    DescriptionName);
            }
            if (cabelSlave != null)
            {
                cabelSlave.TitleName = string.Format(
                    WireCommonLocalizationDictionary.CableConnection_DescrF.GetLocalizedString<WireCommonLocalizationDictionary>(), DescriptionName);
            }
            NotifyPropertyChanged(nameof(Prisarix.Platform.PlatformIfaces.IRectPropertyItem.RectTitle));
        }

        /// <summary>
        /// Toggling automatic marking rebuilds the description, so the label's new source shows in
        /// it at once.
        /// </summary>
        [PropertyOrder(123)]
        [UgoProperty(DefValue = true)]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.FiderDoMarking ,Category = PlatformLocalizationDictionary.CategoryBehavior)]
        public bool IsDoMarking
        {
            get { return _isDoMarking; }
            set
            {
                _isDoMarking = value;
                UpdateDescription();
            }
        }

        /// <summary>
        /// While automatic marking is on, every read overwrites the stored label with
        /// GroupFiderName. A manually entered label is therefore lost as soon as marking is
        /// switched back on and the label is read. While marking is off, the last assigned value is
        /// returned. Setting the label rebuilds the description.
        /// </summary>
        [PropertyOrder(122)]
        [UgoProperty]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.FiderLabel ,Category =PlatformLocalizationDictionary.CategoryBehavior)]
        [ElShellReportField(Text = WireCommonLocalizationDictionary.GroupFiderMarking)]
        [NoteField(Text = WireCommonLocalizationDictionary.GroupFiderMarking)]
        [DynamicPropertyReadOnly(typeof (IsDoAutomaticMarking))]
        public string Label
        {
            get
            {
                if (_isDoMarking)
                {
                    _label = GroupFiderName;
                }
                return _label;
            }
            set
            {
                _label = value;
                UpdateDescription();
            }
        }

        /// <summary>
        /// Derived from PhaseVal through ElPhase.GetPhaseCount; hidden and read-only.
        /// </summary>
        [PropertyOrder(190)]
        [PropertyAttribute(Text = WireCommonLocalizationDictionary.PhaseCountEnum,
            Category = PlatformLocalizationDictionary.CategoryBehavior, ReadOnly = true, Visible = false)]
        public PhaseCountEnum PhaseCount { get { return ElPhase.GetPhaseCount(PhaseVal);} }

        /// <summary>
        /// Supply phase, with its choices provided by PhaseValValuesConverter.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(121)]
        [PropertyAttribute(Text = WireCommonLocalizationDictionary.PowerSupply,
            Category = PlatformLocalizationDictionary.CategoryBehavior)]
        [TypeConverter(typeof (PhaseValValuesConverter))]
        public ElPhaseEnum PhaseVal
        {
            get { return _phaseVal; }
            set
            {
                _phaseVal = value;
                // The self-assignment reruns the GroupNumber setter, which re-syncs FiderNumber
                // and rebuilds the description and cable titles after the phase change.
                GroupNumber = GroupNumber;
                NotifyPropertyChanged(nameof(this.PhaseVal));
            }
        }

        /// <summary>
        /// Automatic label: the localized group format filled with GroupNumber; derived feeders may
        /// override it.
        /// </summary>
        public virtual string GroupFiderName
        {
            get { return string.Format(WireCommonLocalizationDictionary.MarkableGroupFiderFormat.GetLocalizedString<WireCommonLocalizationDictionary>(), GroupNumber); }
        }

        /// <summary>
        /// Empty here; overrides add group text to TreeText and to the description.
        /// </summary>
        public virtual string GroupInfo
        {
            get { return string.Empty; }
        }

        public virtual string DevicesInfo
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Kept equal to GroupNumber by that property's setter; also exposed as a markable value.
        /// </summary>
        [NoteField(Text = WireCommonLocalizationDictionary.FiderNumber)]
        [MarkableAttribute(WireCommonLocalizationDictionary.FiderNumberMarkable)]
        public string FiderNumber { get; set; }

        [NoteField(Text = WireCommonLocalizationDictionary.FiderOwnerName)]
        public string FiderOwnerName
        {
            // Reads MainOwner.TitleName directly, for use in notes.
            get { return this.MainOwner.TitleName; }
        }

        /// <summary>
        /// Group net returned by BuildConnNet; assigning it raises RebuildConnNet so listeners
        /// rebuild their connections.
        /// </summary>
        public ElGroupNet FiderGroupNet
        {
            get
            {
                return _fiderGroupNet;
            }
            set
            {
                _fiderGroupNet = value;
                OnRebuildConnNet();
            }
        }

        public virtual bool HasSafeElement
        {
            get { return true; }
        }

        public virtual IElSupplyObject SupplyObject
        {
            get { return null; }
        }

        /// <summary>
        /// Returns a new empty list here; derived feeders return their device chain.
        /// </summary>
        public virtual ICollection<CaeFiderDeviceData> GetChainSegments()
        {
            return new List<CaeFiderDeviceData>();
        }

        #endregion

        /// <summary>
        /// Feeder supplying this one: the master of the ElFiderSlave child that GetChild returns,
        /// if that master is a CaeFider. Null when there is no such child or when its master is of
        /// another type.
        /// </summary>
        public ICaeFider GetFider()
        {
            return GetChild<ElFiderSlave>()?.Master as CaeFider;
        }

        #region ICable

        /// <summary>
        /// The feeder reports a single outgoing cable and a single slave cable; the two lists below
        /// return whatever children of those types exist.
        /// </summary>
        bool ICableSupplyObject.IsSingleOut
        {
            get { return true; }
        }

        bool ICableSupplyObject.IsSingleSlave
        {
            get { return true; }
        }

        List<ScsCableOut> ICableSupplyObject.CabelOuts
        {
            get
            {
                return GetChildren<ScsCableOut>();
            }
        }

        List<ScsCableSlave> ICableSupplyObject.CabelSlaves
        {
            get { return GetChildren<ScsCableSlave>(); }
        }

        #endregion

        public bool IsTrainMaster
        {
            get { return true; }
        }

        /// <summary>
        /// Every cable id maps to this feeder itself.
        /// </summary>
        public IAcadObject GetCabelInDevice(GlobalId cabelId)
        {
            return this;
        }

        ///<summary>Создание электрических соединений</summary>
        EtConnGroupNet IConnNetObject.BuildConnNet()
        {
            return FiderGroupNet;
        }

        ///<summary>Событие перестройки цепей в (этой) группе соединений </summary>
        public event EventHandler<EventArgs> RebuildConnNet;

        /// <summary>
        /// Raised by the FiderGroupNet setter; it can also be called directly to make listeners
        /// rebuild.
        /// </summary>
        public void OnRebuildConnNet()
        {
            RebuildConnNet?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The marking is taken from the main owner when that owner is a labeled object, otherwise
        /// it is empty; assigning it throws.
        /// </summary>
        string ILabeledObject.Marking
        {
            get
            {
                var labeledObject = this.MainOwner as ILabeledObject;
                if (labeledObject == null) return string.Empty;
                return labeledObject.Marking;
            }
            set { throw new Exception("CaeFider ILabeledObject.PositionMarking.set"); }
        }

        /// <summary>
        /// Always reports marking as enabled and ignores assignments, independent of the feeder's
        /// own IsDoMarking.
        /// </summary>
        bool ILabeledObject.IsDoMarking
        {
            get { return true; }
            set { }
        }

        string ILabeledObject.Comment { get; set; }

        /// <summary>
        /// A feeder whose node owner is a feeder shell collects consumers from its own port slaves.
        /// Any other feeder collects them from the slaves of its outgoing cable. Without that
        /// cable, an empty list is returned before ProcessConsumers runs.
        /// </summary>
        List<IConsumerData> IElSupplyObject.GetConsumerData()
        {
            var consumerData = new List<IConsumerData>();
			if (IsMasterFider)
            {
                consumerData.AddRange(GetConsumerData(this));
            }
            else
            {
                var cableIn = GetChild<ScsCableOut>();
                if (cableIn == null) return consumerData;
                consumerData.AddRange(GetConsumerData(cableIn));
            }
            ProcessConsumers(consumerData);
            return consumerData;
        }

        /// <summary>
        /// Only slaves owned by a CaeConsumer contribute; slaves with other owners, such as
        /// feeders, are ignored.
        /// </summary>
        private List<IConsumerData> GetConsumerData(IPort port)
        {
            var consumerData = new List<IConsumerData>();
            foreach (var slave in port.Slaves)
            {
                var consumer = slave.SlaveOwner as CaeConsumer;
                if (consumer != null)
                {
                    consumerData.AddRange(consumer.GetConsumerData());
                }
            }
            return consumerData;
        }

        ///<summary>Позволяет дополнительно изменить данные о потребителе. Например поставить вывод группы в соотвествии с
        /// коэффициентом использования этой группы под нагрузкой</summary>
        protected virtual void ProcessConsumers(List<IConsumerData> consumers)
        { }

        ///<summary>Является ли этот объект вводным фидером (Истина, что бы не было нулевых ссылок)</summary>
        private bool IsMasterFider
        {
            get
            {
                // True exactly when the main node owner is a feeder shell; GetSupplySlaveFiders
                // makes the same test inline.
                if (MainAcadNodeOwner is IFidersShell) return true;
                return false;
            }
        }

        #region IPowerCalcObject Members

        /// <summary>Является ли фидер объектом подлежащим расчету нагрузок</summary>
        public bool IsPowerCalculate { get; set; }

        /// <summary>
        /// Gathers the objects whose loads this feeder's calculation covers. First come the output
        /// slave feeders, then the child feeders, then, for entry feeders only, the objects from
        /// the bus builder. Unlike GetShellSupplyFiders, nothing is deduplicated here.
        /// </summary>
        IReadOnlyList<IElSupplyObject> IElSupplyObject.GetSupplyCalcObjects(bool isAlert)
        {
            var slaveFiders = new List<IElSupplyObject>();
            slaveFiders.AddRange(GetSupplySlaveFiders());
            slaveFiders.AddRange(GetSupplyChildFiders());
            if (FiderType == FiderTypeEnum.Entry)
            {
                slaveFiders.AddRange(_shellBusBuilder.GetSupplyCalcObjects(isAlert, this));
            }
            return slaveFiders;
        }

        /// <summary>
        /// Only output feeders have slave feeders; entry and section feeders return an empty list.
        /// A board-level feeder reads its own port slaves, and any other feeder reads the slaves of
        /// its outgoing cable. In both cases only owners that are CaeFider are kept.
        /// </summary>
        protected List<IElSupplyObject> GetSupplySlaveFiders()
        {
            var dependFiders = new List<IElSupplyObject>();
            if (FiderType != FiderTypeEnum.Output)
            {
                return dependFiders;
            }

            if (MainAcadNodeOwner is IFidersShell)
            {
                foreach (CaeFider caeFider in ((IPort)this).Slaves.Select(s => s.SlaveOwner).OfType<CaeFider>())
                {
                    dependFiders.Add(caeFider);
                }
            }
            else
            {
                var cableOut = GetChild<ScsCableOut>();
                if (cableOut == null) return dependFiders;
                dependFiders.AddRange(((IPort)cableOut).Slaves.Select(slave => slave.SlaveOwner).OfType<CaeFider>());
            }
            return dependFiders;
        }

        /// <summary>
        /// Starts from the list that GetChildren&lt;IElSupplyObject, CaeFider&gt; returns. It then
        /// adds the CaeFider children of each IFiderMaster child, skipping section feeders.
        /// </summary>
        protected IReadOnlyList<IElSupplyObject> GetSupplyChildFiders()
        {
            var childFiders = GetChildren<IElSupplyObject, CaeFider>();
            var masterList = GetChildren<IAcadObject>(typeof (IFiderMaster));
            foreach (var master in masterList)
            {
                var caeFiders = master.GetChildren<CaeFider>();
                foreach (var caeFider in caeFiders.Where(
                    caeFider => caeFider.FiderType != FiderTypeEnum.Section))
                {
                    childFiders.Add(caeFider);
                }
            }
            return childFiders;
        }

        /// <summary>
        /// Child feeders plus, for entry feeders, any bus builder objects not already present,
        /// narrowed to ICaeFider. Slave feeders are not included. Example: children A and B with
        /// bus objects B and C give A, B, C.
        /// </summary>
        public List<ICaeFider> GetShellSupplyFiders(bool isAlert)
        {
            var supplyList = GetSupplyChildFiders().ToList();
            if (FiderType == FiderTypeEnum.Entry)
            {
                foreach (var supplyObject in _shellBusBuilder.GetSupplyCalcObjects(isAlert, this))
                {
                    if (!supplyList.Contains(supplyObject)) supplyList.Add(supplyObject);
                }
            }
            return supplyList.OfType<ICaeFider>().ToList();
        }

        [PropertyAttribute(Text = CaeProjectLocalizationDictionary.PowerCalculation, Category = CaeProjectLocalizationDictionary.Electrica, Application = new[] { ApplicationTypeEnum.Electrica })]
        [ElShellReportField(Text = CaeProjectLocalizationDictionary.PowerCalculation)]
        public IScsPwCalcResult CalcResult { get { return GetChild<ScsCableOut>()?.CalcResult; } }

        /// <summary>
        /// Marks the outgoing cable as modified if the feeder has one.
        /// </summary>
        public void CalcResultModify()
        {
            GetChild<ScsCableOut>()?.Modify();
        }

        #region Источник запитки по напряжению

        /// <summary>
        /// A parent with a custom voltage makes the calculator use the lowered voltages below.
        /// </summary>
        bool IElSupplyObject.UseLowerU
        {
            get {
                if (ParentObject is ICustomVoltage) { return true; }
                return false;
            }
        }
        /// <summary>
        /// Phase voltage of the custom-voltage parent. One-phase feeders use the value unchanged,
        /// and three-phase feeders divide it by the square root of three; for example, 400 gives
        /// about 230.9. Zero when there is no such parent or the phase count matches neither case.
        /// </summary>
        double IElSupplyObject.LowerU1F
        {
            get {
                if (ParentObject is ICustomVoltage voltage)
                {
                    switch (PhaseCount)
                    {
                        case PhaseCountEnum.OnePhase:
                            return voltage.VoltageValue;
                        case PhaseCountEnum.ThreePhase:
                            return voltage.VoltageValue / Math.Sqrt(3);
                        default:
                            break;
                    }
                }
                return 0; //не будем использовать эти параметры 
            }
        }

        /// <summary>
        /// Line voltage taken unchanged from the custom-voltage parent; zero otherwise.
        /// </summary>
        double IElSupplyObject.LowerU3F
        {
            get
            {
                if (ParentObject is ICustomVoltage voltage)
                {
                    return voltage.VoltageValue;
                }
                return 0; //не будем использовать эти параметры 
            }
        }

        #endregion

        #region Members
        /// <summary>
        /// True only when both the full and the section result sets have been stored.
        /// </summary>
        bool IPowerCalcObject.IsSectionCalculationData()
        {
            return _calculationData != null && _sectionCalculationData != null;
        }

        /// <summary>
        /// NORMAL reads the section results and EMERGENCY reads the full results. Either gives null
        /// when its set is missing, and any other mode throws.
        /// </summary>
        EtPowerCalcItem IPowerCalcObject.GetPowerCalculation(PowerCalculationMode techEmergencyMode,
                                                   PowerCalculationSeason season,
                                                   ElPowerCalculator.CalcMode sectionEmergencyMode)
        {
            switch (sectionEmergencyMode)
            {
                case ElPowerCalculator.CalcMode.NORMAL:
                    return _sectionCalculationData?.GetPowerCalculation(techEmergencyMode, season);
                case ElPowerCalculator.CalcMode.EMERGENCY:
                    return _calculationData?.GetPowerCalculation(techEmergencyMode, season);
                default:
                    throw new ArgumentOutOfRangeException(nameof(sectionEmergencyMode), sectionEmergencyMode, null);
            }
        }

        /// <summary>
        /// Same mode mapping as GetPowerCalculation. Returns every item of the chosen set, or an
        /// empty array when that set is missing.
        /// </summary>
        public IReadOnlyList<EtPowerCalcItem> GetPowerCalculations(ElPowerCalculator.CalcMode calculationMode)
        {
            switch (calculationMode)
            {
                case ElPowerCalculator.CalcMode.NORMAL:
                    return _sectionCalculationData != null ? _sectionCalculationData.ToList() : Array.Empty<EtPowerCalcItem>();
                case ElPowerCalculator.CalcMode.EMERGENCY:
                    return _calculationData != null ? _calculationData.ToList() : Array.Empty<EtPowerCalcItem>();
                default:
                    throw new ArgumentOutOfRangeException(nameof(calculationMode), calculationMode, null);
            }
        }

        /// <summary>
        /// Same mapping again, but the items are filtered by the technological mode through
        /// ToList(techEmergencyMode).
        /// </summary>
        public IReadOnlyList<EtPowerCalcItem> GetPowerCalculations(PowerCalculationMode techEmergencyMode,
                                                                   ElPowerCalculator.CalcMode sectionEmergencyMode)
        {
            switch (sectionEmergencyMode)
            {
                case ElPowerCalculator.CalcMode.NORMAL:
                    return _sectionCalculationData != null ? _sectionCalculationData.ToList(techEmergencyMode) : Array.Empty<EtPowerCalcItem>();
                case ElPowerCalculator.CalcMode.EMERGENCY:
                    return _calculationData != null ? _calculationData.ToList(techEmergencyMode) : Array.Empty<EtPowerCalcItem>();
                default:
                    throw new ArgumentOutOfRangeException(nameof(sectionEmergencyMode), sectionEmergencyMode, null);
            }
        }

        /// <summary>
        /// Storing the full results raises OnRecalculate, while the section setter below does not.
        /// A listener reading both sets at that moment sees the section set only if it was stored
        /// first.
        /// </summary>
        void IPowerCalcObject.SetCalculationData(PowerCalculationItems calculationItems)
        {
            _calculationData = calculationItems;
            RaiseOnRecalculate();
        }

        void IPowerCalcObject.SetSectionCalculationData(PowerCalculationItems calculationItems)
        {
            _sectionCalculationData = calculationItems;
        }

        public event EventHandler OnRecalculate;

        private void RaiseOnRecalculate()
        {
            OnRecalculate?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #endregion

        #region ICaeFider

        //Кэш результатов запроса на цепь питающих фидеров
        public List<ICaeFider> SupplyFidersCache { get; set; }


        ///<summary>Сопротивление фидера активное</summary>
        public virtual double FiderActiveResistance
        {
            get { return 0; }
        }

        ///<summary>Сопротивление фидера реактивное</summary>
        public virtual double FiderReactiveResistance
        {
            get { return 0; }
        }

        ///<summary>Этот фидер является защитным аппаратом</summary>
        public virtual bool IsKzProtectionDevice
        {
            get { return false; }
        }

        ///<summary>Пожалуйста не передавайте 0 в параметр</summary>
        public virtual double GetTimeOff(double ikz)
        {
            // The base implementation returns zero for every current.
            return 0;
        }

        /// <summary>
        /// Voltage drop up to this feeder, read from the outgoing cable's results; reads give zero
        /// when there are no results.
        /// </summary>
        public double UpperDeltaU
        {
            get { return CalcResult?.UpperDeltaU ?? 0; }
            set { CalcResult.UpperDeltaU = value; }
        }

        /// <summary>
        /// Voltage drop along this feeder, kept on the same result object as UpperDeltaU.
        /// </summary>
        public double FiderDeltaU
        {
            get { return CalcResult?.FiderDeltaU ?? 0; }
            set { CalcResult.FiderDeltaU = value; }
        }

        public double dUup { get; set; }

        public double dUDown { get; set; }

        public virtual void OnGroupBuild(){}

        public int ShellSecNum { get; set; }

        #endregion

        /// <summary>
        /// UpdateDescription uses this same test to pick the cable title format.
        /// </summary>
        public bool IsInputFider()
        {
            return FiderType == FiderTypeEnum.Entry;
        }

        /// <summary>
        /// Asks the owning feeder shell to renumber its groups with an empty argument; does nothing
        /// when the main owner is not a feeder shell.
        /// </summary>
        private void RenameParentFiders()
        {
            var fidersShell = MainOwner as IFidersShell;
            if (fidersShell == null)
            {
                return;
            }
            fidersShell.RenumberGroups(string.Empty);
        }

        /// <summary>
        /// Application-specific images from CaeFiderImage take precedence over the library
        /// defaults; a type outside the three known values throws.
        /// </summary>
        public override Enum Image
        {
            get
            {
                switch (FiderType)
                {
                    case FiderTypeEnum.Entry:
                        return CaeFiderImage.AppInImage ?? ObjectLib.WireCommon.Db.Images._0304_ConnectomImageIn;
                    case FiderTypeEnum.Output:
                        return CaeFiderImage.AppOutImage ?? ObjectLib.WireCommon.Db.Images._0304_ConnectorImageOut;
                    case FiderTypeEnum.Section:
                        return CaeFiderImage.AppSecImage ?? ObjectLib.WireCommon.Db.Images._0307_ConnectorImageSegment;
                    default:
                        throw new Exception("Unknown FiderType");
                }
            }
        }

        /// <summary>
        /// Static, so every feeder shares the one service instance; this class never assigns it.
        /// </summary>
        public static IFiderCreator FiderCreatorService { get; set; }

        public virtual string BoardName { get { return string.Empty; } }

        public virtual void SetTkz(string repTkz, string repMaxTkz)
        {
        }

        /// <summary>
        /// Position of searchedObject among the attached slave owners of the given type, in slave
        /// order; -1 when it is absent. Example: slaves owned by X, Y and Z, where only X and Z
        /// have the type, give Z index 1.
        /// </summary>
        public int GetSlaveTypeIndex(Type slaveType, IAcadObject searchedObject)
        {
            var objList = GetAttachedObjectsOfType(slaveType).ToList();
            return objList.IndexOf(searchedObject);
        }

        /// <summary>
        /// Null slave entries and owners that are not IAcadObject are dropped before the type
        /// filter is applied.
        /// </summary>
        private IEnumerable<IAcadObject> GetAttachedObjectsOfType(Type type)
        {
            var objList = ((IPort)this).Slaves;
            if (objList == null) return new List<IAcadObject>();
            return objList.Select(s => s?.SlaveOwner)
                          .OfType<IAcadObject>()
                          .Where(type.IsInstanceOfType);
        }

        #region Режим трассировки соединений в групповых линиях

        [UgoProperty(DefValue = false)]
        public bool IsManualWireTraceMode { get; set; }

        /// <summary>
        /// Shows the fixed image while manual trace mode is on and the fixing image otherwise.
        /// </summary>
        public Enum WireTraceModeImage => this.IsManualWireTraceMode ? ObjectLib.WireCommon.Db.Images.Fixed : ObjectLib.WireCommon.Db.Images.Fixing;

        #endregion

        #region Фидер данных

        string IPort.GetPortName()
        {
            return TreeText;
        }

        string IPortSlave.SlaveName
        {
            get { return TitleName; }
        }

        string IPortSlave.SlaveDbName
        {
            get { return TitleName; }
        }

        object IPortSlave.SlaveOwner
        {
            get { return this; }
        }

        Enum IPortSlave.Image
        {
            get { return Image; }
        }

        /// <summary>
        /// Green once a master is assigned, magenta while the feeder has none.
        /// </summary>
        CwColor IPortSlave.TextColor
        {
            get
            {
                if (Master == null) return CwColors.Magenta;
                return CwColors.Green;
            }
        }

        bool IPortMaster.IsDictate
        {
            get { return false; }
        }

        bool IPortMaster.IsPortExpandable
        {
            get { return true; }
        }

        /// <summary>
        /// Ports offered beneath this feeder: IFiderMaster children first, then CaeFider children.
        /// </summary>
        List<IPort> IPortMaster.PortList
        {
            get
            {
                var fiderList = new List<IPort>();
                fiderList.AddRange(GetChildren<IPort>(typeof (IFiderMaster)));
                fiderList.AddRange(GetChildren<IPort, CaeFider>());
                return fiderList;
            }
        }

        /// <summary>
        /// Built afresh from SlaveList on each read, keeping only referenced objects that act as
        /// port slaves. Changing the returned list does not change the links.
        /// </summary>
        List<IPortSlave> IPort.Slaves
        {
            get
            {
                var slaveList = new List<IPortSlave>();
                foreach (var portSlave in SlaveList)
                {
                    var value = portSlave.RefObject as IPortSlave;
                    if (value != null) slaveList.Add(value);
                }
                return slaveList;
            }
        }

        /// <summary>
        /// Entry feeders attach cables to their outgoing cable. All other types go through
        /// AddSlavesToFider, which additionally refuses section feeders.
        /// </summary>
        void IPort.AddSlave(List<IAcadMasterSlaveObject> slaveList)
        {
            if (this.FiderType == FiderTypeEnum.Entry)
            {
                AddSlaveToInputFider(slaveList);
                return;
            }
            AddSlavesToFider(slaveList);
        }

        void IPort.Remove(List<IAcadMasterSlaveObject> objList)
        {
            RemoveFromFider(objList);
        }

        ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            return HighlightInfoFider();
        }

        /// <summary>
        /// Label in the form "Owner: Feeder", built from the owner's title and this feeder's title.
        /// </summary>
        string IPort.OutLabel
        {
            get { return MainOwner.TitleName + ": " + TitleName; }
        }

        //Добавляет s в фидер и всем подчиненным потребителям - фидерам (входной питает выходные)
        private void AddSlavesToFider(List<IAcadMasterSlaveObject> portSlaveList)
        {
            //Фидер входной не может иметь потребителей
            if (this.FiderType == FiderTypeEnum.Entry) return;

            //Секционный фидер не может быть питателем
            if (this.FiderType == FiderTypeEnum.Section) return;

            // Each object is marked modified first. A feeder shell that is not also a consumer is
            // linked through its input feeder, and nothing else is done for it. Any other object
            // links its own fider slave. A section port master also links, for each slave of each
            // section port, the fider slave found on that slave's parent.
            foreach (var portSlave in portSlaveList)
            {
                portSlave.Modify();

                var slaveAsShell = portSlave as IFidersShell;
                // Boards that are consumers, or that carry sub-feeders, fall through to the
                // consumer path instead of the board path.
                var isConsumerShell = portSlave is ICaeSubFiderObjects || portSlave is CaeConsumer;

                if (slaveAsShell != null && !isConsumerShell)
                {
                    AddToMasterBoard(slaveAsShell);
                    continue;
                }

                var fiderSlave = GetFiderSlaveFromObj(portSlave);
                if (fiderSlave != null)
                {
                    AddSlave(fiderSlave);
                }

                var portMaster = portSlave as ISectionPortMaster;
                if (portMaster != null)
                {
                    foreach (var port in portMaster.PortList)
                    {
                        var port1 = port as ISectionPort;
                        if (port1 != null)
                        {
                            foreach (var ports in port1.Slaves)
                            {
                                // The slaves of a section port are resolved through their parent
                                // object, which is where the ElFiderSlave is looked up.
                                var slave = GetFiderSlaveFromObj(((IAcadObject)ports).ParentObject);
                                if (slave != null)
                                {
                                    AddSlave(slave);
                                }
                            }
                        }
                    }
                }
            }
        }

        //При переносе фидеров нужно правильно устанавливать шкаф в котором фидер находится
        private void AddToMasterBoard(IFidersShell shell)
        {
            // Links the fider slave of the board's chosen input feeder; nothing happens when no
            // input feeder is found or it has no fider slave.
            var inputFider = GetInputFiderFromBoard(shell);
            if (inputFider == null) return;

            var fiderSlave = GetFiderSlaveFromObj(inputFider);
            if (fiderSlave == null) return;

            AddSlave(fiderSlave);
        }

        /// <summary>
        /// No inputs gives null, and a single input is used directly. With several inputs, the user
        /// picks from a tree of the board. Only a CaeFider of entry type is accepted from the
        /// dialog; any other choice gives null.
        /// </summary>
        private ICaeFider GetInputFiderFromBoard(IFidersShell shell)
        {
            var inputs = shell.InputFiders;
            if (inputs.Count == 0) return null;
            if (inputs.Count == 1) return inputs[0];

            IAcadObject root = shell;

            using (var form = new TreePropertyPageForm())
            {
                form.SetFilter(Module.PropertyGrid.RedundantFilter);
                form.SetRoot(root);

                form.ShowDialogOnOwner(_dialogStack);

                // The board is saved after the dialog closes and before the selection is read.
                root.Save();
                var inputFider = form.SelectedItem as CaeFider;
                if (inputFider == null) return null;
                if (inputFider.FiderType == FiderTypeEnum.Entry) return inputFider;
            }

            return null;
        }

        /// <summary>
        /// Finds the ElFiderSlave to link for an object. A sub-feeder container is resolved through
        /// its feeder objects: none gives null, one is followed recursively, and several prompt the
        /// user, where picking a CaeFider gives null. Any other object yields the first
        /// ElFiderSlave child, or null.
        /// </summary>
        private ElFiderSlave GetFiderSlaveFromObj(IAcadObject acadObj)
        {
            if (acadObj == null) return null;

            var subFiderObjects = acadObj as ICaeSubFiderObjects;
            if (subFiderObjects != null)
            {
                var subFiderList = GetSubFiders(subFiderObjects);
                if (subFiderList.Count <= 0) return null;

                if (subFiderList.Count == 1) return GetFiderSlaveFromObj(subFiderList[0]);

                if (subFiderList.Count > 1)
                {
                    using (var form = new TreePropertyPageForm())
                    {
                        form.SetFilter(Module.PropertyGrid.RedundantFilter);
                        form.SetRoot(subFiderObjects);

                        form.ShowDialogOnOwner(_dialogStack);

                        subFiderObjects.Save();
                        var selectedFider = form.SelectedItem as IFiderObject;
                        if (selectedFider == null) return null;
                        if (selectedFider is CaeFider) return null;
                        return GetFiderSlaveFromObj(selectedFider);
                    }
                }
                return null;
            }
            var fiderSlaves = acadObj.GetChildren<ElFiderSlave>();
            if (fiderSlaves.Count == 0) return null;
            return fiderSlaves[0];
        }

        /// <summary>
        /// Returns the container's existing feeder objects. An empty consumer-section object first
        /// has its sections created and the list is read again; other empty containers return their
        /// empty list.
        /// </summary>
        private List<IFiderObject> GetSubFiders(ICaeSubFiderObjects obj)
        {
            var subFiders = obj.FiderObjects;
            if (subFiders.Count > 0) return subFiders;
            var cco = obj as ICaeConsumerSectionObject;
            if (cco == null) return subFiders;
            CaeConsumerSectionCreator.CreateConsumerSectionSafe(obj);
            return obj.FiderObjects;
        }

        /// <summary>
        /// Reverse of AddSlavesToFider. Sub-feeder containers detach only those of their fider
        /// slaves that are currently attached here. Boards detach the slaves of all their input
        /// feeders and skip the remaining steps. Other objects detach their own fider slave, and an
        /// object that is itself an ElFiderSlave is detached too.
        /// </summary>
        private void RemoveFromFider(List<IAcadMasterSlaveObject> portSlaveList)
        {
            foreach (var portSlave in portSlaveList)
            {
                portSlave.Modify();

                var boardSlave = portSlave as ICaeSubFiderObjects;
                if (boardSlave != null)
                {
                    foreach (var fider in boardSlave.FiderObjects)
                    {
                        var slave = GetFiderSlaveFromObj(fider);

                        // Checking attachment first means RemoveSlave is called only for slaves
                        // linked to this feeder.
                        if (((IPort)this).Slaves.Contains(slave))
                            RemoveSlave(slave);
                    }
                }

                var slaveAsShell = portSlave as IFidersShell;
                if (slaveAsShell != null)
                {
                    DeleteChildrenSlaveFromMaster(slaveAsShell);
                    continue;
                }

                var fiderSlave = GetFiderSlaveFromObj(portSlave);
                if (fiderSlave != null)
                {
                    RemoveSlave(fiderSlave);
                }

                var slave2 = portSlave as ElFiderSlave;
                if (slave2 != null)
                {
                    RemoveSlave(slave2);
                }
            }
        }

        /// <summary>
        /// Adding links only one chosen input feeder, but removal detaches every input feeder of
        /// the board.
        /// </summary>
        private void DeleteChildrenSlaveFromMaster(IFidersShell board)
        {
            foreach (var fider in board.InputFiders)
            {
                var fiderSlave = GetFiderSlaveFromObj(fider);
                if (fiderSlave != null)
                {
                    RemoveSlave(fiderSlave);
                }
            }
        }

        /// <summary>
        /// Marks this feeder's node yellow and the node of every directly linked slave green. The
        /// slaves of the owner's other output feeders, as listed by the bus builder, are marked
        /// yellow-green. Without a port master as owner, only the first two sets are filled.
        /// </summary>
        private ConnectHighlightInfo HighlightInfoFider()
        {
            var info = new ConnectHighlightInfo();

            info.YellowObjects.Add(MainAcadNodeOwner.AcId);

            foreach (var slave in SlaveList)
            {
                info.GreenObjects.Add(slave.RefObject.MainAcadNodeOwner.AcId);
            }

            var myMaster = MainOwner as IPortMaster;
            if (myMaster == null) return info;

            var fiders = _shellBusBuilder.GetOutputFiders(myMaster);

            foreach (var port in fiders)
            {
                if (port != this)
                {
                    foreach (var portSlave in port.Slaves)
                    {
                        info.YellowGreenObjects.Add(((IAcadObject)portSlave).MainAcadNodeOwner.AcId);
                    }
                }
            }

            return info;
        }
        #endregion
        #region Фидер входной распределительной сети

        //Добавляет кабель либо в кабель входящий в фидер, если это входной фидер
        private void AddSlaveToInputFider(List<IAcadMasterSlaveObject> slaveList)
        {
            // Without an outgoing cable nothing can be attached, so the whole list is ignored.
            if (CableOut == null) return;

            foreach (var portSlave in slaveList)
            {
                var baseBoard = portSlave as IFidersShell;
                if (baseBoard != null)
                {
                    AddBaseBoardToCableOut(baseBoard);
                }

                var cableSlave = portSlave as ScsVerticalCableObject;
                if (cableSlave != null)
                {
                    AddCableSlaveToCableOut(cableSlave);
                }
            }
        }

        /// <summary>
        /// Looked up again on every access rather than cached.
        /// </summary>
        private ScsCableOut CableOut
        {
            get
            {
                return GetChild<ScsCableOut>();
            }
        }

        /// <summary>
        /// Attaches the slave cable of the board's chosen input feeder to this feeder's outgoing
        /// cable; no input feeder or no slave cable means no change.
        /// </summary>
        private void AddBaseBoardToCableOut(IFidersShell shell)
        {
            var inputFider = GetInputFiderFromBoard(shell);
            var cableSlave = inputFider?.GetChild<ScsCableSlave>();
            if (cableSlave == null) return;

            CableOut.AddSlave(cableSlave);
        }

        /// <summary>
        /// Only vertical cables marked single-slave are attached, through their ScsCableSlave
        /// child.
        /// </summary>
        private void AddCableSlaveToCableOut(ScsVerticalCableObject cableSlave)
        {
            if (cableSlave.IsSingleSlave)
            {
                var slave = cableSlave.GetChild<ScsCableSlave>();
                if (slave == null) return;
                CableOut.AddSlave(slave);
            }
        }

        #endregion
    }
}
