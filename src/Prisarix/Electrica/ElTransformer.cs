/*
 * ElTransformer models a transformer as a cable-carrying drawing object that also acts as a supply
 * shell with a single ElFider child, and every feeder or port list it exposes contains just that
 * child. Catalogue data come through Db, which is DbRef cast to DbElTransformer. Db supplies the
 * rated winding voltages, the sequence resistances used for upstream short-circuit results, the
 * stretch sizes and the 3D box. Load runs the base load first and then passes the object to a
 * ShellConverter. Many shell members return fixed values and ignore their setters, so the object
 * reports itself as a main distribution board.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.SP130;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;

namespace Prisarix.Electrica
{
    [DbMapType(typeof(DbElTransformer))]
    [NoteTable(Text = ElsLocalizationDictionary.Transformer)]
    [SpecTable(Text = ElsLocalizationDictionary.Transformer, Category = ElsLocalizationDictionary.Transformer_CatIdentification)]
    [SpecTableSb(Text = ElsLocalizationDictionary.Transformer, Category = ElsLocalizationDictionary.Transformer_CatIdentification)]
    [CategoryOrders(PlatformLocalizationDictionary.CatMain, 1,
                    PlatformLocalizationDictionary.Cat3D, 2,
                    ElsLocalizationDictionary.CatDbParameter, 3,
                    PlatformLocalizationDictionary.CatExtension, 4)]
    
    [UgoType(3094, Text = ElsLocalizationDictionary.Transformer_UgoName, Version = Version)]
    public sealed class ElTransformer : ScsVerticalCableObject, IShell, IFidersShell, IAdditionalCableObject, IComposeRenumberDevice, ILabeledObject, IFiderMaster, IStretchObject
    {
        #region    ===========Fields
        /// <summary>
        /// Passed to the UgoType attribute as the object's version.
        /// </summary>
        public const int Version = 16;
        /// <summary>
        /// Backs Label and starts as the localized transformer name; TitleName changes only when
        /// Label is assigned.
        /// </summary>
        private string _label =  ElsLocalizationDictionary.Transformer_Name.GetLocalizedString();

        #endregion   

        #region Constructor
        public ElTransformer(IAcadNet net)
            : base(net)
        {
        }

        #endregion

        #region Property

        [SpecField(Text = PlatformLocalizationDictionary.Props_DbName)]
        public DbElTransformer Db => DbRef as DbElTransformer;

        /// <summary>
        /// The base load runs before the conversion, so ShellConverter works on the object after
        /// its data are loaded.
        /// </summary>
        public override void Load()
        {
            base.Load();

            IShellConverter converter = new ShellConverter();
            converter.Convert(this);

        }
        /// <summary>
        /// An empty prefix gives the feeder the group number "1".
        /// </summary>
        public void RenumberStructureElements()
        {
            RenumberGroups(string.Empty);
        }

        #region Overrides

        /// <summary>
        /// Used when no catalogue record is bound; DbIdType also takes its type from this object.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbElTransformer.EmptyObjRef;
        }

        /// <summary>
        /// Builds three lines from localized format strings: the title, the catalogue name and the
        /// mounting height. Db is read without a null check, so a record must be bound.
        /// </summary>
        protected override string GetTooltipString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(ElsLocalizationDictionary.Transformer_Tooltip.GetLocalizedString(), TitleName);
            builder.AppendLine();
            builder.AppendFormat(WireCommonLocalizationDictionary.Tooltip_DbName.GetLocalizedString(), Db.DbName);
            builder.AppendLine();
            builder.AppendFormat(WireCommonLocalizationDictionary.Tooltip_MountingHeight.GetLocalizedString(), MountingHeightMm);
            return builder.ToString();
        }

        public override Enum Image => ElectricaImages.Transformer;

        /// <summary>
        /// Backing value for AdditionalCableLength, where -1 means "not set" and is shown as null.
        /// </summary>
        [UgoProperty(DefValue = -1.0)]
        double AdditionalCableLen { get; set; } = -1.0;

        #endregion

        #region IAcadObject Members
        [PropertyOrder(100)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Props_Label, Category = PlatformLocalizationDictionary.CatMain)]
        [SpecField(Text = PlatformLocalizationDictionary.Props_Label)]
        public override string Label
        {
            get
            {
                return _label;
            }
            // Assigning the label also copies it to TitleName, which the tooltip and
            // ElTransformerItem's port name display.
            set
            {
                _label = value;
                TitleName = value;
            }
        }

        /// <summary>
        /// Hidden on the property grid; marking is on by default.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.Props_IsDoMarking, Category = PlatformLocalizationDictionary.CatMain, Visible = false)]
        [PropertyOrder(110)]
        [UgoProperty(DefValue = true)]
        public override bool IsDoMarking { get; set; } = true;

        /// <summary>
        /// The catalogue id, edited through DbIdEditor and chosen from records of the type given by
        /// TransformerDbIdSelector. RefreshProperties.All makes the grid reread every property
        /// after a change, so the read-only values derived from Db update.
        /// </summary>
        [PropertyOrder(110)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Props_DbName, 
                  Category = PlatformLocalizationDictionary.Cat3D, 
                  HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.Props_DbName,
                        HandlerType = typeof(DbIdEditorButtonHandler), 
                        Icon = Images.DataForm16x16)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<TransformerDbIdSelector>))]
        public override int DbId { get; set; }

        /// <summary>
        /// The runtime type of DbElTransformer.EmptyObjRef, the same type TransformerDbIdSelector
        /// returns.
        /// </summary>
        public Type DbIdType => EmptyDbRef().GetType();

        protected override int GetDbId()
        {
            return DbId;
        }

        [PropertyOrder(120)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Props_Comment, Category = PlatformLocalizationDictionary.CatMain)]
        [SpecField(Text = PlatformLocalizationDictionary.Props_Comment)]
        public override string Comment { get; set; } = ElsLocalizationDictionary.Transformer_Prop_Comment.GetLocalizedString();

        [PropertyOrder(190)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Props_IsSpec, Category = PlatformLocalizationDictionary.Cat3D)]
        public override bool IsSpec { get; set; } = true;

        [PropertyOrder(130)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.PropUseOfGround, Category = PlatformLocalizationDictionary.Cat3D)]
        public EarthingObjectMode EarthingMode { get; set; }

        /// <summary>
        /// GetUpperSystemR reads CalculatedReactiveSystemUpResistance, not this stored value.
        /// </summary>
        [UgoProperty]
        [Obsolete]
        public double ReactiveSystemUpResistance { get; set; }

        /// <summary>
        /// Reads 0 when no catalogue record is bound; the LV voltage below behaves the same way.
        /// </summary>
        [PropertyOrder(204)]
        [Property(Text = ElsLocalizationDictionary.Tr_WindingHv_Voltage, Category = ElsLocalizationDictionary.CatDbParameter, Description = ElsLocalizationDictionary.Tr_WindingHv_Voltage, ReadOnly = true)]
        public double RatedVoltageOfHvWinding => Db?.DbHighVoltage ?? 0d;

        [PropertyOrder(205)]
        [Property(Text = ElsLocalizationDictionary.Tr_WindingLv_Voltage, Category = ElsLocalizationDictionary.CatDbParameter, Description = ElsLocalizationDictionary.Tr_WindingLv_Voltage, ReadOnly = true)]
        public double RatedVoltageOfLvWinding => Db?.DbLowVoltage ?? 0d;

        /// <summary>
        /// Entered by the user and combined with both rated voltages in
        /// CalculatedReactiveSystemUpResistance.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(206)]
        [Property(Text = ElsLocalizationDictionary.Tr_WindingLv_ShortCircuitCurrent, Category = ElsLocalizationDictionary.CatDbParameter, Description = ElsLocalizationDictionary.Tr_WindingLv_ShortCircuitCurrent_Ds)]
        public double ThreePhaseShortCircuitCurrent { get; set; }

        /// <summary>
        /// Recomputed on every read from the current and the HV and LV voltages; GetUpperSystemR
        /// adds the result to Db.X1.
        /// </summary>
        [PropertyOrder(207)]
        [Property(Text = ElsLocalizationDictionary.CompSystemSideReactiveResis, Category = ElsLocalizationDictionary.CatDbParameter, Description = ElsLocalizationDictionary.CompSystemSideReactiveResis, ReadOnly = true)]
        public double CalculatedReactiveSystemUpResistance => IShellExtension.ConvertCurrentToReactiveResistence(this, ThreePhaseShortCircuitCurrent, RatedVoltageOfHvWinding, RatedVoltageOfLvWinding);
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// The ElFider child, or null when there is none; the feeder and port lists below wrap this
        /// value as it is.
        /// </summary>
        public ElFider TransformerFider
        {
            get
            {
                return GetChild<ElFider>();
            }
        }
        #endregion

        /// <summary>
        /// Adds the feeder's cable data to the base report only when a feeder exists and the
        /// filters show this transformer.
        /// </summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            List<IDbSpecificationObject> report = base.GetChildReportObjects(specFiltersInfo);


            if (this.TransformerFider != null && specFiltersInfo.ShowObject(this))
            {
                ElCableSpecCollector.CreateWireData(TransformerFider, report);
            }

            return report;
        }

        public BoardDistributionType BoardDistributionType => BoardDistributionType.DISTRIBUTION_BOARD;

        public BoardInputType BoardInputType => BoardInputType.MAIN_BOARD;

        /// <summary>
        /// Always reads as the enum default, and assigned values are discarded.
        /// </summary>
        public BuildingTypeEnum BuildingType
        {
            get { return default(BuildingTypeEnum); }
            set { }
        }

        public BoardInputDestination BoardInputDestination => BoardInputDestination.BOARD;

        /// <summary>
        /// Returns a new empty list on every read.
        /// </summary>
        public List<ElWireWrapper> WiresToTransformer => new List<ElWireWrapper>();

        public ElBoardType GetBoardType() => ElBoardType.STANDART_TYPE;

        #region IShell Members

        /// <see cref="IShell.SchemaBlockName" />
        public string SchemaBlockName => "NO";

        /// <see cref="IFidersShell.AiFiderMask" />
        public string AiFiderMask
        {
            // All four mask properties return the same localized Shell text and drop assigned
            // values.
            get { return ElsLocalizationDictionary.Shell.GetLocalizedString(); }
            set { }
        }

        /// <summary>
        /// Returns a new one-item list on each read, so Count is always 1; the item is null when
        /// there is no feeder child.
        /// </summary>
        public List<ICaeFider> InputFiders
        {
            get
            {
                return new List<ICaeFider>(new ICaeFider[] { TransformerFider });
            }
        }

        public List<IPort> ShellFilling
        {
            get
            {
                return new List<IPort>(new IPort[] { TransformerFider });
            }
        }

        /// <summary>
        /// Sets the feeder's group to the prefix plus "1", so the prefix "T" gives "T1". A feeder
        /// child must exist.
        /// </summary>
        public void RenumberGroups(String prefix)
        {
            TransformerFider.GroupNumber = prefix + "1";
        }

        /// <see cref="IShell.Kst"/>
        public double Kst
        {
            // Fixed at 1.0, and assignments are ignored.
            get { return 1.0d; }
            set { }
        }

        /// <see cref="IFidersShell.OutFiders" />
        [NoteField(Text = ElsLocalizationDictionary.AllOutputFiders)]
        public List<ICaeFider> OutFiders
        {
            get
            {
                return new List<ICaeFider>(new ICaeFider[] { TransformerFider });
            }
        }

        /// <summary>
        /// The transformer reports no bus structure.
        /// </summary>
        public List<ElShellBusStructure> GetShellStructure()
        {
            return new List<ElShellBusStructure>();
        }

        public string OutFiderMask
        {
            get { return ElsLocalizationDictionary.Shell.GetLocalizedString(); }
            set { }
        }

        public string InFiderMask
        {
            get { return ElsLocalizationDictionary.Shell.GetLocalizedString(); }
            set { }
        }

        public string SecFiderMask
        {
            get { return ElsLocalizationDictionary.Shell.GetLocalizedString(); }
            set { }
        }

        public bool IsMainShell
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True when the parent is an ElComplexBoard; IPortMaster.IsDictate then returns false.
        /// </summary>
        public bool IsSubBoard => ParentObject is ElComplexBoard;

        /// <summary>
        /// No voltage drop is reported for any incoming feeder.
        /// </summary>
        public double GetUpWireDeltaU(ICaeFider inFider)
        {
            return 0;
        }

        /// <summary>
        /// Takes R1, Zr, R0 and X0 directly from the catalogue record, and sets X1 to Db.X1 plus
        /// the reactance calculated from the short-circuit current. For example, X1 = 2 and a
        /// calculated 3 give SystemXkzUp = 5. A record must be bound.
        /// </summary>
        public UpperSystemRResult GetUpperSystemR()
        {
            var result = new UpperSystemRResult
            {
                SystemRkzUp = Db.R1,
                SystemRkzUpFull = Db.Zr,
                SystemRkzUp0 = Db.R0,
                SystemXkzUp = Db.X1 + CalculatedReactiveSystemUpResistance,
                SystemXkzUp0 = Db.X0
            };

            // A single chain segment repeats the same values, with ZNull taken from Zr, and is
            // described by the label and the catalogue full name.
            result.Chains = new List<IChainSegment>
            {
                new ChainSegment
                {
                    Description = $"{Label}; {Db.DbFullName}",
                    R0 = result.SystemRkzUp0,
                    R1 = result.SystemRkzUp,
                    X0 = result.SystemXkzUp0,
                    X1 = result.SystemXkzUp,
                    ZNull = result.SystemRkzUpFull
                }
            };

            return result;
        }
        /// <see cref="IShell.GetShellConsumers" />
        List<IConsumerData> IShell.GetShellConsumers()
        {
            // The transformer has no consumers of its own.
            return new List<IConsumerData>();
        }

        #endregion

        /// <summary>
        /// Ignores acadObject; it clears the list and adds only the feeder child, so anything
        /// already in the list is lost.
        /// </summary>
        private void GetAllFiders(IAcadObject acadObject, List<ICaeFider> fiders)
        {
            fiders.Clear();
            fiders.Add(TransformerFider);
        }
        /// <summary>
        /// Builds a new list on each read.
        /// </summary>
        List<ICaeFider> IFidersShell.AllFiders
        {
            get
            {
                var fiders = new List<ICaeFider>();
                GetAllFiders(this, fiders);

                return fiders;
            }
        }

        #region Compare

        /// <summary>
        /// Any object that is not an IShell, including null, compares as equal (0); shells are
        /// compared by ShellComparer.
        /// </summary>
        public override int CompareTo(Object other)
        {
            IShell shell = other as IShell;
            return shell != null ? CompareTo(shell) : 0;
        }

        public int CompareTo(IShell other)
        {
            ShellComparer comparer = new ShellComparer();
            return comparer.Compare(this, other);
        }

        #endregion

        #region Implementation of IElTransformer

        [NoteField(Text = StudioKitLocalizationDictionary.Note_Result)]
        IScsPwCalcResult IShell.CalculationResult
        {
            get
            {
                List<ICaeFider> fiders = InputFiders;
                // The list always holds the feeder child, null when there is none; then an empty
                // result is returned. The feeder must also be an IElSupplyObject, or the cast throws.
                return fiders.Count > 0 && fiders[0] != null ? ((IElSupplyObject)fiders[0]).CalcResult : new ScsPwCalcResult();
            }
        }

        #endregion

        #region Implementation of IShell

        /// <summary>
        /// Reads Db directly, as ShellDbSeries does, so a record must be bound.
        /// </summary>
        public string ShellDbName => Db.DbName;

        public string ShellComment => String.Empty;

        public string ShellDbSeries => Db.DbSeries;

        /// <summary>
        /// Empty when DbSafeDegree is null; otherwise its Degree.
        /// </summary>
        public string ShellIpName => Db.DbSafeDegree != null ? Db.DbSafeDegree.Degree : string.Empty;

        #endregion

        [Obsolete]
        public int UsingWireDbId { get; set; }

        [Obsolete]
        public Double LengthToTransformer { get; set; }

        #region Implementation of IPortMaster


        /// <see cref="IPortMaster.PortList"/>
        public List<IPort> PortList => new List<IPort>(new IPort[] { TransformerFider });

        /// <summary>
        /// False for a sub-board; otherwise it matches IsObjectAlive.
        /// </summary>
        bool IPortMaster.IsDictate => IsSubBoard ? false : IsObjectAlive ? true : false;

        bool IPortMaster.IsPortExpandable => false;
        /// <summary>
        /// Catalogue sizes below 50 report 0. For example, width 40 gives 0 and width 600 gives
        /// 600; the depth on the next line follows the same rule.
        /// </summary>
        double IStretchObject.StretchSizeX => Db.DbWidth < 50 ? 0 : Db.DbWidth    ;
        double IStretchObject.StretchSizeY => Db.DbDepth < 50 ? 0 : Db.DbDepth;
        #endregion
        #region Overrides of AcadObject

        /// <summary>
        /// Returns no parts when no record is bound or when width, height or depth is zero (within
        /// double.Epsilon); otherwise it returns one box built from the three sizes.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            var viewParts = new List<IViewPart>();
            if (Db == null)
            {
                return viewParts;
            }

            double width = Db.DbWidth;
            double height = Db.DbHeight;
            double depth = Db.DbDepth;

            if (Math.Abs(width) < double.Epsilon || Math.Abs(height) < double.Epsilon || Math.Abs(depth) < double.Epsilon)
            {
                return viewParts;
            }

            viewParts.Add(new BoxViewPart(new Utils.Point3d.Point3d(0, 0, height / 2), width, depth, height, true, 0, 0, 0));
            return viewParts;
        }

        #endregion

        #region Implementation of IToleranceObject

        /// <summary>
        /// Reads null while the stored value is negative, which is how "not set" is kept.
        /// </summary>
        [Property(Text = ElsLocalizationDictionary.TimeAllowErrprSec,
                  Category = PlatformLocalizationDictionary.CatExtension,
                  TypeConverter = typeof(AddLengthConverter),
                  HasResetMenuItem = true)]
        public double? AdditionalCableLength
        {
            get
            {
                return AdditionalCableLen < 0 ? (double?)null : AdditionalCableLen;
            }
            set
            {
                if (value == null)
                {
                    // Assigning null resets the value to "not set", and the getter then returns
                    // null.
                    AdditionalCableLen = -1;
                    return;
                }

                // A negative value is ignored and the previous length stays: with 10 stored,
                // assigning -5 still reads 10.
                if (value.Value < 0) return;
                AdditionalCableLen = value.Value;
            }
        }

        #endregion
    }
}
