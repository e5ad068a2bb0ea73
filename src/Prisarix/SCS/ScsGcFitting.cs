/*
 * Models a gutter-canal fitting placed in the drawing, bound to a DbScsGcFitting record and to a
 * mount system chosen by DbMsId. The mount system is looked up in the net's database objects on
 * each access. When it exists, the injected IGcAutoLinker produces this fitting's specification
 * objects, which feed the property-grid list, the filtered bill-of-materials query and the
 * generated title. GenerateTitleName joins a localized prefix picked by FittingType with the mount
 * system name, gutter label and each linked element's name and count, and also sets DbId from the
 * linked fitting record. Without a mount system every specification list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

using Guard;

using System.ComponentModel;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
namespace Prisarix.SCS
{
    [DbMapType(typeof(DbScsGcFitting))]
    [SpecTable(Category = WireCommonLocalizationDictionary.SpecCategoryGsElementGf, Text = WireCommonLocalizationDictionary.SpecTableTitleGcFitting)]
    [SpecTableSb(Category = WireCommonLocalizationDictionary.SpecCategoryGsElementGf, Text = WireCommonLocalizationDictionary.SpecTableTitleGcFitting)]
    [UgoType(2053, Version = ScsGcFitting.Version, Text = WireCommonLocalizationDictionary.AcadUgoTypesGcFitting)]
    public sealed class ScsGcFitting : AcadDbData, IFittingDataObject, IContainerOwnerCategorized
    {
        /// <summary>
        /// Passed to UgoType as the stored-object version for this type.
        /// </summary>
        public const int Version = 9;
        private readonly IGcAutoLinker _gcAutoLinker;
        /// <summary>
        /// The auto-linker is resolved from the platform container once per instance and reused by
        /// every GetDbObjects call.
        /// </summary>
        public ScsGcFitting(IAcadNet net) : base(net) {
            _gcAutoLinker = CwPlatform.ResolveNotNull<IGcAutoLinker>();
        }
        #region Свойства
        /// <summary>
        /// Тип соединения
        /// </summary>
        [UgoProperty]
        public ScsGutterFittingTypeEnum FittingType { get; set; } = ScsGutterFittingTypeEnum.Angular;

        [SpecField(Text = PlatformLocalizationDictionary.ColumnEName)]
        public DbScsGcFitting Db { get { return DbRef as DbScsGcFitting; } }
        protected override IDbObject EmptyDbRef() {
            return DbScsGcFitting.EmptyObjRef;
        }

        [Reflection.Property(Category = PlatformLocalizationDictionary.CategoryIdentification, Text = WireCommonLocalizationDictionary.PropertyDbMsId, ReadOnly = true)]
        [PropertyOrder(101)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<GcFittingDbMsIdPropSelector>))]
        public Int32 DbMsIdProp {
            get {
                return DbMsId;
            }
            set {
                DbMsId = value;
            }
        }
        [UgoProperty]
        public Int32 DbMsId { get; set; } = -1;
        public Type DbMsIdPropType {
            // Gives the record type that DbMsIdProp refers to.
            get {
                return typeof(DbGcMountSystem);
            }
        }

        [UgoProperty(DefValue = "A")]
        public String GutterLabel { get; set; } = "A";

        /// <summary>
        /// The four arm dimensions start at -1 and are read and written together through ArmsSizes.
        /// </summary>
        [UgoProperty]
        public Double MaxW { get; set; } = -1;

        [UgoProperty]
        public Double MaxD { get; set; } = -1;

        [UgoProperty]
        public Double MinW { get; set; } = -1;

        [UgoProperty]
        public Double MinD { get; set; } = -1;

        [Reflection.Property(Category = CaeModelLocalizationDictionary.CategorySpecification, Text = WireCommonLocalizationDictionary.PropertyDbObjectsPrp, ReadOnly = true)]
        public List<IDbSpecificationObject> DbObjectsPrp {
            get {
                if (MountSystem == null) {
                    return new List<IDbSpecificationObject>();
                }
                // LinkToDb is called on the mount system before its objects are listed.
                MountSystem.LinkToDb();
                return GetDbObjects(1);
            }
        }
        /// <summary>
        /// Rebuilds TitleName and DbId together, so both reflect the current FittingType, mount
        /// system and gutter label after the call.
        /// </summary>
        public void GenerateTitleName() {
            String titleName = string.Empty;
            // A FittingType with no case here leaves the prefix empty.
            switch (FittingType)
            {
                case ScsGutterFittingTypeEnum.Angular:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingAngular.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.Flat:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingFlat.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.SpecialElement:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingSpecElem.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.ChangeHeight:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingChangeHeight.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.SpecAngular:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingSpecAngular.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.SpecElement:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingExtSpecElem.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.CrossFittingForSnC:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingCrossFittingForSnC.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.SteelSectionBending:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingSteelSectionBending.GetLocalizedString();
                    break;
                case ScsGutterFittingTypeEnum.SplittingMachine:
                    titleName = WireCommonLocalizationDictionary.ScsGcFittingSplittingMachine.GetLocalizedString();
                    break;
            }
            // DbId is reset first so that it stays -1 when there is no mount system or no linked
            // fitting record.
            DbId = -1;

            if (MountSystem != null) {
                // E.g. mount system "MS1" with label "A" appends "MS1-A " after the prefix.
                titleName = titleName + MountSystem.DbName + "-" + GutterLabel + " ";
                Boolean firstFlag = true;
                List<IDbSpecificationObject> elements = GetDbObjects(1);
                // Takes the id of the first element whose RefToDb is a DbScsGcFitting and that
                // also provides an id; otherwise -1.
                DbId = (elements.FirstOrDefault(x => x is IRefToDb { RefToDb: DbScsGcFitting }) as IDbIdProvider)?.DbId ?? -1;
                foreach (IRefToDb t in elements.OfType<IRefToDb>()) {
                    // The first element uses the plain title format and later ones the "plus"
                    // format, so two linked elements give prefix, "MS1-A ", TtlFmt(first) and
                    // TtlFmtPlus(second); a missing spec count is written as 0.
                    if (firstFlag) {
                        titleName = titleName + string.Format(WireCommonLocalizationDictionary.ScsGcFittingTtlFmt.GetLocalizedString(), t.RefToDb.DbName, ((t as IDbSpecificationObject)?.SpecCount ?? 0).ToInvariantString());
                    }
                    else {
                        titleName += string.Format(WireCommonLocalizationDictionary.ScsGcFittingTtlFmtPlus.GetLocalizedString(), t.RefToDb.DbName, ((t as IDbSpecificationObject)?.SpecCount ?? 0).ToInvariantString());
                    }
                    firstFlag = false;
                }
            }
            TitleName = titleName;
        }
        public DbGcMountSystem MountSystem {
            // Not cached: each access queries Net.DatabaseObjects again, so a changed DbMsId takes
            // effect at once, and null results when the id is -1 or the record is missing or of
            // another type.
            get {
                if (DbMsId == -1) {
                    return null;
                }
                return Net.DatabaseObjects.GetDataObject(typeof(DbGcMountSystem), DbMsId)?.Object as DbGcMountSystem;
            }
        }

        /// <summary>
        /// A fitting always counts as one unit.
        /// </summary>
        public Int32 FittingCount { get { return 1; } }

        [UgoProperty]
        public Double Angle { get; set; }

        [UgoProperty]
        public bool IsFireProof { get; set; }
        /// <summary>
        /// Reflects only the IsFireProof flag, not the linked elements.
        /// </summary>
        public bool ContainsFireProofElements() {
            return IsFireProof;
        }

        /// <summary>
        /// Габаритные размеры соединителя
        /// </summary>
        public FittingArmSizes ArmsSizes {
            get {
                // The getter builds a new object on each read, so changing the returned sizes does
                // not alter the fitting; assign it back to apply them.
                return new FittingArmSizes() { MaxW = MaxW, MaxD = MaxD, MinW = MinW, MinD = MinD };
            }
            set {
                // A null assignment leaves all four dimensions unchanged.
                if (value == null) {
                    return;
                }
                MaxW = value.MaxW;
                MaxD = value.MaxD;
                MinW = value.MinW;
                MinD = value.MinD;
            }
        }
        #endregion

        /// <summary>
        /// The fitting reports no child objects; its specification items come from GetDbObjects
        /// instead.
        /// </summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) {
            return new List<IDbSpecificationObject>();
        }
        public List<IDbSpecificationObject> GetDbObjects(IMarkersFiltersInfo specFiltersInfo, Int32 objCount) {
            // Throws when the filter is null, and returns an empty list when there is no mount
            // system or the filter hides this fitting.
            ThrowIf.Argument.IsNull(specFiltersInfo, nameof(specFiltersInfo));
            if (MountSystem == null || specFiltersInfo.ShowObject(this)==false) {
                return new List<IDbSpecificationObject>();
            }
            return GetDbObjects(1);
        }
        public List<IDbSpecificationObject> GetDbObjects(Int32 objCount) {
            List<IDbSpecificationObject> list = new List<IDbSpecificationObject>();
            DbGcMountSystem mountSystem = MountSystem;
            if (mountSystem != null) {
                // The linker receives both the fitting and its resolved mount system; resolving
                // once here avoids a second database lookup.
                list.AddRange(_gcAutoLinker.GetFittingDbObjects(this, mountSystem));
            }

            // Each returned object gets this fitting's IsSpec value, so the list follows the
            // fitting's specification inclusion.
            list.ForEach(so => so.IsSpec = IsSpec);

            return list;
        }

        public override Enum Image
        {
            get
            {
                // Only five fitting types have their own icon; any other value uses the
                // special-element image.
                switch (FittingType)
                {
                    case ScsGutterFittingTypeEnum.Angular:
                        return ObjectLib.WireCommon.Db.Images.A113_ScsGcFittingAngular;
                    case ScsGutterFittingTypeEnum.Flat:
                        return ObjectLib.WireCommon.Db.Images.A116_ScsGcFittingFlat;
                    case ScsGutterFittingTypeEnum.SpecAngular:
                        return ObjectLib.WireCommon.Db.Images.A117_ScsGcFittingSpecAngular;
                    case ScsGutterFittingTypeEnum.SpecialElement:
                        return ObjectLib.WireCommon.Db.Images.A114_ScsGcFittingSpecialElement;
                    case ScsGutterFittingTypeEnum.ChangeHeight:
                        return ObjectLib.WireCommon.Db.Images.A115_ScsGcFittingChangeHeight;
                    default:
                        return ObjectLib.WireCommon.Db.Images.A114_ScsGcFittingSpecialElement;
                }
            }
        }

        public bool DontUseMe {
            // True whenever the fitting has a drawing id; assignments are discarded.
            get { return !AcId.IsNull; }
            set { }
        }


        public bool IsDoCheckOnDbRef {
            get {
                return false;
            }
        }

        public override String ToString() {
            // Title is the linked record's name and the spec count formatted invariantly.
            return string.Format(WireCommonLocalizationDictionary.UgoTitleNameFmt.GetLocalizedString(), Db.DbName, SpecCount.ToInvariantString());
        }

        string IContainerOwnerCategorized.Category {
            get {
                // Category is the level name of the mount system's gutter with this fitting's
                // label, or empty when either is missing.
                var gutter = this.MountSystem?.GetGutter(this.GutterLabel);
                if (gutter== null) return string.Empty;
                return gutter.LevelName;
            }
        }
    }
}
