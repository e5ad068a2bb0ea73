/*
 * Models a complex electrical board: one CAD complex that groups child boards (ElBaseBoard) and
 * transformers (ElTransformer) and presents them as a single shell. Most aggregate members, such
 * as fiders, ports, cable outputs, shell structure, manufacturer and mass, are rebuilt on every
 * read by walking the children. Only the selected transformer record and the utility set are
 * cached. The upstream impedance and voltage drop depend on the derived BoardInputType. A main
 * board fed from a transformer sums the system reactance, the transformer and the wires to it,
 * while other boards use entered or KTP-derived values. Changing a fider mask through its grid
 * property calls RenumberGroups, which pushes the masks and numbering into each child shell and
 * saves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Objects;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.UI.Markable;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Data.UI;
using Prisarix.Et;
using Prisarix.Kit.Reflection;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;
using Prisarix.CAE.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.SP130;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Object=Prisarix.Acad.IAcadObject;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.Studio.Utils;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Studio.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Acad.Localization;
using static Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using static Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible.PropertyVisible;

namespace Prisarix.Electrica
{
    /// <summary>
    /// These attributes register the board for specification and note tables and for the UGO
    /// property system. UgoType takes its Version from the constant declared in this class.
    /// CategoryOrders ranks the property-grid categories from 1 to 7, and both the building and
    /// powering-mode categories sit at rank 5.
    /// </summary>
    [SpecTableRoot]
    [SpecTable(Text = ElsLocalizationDictionary.CPO_OBJECT_SET, Category = ElsLocalizationDictionary.BOARD_TEXT)]
    [NoteTable(Text = ElsLocalizationDictionary.CPO_OBJECT_SET_NOTE)]
    [UgoType(3050, Text = ElsLocalizationDictionary.CPO_OBJECT_SET_UGO, Version = Version, IsVisibleInUgoEditor = false)]
    [CategoryOrders(PlatformLocalizationDictionary.GENERAL_CATEGORY, 1,
                    PlatformLocalizationDictionary.STATISTIC_CATEGORY, 2,
                    PlatformLocalizationDictionary.NOTATION_CATEGORY, 3,
                    ElsLocalizationDictionary.ELECTRO_CATEGORY, 4,
                    ElsLocalizationDictionary.BUILDING_CATEGORY, 5,
                    ElsLocalizationDictionary.POVERING_MODE_CATEGORY, 5,
                    ElsLocalizationDictionary.MANAGEMENT_CATEGORY, 6,
                    PlatformLocalizationDictionary.INFOTEXT_CATEGORY, 7)]
    [ChildrenExpander]
    public sealed class ElComplexBoard : AcadComplex, IShell, IFidersShell, ICaeShell, IAcadObject, Prisarix.Common.Nets.INode, IRefToDb,
        Prisarix.Studio.Tree.IItemContainerOwner, INotifyPropertyChanged, I3DObjectView, IComparable, IMarkableObject, IExtensionableObject,
        ISaveObject, INetObject, IPortMaster, IPortMasterSlave, IPortArchitecture, IAdditionalCableObject, IComparable<IShell>,
        IComposeRenumberDevice, ILabeledObject, IStructureCompose, IFiderMaster, IFiderSlave, IPortSlave, ICableSupplyObject, IRoomSlave,
        IAreaObject, ISpShell, IDbSpecificationObject, IDbIdProvider, IControlPortObject, IConnNetObject, ICaeStandartUtilitySet,
        ICaePersonalUtilitySet, IElComplexBoard, IElBoardFilter, IAiFiderNamePropertySelector, IInFiderNamePropertySelector,
        ISecondFiderNamePropertySelector, IOutFiderNamePropertySelector, IFittingContainerObject
    {
        // Used only by SelectMask to pick a marking mask in the context of ElFider.
        private readonly ISelectMarkableMaskService _selectMarkableMaskService;
        // Turns the ports of all child boards into section bus ports when PortList is built.
        private readonly IShellBusBuilder _shellBusBuilder;
        // Loads the transformer record in TransformerDbId and the utility data object in
        // DbUtility.
        private readonly IDatabaseProxyComponent _databaseProxyComponent;
        // Builds the connection net returned through IConnNetObject.BuildConnNet.
        private readonly Prisarix.SCS.IScsControlCableMaster _scsControlCableMaster;
        public static ISchemaGenerator SchemaGenerator;
        // The keyword new hides the base constant of the same name; the UgoType attribute on the
        // class reads this value.
        public new const int Version = 23;

        /// <summary>Простой конструктор для использования через API</summary>
        public ElComplexBoard(Prisarix.Acad.IAcadNet net, Prisarix.Platform.Platform.IContainer container, ISelectMarkableMaskService selectMarkableMaskService) : base(net)
        {
	        Guard.ThrowIf.Argument.IsNull(net, "net");
            Guard.ThrowIf.Argument.IsNull(selectMarkableMaskService, "selectMarkableMaskService");
            _selectMarkableMaskService = selectMarkableMaskService;
            // WiresToTransformer starts as an empty list, so GetUpperSystemR,
            // CalculateWireDeltaUUp and DeltaUCalculated can enumerate it straight after
            // construction.
            WiresToTransformer = new List<ElWireWrapper>();
            IsRenamingContent = false;
            IsSlave = true;
            // All four services come from the container that is passed in. The parameterless-API
            // constructor supplies the platform container here.
            _shellBusBuilder = container.ResolveNotNull<IShellBusBuilder>();
            _databaseProxyComponent = container.ResolveNotNull<IDatabaseProxyComponent>();
            ElSettingsProvider = container.ResolveNotNull<IElSettingsProvider>();
            _scsControlCableMaster = container.ResolveNotNull<IScsControlCableMaster>();
        }

        // Convenience constructor that takes the container and the mask service from CwPlatform
        // and delegates to the constructor above, so both paths end with the same initialised
        // fields.
        public ElComplexBoard(Prisarix.Acad.IAcadNet net): this(net, CwPlatform.ResolveNotNull<Prisarix.Platform.Platform.IContainer>(), CwPlatform.ResolveNotNull<ISelectMarkableMaskService>())
        {
        }

        public override void Load()
        {
            // The base load runs first, so ShellConverter works on the content that has already
            // been loaded.
            base.Load();
            new ShellConverter().Convert(this);
        }

        // Returning null means the complex has no database record of its own. Its characteristics
        // come from its children and from DbUtilityId.
        protected override IDbObject EmptyDbRef()
        {
            return null;
        }

        /// <summary>Перенумерует все группы данного щита</summary>
        public void RenumberStructureElements()
        {
            // Delegates to RenumberGroups with an empty prefix. Child shells are numbered by their
            // order in ContentList, with prefixes such as "1-" and "2-".
            RenumberGroups(string.Empty);
        }

        protected override string GetTooltipString()
        {
            // The tooltip has two lines: the phase format string filled with TitleName, then the
            // mounting-height format string filled with MountingHeight.
            var sb = new StringBuilder();
            sb.AppendFormat(ElsLocalizationDictionary.Phase_t.GetLocalizedString(), TitleName);
            sb.AppendLine();
            sb.AppendFormat(ElsLocalizationDictionary.MountingHeight.GetLocalizedString(), MountingHeight);
            return sb.ToString();
        }

        // Starts as the localized board text, the same text RenumberGroups uses to recognise child
        // labels that were never renamed.
        private string _label = ElsLocalizationDictionary.BOARD_TEXT.GetLocalizedString();

        [PropertyOrder(99)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.LABEL_TEXT, Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
        [SpecField(Text = PlatformLocalizationDictionary.LABEL_TEXT)]
        public string Label
        {
            get { return _label; }
            // Setting Label also sets TitleName, which feeds the tooltip and SlaveName. ToString
            // and the ILabeledObject marking read Label.
            set { _label = value; TitleName = value; }
        }

        [PropertyOrder(101)]
        [UgoProperty(DefValue = true)]
        public bool IsDoMarking { get; set; } = true;

        // Backing value for both Comment and ShellComment, so the two always show the same text.
        [PropertyOrder(100)]
        [UgoProperty]
        private string BoardLabel { get; set; }

        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.COMMENT_TEXT, Category = PlatformLocalizationDictionary.GENERAL_CATEGORY)]
        [SpecField(Text = PlatformLocalizationDictionary.COMMENT_TEXT)]
        public string Comment
        {
            get { return BoardLabel; }
            set { BoardLabel = value; }
        }

        // Starts at -1 and is offered in the grid only where the BoardFilterIsRtm filter allows
        // it.
        [Property(Text = ElsLocalizationDictionary.NTP_KC_TEXT, Category = ElsLocalizationDictionary.POVERING_MODE_CATEGORY, ReadOnly = false, Description = ElsLocalizationDictionary.DESCRIPTION_DEVICE_MODEL)]
        [DynamicPropertyFilter(typeof(BoardFilterIsRtm))]
        [UgoProperty]
        public double NtpKc { get; set; } = -1d;


        // An untyped list; the UGO dynamic-collection handling is told its items are
        // ElConsumerDataWrp.
        [UgoProperty(PrpType = PropertyType.DynamicCollection, ItemType = typeof (ElConsumerDataWrp))]
        public ArrayList СonsumerList { get; set; } = new ArrayList();


        #region Параметры для спецификации
        [SpecField(Text = PlatformLocalizationDictionary.MANUFACTURER_TEXT)]
        public string Manufacturer
        {
            get
            {
                // Only ElBoard children supply a manufacturer, and other ElBaseBoard kinds add
                // nothing. Distinct non-empty names are kept in child order, with ",\n" inserted
                // before each name after the first. For example, children A, B, A give "A,\nB".
                var boards = GetChildren<ElBaseBoard>();
                var lstManufacturer = new List<string>();
                foreach (var board in boards)
                {
                    var manufacturer = string.Empty;
                    if (board is ElBoard)
                    {
                        manufacturer = ((ElBoard)board).Db.Manufacturer;
                    }
                    if (string.IsNullOrEmpty(manufacturer))
                    {
                        continue;
                    }
                    if (!lstManufacturer.Contains(manufacturer))
                    {
                        if (lstManufacturer.Count != 0)
                        {
                            lstManufacturer.Add(",\n");
                        }
                        lstManufacturer.Add(manufacturer);
                    }
                    
                }
                // Concatenates the names and separators. With no manufacturers the result is the
                // empty string.
                return lstManufacturer.Aggregate(string.Empty, (current, str) => current + str);
            }
        }

        [SpecField(Text = PlatformLocalizationDictionary.MASS_TEXT)]
        public double Mass
        {
            get
            {
                // Sums the string Db.Mass of each ElBoard child through
                // Converter.AddStringToDouble, skipping empty values. With no ElBoard children the
                // mass is 0.
                var boards = GetChildren<ElBaseBoard>();
                var dMass = 0d;
                foreach (var board in boards)
                {
                    var massVal = string.Empty;
                    if (board is ElBoard)
                    {
                        massVal = ((ElBoard) board).Db.Mass;
                    }
                    if (!string.IsNullOrEmpty(massVal))
                    {
                        Converter.AddStringToDouble(ref dMass, massVal);
                    }
                }
                return dMass;
            }
        }
        #endregion

        public double SpecCount { get; set; } = 1;
        // _kst backs both KstProp and Kst. Both setters clamp it to at least 1.
        double _kst = 1;

        [PropertyOrder(190)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.IS_SPEC_TEXT, Category = PlatformLocalizationDictionary.NOTATION_CATEGORY)]
        public bool IsSpec { get; set; } = true;

        #region Параметры оболочки

        [PropertyOrder(191)]
        [Property(Text = ElsLocalizationDictionary.КоэфСпроса, Category = PlatformLocalizationDictionary.STATISTIC_CATEGORY, ReadOnly = false, ItemType = typeof(ElConsumerDataWrp))]
        public double KstProp {
            get
            {
                return _kst;
            }
            set
            {
                // Values below 1 become 1, so 0.8 gives 1 and 1.3 stays 1.3. The clamped value is
                // then copied to each ElBaseBoard child. The Kst setter, by contrast, changes only
                // this board.
                _kst = value < 1 ? 1 : value;
                foreach (var child in GetChildren<ElBaseBoard>())
                {
                    child.Kst = _kst;
                }
            }
        }

        /// <summary>Высота установки, мм</summary>
        public double MountingHeightMm
        {
            // This alias writes MountingHeight directly and does not pass the value on to
            // children, unlike MountingHeightPrp.
            get { return MountingHeight; }
            set { MountingHeight = value; }
        }

        /// <summary>Высота установки, мм</summary>
        [UgoProperty]
        public double MountingHeight { get; set; }

        /// <summary>Высота установки щита</summary>
        [NoteField(Text = ElsLocalizationDictionary.HEIGHT_PRP_M, Name = "MountingHeightPrp")]
        [Obsolete]
        public double MountingHeightPrpM
        {
            // Metre view of MountingHeightPrp: 2500 reads as 2.5. Setting 1.2 stores 1200 and,
            // through MountingHeightPrp, also updates every child shell.
            get { return MountingHeightPrp / 1000; }
            set { MountingHeightPrp = value * 1000; }
        }

        // ReSharper disable once RedundantAttributeUsageProperty
        [Property(Text = PlatformLocalizationDictionary.PARTICLE_HEIGHT_TEXT, Category = PlatformLocalizationDictionary.STATISTIC_CATEGORY)]
        [PropertyOrder(120)]
        [NoteField(Text = PlatformLocalizationDictionary.PARTICLE_HEIGHT_TEXT, Name = "MountingHeightPrpMm")]
        public double MountingHeightPrp
        {
            get { return MountingHeight; }
            set
            {
                // Each child shell returned by GetChildren is updated through
                // IShell.MountingHeightMm before this board's own height is stored, so the complex
                // and its shells share one height.
                foreach (var board in GetChildren<IShell>())
                {
                    board.MountingHeightMm = value;
                }

                MountingHeight = value;
            }
        }

        /// <summary>Отметка на плане для высоты установки (относительно высоты этажа)</summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.NoteLevelField_t)]
        public string NoteLevel
        {
            get
            {
                // The mark adds the floor's absolute height to the mounting height, or adds 0 when
                // the board is in no floor contour. For example, 1500 on a floor at 3000 formats
                // 4500.
                var contour = this.GetContour<IBuildingModelFloorContour>();
                return HeightFormatUtils.GetFormatedAbsolutHeight(MountingHeightPrp + ((contour != null) ? contour.FloorAbsolutHeight : 0)); 
            }
        }
        #endregion

        public bool IsMainShell
        {
            get
            {
                // Both main-board variants count, whether or not the board is fed from a
                // transformer.
                return BoardInputType == BoardInputType.MAIN_BOARD || BoardInputType == BoardInputType.MAIN_BOARD_TRANSFORM;
            }
        }

        public bool IsSubBoard
        {
            get
            {
                return false;
            }
        }

        // When IsDeltaU is true, meaning the board is not a transformer-fed main board, the
        // entered DeltaU is returned unchanged. Otherwise the drop over WiresToTransformer for
        // this fider's load is computed and DeltaUAdditional is added, so a computed 1.2 plus 0.5
        // gives 1.7.
        public double GetUpWireDeltaU(ICaeFider inFider)
        {
            if (IsDeltaU)
                return DeltaU;
            else
            {
                return CalculateWireDeltaUUp(inFider) + DeltaUAdditional;
            }
        }

        private double CalculateWireDeltaUUp(ICaeFider inFider)
        {
            // Builds a throwaway ElGroupCable for each wire item, loads it with the fider's
            // normal-mode current and cos phi, and sums the drops. inFider must also implement
            // IElSupplyObject, because the casts below are unchecked and would throw
            // InvalidCastException.
            double deltaU = 0;
            foreach (var wireItem in WiresToTransformer)
            {
                var wire = wireItem.Wire;
                // Wire items without a loaded wire or with an unsaved wire are skipped, so the
                // drops of the valid items are still summed.
                if (wire == null)
                {
                    continue;
                }
                if (wire.DbId <= 0)
                {
                    continue;
                }
                // The cable is not attached to any owner. Its resistance and reactance are the
                // wire's positive-sequence values.
                var groupCable = new ElGroupCable(null)
                {
                    CableR = wire.R1_Safe,
                    CableX = wire.X1_Safe,
                    IsOnePhaseLoad = inFider.PhaseVal != 0
                };
                // A fider with a non-zero PhaseVal is treated as single-phase and uses
                // VoltageData.U220. PhaseVal 0 means three-phase and uses U380.
                groupCable.WorkDeltaU = (groupCable.IsOnePhaseLoad) ? VoltageData.U220 : VoltageData.U380;
                // Icalc and IcalcNormal both receive the normal-mode current, and cos phi is set
                // the same way, so the drop reflects normal operation only.
                groupCable.Icalc = ((IElSupplyObject)inFider).CalcResult.IcalcNormal;
                groupCable.IcalcNormal = ((IElSupplyObject)inFider).CalcResult.IcalcNormal;
                groupCable.CosPhi = groupCable.CosPhiNormal = ((IElSupplyObject)inFider).CalcResult.CosPhiNormal;
                // The item's length and parallel count drive the calculation, and the result is
                // read back from dUthis.
                groupCable.CalcThisDeltaU(wireItem.Length, wireItem.Count);
                deltaU += groupCable.dUthis;
            }

            return deltaU;
        }

        /// <summary>Получить активное сопротивление между щитом и трансформатором</summary>
        public UpperSystemRResult GetUpperSystemR()
        {
            // Accumulates five sums over the upstream chain: the full resistance, the
            // positive-sequence R1 and X1, and the zero-sequence R0 and X0. Each contribution is
            // also added to Chains as a segment, in the order it was added.
            double systemRkzUpFull = 0; //Rкз - общее сопротивление до трансформатора
            double systemRkzUp = 0; //Rкз - активное сопротивление до трансформатора
            double systemXkzUp = 0;
            double systemRkzUp0 = 0;
            double systemXkzUp0 = 0;
            var segments = new List<IChainSegment>();
            // For a transformer-fed main board, Chains holds the system segment first, then the
            // transformer, then each wire to it.
            if (IsTransformerUpConnection)
            {
                // The supply system adds only positive-sequence reactance; the R sums and the
                // zero-sequence values are left unchanged.
                systemXkzUp += CalculatedReactiveSystemUpResistance;

                segments.Add(new SystemChainSegment
                {
                    UVn = RatedVoltageOfHvWinding,
                    UNn = RatedVoltageOfLvWinding,
                    CurVn = ThreePhaseShortCircuitCurrent,
                    X1 = CalculatedReactiveSystemUpResistance
                });

                var transformer = UsingTransformer;
                if (transformer != null)
                {
                    // A transformer whose DbId is 0 or less adds neither values nor a segment.
                    if (transformer.DbId > 0)
                    {
                        systemRkzUp += transformer.R1;
                        systemXkzUp += transformer.X1;
                        systemRkzUp0 += transformer.R0;
                        systemXkzUp0 += transformer.X0;
                        systemRkzUpFull += transformer.Zr;

                        segments.Add(new ChainSegment
                        {
                            Description = transformer.DbFullName,
                            X0 = transformer.X0,
                            X1 = transformer.X1,
                            R0 = transformer.R0,
                            R1 = transformer.R1,
                            ZNull = transformer.Zr
                        });
                    }
                }

                foreach (var wireItem in WiresToTransformer)
                {
                    var wire = wireItem.Wire;
                    // Wire items with no wire or an unsaved wire (DbId <= 0) are skipped here,
                    // as they are in CalculateWireDeltaUUp.
                    if (wire == null)
                        continue;
                    if (wire.DbId > 0)
                    {
                        // Per-length values are scaled by the length divided by the parallel
                        // count. For example, 100 over 2 cables with R1 0.5 gives r1 = 0.5 * 50 =
                        // 25; Zr, R0 and X0 are scaled the same way.
                        var length = wireItem.Length/wireItem.Count;
                        var x0 = wire.X0_Safe*length;
                        var x1 = wire.X1_Safe*length;
                        var r0 = wire.R0_Safe*length;
                        var r1 = wire.R1_Safe*length;
                        var zR = wire.Zr_Safe*length;
                        systemRkzUpFull += zR;
                        systemRkzUp += r1;
                        systemXkzUp += x1;
                        systemRkzUp0 += r0;
                        systemXkzUp0 += x0;
                        segments.Add(new WireChainSegment
                        {
                            Wire = wire,
                            CableLength = wireItem.Length,
                            CablesCount = wireItem.Count,
                            CableMarking = Label,
                            X0 = x0,
                            X1 = x1,
                            R0 = r0,
                            R1 = r1,
                            ZNull = zR
                        });
                    }
                }
            }

            // Both connection checks require MAIN_BOARD and differ only in the stored destination,
            // so at most one branch runs. For any other input type the result is all zeros with an
            // empty Chains. This branch adds a single aggregate segment built from the
            // WithKtpTransformer properties.
            if (IsBoardUpConnection)
            {
                systemRkzUpFull += FullSpecificResistanceWithKtpTransformer;
                systemRkzUp += SpecificActiveResistanceDirectSeqWithKtpTransformer;
                systemXkzUp += SpecificReactanceDirectSeqWithKtpTransformer;
                systemRkzUp0 += SpecificActiveResistanceNullSeqWithKtpTransformer;
                systemXkzUp0 += SpecificReactanceNullSeqWithKtpTransformer;

                segments.Add(new ChainSegment
                {
                    Description = ElsLocalizationDictionary.SYSTEM_PRP_ONTO_BUSS_OF_TP_TEXT.GetLocalizedString(),
                    X0 = SpecificReactanceNullSeqWithKtpTransformer,
                    X1 = SpecificReactanceDirectSeqWithKtpTransformer,
                    R0 = SpecificActiveResistanceNullSeqWithKtpTransformer,
                    R1 = SpecificActiveResistanceDirectSeqWithKtpTransformer,
                    ZNull = FullSpecificResistanceWithKtpTransformer
                });
            }

            return new UpperSystemRResult
            {
                Chains = segments,
                SystemRkzUp0 = systemRkzUp0,
                SystemXkzUp0 = systemXkzUp0,
                SystemXkzUp = systemXkzUp,
                SystemRkzUp = systemRkzUp,
                SystemRkzUpFull = systemRkzUpFull
            };
        }

        public List<IPort> ShellFilling
        {
            get
            {
                // Concatenates the filling of each ElBaseBoard child in child order; the list is
                // rebuilt on every read.
                var child = new List<IPort>();
                foreach (var board in GetChildren<ElBaseBoard>())
                {
                    child.AddRange(board.ShellFilling);
                }
                return child;
            }
        }

        public List<ElShellBusStructure> GetShellStructure()
        {
            // Each child is wrapped in its own start and end borders. Two children give Start1,
            // structure1, End1, Start2, structure2, End2, so consumers can tell where one shell
            // ends and the next begins.
            var initializeShell = new List<ElShellBusStructure>();
            foreach (var shell in GetChildren<ElBaseBoard>())
            {
                var startBorder = new ElSchemaShellBorder
                {
                    Shell = shell,
                    IsStartShell = true
                };

                var endBorder = new ElSchemaShellBorder
                {
                    Shell = shell,
                    IsStartShell = false
                };

                initializeShell.Add(startBorder);
                initializeShell.AddRange(shell.GetShellStructure());
                initializeShell.Add(endBorder);
            }
            return initializeShell;
        }

        public ElBoardType GetBoardType()
        {
            // The complex reports its own board type regardless of what its children are.
            return ElBoardType.COMPLEX_TYPE;
        }

        public void RenumberGroups(string prefix)
        {
            // i counts shells and gives each one its "i-" prefix, and j numbers blocks across all
            // ElBoard children. The counters each ElBoard exposes afterwards through
            // InputFiderCounter and SecFiderCounter are passed to the next ElBoard, so fider
            // numbering continues across the complex instead of restarting.
            var i = 1;
            var j = 1;
            var outFiderCounter = 0;
            var tapFiderCounter = 0;

            foreach (var itemObject in ContentList)
            {
                var shell = itemObject as IShell;
                // Transformers are skipped and do not advance i, so only shells receive numbers.
                if (shell != null && !(shell is ElTransformer))
                {
                    // Only a label still equal to the localized default board text is replaced by
                    // the numbered shell name. Labels a user has changed are kept.
                    if (shell.Label == ElsLocalizationDictionary.BOARD_TEXT.GetLocalizedString())
                    {
                        shell.Label = string.Format(ElsLocalizationDictionary.SHELL_NAME_t.GetLocalizedString(), i);
                    }
                    // Each shell receives this complex's four masks before it renumbers, so its
                    // numbering uses them.
                    shell.OutFiderMask = OutFiderMask;
                    shell.InFiderMask = InFiderMask;
                    shell.SecFiderMask = SecFiderMask;
                    shell.AiFiderMask = AiFiderMask;
                    var topBoard = shell as ElBoard;
                    if (topBoard != null)
                    {
                        topBoard.RenumberGroups(i + "-", outFiderCounter, tapFiderCounter);
                        outFiderCounter = topBoard.InputFiderCounter;
                        tapFiderCounter = topBoard.SecFiderCounter;
                        j = topBoard.RenumberBlocks(j);
                    }
                    else
                    {
                        // Shells that are not ElBoard get only the prefix and do not take part in
                        // the shared fider and block counters.
                        shell.RenumberGroups(i + "-");
                    }
                    // Each shell is saved as soon as it has been renumbered.
                    shell.SaveMe();
                    i++;
                }
            }
        }

        public override Enum Image
        {
            get
            {
                return ElectricaImages.Shell;
            }
        }

        #region IShell Members
        #region IFiderMaster Members

        public List<ICaeFider> InputFiders
        {
            get
            {
                // Concatenates the input fiders of every ElBaseBoard child on each read.
                // BoardInputType, CalculationResult, PortList and DeltaUCalculated all call this,
                // so each of them walks the children again.
                var inputFiders = new List<ICaeFider>();
                foreach (var board in GetChildren<ElBaseBoard>())
                {
                    inputFiders.AddRange(board.InputFiders);
                }

                return inputFiders;
            }
        }
        #endregion

        public string SchemaBlockName
        {
            get
            {
                return "SCHEMA_BOARD_CONSUMER";
            }
        }

        List<IConsumerData> IShell.GetShellConsumers()
        {
            // The complex has no consumers of its own and returns a new empty list each time.
            return new List<IConsumerData>();
        }

        void GetAllFiders(IAcadObject acadObject, List<ICaeFider> fiders)
        {
            // Depth-first walk over the whole content tree. A CaeFider is added and its own
            // content is still searched, so nested fiders are found too, each parent before its
            // content.
            foreach (var innerObject in acadObject.ContentList)
            {
                var fider = innerObject as CaeFider;
                if (fider != null)
                {
                    fiders.Add(fider);
                }
                GetAllFiders(innerObject, fiders);    
            }
        }

        public List<ICaeFider> AllFiders
        {
            get
            {
                var fiders = new List<ICaeFider>();
                GetAllFiders(this, fiders);
                return fiders;
            }
        }

        [NoteField(Text = ElsLocalizationDictionary.OutFiders_t)]
        public List<ICaeFider> OutFiders
        {
            get
            {
                var inputFiders = new List<ICaeFider>();
                GetAllFiders(this, inputFiders);
                // Walks the full content tree and keeps only fiders typed OUTPUT_FIDER, at any
                // depth.
                return inputFiders.Where(fider => fider.FiderType == FiderTypeEnum.OUTPUT_FIDER).ToList();
            }
        }

        [NoteField(Text = StudioKitLocalizationDictionary.TotalPower)]
        IScsPwCalcResult IShell.CalculationResult
        {
            get
            {
                // The first input fider's result stands for the whole board, and it must be an
                // IElSupplyObject for the cast. With no input fider a new empty ScsPwCalcResult is
                // returned.
                var fiders = InputFiders;
                if (fiders.Count > 0)
                    return ((IElSupplyObject)fiders[0]).CalcResult;
                return new ScsPwCalcResult();
            }
        }

        string IFidersShell.ShellDbName
        {
            // The complex has no database name, so a dash is shown; the series and IP members
            // below do the same.
            get { return "-"; }
        }

        public string ShellComment => BoardLabel;

        string IShell.ShellDbSeries
        {
            get { return "-"; }
        }

        string IShell.ShellIpName
        {
            get { return "-"; }
        }

        // The structure composer is told that the complex's content cannot be added to, removed or
        // moved up or down.
        bool IStructureCompose.IsCanAddToObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return false; }
        }
        #endregion


        public List<IPort> PortList
        {
            get
            {
                // The final order is: first transformer item, the cable outputs of the input
                // fiders, the section buses built from all children's filling, then the second
                // transformer item. A third or later transformer is not listed.
                var portList = new List<IPort>();

                foreach (var fiderShell in InputFiders)
                {
                    var firstAcadObject = ((IAcadObject)fiderShell);
                    // An input fider without an ScsCableOut child adds nothing here.
                    var cableOut = firstAcadObject.GetChild<ScsCableOut>();
                    if (cableOut != null)
                    {
                        portList.Add(cableOut);
                    }
                }

                var ports = GetChildren<ElBaseBoard>()
                    .SelectMany(s => s.ShellFilling)
                    .ToList();

                var sectionBus = _shellBusBuilder.BuildSectionStructure(ports);
                portList.AddRange(sectionBus);

                var transformers = GetChildren<ElTransformer>();
                if (transformers.Count > 0)
                {
                    // Inserting at index 0 after the other ports are built puts the first
                    // transformer ahead of everything else.
                    portList.Insert(0, new ElTransformerItem(transformers[0]));
                }

                if (transformers.Count > 1)
                {
                    portList.Add(new ElTransformerItem(transformers[1]));
                }

                return portList;
            }
        }

        public bool IsDictate
        {
            get
            {
                return true;
            }
        }

        public bool IsPortExpandable
        {
            get
            {
                return false;
            }
        }

        public string SlaveName
        {
            get
            {
                return TitleName;
            }
        }

        public string SlaveDbName
        {
            get
            {
                return string.Empty;
            }
        }

        public object SlaveOwner
        {
            get
            {
                return this;
            }
        }

        public override CwColor TextColor
        {
            get
            {
                return CwColors.Black;
            }
        }

        public bool IsSingleOut
        {
            get { return false; }
        }

        public bool IsSingleSlave
        {
            get { return false; }
        }

        public List<ScsCableOut> CabelOuts
        {
            get
            {
                var cabelOuts = new List<ScsCableOut>();
                foreach (var board in GetChildren<ElBaseBoard>())
                {
                    cabelOuts.AddRange(board.CabelOuts);
                }

                return cabelOuts;
            }
        }

        public List<ScsCableSlave> CabelSlaves
        {
            get
            {
                var cabelSlaves = new List<ScsCableSlave>();
                foreach (var board in GetChildren<ElBaseBoard>())
                {
                    cabelSlaves.AddRange(board.CabelSlaves);
                }

                return cabelSlaves;
            }
        }

        public bool IsTrainMaster
        {
            get { return true; }
        }

        public IAcadObject GetCabelInDevice(GlobalId groupId)
        {
            // Returns the input fider whose ElFiderSlave child has a master with the given AcId.
            // When none matches, the board itself is returned.
            foreach (var fider in InputFiders)
            {
                var firstAcadObject = ((IAcadObject)fider);
                var slave = firstAcadObject.GetChild<ElFiderSlave>();
                if (slave.Master != null && slave.Master.AcId == groupId)
                {
                    return fider;
                }
            }

            return this;
        }

        #region IRoomSlave

        string IRoomSlave.Category
        {
            get { return BOARD_TEXT.GetLocalizedString(); }
        }

        int IRoomSlave.RoomIndex
        {
            // The room index is fixed at -1, and assignments are ignored.
            get { return -1; }
            set {}
        }

        #endregion

        #region Для СП130

        /// <summary>
        /// Тип здания объекта защиты
        /// </summary>
        [DynamicPropertyFilter(typeof(BoardFilterIsSp))]
        [UgoProperty]
        [PropertyOrder(300)]
        [Property(Text = PlatformLocalizationDictionary.BuildingType_t, Category = ElsLocalizationDictionary.BUILDING_CATEGORY)]
        public BuildingTypeEnum BuildingType { get; set; }


        [DynamicPropertyFilter(typeof(BoardFilterIsSp))]
        [UgoProperty]
        [PropertyOrder(301)]
        [Property(Text = BuildingT11_t, Category = ElsLocalizationDictionary.BUILDING_CATEGORY)]
        public SpBuildingT11 BuildingT11 { get; set; }

        public double MaxPhaseAllowedDisbalance
        {
            get { return VoltageData.MaxPhaseDisbalanceDistrNet; }
        }

        #endregion

        [PropertyOrder(110)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EarthingMode_t, Category = PlatformLocalizationDictionary.STATISTIC_CATEGORY)]
        public EarthingObjectMode EarthingMode { get; set; }

        [PropertyOrder(140)]
        [Property(Text = CadToolwareLocalizationDictionary.IndependentObject_t, Category = PlatformLocalizationDictionary.STATISTIC_CATEGORY, Visible = false)]
        public override bool IsIndependent
        {
            // Re-declared only to hide it in the property grid; the value still comes from the
            // base class.
            get { return base.IsIndependent; }
        }

        [PropertyOrder(201)]
        [Property(Text = SchemaPowerSupplyT, Category = ElsLocalizationDictionary.ELECTRO_CATEGORY)]
        public BoardInputType BoardInputType
        {
            get
            {
                // The type is derived, not stored, and the cases are checked in order. A child
                // transformer (KTP), or any input fider whose upstream fider is owned by an
                // ElTransformer, gives MAIN_BOARD_TRANSFORM.
                if (IsKTP || InputFiders.Any(fider => fider.GetFider() != null && fider.GetFider().MainAcadNodeOwner is ElTransformer))
                {
                    return BoardInputType.MAIN_BOARD_TRANSFORM;
                }
                // With no input fiders, or when none has an upstream fider, the board is
                // MAIN_BOARD. Any other case is SLAVE_BOARD.
                if (InputFiders.Count == 0 || InputFiders.All((fider => fider.GetFider() == null)))
                {
                    return BoardInputType.MAIN_BOARD;
                }

                return BoardInputType.SLAVE_BOARD;
            }
        }

        BoardDistributionType _boardDType;
        [UgoProperty]
        [PropertyOrder(200)]
        [Property(Text = ElsLocalizationDictionary.BoardDistributionType_t, Category = ELECTRO_CATEGORY)]
        public BoardDistributionType BoardDistributionType
        {
            get
            {
                return _boardDType;
            }
            set
            {
                // The field is set before any check, so the new value is kept on this board even
                // when the prompt is declined; only the push to the fiders is skipped.
                _boardDType = value;
                // While deserialising, no prompt is shown and nothing is pushed down.
                if (SerializationInProgress)
                {
                    return;
                }

                // Only an explicit Yes pushes the type to every ElFider found at any depth; No is
                // the default answer of the dialog.
                if (CwPlatform.ResolveNotNull<IMessageBox>().Show(CHANGE_PARAMS_TEXT, CaeProjectLocalizationDictionary.CONFORMITY_t, MessageBoxButton.YesNo, MessageBoxImage.Question, DialogResult.No) != DialogResult.Yes)
                {
                    return;
                }

                var childObjects = GetChildrenRecursively<ElFider>();
                childObjects.ForEach(elFider => elFider.BoardDistributionType = _boardDType);
            }
        }

        /// <summary>
        /// Подключать к трансформатору или к шинам
        /// </summary>
        [PropertyOrder(202)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(InputTypeMainBoardAndNotIsKtp))]
        [Property(Text = BoardInputDestination_t, Category = ELECTRO_CATEGORY)]
        public BoardInputDestination BoardInputDestination { get; set; }

        // Seen through IShell, a KTP reports BOARD whatever the stored value is. The public
        // property and both connection checks read the stored value.
        BoardInputDestination IShell.BoardInputDestination
        {
            get
            {
                if (IsKTP)
                {
                    return BoardInputDestination.BOARD;
                }

                return BoardInputDestination;
            }
        }

        [Property(Text = "IsTransformerUpConnection", Visible = false)]
        public bool IsTransformerUpConnection
        {
            get { return BoardInputType == BoardInputType.MAIN_BOARD && BoardInputDestination == BoardInputDestination.TRANSFORMER; }
        }

        [Property(Text = "IsBoardUpConnection", Visible = false)]
        public bool IsBoardUpConnection
        {
            get { return BoardInputType == BoardInputType.MAIN_BOARD && BoardInputDestination == BoardInputDestination.BOARD; }
        }

        // Stored transformer id. A value of DefaultTransformerDbId (0) means no transformer is
        // selected and clears the cached record.
        int _transformerDbId;
        const int DefaultTransformerDbId = 0;
        [UgoProperty]
        public int TransformerDbId
        {
            get
            {
                return _transformerDbId;
            }
            set
            {
                // Setting the id of the record already loaded does nothing. With no record loaded
                // the null-conditional yields null, which never equals an int, so loading goes
                // ahead.
                if (UsingTransformer?.DbId == value)
                    return;

                try
                {
                    // Clearing the cache without touching the database keeps the 0 id cheap.
                    if (value == DefaultTransformerDbId)
                    {
                        _usingTransformer = null;
                    }
                    else
                    {
                        // The transformer database is taken from the proxy component, and Guard
                        // raises if it is missing.
                        var db = _databaseProxyComponent.GetDb(typeof(DbElTransformer));
                        Guard.ThrowIf.Variable.IsNull(db, "db");
                        _usingTransformer = db.LoadObject<DbElTransformer>(value, true);
                    }
                }
                finally
                {
                    // Stored in finally, so the id is kept even when the lookup throws; the
                    // exception still propagates to the caller.
                    _transformerDbId = value;
                }
            }
        }

        DbElTransformer _usingTransformer;
        [ResetValueMenuItem]
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotIsKtp))]
        [PropertyOrder(202)]
        [UgoProperty]
        [Property(Text = BOARD_POWER_SUPPLY_t, Category = ELECTRO_CATEGORY)]
        [Editor(typeof(DbEditorNewObjectNotFiltred), typeof(UITypeEditor))]
        public DbElTransformer UsingTransformer
        {
            get { return _usingTransformer; }
            // Assigning a record goes through TransformerDbId, so the record is reloaded by its id
            // rather than kept as the given instance. A null record maps to 0 and clears the
            // selection.
            set { TransformerDbId = value?.DbId ?? DefaultTransformerDbId; }
        }

        [DynamicPropertyFilter(typeof (IsTransformerUpConnection))]
        [PropertyOrder(208)]
        [Property(Text = WiresToTransfomer_t, Category = ELECTRO_CATEGORY, ItemType = typeof(ElWireWrapper))]
        [UgoProperty(PrpType = PropertyType.DynamicCollection, ItemType = typeof(ElWireWrapper))]
        [Editor(typeof(UgoCollectionEditor), typeof(UITypeEditor))]
        public List<ElWireWrapper> WiresToTransformer { get; set; }

        [System.Obsolete]
        [UgoProperty]
        public double LengthToTransformer
        {
            get;
            set;
        }

        [System.Obsolete]
        [UgoProperty]
        public int UsingWireDbId
        {
            get;
            set;
        }

        [UgoProperty]
        [System.Obsolete]
        public double ReactiveSystemUpResistance
        {
            get;
            set;
        }

        #region Расчетные поля
        public double SpecificActiveResistanceDirectSeqWithKtpTransformer
        {
            get
            {
                // Each WithKtpTransformer property takes the first child transformer's record when
                // the board has one, and otherwise uses the manually entered value.
                var ktps = KtpTransformers;
                if (ktps.Count > 0)
                {
                    return ktps[0].Db.R1;
                }

                return SpecificActiveResistanceDirectSeq;
            }
        }

        public double SpecificReactanceDirectSeqWithKtpTransformer
        {
            get
            {
                var ktps = KtpTransformers;
                if (ktps.Count > 0)
                {
                    // Only the positive-sequence reactance adds the calculated system reactance on
                    // top of the transformer's X1.
                    return ktps[0].Db.X1 + CalculatedReactiveSystemUpResistance;
                }

                return SpecificReactanceDirectSeq;
            }
        }

        public double SpecificActiveResistanceNullSeqWithKtpTransformer
        {
            get
            {
                var ktps = KtpTransformers;
                if (ktps.Count > 0)
                {
                    return ktps[0].Db.R0;
                }

                return SpecificActiveResistanceNullSeq;
            }
        }

        public double SpecificReactanceNullSeqWithKtpTransformer
        {
            get
            {
                var ktps = KtpTransformers;
                if (ktps.Count > 0)
                {
                    return ktps[0].Db.X0;
                }

                return SpecificReactanceNullSeq;
            }
        }

        public double FullSpecificResistanceWithKtpTransformer
        {
            get
            {
                var ktps = KtpTransformers;
                if (ktps.Count > 0)
                {
                    return ktps[0].Db.Zr;
                }

                return FullSpecificResistance;
            }
        }

        /// <summary>Номинальное напряжение обмотки ВН трансформатора</summary>
        [DynamicPropertyFilter(typeof(IsTransformerUpConnection))]
        [PropertyOrder(204)]
        [Property(Text = RatedVoltageOfHvWinding_t, Category = ELECTRO_CATEGORY, Description = RatedVoltageOfHvWinding_t, ReadOnly = true)]
        public double RatedVoltageOfHvWinding
        {
            get
            {
                // 0 when no transformer is selected, as for the low-voltage winding below.
                return UsingTransformer?.DbHighVoltage ?? 0;
            }
        }

        /// <summary>Номинальное напряжение обмотки НН трансформатора</summary>
        [DynamicPropertyFilter(typeof(IsTransformerUpConnection))]
        [PropertyOrder(205)]
        [Property(Text = RatedVoltageOfLvWinding_t, Category = ELECTRO_CATEGORY, Description = RatedVoltageOfLvWinding_t, ReadOnly = true)]
        public double RatedVoltageOfLvWinding
        {
            get
            {
                return UsingTransformer?.DbLowVoltage ?? 0;
            }
        }

        /// <summary>Начальное значение периодической слагающей тока при трехфазном КЗ</summary>
        [DynamicPropertyFilter(typeof(IsTransformerUpConnection))]
        [UgoProperty]
        [PropertyOrder(206)]
        [Property(Text = INITIAL_VALUE_OF_THE_PERIODIC_COMPONENT_OF_CURRENT_DURING_THREE_PHASE_SHORT_CIRCUIT_t, Category = ELECTRO_CATEGORY, Description = INPUT_THE_VALUE_OF_THE_INITIAL_PVZ_CURRENT_t)]
        public double ThreePhaseShortCircuitCurrent { get; set; }

        /// <summary>Индуктивное сопротивление до шин трансформатора</summary>
        [DynamicPropertyFilter(typeof(IsTransformerUpConnection))]
        [PropertyOrder(207)]
        [Property(Text = CALCULATED_REACTIVE_SYSTEM_UP_RESISTANCE_t, Category = ELECTRO_CATEGORY, Description = CALCULATED_REACTIVE_SYSTEM_UP_RESISTANCE_t, ReadOnly = true)]
        public double CalculatedReactiveSystemUpResistance
        {
            get
            {
                // Derived from the entered short-circuit current and both winding voltages of the
                // selected transformer.
                return this.ConvertCurrentToReactiveResistence(ThreePhaseShortCircuitCurrent, RatedVoltageOfHvWinding, RatedVoltageOfLvWinding);
            }
        }

        /// <summary>Удельное активное сопротивление - для «фазный проводник – фазный проводник»</summary>
        [UgoProperty]
        [DynamicPropertyFilter(typeof(IsBoardUpConnectionAndIsNotKtp))]
        [PropertyOrder(207)]
        [Property(Text = SPECIFIC_ACTIVE_RESISTANCE_DIRECT_SEQ_t, Category = ELECTRO_CATEGORY, Description = SPECIFIC_ACTIVE_RESISTANCE_DIRECT_SEQ_DESCRIPTION_t)]
        public double SpecificActiveResistanceDirectSeq { get; set; }

        /// <summary>Индуктивное сопротивление - для «фазный проводник – фазный проводник»</summary>
        [UgoProperty]
        [DynamicPropertyFilter(typeof(IsBoardUpConnectionAndIsNotKtp))]
        [PropertyOrder(208)]
        [Property(Text = SPECIFIC_REACTANCE_DIRECT_SEQ_t, Category = ELECTRO_CATEGORY, Description = SPECIFIC_REACTANCE_DIRECT_SEQ_DESCRIPTION_t)]
        public double SpecificReactanceDirectSeq { get; set; }


        /// <summary>Удельное активное сопротивление - для «фазный проводник – PE проводник»</summary>
        [DynamicPropertyFilter(typeof(IsBoardUpConnectionAndIsNotKtp))]
        [PropertyOrder(209)]
        [UgoProperty]
        [Property(Text = SPECIFIC_ACTIVE_RESISTANCE_NULL_SEQ_t, Category = ELECTRO_CATEGORY, Description = SPECIFIC_ACTIVE_RESISTANCE_NULL_SEQ_DESCRIPTION_t)]
        public double SpecificActiveResistanceNullSeq { get; set; }

        /// <summary>Индуктивное сопротивление - для «фазный проводник – РЕ проводник»</summary>
        [DynamicPropertyFilter(typeof(IsBoardUpConnectionAndIsNotKtp))]
        [PropertyOrder(210)]
        [UgoProperty]
        [Property(Text = SPECIFIC_REACTANCE_NULL_SEQ_t, Category = ELECTRO_CATEGORY, Description = SPECIFIC_REACTANCE_NULL_SEQ_DESCRIPTION_t)]
        public double SpecificReactanceNullSeq { get; set; }


        /// <summary>Полное сопротивление ОСЭЗ (Zрт, Ом), где Zрт=(R2+R2ml)^2+(X2+X2ml)^2</summary>
        [DynamicPropertyFilter(typeof(IsBoardUpConnectionAndIsNotKtp))]
        [PropertyOrder(211)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.FULL_SPECIFIC_RESISTANCE_t, Category = ELECTRO_CATEGORY, Description = FULL_SPECIFIC_RESISTANCE_t)]
        public double FullSpecificResistance { get; set; }

        #endregion


        #region Активные параметры
        /// <summary>Потери напряжения от шин НКУ до самой удаленной нагрузки, %</summary>
        [DynamicPropertyFilter(typeof(InputTypeMainBoardAndIsDeltaU))]
        [PropertyOrder(212)]
        [UgoProperty]
        [Property(Text = DeltaU_t, Category = ELECTRO_CATEGORY)]
        public double DeltaU { get; set; }

        /// <summary>Рассчитанные потери напряжения от шин НКУ до самой удаленной нагрузки, %</summary>
        [DynamicPropertyFilter(typeof(IsTransformerUpConnection))]
        [PropertyOrder(213)]
        [Property(Text = CALCULATED_DELTA_U_t, Category = ELECTRO_CATEGORY, ReadOnly = true)]
        public double DeltaUCalculated
        {
            get
            {
                // Takes the largest wire drop over all input fiders, without DeltaUAdditional,
                // rounded to 3 decimals; with no input fiders the result is 0. For example, drops
                // of 1.23456 and 0.9 give 1.235.
                var dUdU = 0d;
                var inputFiders = InputFiders;
                foreach (var fider in inputFiders)
                {
                    var uThisDeltaU = CalculateWireDeltaUUp(fider);
                    if (uThisDeltaU > dUdU)
                        dUdU = uThisDeltaU;
                }

                return Math.Round(dUdU, 3);
            }
        }        

        /// <summary>Потери напряжения дополнительные, %</summary>
        [DynamicPropertyFilter(typeof(IsTransformerUpConnection))]
        [PropertyOrder(214)]
        [UgoProperty]
        [Property(Text = DeltaUAdditional_t, Category = ELECTRO_CATEGORY)]
        public double DeltaUAdditional { get; set; }

        [Property(Visible = false)]
        public bool IsDeltaU
        {
            // True in every case except a transformer-fed main board, so slave boards, KTP boards
            // and board-fed main boards use the entered DeltaU.
            get { return !IsTransformerUpConnection; }
        }

        #endregion

        #region Обязательные параметры шкафа

        /// <summary>Коэф спроса</summary>
        [UgoProperty]
        public double Kst
        {
            get
            {
                return _kst;
            }
            set
            {
                // Applies the same clamp to at least 1 as KstProp, but leaves the children
                // unchanged.
                _kst = value < 1 ? 1 : value;
            }
        }

        #endregion

        public override int CompareTo(object other)
        {
            // Anything that is not an IShell, null included, compares as equal and returns 0.
            var shell = other as IShell;
            return shell == null ? 0 : CompareTo(shell);
        }

        public int CompareTo(IShell other)
        {
            // Ordering between shells is decided entirely by ShellComparer.
            return new ShellComparer().Compare(this, other);
        }

        public override string ToString()
        {
            return Label;
        }

        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }

        int IDbIdProvider.DbId
        {
            // The complex reports no database id, and assignments are ignored.
            get { return 0; }
            set { }
        }

		#region ILabeledObject Members

		string Prisarix.CAE.ILabeledObject.Marking
		{
			get
			{
				return Label;
			}
			set
            {
                // Writing the marking goes through Label, so TitleName changes with it.
                Label = value;
            }
		}
		#endregion

        #region IconnNetObject Members
        
        EtConnGroupNet IConnNetObject.BuildConnNet()
        {
            return _scsControlCableMaster.BuildConnNet(this);
        }

	    public event EventHandler<EventArgs> RebuildConnNet;

		public void OnRebuildConnNet(EventArgs e)
		{
			// The handler is copied to a local before the null check, so an unsubscribe between
			// the check and the call cannot leave a null delegate to invoke.
			var handler = RebuildConnNet;
			if (handler != null) handler(this, e);
		}

        public void OnRebuildConnNet()
        {
        }
        #endregion

        string SelectMask(string prp)
        {
            // Masks are always chosen in the context of ElFider, whatever kind of fider the
            // property is for. The current mask value is passed in as prp.
            return (string)_selectMarkableMaskService.Select(typeof(ElFider), prp);
        }

        #region Параметры формирования маркировок

        private string _inFiderMask;
        private string _secFiderMask;
        private string _aiFiderMask;
        private string _outFiderMask;

        [UgoProperty]
        public string InFiderMask
        {
            get
            {
                // An unset or empty mask falls back to the localized default and stores it, so
                // assigning an empty string restores the default on the next read. The other three
                // masks follow the same rule.
                if (string.IsNullOrEmpty(_inFiderMask))
                {
                    _inFiderMask = InDeviceMask_t.GetLocalizedString();
                }
                return _inFiderMask;
            }
            set { _inFiderMask = value; }
        }

        [UgoProperty]
        [Obsolete]
        public string InFiderName
        {
            get { return null; }
            // Old-style write-only conversion: a non-empty name becomes a mask by appending the
            // localized template suffix. Reads return null, and null or empty input is ignored.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    InFiderMask = value + WireCommonLocalizationDictionary.USE_MASK_TEMPLATE_PRP.GetLocalizedString();
                }
            }
        }

        [PropertyOrder(192)]
        [Property(Text = InFiderNamePrp_t, Category = ElsLocalizationDictionary.MANAGEMENT_CATEGORY, EditorType = typeof(SelectObjectEditor<InFiderNamePrpSelector>))]
        public string InFiderNamePrp
        {
            get { return InFiderMask; }
            set
            {
                // Changing the mask through the grid stores it and immediately renumbers the whole
                // complex, so every child shell gets the new mask and is saved.
                InFiderMask = value;
                RenumberGroups(string.Empty);
            }
        }

        public string SelectInFiderNamePrp()
        {
            // Offers a mask choice seeded with the current value; the selector interfaces on the
            // class use these four methods.
            return SelectMask(InFiderNamePrp);
        }

        [UgoProperty]
        public string SecFiderMask
        {
            get
            {
                if (string.IsNullOrEmpty(_secFiderMask))
                {
                    _secFiderMask = SecFiderMask_t.GetLocalizedString();
                }

                return _secFiderMask;
            }
            set { _secFiderMask = value; }
        }

        [UgoProperty]
        [Obsolete]
        public string SecFiderName
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    SecFiderMask = value + WireCommonLocalizationDictionary.USE_MASK_TEMPLATE_PRP.GetLocalizedString();
                }
            }
        }

        [PropertyOrder(193)]
        [Property(Text = SecFiderNamePrp_t, Category = ElsLocalizationDictionary.MANAGEMENT_CATEGORY, EditorType = typeof(SelectObjectEditor<SecFiderNamePrpSelector>))]
        public string SecFiderNamePrp
        {
            get { return SecFiderMask; }
            set
            {
                SecFiderMask = value;
                RenumberGroups(string.Empty);
            }
        }

        public string SelectSecFiderNamePrp()
        {
            return SelectMask(SecFiderNamePrp);
        }
       
        [UgoProperty]
        public string AiFiderMask
        {
            get
            {
                if (string.IsNullOrEmpty(_aiFiderMask))
                {
                    _aiFiderMask = AiFiderMask_t.GetLocalizedString();
                }
                return _aiFiderMask;
            }
            set { _aiFiderMask = value; }
        }

        [UgoProperty]
        [Obsolete]
        public string AiFiderName
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    AiFiderMask = value + WireCommonLocalizationDictionary.USE_MASK_TEMPLATE_PRP.GetLocalizedString();
                }
            }
        }

        [PropertyOrder(194)]
        [Property(Text = AiFiderNamePrp_t, Category = ElsLocalizationDictionary.MANAGEMENT_CATEGORY, EditorType = typeof(SelectObjectEditor<AiFiderNamePrpSelector>))]
        public string AiFiderNamePrp
        {
            get { return AiFiderMask; }
            set
            {
                AiFiderMask = value;
                RenumberGroups(string.Empty);
            }
        }

        public string SelectAiFiderNamePrp()
        {
            return SelectMask(AiFiderNamePrp);
        }

        [UgoProperty]
        public string OutFiderMask
        {
            get
            {
                if (string.IsNullOrEmpty(_outFiderMask))
                {
                    _outFiderMask = AiFiderMask_t.GetLocalizedString();
                }
                return _outFiderMask;
            }
            set { _outFiderMask = value; }
        }
        [UgoProperty]
        [Obsolete]
        public string OutFiderName
        {
            get { return null; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    OutFiderMask = value + WireCommonLocalizationDictionary.USE_MASK_TEMPLATE_PRP.GetLocalizedString();
                }
            }
        }

        [PropertyOrder(195)]
        [Property(Text = OutFiderNamePrp_t, Category = ElsLocalizationDictionary.MANAGEMENT_CATEGORY, EditorType = typeof(SelectObjectEditor<OutFiderNamePrpSelector>))]
        public string OutFiderNamePrp
        {
            get
            {
                return OutFiderMask;
            }
            set
            {
                OutFiderMask = value;
                RenumberGroups(string.Empty);
            }
        }

        public string SelectOutFiderNamePrp()
        {
            return SelectMask(OutFiderNamePrp);
        }
        #endregion

        public Type GetShellsType()
        {
            return typeof(ElBoard);
        }

        int _dbUtilityId = -1;
        DbUtilitySet _dbUtility;
        public DbUtilitySet DbUtility
        {
            get
            {
                // Loaded lazily once for each id, and a negative id means no utility. If the
                // lookup returns null nothing is cached, and the next read tries again.
                if (_dbUtility == null && _dbUtilityId >= 0)
                {
                    var dataObject = _databaseProxyComponent.GetDataObject(DbUtilityIdType, DbUtilityId);
                    if (dataObject != null)
                    {
                        _dbUtility = ((IItemObject)dataObject).Object as DbUtilitySet;
                    }
                }

                return _dbUtility;
            }
        }

        public Type DbUtilityIdType
        {
            get
            {
                // Each read creates a throwaway ElBoardUtilitySet through the net's object factory
                // only to ask for its database set type. The result is null if the instance is not
                // an AcadUtilitySet.
                var instance = Net.ObjectFactory.CreateObjectInstance(PersonalUtilityType);
                var set = instance as AcadUtilitySet;
                return set?.GetDbUtilitySetType();
            }
        }

        public IElSettingsProvider ElSettingsProvider { get; }

        [PropertyOrder(122)]
        [UgoProperty]
        [ResetValueMenuItem]
        [Property(Text = PlatformLocalizationDictionary.CHARACTERISTIC_CATEGORY, Category = PlatformLocalizationDictionary.CHARACTERISTIC_CATEGORY, EditorType = typeof(DbIdEditorModal))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ElComplexBoardDbIdSelector>))]
        public int DbUtilityId
        {
            get
            {
                return _dbUtilityId;
            }
            set
            {
                // Clearing the cached utility makes the next DbUtility read load the record for
                // the new id.
                _dbUtilityId = value;
                _dbUtility = null;
            }
        }

        public Type PersonalUtilityType
        {
            get { return typeof(ElBoardUtilitySet); }
        }

        public AcadUtilitySet PersonalUtility
        {
            // The board's own utility set is its first AcadUtilitySet child, or whatever GetChild
            // returns when there is none.
            get { return GetChild<AcadUtilitySet>(); }
        }

        [Property(Visible = false)]
        public bool IsKTP
        {
            get
            {
                // Any child ElTransformer makes the board a KTP. That in turn forces
                // BoardInputType to MAIN_BOARD_TRANSFORM and the IShell destination to BOARD.
                return KtpTransformers.Count > 0;
            }
        }

        public List<ElTransformer> KtpTransformers
        {
            get
            {
                return GetChildren<ElTransformer>();
            }
        }

        [Property(Text = AdditionalCableLength_t, Category = PlatformLocalizationDictionary.CABLES_CATEGORY, TypeConverter = typeof(AddLengthConverter), HasResetMenuItem = true)]
        public double? AdditionalCableLength
        {
            get
            {
                // Nullable view of AdditionalCableLen, where any negative stored value reads as
                // null.
                if (AdditionalCableLen < 0)
                    return null;
                return AdditionalCableLen;
            }
            set
            {
                // Setting null stores -1. Negative input is ignored and keeps the old value, so
                // setting 12.5 stores 12.5 and a later -3 leaves 12.5.
                if (value == null)
                {
                    AdditionalCableLen = -1;
                    return;
                }
                if (value < 0)
                    return;
                AdditionalCableLen = value.Value;
            }
        }

        // -1 is the stored marker for no additional length and is also the UGO default value.
        [UgoProperty(DefValue = -1d)]
        public double AdditionalCableLen { get; set; } = -1;

        public override void RemoveObjectFromComplex(ObjectId objectId)
        {
            // After the base removal, a complex left with one object or none is exploded.
            base.RemoveObjectFromComplex(objectId);
            if (GetComplexObjList().Count <= 1)
                ExplodeComplex();
        }
    }
}
