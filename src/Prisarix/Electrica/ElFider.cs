/*
 * Models a feeder ("fider") whose protective and switching devices are child gadgets, and exposes
 * their ratings as its own properties. Each device property finds the first child of its type.
 * Reads and writes go to that device, and a private fallback field takes the value when the device
 * is absent. Legacy data in FiderFillingOld and the per-device ids is turned into real gadgets by
 * ConvertObjToChildren, which then copies the fallback ratings onto them. OnGroupBuild refreshes
 * the report strings from the calculation result and the cable table, writing only changed values.
 * The rectangle property grid and its drag-and-drop keep gadgets ordered by FiderGadgetType, and
 * RequiredPhaseThreads builds phase and earth threads and caches them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Localization;
using Prisarix.CAE.MarkService;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Controls.UI.RectPropertyControl;
using Prisarix.Studio.DocCore;
using Prisarix.Electrica.Reports.ShellReport;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.SP130;
using Prisarix.Utils;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Equipment.Fiders;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;

namespace Prisarix.Electrica
{
    [NoteTable(Visible = false)]
    [ElShellReportTable(Text = WireCommonLocalizationDictionary.Fider)]
    [UgoType((int)ElDevices.Group, Text = ElsLocalizationDictionary.Fider, Version = Version)]
    [RectPropertyGridMenuProvider(typeof(ElFiderRectMenu))]
    [StructureComposePropertyCustomControl(typeof(RectPropertyControl))]
    public sealed partial class ElFider : CaeFider, IStructureCompose, ICaeStandartUtilitySet, ICaePersonalUtilitySet, ITeInfoMark
        , IRectPropertyItem, IElFider, IElSupplyObject, IPowerCalcObject
        , IFiderTypeProvider, IWireThreadObject, IContainerMenuItemsProvider, IEtPropertyObjectWrp, IPowerCableFiderInfo
    {
        /// <summary>
        /// Passed to the UgoType attribute on this class as its Version.
        /// </summary>
        public const int Version = 33;
        /// <summary>
        /// Fallback for InstCurrent when the fider has neither automat nor fuse;
        /// SetFillingCharacteristics copies it onto such a device later, but only if it is
        /// positive.
        /// </summary>
        private double _iInst;
        /// <summary>
        /// Fallback for InstUzoCurrent when there is no ElUzo and no automat with IsUzoGuard;
        /// SetFillingCharacteristics applies it later if positive.
        /// </summary>
        private double _iUzoInst;
        /// <summary>
        /// Fallback for MultiplicityAutomatCoef while no automat child exists; applied to a later
        /// automat by SetFillingCharacteristics when positive.
        /// </summary>
        private double _multiplicityAutomatCoef;
        /// <summary>
        /// Fallback for ReleaseCurrent while no automat child exists; applied to a later automat by
        /// SetFillingCharacteristics when positive.
        /// </summary>
        private double _releaseCurrent;
        /// <summary>
        /// Returned by HasCurrentReleaseScale only when there is no automat; with an automat, the
        /// automat's database entry decides.
        /// </summary>
        private ElCurrentChoiseEnum _hasCurrentReleaseScale;
        public static IElFiderService FiderService;
        /// <summary>
        /// Used by ProcessFlatConsumers to look up the group a consumer belongs to.
        /// </summary>
        private readonly IGxlSetter _gxlSetter;
        /// <summary>
        /// Used by AddBlock to fill a new block with the fiders listed in its database entry.
        /// </summary>
        private readonly IDbElFiderCraetor _dbElFiderCreator;
        /// <summary>
        /// Creates, copies and fills the child device gadgets; every Add*, Convert* and copy path
        /// goes through it.
        /// </summary>
        private readonly IFiderFillingService _fiderFillingService;
        /// <summary>
        /// Cache for DbUtility; null means not loaded yet, and DbUtilityId's setter clears it.
        /// </summary>
        private Prisarix.CAE.Db.DbMaterialSet.DbUtilitySet _dbUtility;
        /// <summary>
        /// Database id behind DbUtility; a negative value means no utility set is loaded.
        /// </summary>
        private int _dbUtilityId;
        /// <summary>
        /// Backing field for IsPropPageOpened; changes raise a property notification.
        /// </summary>
        private bool _isPropPageOpened;
        /// <summary>
        /// Backing field for IsChildrenExpanded; changes raise a property notification.
        /// </summary>
        private bool _isChildrenExpanded;
        /// <summary>
        /// Supplies the earth thread labels appended in RequiredPhaseThreads.
        /// </summary>
        private readonly IElEarthingService _elEarthingService;
        /// <summary>
        /// Stored without a null check, unlike the other services, so it may hold null.
        /// </summary>
        private readonly Prisarix.Platform.FormExtension.IDialogStack _dialogStack;
        /// <summary>
        /// Nullable so that null means the default has not been computed yet; the
        /// BoardDistributionType getter fills it on the first read.
        /// </summary>
        private BoardDistributionType? _boardDistributionType;

        /// <summary>
        /// Resolves each dependency through CwPlatform and hands them to the full constructor
        /// below.
        /// </summary>
        public ElFider(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IFiderFillingService>(), CwPlatform.ResolveNotNull<IDbElFiderCraetor>(),
                           CwPlatform.ResolveNotNull<IElEarthingService>(), CwPlatform.ResolveNotNull<IShellBusBuilder>(),
                           CwPlatform.ResolveNotNull<IGxlSetter>(), CwPlatform.ResolveNotNull<Prisarix.Platform.FormExtension.IDialogStack>())
        {
        }

        /// <summary>
        /// Takes the services the feeder fills, names and earths itself with; the phase of a
        /// feeder shows in the titles of its gadgets, so they follow its phase changes.
        /// </summary>
        public ElFider(IAcadNet net, IFiderFillingService fiderFillingService, IDbElFiderCraetor dbElFiderCreator,
                       IElEarthingService elEarthingService, IShellBusBuilder shellBusBuilder, IGxlSetter gxlSetter,
                       Prisarix.Platform.FormExtension.IDialogStack dialogStack)
            : base(net, shellBusBuilder, dialogStack)
        {
            // Each required service is checked here, so a missing one fails when the fider is
            // built and not at its first use.
            _fiderFillingService = fiderFillingService ?? throw new ArgumentNullException(nameof(fiderFillingService));
            _dbElFiderCreator = dbElFiderCreator ?? throw new ArgumentNullException(nameof(dbElFiderCreator));
            _elEarthingService = elEarthingService ?? throw new ArgumentNullException(nameof(elEarthingService));
            _gxlSetter = gxlSetter ?? throw new ArgumentNullException(nameof(gxlSetter));
            // Also passed to the base constructor; no check is made here.
            _dialogStack = dialogStack;
            // The fider listens to its own PropertyChanged event, so the handler lives as long as
            // the object and needs no unsubscription.
            PropertyChanged += Fider_PropertyChanged;
        }

        private void Fider_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Gadget titles include phase data, so they are refreshed when the phase changes.
            if (e.PropertyName == nameof(PhaseVal))
            {
                // Only gadget children are visited; the titles of nested fiders and other children
                // are left alone.
                foreach (ElFiderGadget gadget in GetChildren<ElFiderGadget>())
                {
                    gadget.UpdateRectTitle();
                }
            }
        }

        /// <summary>
        /// IsSubclassOf is false for the type itself, so a gadget whose DbIdPrpType is exactly
        /// DbElControlMeasureDevice still passes. DbElControlDevice is compared by equality, so its
        /// subclasses pass while the exact type is dropped.
        /// </summary>
        private static bool ShowGadgetInContentName(ElFiderGadget fiderGadget)
        {
            // Only device-type gadgets appear in the name; control-measure devices and plain
            // control devices are excluded.
            return fiderGadget.FiderGadgetType == ElFiderGadgetType.FIDER_DEVICE 
                && !fiderGadget.DbIdPrpType.IsSubclassOf(typeof(DbElControlMeasureDevice))
                && !(fiderGadget.DbIdPrpType == typeof (DbElControlDevice));
        }

        /// <summary>
        /// Builds the device part of the fider's name from the child gadgets in ContentList order.
        /// For example, two listed gadgets with short names give "first + second". The result feeds
        /// GroupInfo and RepFiderTypeNcu.
        /// </summary>
        protected override string ContentName
        {
            get
            {
                var currentFillingBuilder = new StringBuilder(String.Empty);

                foreach (var gadget in GetChildren<ElFiderGadget>())
                {
                    if (!ShowGadgetInContentName(gadget)) 
                        continue;

                    // A gadget whose Db is not an IDbFiderGadget is skipped before the separator
                    // is written, so it leaves no stray " + ".
                    if (!(gadget.Db is IDbFiderGadget dbGadget))
                        continue;

                    // The separator goes in only when text is already present, so the name never
                    // starts with " + ".
                    if (currentFillingBuilder.ToString() != String.Empty)
                        currentFillingBuilder.Append(" + ");

                    // A database short name wins; GetDefaultShortName is used only when that name
                    // is null or empty.
                    string shortGadgetName = dbGadget.GetShortName();
                    if (!String.IsNullOrEmpty(shortGadgetName))
                        currentFillingBuilder.Append(shortGadgetName);
                    else
                        currentFillingBuilder.Append(dbGadget.GetDefaultShortName());
                }

                // With no listed devices the name falls back to the localized automat-fider text.
                if (String.IsNullOrEmpty(currentFillingBuilder.ToString()))
                    return ElsLocalizationDictionary.AutomatFider.GetLocalizedString();

                return currentFillingBuilder.ToString();
            }
        }

        /// <summary>
        /// An output fider that has nested fiders under it, i.e. one feeding further fiders.
        /// </summary>
        public bool IsDistFider => (FiderType == FiderTypeEnum.OUTPUT_FIDER && GetChildren<ElFider>().Count > 0);

        /// <summary>
        /// True for an output fider whose direct parent is also an output fider; a deeper ancestor
        /// does not count.
        /// </summary>
        public bool IsDOutFider => ParentObject is ElFider fider && fider.FiderType == FiderTypeEnum.OUTPUT_FIDER && FiderType == FiderTypeEnum.OUTPUT_FIDER;

        /// <summary>
        /// Holds the legacy filling code written through the FiderFilling setter.
        /// ConvertFiderGadgets reads it to decide which gadgets to create.
        /// </summary>
        public ElFiderFillingEnum FiderFillingOld { get; set; }

        [UgoProperty]
        [Property(Text = (int)ElsLocalizationDictionary.FiderFilling, Category = (int)ElsLocalizationDictionary.FiderFilling, Visible = false)]
        [PropertyOrder(200)]
        public ElFiderFillingEnum FiderFilling
        {
            // Derived from the current child devices, not from storage; the automat branch wins
            // first, so a fider with both automat and fuse reports an automat-based filling.
            get
            {
                // Worked case: automat, Uzo and one knife switch as children. IsStarter is false
                // and IsUzo is true, so TU is returned and the knife switch is not reflected.
                if (IsSafeAutomat)
                {
                    if (IsStarter)
                        return ElFiderFillingEnum.TK;
                    if (IsUzo)
                        return ElFiderFillingEnum.TU;
                    // Two knife switches with an automat is the RK layout created by the legacy
                    // conversion.
                    if (GetChildren<ElKnifeSwitch>().Count == 2)
                        return ElFiderFillingEnum.RK;
                    if (IsKnifeSwitch)
                        return ElFiderFillingEnum.RA;

                    return ElFiderFillingEnum.A;
                }

                // Reached only without an automat. Uzo is checked before the fuse, so knife switch
                // plus Uzo plus fuse gives RU, not RP.
                if (IsKnifeSwitch)
                {
                    if (IsUzo)
                        return ElFiderFillingEnum.RU;
                    if (IsSafeFuse)
                        return ElFiderFillingEnum.RP;
                    if (IsStarter)
                        return ElFiderFillingEnum.RTK;

                    return ElFiderFillingEnum.R;
                }
                // With neither automat nor knife switch the order is fuse, starter, frequency
                // transformer, Uzo, so a fuse plus a starter reports P.
                if (IsSafeFuse)
                    return ElFiderFillingEnum.P;
                if (IsStarter)
                    return ElFiderFillingEnum.TKP;
                if (IsFrequenceTransformer)
                    return ElFiderFillingEnum.ChE;
                if (IsUzo)
                    return ElFiderFillingEnum.TUP;

                return ElFiderFillingEnum.NONE;
            }
            // Setting only records the legacy value in FiderFillingOld; the getter keeps deriving
            // from children.
            set => FiderFillingOld = value;
        }

        /// <summary>
        /// The dynamic filter shows this property only for output fiders;
        /// ChangeBoardDistributionType is the cascading way to set it.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(115)]
        [DynamicPropertyFilter(typeof(ObjectLib.ESN.Equipment.Fiders.PropertyVisible.PropertyVisible.FiderTypeIsOutputFider))]
        [Property(Text = (int)ElsLocalizationDictionary.BoardDistributionType, Category = (int)Prisarix.PlatformLocalizationDictionary.AppearanceCategory)]
        public BoardDistributionType BoardDistributionType
        {
            // Default is computed once from the board and cached; later board changes do not
            // affect it unless the value is set again.
            get => _boardDistributionType ?? (_boardDistributionType = GetDefault()).GetValueOrDefault();
            // A stored value means later reads skip GetDefault entirely.
            set => _boardDistributionType = value;
        }

        /// <summary>
        /// Sets this fider and then every nested fider, depth-first; the null-conditional call in
        /// the lambda skips null entries in the child list.
        /// </summary>
        internal void ChangeBoardDistributionType(BoardDistributionType boardDistributionType)
        {
            BoardDistributionType = boardDistributionType;
            // Propagates recursively so nested output fiders follow the parent's distribution
            // type.
            GetChildren<ElFider>().ForEach(e => e?.ChangeBoardDistributionType(boardDistributionType));
        }

        /// <summary>
        /// Takes the board's value when RepBoard is also an IShell; otherwise, or with no board,
        /// falls back to WORK_LIGHTNING_BOARD.
        /// </summary>
        private BoardDistributionType GetDefault()
            => (RepBoard as IShell)?.BoardDistributionType ?? BoardDistributionType.WORK_LIGHTNING_BOARD;

        /// <summary>
        /// First ElAutomat child, or null. Most members below test IsSafeAutomat before touching
        /// it, and each access repeats the child lookup.
        /// </summary>
        public ElAutomat SafeAutomat => GetChild<ElAutomat>();
        /// <summary>
        /// Explicit interface member that returns the same child as SafeAutomat.
        /// </summary>
        Prisarix.ObjectLib.ESN.Equipment.Fiders.IElAutomat IElFider.SafeAutomat => SafeAutomat;

        /// <summary>
        /// Legacy database id read by ConvertSafeAutomat; it defaults to -1 and is reset to -1 once
        /// conversion is done.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        private int SafeAutomatId { get; set; }


        /// <summary>
        /// The gate for every automat branch in this class; true whenever an ElAutomat child
        /// exists.
        /// </summary>
        [Property(Text = "IsSafeAutomat", Visible = false)]
        public bool IsSafeAutomat => SafeAutomat != null;

        /// <summary>
        /// First ElOvervoltageSuppressor child, or null; it takes no part in FiderFilling or the
        /// resistance sums.
        /// </summary>
        public ElOvervoltageSuppressor OvervoltageSuppressor => GetChild<ElOvervoltageSuppressor>();

        [Property(Text = "IsOvervoltageSuppressor", Visible = false)]
        public bool IsOvervoltageSuppressor => OvervoltageSuppressor != null;

        /// <summary>
        /// First ElSafeDevice child, or null; the fuse sources InstCurrent,
        /// MaxSafeElementCommutation and the resistance sums.
        /// </summary>
        public ElSafeDevice SafeFuse => GetChild<ElSafeDevice>();

        /// <summary>
        /// Legacy id read by ConvertSafeFuse; reset to -1 after conversion.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        private int SafeFuseId { get; set; }

        [Property(Text = "IsSafeFuse", Visible = false)]
        public bool IsSafeFuse => SafeFuse != null;

        /// <summary>
        /// First ElKnifeSwitch child only; in the RK layout there are two, but this returns one of
        /// them.
        /// </summary>
        public ElKnifeSwitch KnifeSwitch => GetChild<ElKnifeSwitch>();

        /// <summary>
        /// Legacy id passed to both ConvertKnifeSwitch calls of the RK case.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        private int KnifeSwitchId { get; set; }


        [Property(Text = "IsKnifeSwitch", Visible = false)]
        public bool IsKnifeSwitch => KnifeSwitch != null;

        /// <summary>
        /// First ElUzdp child, or null; here it serves only as a fallback source of MaxDynCurrent
        /// in DynSafeResistance.
        /// </summary>
        public ElUzdp Uzdp => GetChild<ElUzdp>();

        [Property(Text = "IsUzdp", Visible = false)]
        public bool IsUzdp => Uzdp != null;

        /// <summary>
        /// First ElStarter child, or null; it changes FiderFilling and adds active resistance.
        /// </summary>
        public ElStarter Starter => GetChild<ElStarter>();

        /// <summary>
        /// Legacy id read by ConvertStarter; reset to -1 after conversion.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        private int StarterId { get; set; }

        [Property(Text = "IsStarter", Visible = false)]
        public bool IsStarter => Starter != null;

        /// <summary>
        /// First ElUzo child, or null; it takes priority over the automat for InstUzoCurrent.
        /// </summary>
        public ElUzo Uzo => GetChild<ElUzo>();

        /// <summary>
        /// Legacy id read by ConvertUzo; reset to -1 after conversion.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        private int UzoId { get; set; }

        [Property(Text = "IsUzo", Visible = false)]
        public bool IsUzo => Uzo != null;

        /// <summary>
        /// First ElFrequenceTransformer child, or null; it adds both active and inductive
        /// resistance.
        /// </summary>
        public ElFrequenceTransformer FrequenceTransformer => GetChild<ElFrequenceTransformer>();

        /// <summary>
        /// Legacy id read by ConvertFrequenceTransformer; reset to -1 after conversion.
        /// </summary>
        [UgoProperty(DefValue = -1)]
        private int FrequenceTransformerId { get; set; }

        [Property(Text = "IsFrequenceTransformer", Visible = false)]
        public bool IsFrequenceTransformer => FrequenceTransformer != null;

        bool IStructureCompose.IsCanAddToObj
        {
            get
            {
                // Under a distribution block adding is always allowed; otherwise only output
                // fiders directly in an ElBoard.
                if (IsParentDistrBlock)
                    return true;

                if (!(ParentObject is ElBoard) || FiderType != FiderTypeEnum.OUTPUT_FIDER)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Removal is refused only while the fider sits directly under an ElTransformer.
        /// </summary>
        bool IStructureCompose.IsCanRemoveObj => !(ParentObject is ElTransformer);

        /// <summary>
        /// Moving up or down is allowed in every position.
        /// </summary>
        bool IStructureCompose.IsCanUpObj => true;
        bool IStructureCompose.IsCanDownObj => true;

        /// <summary>
        /// Fuse trip time is fixed at 4 regardless of the short-circuit current; without an automat
        /// or fuse the time is 0.
        /// </summary>
        public override double GetTimeOff(double ikz)
        {
            // Only the automat path reads a device value, its UnlinkTime; ikz is not used in any
            // branch. The automat wins when both automat and fuse are present.
            if (IsSafeAutomat)
                return SafeAutomat.UnlinkTime;

            if (IsSafeFuse)
                return 4;

            return 0;
        }

        [UgoProperty]
        public string CommutationData { get; set; }

        /// <summary>
        /// Persisted as a UgoProperty and shown as a report field, but the getter reads the device,
        /// never _iInst.
        /// </summary>
        [UgoProperty]
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.FiderFilling_InstCurrent)]
        public double InstCurrent
        {
            // Reads from the automat first, then the fuse, else 0. A value set while neither
            // exists is kept in _iInst, yet it still reads back as 0.
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.InstCurrent;

                if (IsSafeFuse)
                    return SafeFuse.Current;

                return 0;
            }
            // With no automat or fuse the value is kept in _iInst so it can be applied later by
            // SetFillingCharacteristics.
            set
            {
                if (IsSafeAutomat)
                    SafeAutomat.InstCurrent = value;
                else if (IsSafeFuse)
                    SafeFuse.Current = value;
                else
                    _iInst = value;
            }
        }

        /// <summary>
        /// Parses the device's CurrentScale text into numbers; the automat's scale wins over the
        /// fuse's, and no device gives an empty list.
        /// </summary>
        public List<double> InstCurrentValues
        {
            get
            {
                if (IsSafeAutomat)
                {
                    // A new list is built on every read, so callers may change it freely.
                    return Prisarix.Studio.Utils.StringToDoubleParser.ConvertStringToDoubleList(SafeAutomat.Db.CurrentScale);
                }

                if (IsSafeFuse)
                {
                    return Prisarix.Studio.Utils.StringToDoubleParser.ConvertStringToDoubleList(SafeFuse.Db.CurrentScale);
                }

                return new List<double>();
            }
        }

        /// <summary>
        /// Picks the value automatically only where the device's scale offers exactly one choice;
        /// empty or multi-value scales leave the current setting unchanged.
        /// </summary>
        public void SetSingleScaleValues()
        {
            var values = InstCurrentValues;
            if (values.Count == 1)
            {
                // Assigning through InstCurrent routes the value to the automat or fuse. For
                // example, a scale holding only 16 sets 16, while a scale with 16 and 25 changes
                // nothing.
                InstCurrent = values[0];
            }
            // The choices come from the automat first when its Db.HasUzo (see
            // InstUzoCurrentValues), while the InstUzoCurrent setter writes to a separate ElUzo
            // first.
            values = InstUzoCurrentValues;
            if (values.Count == 1)
            {
                InstUzoCurrent = values[0];
            }
            // Only an automat has a multiplicity scale; without one the list is empty and nothing
            // changes.
            values = MultiplicityAutomatCoefValues;
            if (values.Count == 1)
            {
                MultiplicityAutomatCoef = values[0];
            }
            // Same rule for the release scale, which also comes only from the automat.
            values = ReleaseCurrentValues;
            if (values.Count == 1)
            {
                ReleaseCurrent = values[0];
            }
        }


        /// <summary>
        /// Leakage current rating; the getter checks ElUzo first, then an automat with IsUzoGuard,
        /// else 0.
        /// </summary>
        [UgoProperty]
        public double InstUzoCurrent
        {
            get
            {
                if (IsUzo)
                    return Uzo.CurrentUzo;

                // The automat supplies a leakage rating only when it has residual-current
                // protection; a separate ElUzo takes priority.
                if (IsSafeAutomat && SafeAutomat.IsUzoGuard)
                    return SafeAutomat.CurrentUzo;

                return 0;
            }
            // The setter follows the getter's priority; with neither device the value is parked in
            // _iUzoInst and still reads back as 0.
            set
            {
                if (IsUzo)
                    Uzo.CurrentUzo = value;
                else if (IsSafeAutomat && SafeAutomat.IsUzoGuard)
                    SafeAutomat.CurrentUzo = value;
                else
                    _iUzoInst = value;
            }
        }

        /// <summary>
        /// Choices for InstUzoCurrent. Here the automat is tested with Db.HasUzo, not IsUzoGuard as
        /// in InstUzoCurrent, and it comes before ElUzo.
        /// </summary>
        public List<double> InstUzoCurrentValues
        {
            get
            {
                if (IsSafeAutomat && SafeAutomat.Db.HasUzo)
                {
                    return Prisarix.Studio.Utils.StringToDoubleParser.ConvertStringToDoubleList(SafeAutomat.Db.CurrentScaleUzo);
                }

                if (IsUzo)
                {
                    return Prisarix.Studio.Utils.StringToDoubleParser.ConvertStringToDoubleList(Uzo.Db.CurrentScaleUzo);
                }

                return new List<double>();
            }
        }

        /// <summary>
        /// Automat-only rating; reads 0 without an automat.
        /// </summary>
        [UgoProperty]
        public double MultiplicityAutomatCoef
        {
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.MultiplicityAutomatCoef;

                return 0;
            }
            // Without an automat the value goes to _multiplicityAutomatCoef, where
            // SetFillingCharacteristics can pick it up.
            set
            {
                if (IsSafeAutomat)
                    SafeAutomat.MultiplicityAutomatCoef = value;
                else
                    _multiplicityAutomatCoef = value;
            }
        }

        /// <summary>
        /// The automat's MultiplicityScale parsed to numbers; empty without an automat.
        /// </summary>
        public List<double> MultiplicityAutomatCoefValues
        {
            get
            {
                if (IsSafeAutomat)
                {
                    return Prisarix.Studio.Utils.StringToDoubleParser.ConvertStringToDoubleList(SafeAutomat.Db.MultiplicityScale);
                }

                return new List<double>();
            }
        }

        /// <summary>
        /// Automat-only release current; reads 0 without an automat, even after a value was set.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(192)]
        public double ReleaseCurrent
        {
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.ReleaseCurrent;

                return 0;
            }
            // Without an automat the value is stored in _releaseCurrent for a later
            // SetFillingCharacteristics.
            set
            {
                if (IsSafeAutomat)
                    SafeAutomat.ReleaseCurrent = value;
                else
                    _releaseCurrent = value;
            }
        }

        /// <summary>
        /// The automat's CurrentReleaseScale parsed to numbers; empty without an automat.
        /// </summary>
        public List<double> ReleaseCurrentValues
        {
            get
            {
                if (IsSafeAutomat)
                {
                    return Prisarix.Studio.Utils.StringToDoubleParser.ConvertStringToDoubleList(SafeAutomat.Db.CurrentReleaseScale);
                }

                return new List<double>();
            }
        }


        [Property(Text = (int)ElsLocalizationDictionary.HasCurrentReleaseScale, Category = (int)CaeProjectLocalizationDictionary.FiderFilling
            , Visible = false)]
        public ElCurrentChoiseEnum HasCurrentReleaseScale
        {
            // MinUnlinkCurrent branches on this value, so it decides how the minimum trip current
            // is derived.
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.Db.CurrentChoice;

                return _hasCurrentReleaseScale;
            }
            // Setter ignores input; the value comes from the automat's database entry or the
            // stored field.
            set { }
        }

        /// <summary>
        /// Read-only; 0 without an automat. MinUnlinkCurrent falls back to it.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.UnlinkCurrent)]
        public double UnlinkCurrent
        {
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.UnlinkCurrent;

                return 0;
            }
        }

        [ElShellReportField(Text = (int)ElsLocalizationDictionary.MinUnlinkCurrent)]
        public double MinUnlinkCurrent
        {
            get
            {
                // With several release modes the minimum trip current scales the rated current.
                // Example: InstCurrent 100 and AutomatReleaseMinCoef 0.8 give 80. This branch
                // reads SafeAutomat.Db, so it assumes an automat is present.
                if (HasCurrentReleaseScale == ElCurrentChoiseEnum.SEVERAL_RELEASE_MODE)
                    return InstCurrent * SafeAutomat.Db.AutomatReleaseMinCoef;

                return UnlinkCurrent;
            }
        }

        /// <summary>
        /// True only for an automat whose database entry has IsKzGuard; a fuse never counts here.
        /// </summary>
        [Property(Text = (int)ElsLocalizationDictionary.IsReleaseBreaker, Visible = false, ReadOnly = true,
            Category = (int)CaeProjectLocalizationDictionary.FiderFilling)]
        public bool IsReleaseBreaker => IsSafeAutomat && SafeAutomat.Db.IsKzGuard;

        /// <summary>
        /// Reads MaxCommutation from the automat first, then the fuse, else 0.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.SafeElMaxCommutation)]
        public double MaxSafeElementCommutation
        {
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.Db.MaxCommutation;
                if (IsSafeFuse)
                    return SafeFuse.Db.MaxCommutation;

                return 0;
            }
        }

        /// <summary>
        /// The automat's DynResistance wins; otherwise MaxDynCurrent from the knife switch, then
        /// the Uzdp. The casts require their Db to derive from DbElKnifeSwitchBase, or
        /// InvalidCastException is thrown.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.DynSafeResistance)]
        public double DynSafeResistance
        {
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.Db.DynResistance;
                if (IsKnifeSwitch)
                    return ((DbElKnifeSwitchBase)KnifeSwitch.Db).MaxDynCurrent;
                if (IsUzdp)
                    return ((DbElKnifeSwitchBase)Uzdp.Db).MaxDynCurrent;

                return 0;
            }
        }

        /// <summary>
        /// An automat counts only if its database entry has IsHeatGuard or IsElMagR; any fuse
        /// counts. With an automat present, a fuse is not consulted.
        /// </summary>
        [Property(Text = (int)ElsLocalizationDictionary.HasSafeElement, Visible = false, ReadOnly = true,
            Category = (int)WireCommonLocalizationDictionary.Fider)]
        public override bool HasSafeElement
        {
            get
            {
                if (IsSafeAutomat)
                    return (SafeAutomat.Db.IsHeatGuard || SafeAutomat.Db.IsElMagR);
                if (IsSafeFuse)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Same shape as HasSafeElement but only for the heat guard; an automat without IsHeatGuard
        /// gives false even if a fuse is also present.
        /// </summary>
        [Property(Text = (int)ElsLocalizationDictionary.HasHeatSafeElement, Visible = false, ReadOnly = true,
            Category = (int)WireCommonLocalizationDictionary.Fider)]
        public bool HasHeatSafeElement
        {
            get
            {
                if (IsSafeAutomat)
                    return SafeAutomat.Db.IsHeatGuard;
                if (IsSafeFuse)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// An automat counts through Db.HasUzo, the same test InstUzoCurrentValues uses, while
        /// InstUzoCurrent uses IsUzoGuard.
        /// </summary>
        [Property(Text = (int)ElsLocalizationDictionary.HasUzoElement, Visible = false, ReadOnly = true,
            Category = (int)WireCommonLocalizationDictionary.Fider)]
        public bool HasUzoElement
        {
            get
            {
                if (IsSafeAutomat && SafeAutomat.Db.HasUzo)
                    return true;

                if (IsUzo)
                    return true;

                return false;
            }
        }

        [PropertyOrder(122)]
        public DbUtilitySet DbUtility
        {
            get
            {
                // Loaded lazily and cached; a negative id never loads. DbUtilityId's setter clears
                // the cache so the next read reloads.
                if (_dbUtility == null && _dbUtilityId >= 0)
                {
                    // A null result leaves the cache empty, so the lookup runs again on the next
                    // read.
                    IDataObject dataObject = Net.DatabaseObjects.GetDataObject(DbUtilityIdType, _dbUtilityId);
                    if (dataObject != null)
                    {
                        // A data object of another type also leaves _dbUtility null through the
                        // as-cast, and it is retried on the next read as well.
                        _dbUtility = dataObject.Object as DbUtilitySet;
                    }
                }
                return _dbUtility;
            }
        }

        /// <summary>
        /// Stored as a UgoProperty and edited through a converter that offers choices from
        /// ElFiderDbUtilityIdSelector.
        /// </summary>
        [PropertyOrder(200)]
        [UgoProperty]
        [TypeConverter(typeof(DbIdConverterWithSelector<ElFiderDbUtilityIdSelector>))]
        public int DbUtilityId
        {
            get
            {
                return _dbUtilityId;
            }
            set
            {
                _dbUtilityId = value;
                _dbUtility = null;
            }
        }

        /// <summary>
        /// Creates a throwaway object instance on every read just to ask for its database set type.
        /// </summary>
        public Type DbUtilityIdType => (Net.ObjectFactory.CreateObjectInstance(PersonalUtilityType) as AcadUtilitySet)?.GetDbUtilitySetType();

        /// <summary>
        /// Fixed to ElFiderUtilitySet; DbUtilityIdType instantiates it to learn the database set
        /// type.
        /// </summary>
        public Type PersonalUtilityType => typeof(ElFiderUtilitySet);

        /// <summary>
        /// The first AcadUtilitySet child, or null when none is attached.
        /// </summary>
        public AcadUtilitySet PersonalUtility => GetChild<AcadUtilitySet>();

        public double IkzCurrentMax
        {
            get
            {
                // One-phase fiders use the single-phase maximum; all others use the three-phase
                // maximum.
                if (PhaseCount == PhaseCountEnum.ONE)
                    return CalcResult.KzResult.Ikz_max_1.Ikz;

                return CalcResult.KzResult.Ikz_max_3.Ikz;
            }
        }

        [ElShellReportField(Text = (int)ElsLocalizationDictionary.KzResult_KF1)]
        public string Ikz2P
        {
            get
            {
                if (PhaseCount == PhaseCountEnum.ONE)
                    return "-";

                // Minimum and maximum are joined by a newline so the report cell shows them on two
                // lines, rounded to 3 decimals.
                string result =
                    Math.Round(CalcResult.KzResult.Ikz_min_2.Ikz, 3).ToInvariantString()
                    + "\n" +
                    Math.Round(CalcResult.KzResult.Ikz_max_2.Ikz, 3).ToInvariantString();
                return result;
            }
        }

        /// <summary>
        /// One-phase fiders get "-" here as well. Otherwise minimum and maximum are rounded to 3
        /// decimals, e.g. 1.23456 becomes 1.235, and joined by a newline.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.KzResult_KF)]
        public string Ikz3P
        {
            get
            {
                if (PhaseCount == PhaseCountEnum.ONE)
                    return "-";

                string result =
                    Math.Round(CalcResult.KzResult.Ikz_min_3.Ikz, 3).ToInvariantString()
                    + "\n" +
                    Math.Round(CalcResult.KzResult.Ikz_max_3.Ikz, 3).ToInvariantString();
                return result;
            }
        }

        public override IElSupplyObject SupplyObject
        {
            get
            {
                // Only an input fider outside an ElBox acts as its own supply object.
                if (this.FiderType == FiderTypeEnum.INPUT_FIDER)
                {
                    if (ParentObject is ElBox)
                        return null;

                    return this;
                }
                return null;
            }
        }

        public AutomatContactType FiderContactType
        {
            get
            {
                // An enclosing block's contact type takes precedence over the fider's own automat.
                var block = GetParentOfType(typeof(ElBlock)) as ElBlock;

                if (block != null)
                {
                    return block.Db.ContactType;
                }

                if (IsSafeAutomat)
                {
                    return SafeAutomat.Db.ContactType;
                }
                return AutomatContactType.NONE;

            }
        }

        /// <summary>
        /// Rewritten by FillRepProperties from RepDesignationDyn whenever it differs; a value equal
        /// to the localized reserve text makes IsReserve true.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.RepDesignation)]
        [UgoProperty]
        public string RepDesignation { get; set; }

        /// <summary>
        /// Written by SetMarkAndSection from FillCableInfo: the main mark of the first cable that
        /// has a wire.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.RepCableMark)]
        [UgoProperty]
        public string RepCableMark { get; set; }

        /// <summary>
        /// Written by FillCableInfo as the distinct sections joined by "/".
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.RepCableSection)]
        [UgoProperty]
        public string RepCableSection { get; set; }

        /// <summary>
        /// Holds the minimum long-load current, formatted with double.ToString and therefore the
        /// current culture.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.RepCableInom)]
        [UgoProperty]
        public string RepCableInom { get; set; }

        /// <summary>
        /// Written by SetTkz together with RepCableTkzMax; each is updated only when it differs.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.RepCableTh)]
        [UgoProperty]
        public string RepCableTh { get; set; }

        [ElShellReportField(Text = (int)ElsLocalizationDictionary.RepCableTkzMax)]
        [UgoProperty]
        public string RepCableTkzMax { get; set; }

        /// <summary>
        /// A fider is treated as reserve when its designation equals the localized reserve text, so
        /// report values show "-".
        /// </summary>
        private bool IsReserve => RepDesignation == Sp130LocalizationDictionary.S_RESERVE.GetLocalizedString();

        /// <summary>
        /// Reserve fiders show "-"; otherwise the calculated value's ValuePrp text is passed
        /// through unchanged.
        /// </summary>
        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.FiderReport_PCalcDp)]
        public string PcalcDp
        {
            get
            {
                if (IsReserve)
                    return "-";
                return CalcResult.PcalcDp.ValuePrp;
            }
        }

        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.FiderReport_ICalcDp)]
        public string IcalcDp
        {
            get
            {
                if (IsReserve)
                    return "-";
                return CalcResult.IcalcDp.ValuePrp;
            }
        }

        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.FiderReport_IStartDp)]
        public string IstartDp
        {
            get
            {
                if (IsReserve)
                    return "-";
                return CalcResult.IstartDp.ValuePrp;
            }
        }

        /// <summary>
        /// Rounded to 2 decimals before formatting, e.g. 0.126 becomes 0.13; reserve fiders show
        /// "-".
        /// </summary>
        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.FiderReport_LeakI)]
        public string LeakI
        {
            get
            {
                if (!IsReserve)
                    return DoubleParser.ToString(Math.Round(CalcResult.LeakI, 2), null);
                return "-";
            }
        }

        /// <summary>
        /// Same rounding as LeakI: for example, 1.234 becomes 1.23.
        /// </summary>
        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.FiderReport_DeltaU)]
        public string DeltaU
        {
            get
            {
                if (!IsReserve)
                    return DoubleParser.ToString(Math.Round(CalcResult.DeltaU, 2), null);
                return "-";
            }
        }

        IAcadObject ITeInfoMark.TeSubSlave
        {
            get
            {
                // Priority: a slave loading equipment first, then a board, then the object behind
                // an outgoing cable.
                var loadingEqSlave = SlaveList.FirstOrDefault(slave => slave.RefObject?.MainAcadNodeOwner is ElLoadingEq);
                if (loadingEqSlave != null)
                {
                    return loadingEqSlave.RefObject.MainAcadNodeOwner;
                }

                var boardSlave = SlaveList.FirstOrDefault(slave => slave.RefObject?.MainAcadNodeOwner is ElBaseBoard);
                if (boardSlave != null)
                {
                    // For a board slave the board's MainOwner is returned, not the node owner used
                    // in the other branches.
                    return boardSlave.RefObject.MainOwner;
                }

                // Last fallback: the cable-out child's first slave that has a node owner.
                var scsCableOut = GetChild<ScsCableOut>();
                if (scsCableOut != null)
                {
                   var scsCableObjectSlave = scsCableOut.SlaveList.FirstOrDefault(
                                                  slave => slave.RefObject?.MainAcadNodeOwner != null);
                    if (scsCableObjectSlave != null)
                    {
                        return scsCableObjectSlave.RefObject.MainAcadNodeOwner;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Each read starts with an empty visited list, so cycle detection covers a single
        /// resolution only; assigning does nothing.
        /// </summary>
        string ITeInfoMark.TePosition { get => ((ITeInfoMark) this).GetTePosition(new List<ITeInfoMark>()); set {} }

        string ITeInfoMark.GetTePosition(List<ITeInfoMark> list)
        {
	        // The visited list stops infinite recursion when marks reference each other in a
	        // cycle.
	        if (list.Contains(this))
	        	return ElsLocalizationDictionary.CIRCULAR_DEPENDENCE.GetLocalizedString();
	        var teObject = (this as ITeInfoMark).GetTeObject(list) as ILabeledObject;
            // "X" marks a position when no labelled target object is found.
            return teObject != null ? teObject.Marking : "X";
        }

        /// <summary>
        /// Plain stored value; nothing in this class reads or writes it.
        /// </summary>
        string ITeInfoMark.TePositionNumber { get; set; }

        IAcadObject ITeInfoMark.GetTeObject(List<ITeInfoMark> list)
        {
			// Registers this mark as visited before resolving the sub-slave, which GetTePosition
			// checks on re-entry.
			list.Add(this);
			return (this as ITeInfoMark).TeSubSlave;
        }

        // Объект -> много дочерних объектов
        public void ConvertObjToChildren()
        {
            // Gadgets must exist before SetFillingCharacteristics, because the stored ratings are
            // copied onto those new child devices.
            ConvertFiderGadgets();

            SetFillingCharacteristics();

            // Resets the legacy per-device ids to -1 after conversion so the stored values no
            // longer point at old data.
            FrequenceTransformerId = UzoId = StarterId = KnifeSwitchId = SafeFuseId = SafeAutomatId = -1;

            // Save runs once, after the gadgets exist, the ratings are applied and the ids are
            // cleared.
            Save();
        }

        private void SetFillingCharacteristics()
        {
            // Only positive stored values are applied, so a zero or negative legacy value leaves
            // the device's own default intact.
            if (_iInst > 0)
            {
                // If both automat and fuse exist, both get the value, unlike the InstCurrent
                // setter, which writes only to the automat.
                if (IsSafeAutomat) SafeAutomat.InstCurrent = _iInst;
                if (IsSafeFuse) SafeFuse.Current = _iInst;
            }

            if (_iUzoInst > 0)
            {
                // The automat receives the value without the IsUzoGuard test the InstUzoCurrent
                // setter applies, and an ElUzo receives it too.
                if (IsSafeAutomat) SafeAutomat.CurrentUzo = _iUzoInst;
                if (IsUzo) Uzo.CurrentUzo = _iUzoInst;
            }

            if (_multiplicityAutomatCoef > 0)
            {
                if (IsSafeAutomat) SafeAutomat.MultiplicityAutomatCoef = _multiplicityAutomatCoef;
            }

            if (_releaseCurrent > 0)
            {
                if (IsSafeAutomat) SafeAutomat.ReleaseCurrent = _releaseCurrent;
            }
        }

        private void ConvertFiderGadgets()
        {
            // Maps the stored legacy filling code to child gadgets; any code not listed, including
            // NONE, adds nothing.
            switch (FiderFillingOld)
            {
                // Worked case: TU adds an automat and an Uzo, and FiderFilling then derives TU
                // again, since there is an automat, no starter and an Uzo.
                case ElFiderFillingEnum.A:
                    ConvertSafeAutomat();
                    break;
                case ElFiderFillingEnum.TU:
                    ConvertSafeAutomat();
                    ConvertUzo();
                    break;
                case ElFiderFillingEnum.TK:
                    ConvertSafeAutomat();
                    ConvertStarter();
                    break;
                case ElFiderFillingEnum.R:
                    ConvertKnifeSwitch();
                    break;
                case ElFiderFillingEnum.RU:
                    ConvertKnifeSwitch();
                    ConvertUzo();
                    break;
                case ElFiderFillingEnum.RP:
                    ConvertKnifeSwitch();
                    ConvertSafeFuse();
                    break;
                case ElFiderFillingEnum.P:
                    ConvertSafeFuse();
                    break;
                case ElFiderFillingEnum.TKP:
                    ConvertStarter();
                    break;
                case ElFiderFillingEnum.ChE:
                    ConvertFrequenceTransformer();
                    break;
                case ElFiderFillingEnum.TUP:
                    ConvertUzo();
                    break;
                case ElFiderFillingEnum.RTK:
                    ConvertKnifeSwitch();
                    ConvertStarter();
                    break;
                case ElFiderFillingEnum.RA:
                    ConvertKnifeSwitch();
                    ConvertSafeAutomat();
                    break;
                // RK creates two knife switches around the automat; FiderFilling recognises this
                // layout by counting exactly two ElKnifeSwitch children.
                case ElFiderFillingEnum.RK:
                    // Both knife-switch conversions pass the same KnifeSwitchId, so the two
                    // switches share one database entry.
                    ConvertKnifeSwitch();
                    ConvertSafeAutomat();
                    ConvertKnifeSwitch();
                    break;
            }
        }

        private void ConvertFrequenceTransformer()
        {
            var gadget = _fiderFillingService.AddFiderFilling(typeof(ElFrequenceTransformer),
                FrequenceTransformerId, this, true);
            // FIDER_DEVICE is what ShowGadgetInContentName requires, so converted devices show up
            // in ContentName. Each Convert helper sets it the same way.
            gadget.FiderGadgetType = ElFiderGadgetType.FIDER_DEVICE;
        }

        private void ConvertUzo()
        {
            var gadget = _fiderFillingService.AddFiderFilling(typeof(ElUzo), UzoId, this, true);
            gadget.FiderGadgetType = ElFiderGadgetType.FIDER_DEVICE;
        }

        private void ConvertStarter()
        {
            var gadget = _fiderFillingService.AddFiderFilling(typeof(ElStarter), StarterId, this, true);
            gadget.FiderGadgetType = ElFiderGadgetType.FIDER_DEVICE;
        }

        private void ConvertKnifeSwitch()
        {
            var gadget = _fiderFillingService.AddFiderFilling(typeof(ElKnifeSwitch), KnifeSwitchId, this, true);
            gadget.FiderGadgetType = ElFiderGadgetType.FIDER_DEVICE;
        }

        private void ConvertSafeFuse()
        {
            var gadget = _fiderFillingService.AddFiderFilling(typeof(ElSafeDevice), SafeFuseId, this, true);
            gadget.FiderGadgetType = ElFiderGadgetType.FIDER_DEVICE;
        }

        private void ConvertSafeAutomat()
        {
            var gadget = _fiderFillingService.AddFiderFilling(typeof(ElAutomat), SafeAutomatId, this, true);
            gadget.FiderGadgetType = ElFiderGadgetType.FIDER_DEVICE;
        }

        /// <summary>
        /// Removes every gadget child while keeping other content. The gadgets are collected into a
        /// separate list first, so RemoveChild does not change ContentList during the enumeration.
        /// </summary>
        internal void ClearFiderFilling()
        {
            var gadgetList = new List<IAcadObject>();
            foreach (var content in ContentList)
                if (content is ElFiderGadget)
                    gadgetList.Add(content);

            foreach (var gadget in gadgetList)
                RemoveChild(gadget);
        }

        /// <summary>
        /// Unlike the Convert helpers, the Add methods do not set FiderGadgetType; whatever the
        /// filling service assigns is kept.
        /// </summary>
        public void AddSafeAutomat(int dbId)
        {
            _fiderFillingService.AddFiderFilling(typeof(ElAutomat), dbId, this, true);
        }

        public void AddUzo(int dbId)
        {
            _fiderFillingService.AddFiderFilling(typeof(ElUzo), dbId, this, true);
        }

        public void AddStarter(int dbId)
        {
            _fiderFillingService.AddFiderFilling(typeof(ElStarter), dbId, this, true);
        }

        public void AddKnifeSwitch(int dbId)
        {
            _fiderFillingService.AddFiderFilling(typeof(ElKnifeSwitch), dbId, this, true);
        }

        public void AddSafeFuse(int dbId)
        {
            _fiderFillingService.AddFiderFilling(typeof(ElSafeDevice), dbId, this, true);
        }

        public void AddFrequenceTransformer(int dbId)
        {
            _fiderFillingService.AddFiderFilling(typeof(ElFrequenceTransformer), dbId, this, true);
        }

        #region IRectPropertyItem members

        /// <summary>
        /// The grid edits the fider object itself.
        /// </summary>
        public object RectPropertyObject => this;

        public IList<IRectPropertyItem> RectChildren
        {
            get
            {
                List<IRectPropertyItem> children = GetChildren<IRectPropertyItem, ElFiderGadget>();

                // Insertion sort is stable, so gadgets of equal FiderGadgetType keep their current
                // ContentList order; the explicit IndexOf tie-break enforces the same order.
                children.InsertionSort((obj1, obj2) =>
                                           {
                                               var gadget1 = obj1 as ElFiderGadget;
                                               var gadget2 = obj2 as ElFiderGadget;

                                               // Non-gadget items compare as equal to everything,
                                               // so they stay where the stable sort leaves them.
                                               if (gadget1 == null || gadget2 == null)
                                                   return 0;

                                               int comparison = ((int)gadget1.FiderGadgetType).CompareTo((int)gadget2.FiderGadgetType);
                                               if (comparison == 0)
                                                   comparison = ContentList.IndexOf(gadget1).CompareTo(ContentList.IndexOf(gadget2));

                                               return comparison;
                                           });

                // The Select is an identity step; the list keeps the sorted order for the rewrite
                // below.
                List<IAcadObject> childrenOrder = children.OfType<IAcadObject>().Select(rectPropertyItem => rectPropertyItem).ToList();

                // Rewrites ContentList so gadgets sit in the sorted order; this getter therefore
                // has a side effect and reorders children every time it is read, without raising
                // collection events.
                ContentList.RemoveRangeWithoutEvents(childrenOrder);
                // Removing and then re-adding moves the sorted items after any other ContentList
                // entries.
                ContentList.AddRangeWithoutEvents(childrenOrder);

                return children;
            }
        }

        /// <summary>
        /// The grid shows the fider's own Image enum.
        /// </summary>
        public Enum RectImage => Image;

        /// <summary>
        /// Two arguments fill the localized format: TitleName, and 1 for a one-phase fider or 3 for
        /// any other phase count.
        /// </summary>
        public string RectTitle =>
            string.Format(ElsLocalizationDictionary.RectPropertyGridTitle.GetLocalizedString(),
                          TitleName, PhaseCount == PhaseCountEnum.ONE ? 1 : 3);

        /// <summary>
        /// No separate image source is supplied; the grid uses RectImage instead.
        /// </summary>
        public IImageSource ObjectImage => null;

        /// <summary>
        /// Raises a change notification with the literal property name on every set, even when the
        /// value is unchanged.
        /// </summary>
        public bool IsPropPageOpened
        {
            get { return _isPropPageOpened; }
            set
            {
                _isPropPageOpened = value;

                NotifyPropertyChanged("IsPropPageOpened");
            }
        }

        /// <summary>
        /// Same notification pattern as IsPropPageOpened.
        /// </summary>
        public bool IsChildrenExpanded
        {
            get { return _isChildrenExpanded; }
            set
            {
                _isChildrenExpanded = value;

                NotifyPropertyChanged("IsChildrenExpanded");
            }
        }

        /// <summary>
        /// The removal skips collection events, while the Insert below is a regular insert.
        /// </summary>
        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            var acadObject = (dropChild as IAcadObject);

            int getDropIndex = ContentList.IndexOf(acadObject);
            int getCurrentIndex = ContentList.IndexOf(currentChild as IAcadObject);

            // The other direction: drop at 5 and target at 2. Removing index 5 leaves the target
            // at 2, so inserting at 2 places the item before it.
            ContentList.RemoveItemWithoutEvents(dropChild as IAcadObject);

            // The dragged item was removed first, so when it came from before the target every
            // later index shifted down by one. Example: drop at 1, target at 4, after removal the
            // target is at 3, so inserting at 3 lands before it.
            if (getDropIndex > getCurrentIndex)
                ContentList.Insert(getCurrentIndex, acadObject);
            else
                ContentList.Insert(getCurrentIndex - 1, acadObject);

            // The new order is saved at once after each move.
            Save();
        }

        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            var acadObject = (dropChild as IAcadObject);

            int getDropIndex = ContentList.IndexOf(acadObject);
            int getCurrentIndex = ContentList.IndexOf(currentChild as IAcadObject);

            // Worked numbers: drop at 1 and target at 4, the target shifts to 3 and inserting at 4
            // lands after it. Drop at 5 and target at 2, the target stays at 2 and inserting at 3
            // lands after it.
            ContentList.RemoveItemWithoutEvents(dropChild as IAcadObject);

            // Same index shift as InsertChildBefore: dragging from above means the target moved up
            // one, so inserting at its old index lands just after it.
            if (getDropIndex > getCurrentIndex)
                ContentList.Insert(getCurrentIndex+1, acadObject);
            else
                ContentList.Insert(getCurrentIndex, acadObject);

            Save();
        }

        /// <summary>
        /// Together with CanDropAfter, it keeps gadgets in ascending FiderGadgetType order during
        /// drag and drop; non-gadget items may be dropped anywhere that changes the order.
        /// </summary>
        public bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int getDropIndex = ContentList.IndexOf(dropChild as IAcadObject);
            int getCurrentIndex = ContentList.IndexOf(currentChild as IAcadObject);

            // Dropping an item before itself or before its immediate successor would not change
            // the order, so both are refused.
            if (getDropIndex != getCurrentIndex && getCurrentIndex - getDropIndex != 1)
            {
                var dropItem = dropChild as ElFiderGadget;
                if (dropItem == null)
                    return true;

                // Walks backward from the target to the nearest preceding gadget; the drop is
                // allowed only if the dragged gadget's type is not lower than that predecessor's,
                // keeping gadget types in ascending order.
                for (int index = getCurrentIndex; index > 0;)
                {
                    // The walk starts one step before the target, so the target itself is never
                    // compared. For example, dragging type value 2 is allowed after a predecessor
                    // of type 1 and refused after one of type 3.
                    index--;

                    var pred = ContentList[index] as ElFiderGadget;
                    
                    if (pred != null)
                    {
                        if (((int) dropItem.FiderGadgetType).CompareTo((int) pred.FiderGadgetType) >= 0)
                        {
                            return true;
                        }

                        return false;
                    }
                }
                // No gadget precedes the target, so any position at the front is allowed.
                return true;
            }

            return false;
        }

        public bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            int getDropIndex = ContentList.IndexOf(dropChild as IAcadObject);
            int getCurrentIndex = ContentList.IndexOf(currentChild as IAcadObject);

            // Dropping after itself or after the item directly before it is a no-op, so it is
            // refused.
            if (getDropIndex != getCurrentIndex && getDropIndex - getCurrentIndex != 1)
            {
                var dropItem = dropChild as ElFiderGadget;
                var currentChildItem = currentChild as ElFiderGadget;
                // A non-gadget on either side allows the drop, as long as it changes the order.
                if (dropItem == null || currentChildItem == null)
                    return true;
                // Only the target's type is checked here; a dragged gadget may follow a target of
                // equal or lower type.
                if (((int) dropItem.FiderGadgetType).CompareTo((int) currentChildItem.FiderGadgetType) >= 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// The board label comes from an ElBaseBoard node owner first, then from an ElAutomatBox,
        /// otherwise it is empty.
        /// </summary>
        [Markable(ElsLocalizationDictionary.FiderBoardMark)]
        public override String BoardName
        {
            get
            {
                var baseBoard = MainAcadNodeOwner as ElBaseBoard;
                if (baseBoard != null)
                    return baseBoard.Label;
                var boxAutomat = MainAcadNodeOwner as ElAutomatBox;
                if (boxAutomat != null)
                    return boxAutomat.Label;
                return String.Empty;
            }
        }

        /// <summary>
        /// The report properties are refreshed after the base group build on every build.
        /// </summary>
        public override void OnGroupBuild()
        {
            base.OnGroupBuild();
            FillRepProperties();
        }

        public void FillRepProperties()
        {
            FillCableInfo();
            // Cable info is filled first; it may call Modify on its own changes.
            string repDesignation = RepDesignationDyn;

            //Если свойство не изменилось, не надо дёргать modify т.к. это не правильно с точки зрения перерисовки канвы
            if (RepDesignation != repDesignation)
            {
                // Only a real change is written and followed by Modify.
                RepDesignation = repDesignation;
                Modify();
            }
        }
        /// <summary>
        /// Shows the automat's database name, else the fuse's, else "-".
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.FiderType)]
        public string RepFiderType => SafeAutomat != null ? SafeAutomat.Db.DbName : SafeFuse != null ? SafeFuse.Db.DbName : "-";

        /// <summary>
        /// Reuses ContentName, the " + "-joined short names of device gadgets.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.FiderTypeNCU)]
        public string RepFiderTypeNcu => ContentName;

        /// <summary>
        /// Absent devices add null entries to the array through the null-conditional access; the
        /// order is automat, fuse, starter, knife switch, Uzo, frequency transformer.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.FiderFullType)]
        public string RepFiderFullType => StringUtils.CombineCategory(new[] { SafeAutomat?.Db.NameNcu_OR_DbName, SafeFuse?.Db.NameNcu_OR_DbName, Starter?.Db.NameNcu_OR_DbName,
                                                KnifeSwitch?.Db.NameNcu_OR_DbName, Uzo?.Db.NameNcu_OR_DbName, FrequenceTransformer?.Db.NameNcu_OR_DbName });

        /// <summary>
        /// Built from the same six entries, in the same order, as RepFiderFullType.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.FiderFullTypeNCU)]
        public string RepFiderFullTypeNcu => StringUtils.CombineCategory(new[] { SafeAutomat?.Db.NameNcu_OR_DbName, SafeFuse?.Db.NameNcu_OR_DbName, Starter?.Db.NameNcu_OR_DbName,
                                                KnifeSwitch?.Db.NameNcu_OR_DbName, Uzo?.Db.NameNcu_OR_DbName, FrequenceTransformer?.Db.NameNcu_OR_DbName });

        /// <summary>
        /// A non-empty UserDescription always wins; otherwise the designation depends on FiderType.
        /// </summary>
        private string RepDesignationDyn
        {
            get
            {
                if (!String.IsNullOrEmpty(UserDescription))
                {
                    return UserDescription;
                }
                switch (FiderType)
                {
                    case FiderTypeEnum.INPUT_FIDER:
                        var board = MainOwner as IFidersShell;
                        // Any input fider returns the generic input text unless it sits in a
                        // board's shell but is not listed among its input fiders.
                        if (board != null && board.InputFiders.Contains(this))
                        {
                            return WireCommonLocalizationDictionary.Input.GetLocalizedString();
                        }
                        else if(board == null)
                        {
                            return WireCommonLocalizationDictionary.Input.GetLocalizedString();
                        }
                        return ElsLocalizationDictionary.Input.GetLocalizedString();
                    case FiderTypeEnum.OUTPUT_FIDER:
                        // Output fiders are named after what they feed; see
                        // GetCurrentCollectorName.
                        return GetCurrentCollectorName(this);
                    case FiderTypeEnum.AIR_CIRCUIT_BREAKER:
                        // Air circuit breakers get the fixed lighting text, whatever is attached.
                        return WireCommonLocalizationDictionary.LIGHT_LIGHTNING.GetLocalizedString();
                    default:
                        // Any fider type added later must get a case here, or designation filling
                        // throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Input fiders and air circuit breakers show no group number; every other type shows
        /// GroupNumber.
        /// </summary>
        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.RepGroupNumber)]
        public string RepGroupNumber
        {
            get
            {
                switch (FiderType)
                {
                    case FiderTypeEnum.INPUT_FIDER:
                    case FiderTypeEnum.AIR_CIRCUIT_BREAKER:
                        return String.Empty;
                    default:
                        return GroupNumber;
                }
            }
        }

        /// <summary>
        /// Same rule as RepGroupNumber, applied to Label.
        /// </summary>
        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.RepGroupLabel)]
        public string RepGroupLabel
        {
            get
            {
                switch (FiderType)
                {
                    case FiderTypeEnum.INPUT_FIDER:
                    case FiderTypeEnum.AIR_CIRCUIT_BREAKER:
                        return String.Empty;
                    default:
                        return Label;
                }
            }
        }
        /// <summary>
        /// Sorts each slave by its parent object's type; one slave lands in at most one list,
        /// checked in the order lighting, socket, loading equipment, fider.
        /// </summary>
        public static string GetCurrentCollectorName(ElFider fider)
        {
            List<ElLighting> lightingList = new List<ElLighting>();
            List<ElSocket> socketList = new List<ElSocket>();
            List<ElLoadingEq> loadingEqList = new List<ElLoadingEq>();
            List<IFidersShell> boardList = new List<IFidersShell>();

            foreach (IPortSlave slave in fider.Slaves)
            {
                var lighting = (slave.ParentObject as ElLighting);
                if (lighting != null)
                {
                    lightingList.Add(lighting);
                    continue;
                }
                var socket = (slave.ParentObject as ElSocket);
                if (socket != null)
                {

                    socketList.Add(socket);
                    continue;
                }
                var loadingEq = (slave.ParentObject as ElLoadingEq);
                if (loadingEq != null)
                {
                    loadingEqList.Add(loadingEq);
                    continue;
                }

                // A slave whose parent is another fider contributes that fider's board, when the
                // board is an IFidersShell.
                var fider1 = (slave.ParentObject as ElFider);
                var board = fider1?.MainOwner as IFidersShell;
                if (board != null)
                    boardList.Add(board);
            }

            // Category priority: lighting, then other loads, then sockets, then boards; the first
            // non-empty category decides the name even if others are attached.
            if (lightingList.Count > 0)
            {
		           // For example, a fider feeding both lighting and sockets is named by the
		           // lighting format with its group number; the sockets are ignored.
		           return string.Format(ElsLocalizationDictionary.LR.GetLocalizedString(), fider.GroupNumber);
            }

            if (loadingEqList.Count > 0)
            {
                return string.Format(ElsLocalizationDictionary.ELR.GetLocalizedString(), fider.GroupNumber);
            }

	        if (socketList.Count > 0)
	        {
		        // Sockets without a group are skipped; if none have one, the result is an empty
		        // string rather than the reserve text.
		        IEnumerable<string> socketsMarking = socketList
			        .Where(socket => socket.GxlGroupPrp != null)
			        .Select(
				        socket => (string) $"{socket.GxlGroupPrp.Name} {ElsAbbreviationLocalizationDictionary.Letter.GetLocalizedString()}. {fider.GroupNumber}")
			        .Distinct();
                // Two sockets of the same group yield identical strings, which Distinct collapses,
                // so that group is named once.
                return String.Join(", ", socketsMarking);
	        }

            if (boardList.Count > 0)
            {
                // Only the first collected board names the fider, even when several boards are
                // fed.
                return boardList[0].ToString();
            }
            // No attached consumer of a known kind means the fider is a reserve.
            return Sp130LocalizationDictionary.S_RESERVE.GetLocalizedString();
        }
        /// <summary>
        /// Null when the fider's main owner is not an IFidersShell.
        /// </summary>
        [ElShellReportField(Text = (int)ElsLocalizationDictionary.RepBoard)]
        public IFidersShell RepBoard => MainOwner as IFidersShell;

        [ElShellReportField(Text = (int)ElsLocalizationDictionary.InputFiderCalc)]
        public IScsPwCalcResult RepBoardCalcRes
        {
            get
            {
                // It reads RepBoard directly, so the fider must sit in an IFidersShell for this
                // property.
                var fiders = RepBoard.InputFiders;
	            // Uses the board's first input fider; a board with none yields an empty result
	            // object.
	            return fiders.Count > 0 ? ((IElSupplyObject)fiders[0]).CalcResult : new ScsPwCalcResult();
            }
        }

        private void FillCableInfo()
        {
            string repMarkName = string.Empty;
            string repCableSection = string.Empty;
            double minCurrent = 0d;
            List<double> cables = new List<double>();
            ElGroupNet fiderGroupNet = FiderGroupNet;
            // Without a group net the cable report fields keep their previous values.
            if (fiderGroupNet == null)
                return;
            // An empty cable table clears mark, section and current; otherwise they are set once
            // per summary, so the last summary's accumulated values stay.
            if (fiderGroupNet.CableTable.CabelSummaryList.Count == 0)
            {
                SetMarkAndSection(repMarkName, repCableSection, string.Empty);
            }
            foreach (ElCableSummary summary in fiderGroupNet.CableTable.CabelSummaryList)
            {
                foreach (ElThreadedCable cable in summary.CableList)
                {
                    // Cables with no wire are skipped and add nothing to the mark, minimum or
                    // sections.
                    if (cable.WireCable == null)
                        continue;

                    if (string.IsNullOrEmpty(repMarkName))
                    {
                        repMarkName = cable.WireCable.WireMarkSafe.MarkNameMain;
                        // The first cable with a wire sets the mark and starts the minimum; later
                        // cables only lower the minimum.
                        minCurrent = cable.LongLoadCurrent;
                    }
                    else if (cable.LongLoadCurrent < minCurrent)
                        minCurrent = cable.LongLoadCurrent;

                    // Each distinct section is listed once, joined by "/". Example: 2.5, 4, 2.5
                    // gives "2.5/4".
                    if (!cables.Contains(cable.WireCable.SectionalAreaL))
                    {
                        cables.Add(cable.WireCable.SectionalAreaL);
                        if (!string.IsNullOrEmpty(repCableSection))
                            repCableSection += "/";
                        repCableSection += DoubleParser.ToString(cable.WireCable.SectionalAreaL, null);
                    }
                }
                // Example: long-load currents 25, 20 and 32 give a minimum of 20. A summary with
                // no wired cable writes an empty mark and "0".
                SetMarkAndSection(repMarkName, repCableSection, minCurrent.ToString());
            }
        }

        /// <summary>
        /// Takes preformatted text; comparison is by string, so "1" and "1.0" count as different.
        /// </summary>
        public override void SetTkz(String repTkz, String repMaxTkz)
        {
            // Modify is called only on a real change, to avoid needless canvas redraws.
            if (RepCableTh != repTkz)
            {
                RepCableTh = repTkz;
                Modify();
            }

            if (RepCableTkzMax != repMaxTkz)
            {
                RepCableTkzMax = repMaxTkz;
                Modify();
            }
        }

        /// <summary>
        /// Each field is compared on its own, so a single call may trigger Modify up to three
        /// times.
        /// </summary>
        private void SetMarkAndSection(string repMarkName, string repCableSection, string repCableCurrent)
        {
            if (RepCableMark != repMarkName)
            {
                RepCableMark = repMarkName;
                Modify();
            }
            if (RepCableSection != repCableSection)
            {
                RepCableSection = repCableSection;
                Modify();
            }
            if (RepCableInom != repCableCurrent)
            {
                RepCableInom = repCableCurrent;
                Modify();
            }
        }

        /// <summary>
        /// The enum value's name is shown as it is, with no localization.
        /// </summary>
        [ElShellReportField(Text = (int)WireCommonLocalizationDictionary.RepPhaseName)]
        public string RepPhase => PhaseVal.ToString();

        /// <summary>
        /// Collects the owners of this fider's slaves that are AcadNode; other owners are left out.
        /// </summary>
        public List<IAcadNode> GetAttachedObjects()
        {
            var slaves = new List<IAcadNode>();
            foreach (IPortSlave linkSlave in this.Slaves)
            {
                var slave = linkSlave.SlaveOwner as AcadNode;
                if (slave != null)
                {
                    slaves.Add(slave);
                }
            }

            return slaves;
        }

        /// <summary>
        /// Example: GroupDefName "Gr" and GroupNumber "3" give "Gr3". Without a GroupDefName, the
        /// mask comes from the IShell node owner, and a fider outside any IShell gets an empty
        /// name.
        /// </summary>
        public override string GroupFiderName
        {
            get
            {
                if (string.IsNullOrEmpty(GroupDefName))
                {
                    var shell = MainAcadNodeOwner as IShell;
                    if (shell == null)
                        return string.Empty;

                    switch (FiderType)
                    {
                        case FiderTypeEnum.INPUT_FIDER:
                            int inBlocksCount = GetChildren<ElBlock>().Count;
                            // Input fiders with nested blocks, and output fiders with nested
                            // fiders, use the shell's AiFiderMask instead of their normal mask.
                            return CaeMarkableService.MakeText(this, inBlocksCount == 0 ? shell.InFiderMask : shell.AiFiderMask);

                        case FiderTypeEnum.OUTPUT_FIDER:
                            int aiFidersCount = GetChildren<ElFider>().Count;
                            return CaeMarkableService.MakeText(this, aiFidersCount == 0 ? shell.OutFiderMask : shell.AiFiderMask);

                        case FiderTypeEnum.AIR_CIRCUIT_BREAKER:
                            return CaeMarkableService.MakeText(this, shell.SecFiderMask);
                    }
                }
                else
                    return (GroupDefName + GroupNumber);

                // Reached for any FiderType not matched in the switch.
                return string.Empty;
            }
        }

        /// <summary>
        /// Leading space, then the phase text and ContentName in parentheses.
        /// </summary>
        public override string GroupInfo => $" ({ElPhase.GetPhase(PhaseVal)}, {ContentName})";

        /// <summary>
        /// Always asks for the visible form, so the slave markings are listed.
        /// </summary>
        public override string DevicesInfo => GetDevicesInfo(true, this);
        public static string GetDevicesInfo(bool isVisible, Prisarix.ObjectLib.ESN.Equipment.Fiders.IElFider fider)
        {
	        if (!isVisible)
		        return string.Empty;

	        // Takes each slave's referenced object's parent, keeps labelled ones with a non-empty
	        // marking, and keeps the slave order.
	        var markedObjects =
		        fider
			        .SlaveList.Select(s => s.RefObject.ParentObject)
			        .OfType<ILabeledObject>()
			        .Where(c => !String.IsNullOrEmpty(c.Marking))
			        .ToList();

	        if (markedObjects.Count == 0)
		        return string.Empty;

	        var tooltipBuilder = new StringBuilder();

	        // Lists at most three markings and appends "; ..." when more exist. Example: five
	        // marked objects show the first three followed by "; ...".
	        int displayedCount = Math.Min(3, markedObjects.Count);
	        for (int index = 0; index < displayedCount; index++)
	        {
		        tooltipBuilder.Append(markedObjects[index].Marking);
		        if (index != displayedCount - 1)
			        tooltipBuilder.Append("; ");
	        }

	        string postFix = markedObjects.Count > 3 ? "; ..." : String.Empty;

	        // Example: markings M1 to M5 give "   (M1; M2; M3; ...)"; with no markings the method
	        // returned empty above.
	        return $"   ({tooltipBuilder}{postFix})";
		}

        /// <summary>
        /// False when the parent is not an ElBlock, since the null-conditional result then is not
        /// equal to DISTR_BLOCK.
        /// </summary>
        public bool IsParentDistrBlock => (ParentObject as ElBlock)?.BlockPurpose == ElBlockPurpose.DISTR_BLOCK;

        public List<ElBlock> ChildBlocks
        {
            get
            {
                var res = new List<ElBlock>();

                // Only direct ElBlock children start the walk; nested fiders and other children
                // are not searched. A block B1 holding B2 gives B1 then B2.
                foreach (IAcadObject child in ContentList)
                {
                    var block = child as ElBlock;

                    if (block != null)
                    {
                        res.Add(block);
                        // Collects nested blocks depth-first, each block before its own children.
                        res.AddRange(block.ChildBlocks);
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Cache behind RequiredPhaseThreads; null means it must be rebuilt.
        /// </summary>
        List<ElPhaseThread> PhaseThreads { get; set; }
        
        /// <summary>
        /// Changes to PhaseVal or the shell's earthing mode show up in RequiredPhaseThreads only
        /// after this reset.
        /// </summary>
        void IWireThreadObject.ClearPhaseThreads()
        {
            PhaseThreads = null;
        }

        List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
        {
            get
            {
                // Result is cached until ClearPhaseThreads resets it.
                if (PhaseThreads != null)
                    return PhaseThreads;

                // With no fider found, an empty list is returned and not cached, so the next read
                // tries again.
                var fider = this.GetFider();
                if (fider == null)
                {
                    return new List<ElPhaseThread>();
                }

                GlobalId acId = ((IAcadObject)fider).AcId;
                // Stays at its default value unless a cable slave with a master is found.
                var slaveAcId = new GlobalId();
                var scsCableSlave = this.GetChild<ScsCableSlave>();
                // When connected through a cable slave, threads are keyed to the cable's master
                // and its parent instead of the fider.
                if (scsCableSlave != null && scsCableSlave.Master != null)
                {
                    slaveAcId = scsCableSlave.Master.AcId;
                    acId = scsCableSlave.Master.ParentObject.AcId;
                }

                //-------------- Заполнение потоков фазных линий
                var res = new List<ElPhaseThread>();
                // ABC yields three phase threads, so GetThreadEarth is later asked for three; any
                // other phase value yields one converted thread.
                if (this.PhaseVal == ElPhaseEnum.ABC)
                {
                    res.Add(new ElPhaseThread(acId, slaveAcId, ThreadLabel.A));
                    res.Add(new ElPhaseThread(acId, slaveAcId, ThreadLabel.B));
                    res.Add(new ElPhaseThread(acId, slaveAcId, ThreadLabel.C));
                }
                else
                {
                    res.Add(new ElPhaseThread(acId, slaveAcId, ThreadTypeConverter.GetThreadType(this.PhaseVal)));
                }

                // Used when the main owner is not an IShell.
                EarthingObjectMode mode = EarthingObjectMode.ANALYZES_OBJECT_BY_COEFFICIENT;
                var fidersShell = this.MainOwner as IShell;
                if (fidersShell != null)
                    mode = fidersShell.EarthingMode;

                // Earth threads are requested for the count of phase threads already added, so
                // this must run after the phase threads.
                var objectThread = res.Count;
                foreach (ThreadLabel threadLbl in _elEarthingService.GetThreadEarth(objectThread, mode, false))
                {
                    res.Add(new ElPhaseThread(acId, slaveAcId, threadLbl));
                }

                PhaseThreads = res;

                return res;
            }
        }

        public SchemaNet FiderSchemaNet { get; set; }

        /// <summary>
        /// A slave owner counts only if it is a CaeConsumer that is also an
        /// ElCompensatorReactivePower.
        /// </summary>
        public bool IsCompensatorSlave
        {
            get
            {
                foreach (IPortSlave slave in this.Slaves)
                    if (slave.SlaveOwner as CaeConsumer is ElCompensatorReactivePower)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// If the node owner is not an IShell, the consumer list is left untouched.
        /// </summary>
        protected override void ProcessConsumers(List<IConsumerData> consumers)
        {
            var shell = MainAcadNodeOwner as IShell;

            if (shell != null)
            {
                ProcessFlatConsumers(shell, consumers);
            }
        }

        private void ProcessFlatConsumers(IShell shell, List<IConsumerData> consumers)
        {
            var baseBoard = shell as ElBaseBoard;
            if (baseBoard != null)
                foreach (var consumer in consumers)
                {
	                var consumerData = consumer as ElConsumerData;
	                if (consumerData != null)
	                {
		                // For apartment buildings in non-real flat mode on an SP board, grouped
		                // consumers are zeroed and switched to flat mode so they are counted
		                // through the flat logic instead.
		                if (_gxlSetter.FindGxlGroup(consumerData.GxId) is GxlGroup
			                && baseBoard.BuildingType == BuildingTypeEnum.APARTMENT_BUILDING
			                && !baseBoard.IsFlatRealMode
			                && baseBoard.IsSp)
		                {
			                // The consumer objects are changed in place, so the caller's list sees
			                // the zeroed count and new mode.
			                consumerData.Count = 0;
			                consumerData.WorkMode = ElWorkMode.FLAT_CONSUMER_MODE;
		                }
                    }
                }

            // Shell consumers are added only for an input fider wired into one of the shell's bus
            // sections.
            if (IsInputToShell)
                consumers.AddRange(shell.GetShellConsumers());
        }

        private bool IsInputToShell
        {
            get
            {
                if (FiderType == FiderTypeEnum.INPUT_FIDER)
                {
                    var shell = this.MainOwner as IPortMaster;
                    // The main owner must be both IPortMaster and IShell; otherwise the fider is
                    // not an input to a shell.
                    if (!(shell is IShell))
                        return false;
                    // Scans the shell's ports for a bus section that lists this fider among its
                    // input fiders.
                    foreach (IPort port in shell.PortList)
                    {
                        var shellBusSection = port as ShellBusSection;
                        if (shellBusSection != null && shellBusSection.InputFiders.Contains(this))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Sums active resistance over the present devices, e.g. automat 0.5 plus knife switch 0.1
        /// gives 0.6. Each type contributes once through its single-child property, so in RK one
        /// knife switch is counted.
        /// </summary>
        public override double FiderActiveResistance
        {
            get
            {
                double ra = 0;
                if (IsSafeAutomat)
                    ra += SafeAutomat.Db.ActiveResistance;
                if (IsSafeFuse)
                    ra += SafeFuse.Db.ActiveResistance;
                if (IsKnifeSwitch)
                    ra += ((DbElKnifeSwitchBase)KnifeSwitch.Db).ActiveResistance;
                if (IsStarter)
                    ra += Starter.Db.ActiveResistance;
                if (IsUzo)
                    ra += Uzo.Db.ActiveResistance;
                if (IsFrequenceTransformer)
                    ra += FrequenceTransformer.Db.ActiveResistance;

                return ra;
            }
        }

        public override double FiderReactiveResistance
        {
            get
            {
                double rr = 0;
                // Only the automat and frequency transformer contribute inductive resistance;
                // other devices add active resistance only.
                if (IsSafeAutomat)
                    rr += SafeAutomat.Db.InductiveResistance;
                if (IsFrequenceTransformer)
                    rr += FrequenceTransformer.Db.InductiveResistance;

                return rr;
            }
        }

        /// <summary>
        /// Appends one entry per present device to the base list, in the order automat, fuse, knife
        /// switch, starter, Uzo, frequency transformer. Reactive values are set only for the
        /// automat and the transformer, matching FiderReactiveResistance.
        /// </summary>
        public override System.Collections.Generic.ICollection<CaeFiderDeviceData> GetChainSegments()
        {
            var baseList = base.GetChainSegments();
            if (IsSafeAutomat)
            {
                baseList.Add(new CaeFiderDeviceData { DeviceType = SafeAutomat.Db.DbName, ActiveResistance = SafeAutomat.Db.ActiveResistance, ReactiveResistance = SafeAutomat.Db.InductiveResistance });
            }
            if (IsSafeFuse)
            {
                baseList.Add(new CaeFiderDeviceData { DeviceType = SafeFuse.Db.DbName, ActiveResistance = SafeFuse.Db.ActiveResistance });
            }
            if (IsKnifeSwitch)
            {
                baseList.Add(new CaeFiderDeviceData { DeviceType = KnifeSwitch.Db.DbName, ActiveResistance = ((DbElKnifeSwitchBase)KnifeSwitch.Db).ActiveResistance });
            }
            if (IsStarter)
            {
                baseList.Add(new CaeFiderDeviceData { DeviceType = Starter.Db.DbName, ActiveResistance = Starter.Db.ActiveResistance });
            }
            if (IsUzo)
            {
                baseList.Add(new CaeFiderDeviceData { DeviceType = Uzo.Db.DbName, ActiveResistance = Uzo.Db.ActiveResistance });
            }
            if (IsFrequenceTransformer)
            {
                baseList.Add(new CaeFiderDeviceData { DeviceType = FrequenceTransformer.Db.DbName, ActiveResistance = FrequenceTransformer.Db.ActiveResistance, ReactiveResistance = FrequenceTransformer.Db.InductiveResistance });
            }
            return baseList;
        }

        /// <summary>
        /// Automat or fuse marks the fider as a protection device; every other device is ignored.
        /// </summary>
        public override bool IsKzProtectionDevice
        {
            get
            {
                if (IsSafeAutomat || IsSafeFuse)
                    return true;
                return false;
            }
        }

        #region IContainerProvider

        /// <summary>
        /// The menu actions require the fider's node owner to be an ElBoard.
        /// </summary>
        private bool CanAddNewFider() => (MainAcadNodeOwner as ElBoard) != null;

		private void OnCopyFiderContextMenu(MenuItemClickEventArgs eventArgs)
		{
			// Without a creator service the copy action does nothing.
			if (FiderCreatorService != null)
			{
				// The copy is created on the same paper as this fider; the as-cast yields null if
				// the service returns another type.
				var fider = FiderCreatorService.CreateNewFider(Net, AcId.paperId) as ElFider;
				
				// The copy must be attached to the parent before the type, filling and ratings are
				// set, since the rating setters route to child devices created by the filling
				// copy.
				ParentObject.AddChild(fider);
				fider.FiderType = FiderType;
				
				// Devices are copied before the ratings, otherwise the rating setters would find
				// no automat, fuse or RCD and only store fallback fields.
				_fiderFillingService.CreateFillingCopy(fider, this);

				fider.InstCurrent = this.InstCurrent;
				fider.InstUzoCurrent = this.InstUzoCurrent;
				fider.MultiplicityAutomatCoef = this.MultiplicityAutomatCoef;
				fider.ReleaseCurrent = this.ReleaseCurrent;
				// Earthing mode and phase are copied after the ratings; the group number is not
				// copied but assigned by the renumbering below.
				fider.EarthingMode = this.EarthingMode;
				fider.PhaseVal = PhaseVal;

				// Renumbering after adding gives the new fider its group number, then the board is
				// saved.
				RepBoard.RenumberGroups(string.Empty);
				RepBoard.Save();
			}
		}

		/// <summary>
		/// Creates an ElBlock from DbElBlock on the node owner's paper; any other result stops the
		/// action. Its Db must be a DbObjectKitFiderListProvider, or the cast throws.
		/// </summary>
		private void AddBlock(MenuItemClickEventArgs eventArgs)
        {
            var block = Net.ObjectFactory.CreateDoFromDb(typeof(DbElBlock), MainAcadNodeOwner.AcId.paperId) as ElBlock;
            if (block == null)
                return;

            // The block's fiders are inserted before the block is attached to this fider.
            _dbElFiderCreator.InsertFiders(block, ((DbObjectKitFiderListProvider)(block.Db)).FiderList);
            
            AddChild(block);                                
            
            // The board is renumbered and saved so the new block's fiders get group numbers.
            RepBoard.RenumberGroups(string.Empty);
            RepBoard.Save();
        }

        public bool IsOutputFider
        {
            get
            {
                if (FiderType != FiderTypeEnum.OUTPUT_FIDER)
                {
                    return false;
                }

                // Counts as an output fider only when it has no ports.
                if (((IPortMaster)this).PortList.Count == 0)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        //Данные от щита
        public SpBuildingT11 BuildingT11
        {
            get
            {
                var spShell = MainOwner as ISpShell;
                if (spShell == null)
                    return SpBuildingT11.NOT_SET;

                return spShell.BuildingT11;
            }
        }

        public double NtpKc
        {
            get
            {
                var spShell = MainOwner as ISpShell;
                // Without an SP shell the coefficient defaults to 1, a neutral multiplier.
                if (spShell == null)
                    return 1;

                return spShell.NtpKc;
            }
        }

        /// <summary>
        /// The shell's Kst, or 1 as a neutral factor when the main owner is not an IShell.
        /// </summary>
        public double ShellKst
        {
            get
            {
                var shell = MainOwner as IShell;
                if (shell == null)
                    return 1;

                return shell.Kst;
            }
        }

	    /// <summary>
	    /// A new wrapper is created on every read.
	    /// </summary>
	    public object PropertyWrapper => new ElStandardFiderWrapper(this);

	    /// <summary>
	    /// Exposes GroupNumber through the cable-info interface.
	    /// </summary>
	    string IPowerCableFiderInfo.FiderGroupNumber => GroupNumber;

	    /// <summary>
	    /// The main owner's Marking, or empty when it is not labelled.
	    /// </summary>
	    string IPowerCableFiderInfo.BoardLabel
	    {
		    get
		    {
			    var labeledObject = this.MainOwner as ILabeledObject;
			    if (labeledObject == null)
				    return String.Empty;
			    return labeledObject.Marking;
            }
	    }

	    public List<ContextMenuCommandItem> GetMenuItems()
        {
            var menuItems = new List<ContextMenuCommandItem>();

            // Menu actions are offered only when the fider's node owner is an ElBoard.
            if (CanAddNewFider())
            {
                var copyFiderContextMenuItem = new ContextMenuCommandItem("_copyFiderContextMenu",
                   PlatformLocalizationDictionary.CopyFiderContextMenu,
                   OnCopyFiderContextMenu)
                {
                    DisplayStyle = ItemDisplayStyle.ImageAndText,
                    Image = Images.SmallCopy
                };

                // The add-block item appears only under a distribution block and is listed before
                // the copy item.
                if (IsParentDistrBlock)
                {
                    var addBlockItem = new ContextMenuCommandItem("_addBlock",
                        ElsLocalizationDictionary.AddBlock.GetLocalizedString(), AddBlock)
                    {
                        Image = ElectricaImages.AddToolV2,
                        DisplayStyle = ItemDisplayStyle.ImageAndText
                    };

                    menuItems.Add(addBlockItem);
                }

                menuItems.Add(copyFiderContextMenuItem);
            }
            // Empty when the fider is not on an ElBoard.
            return menuItems;
        }

        #region FiderGadgets
        /// <summary>
        /// Заполняет последней своей версией фидер.
        /// </summary>
        public void AddFiderFilling()
        {
            _fiderFillingService.AddFiderFillingFromDb(this);
            // Self-assignment re-runs the GroupNumber setter so dependent data refreshes after the
            // filling changes.
            GroupNumber = GroupNumber;
        }

        /// <summary>
        /// Удаляет устройство из состава фидера.
        /// </summary>
        /// <param name="fiderGadget">Объект, который предполагается удалить.</param>
        public void RemoveFiderFilling(ElFiderGadget fiderGadget)
        {
            RemoveChild(fiderGadget);
            // Self-assignment re-runs the GroupNumber setter to refresh after a device is removed.
            GroupNumber = GroupNumber;
        }
        #endregion

        /// <summary>
        /// Reports RectChildren as changed on any ContentList change; reading it again re-sorts and
        /// rewrites the gadget order.
        /// </summary>
        private void OnContentListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyPropertyChanged("RectChildren");
        }
    }
}
