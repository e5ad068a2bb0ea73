/*
 * Defines a switchboard case that can be placed in a drawing: an AcadData object that links to a
 * database record through DbId and shows a label as its title. It also carries specification, note
 * and marking values. Its group-related marks come from the CaeFider that GroupRef points at, and
 * they fall back to "X" or a localized no-group text when there is none. SetDataFromOutCabels
 * turns the OutCabels list into SplitCount and MaxSection, so it must run after that list is
 * filled. The nested provider gathers cases for building marking, and ElDbCaseDbIdSelector
 * supplies the record type that the DbId property editor offers.
 */
namespace Prisarix.CAE
{
    using JetBrains.Annotations;
    using Prisarix.Acad;
    using Prisarix.Acad.BuildingModel;
    using Prisarix.CAE.IFaces;
    using Prisarix.CAE.Model.BoM;
    using Prisarix.CAE.Model.BoM.Spec;
    using Prisarix.CAE.Model.Markable;
    using Prisarix.CAE.Model.Markers;
    using Prisarix.CAE.Module.BuildingModel.RoomServices;
    using Prisarix.CAE.RoomsAndFloors;
    using Prisarix.Data;
    using Prisarix.Data.UI;
    using Prisarix.Electrica;
    using Prisarix.ObjectLib.WireCommon;
    using Prisarix.ObjectLib.WireCommon.BuildingModel;
    using Prisarix.ObjectLib.WireCommon.Db;
    using Prisarix.ObjectLib.WireCommon.Db.DbFider;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;
    using Prisarix.Platform.Localization;
    using Prisarix.Reflection;
    using Prisarix.Studio.DocCore;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Linq;
    using WireImages = Prisarix.ObjectLib.WireCommon.Db.Images;

    /// <summary>
    /// Maps to DbElDbCase records. The UgoType version here and the Version constant must be
    /// changed together.
    /// </summary>
    [DbMapType(typeof(DbElDbCase))]
    [SpecTable(Text = WireCommonLocalizationDictionary.TitleDbCaseSpec, Category = WireCommonLocalizationDictionary.TitleCharacteristicsSpecGroup)]
    [UgoType(3076, Text = WireCommonLocalizationDictionary.TitleNku, Version = 7)]
    public sealed class ElDbCase : AcadData, IVerticalDbSpecObject, ILabeledObject, IBuildingInfoMark, IElBox {

        /// <summary>
        /// Backing field for the explicit IBuildingInfoMark.FloorObj. It holds only the
        /// ScsFloorContour subtype, and other contour types are rejected by its setter.
        /// </summary>
        private ScsFloorContour _floorObj;

        /// <summary>
        /// Must match the Version in the UgoType attribute above.
        /// </summary>
        public const int Version = 7;

        /// <summary>
        /// Shown as "-" until a label is set.
        /// </summary>
        private string _label = "-";

        [PropertyOrder(110)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.LabelMounting, Category = PlatformLocalizationDictionary.CategoryMain)]
        public bool IsDoMarking { get; set; } = true;

        [PropertyOrder(120)]
        [UgoProperty]
        [SpecField(Text = PlatformLocalizationDictionary.LabelComment)]
        [Property(Text = PlatformLocalizationDictionary.LabelComment, Category = PlatformLocalizationDictionary.CategoryMain)]
        public string Comment {
            get;
            set;
        } = WireCommonLocalizationDictionary.DefaultTitleNkuComment.GetLocalizedString();

        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Visibility, Category = PlatformLocalizationDictionary.CategoryCommon)]
        public bool IsSpec { get; set; } = true;

        /// <summary>
        /// -1 means no database record; see DbId.
        /// </summary>
        private int _dbId = -1;

        /// <summary>
        /// Quantity written to the specification; each case counts as one unless this is changed.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.LabelCount)]
        public double SpecCount { get; set; } = 1;

        /// <summary>
        /// Read-only reference, so callers fill or clear this list in place. SplitCount and
        /// MaxSection reflect it only after SetDataFromOutCabels is called.
        /// </summary>
        public List<ElGroupCable> OutCabels { get; } = new List<ElGroupCable>();

        [Markable(WireCommonLocalizationDictionary.MarkGeneralNumber)]
        public string NumberInProjectMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.MarkBuilding)]
        public string BuildingMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.MarkFloor)]
        public string FloorMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.MarkRoom)]
        public string RoomMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.MarkNumberInBuilding)]
        public string NumberInBuildingMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.MarkNumberInFloor)]
        public string NumberInFloorMark { get; set; } = string.Empty;

        [Markable(WireCommonLocalizationDictionary.MarkNumberInRoom)]
        public string NumberInRoomMark { get; set; } = string.Empty;

        /// <summary>
        /// GroupRef starts pointing at this object itself, so Group yields null until another owner
        /// is assigned.
        /// </summary>
        public ElDbCase(IAcadNet net)
            : base(net) {
            this.TitleName = WireCommonLocalizationDictionary.TitleNuku.GetLocalizedString();
            this.GroupRef = new AcadObjectRef(this);
        }

        /// <summary>
        /// Null whenever DbRef is not a DbElDbCase, for example the empty reference. Members that
        /// dereference it throw in that state.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.DataBaseRefLabel)]
        public DbElDbCase Db {
            get {
                return this.DbRef as DbElDbCase;
            }
        }

        /// <summary>
        /// Gives the typed empty placeholder, whose runtime type DbIdType reports.
        /// </summary>
        protected override IDbObject EmptyDbRef() {
            return DbElDbCase.EmptyObjRef;
        }

        /// <summary>
        /// The master reference Group resolves. The constructor points it at this case, and since
        /// the case is not a CaeFider, Group is null until the reference is replaced.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.MasterReference)]
        public AcadObjectRef GroupRef { get; set; }

        [PropertyOrder(100)]
        [UgoProperty]
        [SpecField(Text = PlatformLocalizationDictionary.LabelName)]
        [Property(Text = PlatformLocalizationDictionary.LabelName, Category = PlatformLocalizationDictionary.CategoryMain)]
        public string Label {
            // The setter also copies the value into TitleName, keeping the displayed title equal
            // to the label.
            get { return _label; }
            set {
                _label = value;
                this.TitleName = value;
            }
        }

        /// <summary>
        /// Alias of Label required by ILabeledObject; setting it renames the title as well.
        /// </summary>
        public string Marking {
            get { return Label; }
            set { Label = value; }
        }

        /// <summary>
        /// The setter does nothing; the group changes only through GroupRef.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = WireCommonLocalizationDictionary.ItemRefGroup, Category = PlatformLocalizationDictionary.CategoryCommon, ReadOnly = true)]
        public CaeFider Group {
            get { return this.GroupRef.RefObject as CaeFider; }
            set {
            }
        }

        [Markable(WireCommonLocalizationDictionary.SpecGroupMarkerDesignation)]
        [NoteField(Text = WireCommonLocalizationDictionary.SpecGroupMarkerDesignation)]
        public string MarkBoardPosition {
            // Uses the label of the group's MainOwner only when that owner is an ILabeledObject.
            // No group, no owner or an unlabeled owner all give "X".
            get {
                var group = Group?.MainOwner as ILabeledObject;
                if (group == null) {
                    return "X";
                }

                return group.Marking;
            }
        }

        [Markable(WireCommonLocalizationDictionary.NumberGroup)]
        [NoteField(Text = WireCommonLocalizationDictionary.NumberGroup)]
        public string MarkGroupNumber {
            // "X" stands in when no group resolves; otherwise the fider's GroupNumber is returned
            // as is.
            get {
                var group = Group;
                if (group == null) {
                    return "X";
                }

                return group.GroupNumber;
            }
        }

        [Markable(WireCommonLocalizationDictionary.MarkGroupLabel)]
        [NoteField(Text = WireCommonLocalizationDictionary.MarkGroupLabel)]
        public string MarkGroupLabel {
            // Falls back to the localized no-group text both when Group is null and when its Label
            // is null.
            get { return Group?.Label ?? WireCommonLocalizationDictionary.NoGroupLabel.GetLocalizedString(); }
        }

        [Markable(WireCommonLocalizationDictionary.MarkGroupName)]
        [NoteField(Text = WireCommonLocalizationDictionary.MarkGroupName)]
        public string MarkGroupName {
            // Same fallback as MarkGroupLabel, here applied to the group's UserDescription.
            get { return Group?.UserDescription ?? WireCommonLocalizationDictionary.NoGroupLabel.GetLocalizedString(); }
        }

        /// <summary>
        /// The auto-property has no initializer, so it starts null in code; the "X" default is
        /// declared only through the UgoProperty attribute.
        /// </summary>
        [UgoProperty(DefValue = "X")]
        [Markable(WireCommonLocalizationDictionary.SpecGroupMarkerNumberInGroup)]
        [NoteField(Text = WireCommonLocalizationDictionary.SpecGroupMarkerNumberInGroup)]
        public string NumberInGroup { get; set; }

        [UgoProperty]
        [Obsolete]
        public double MountingHeight {
            get {
                return MountingHeightMm/1000;
            }
            set {
                MountingHeightMm = value*1000;
            }
        }

        [SpecField(Text = PlatformLocalizationDictionary.PropMountingHeight)]
        public double MountingHeightMm { get; set; }

        public override Enum Image {
            get {
                return WireImages.Nku;
            }
        }

        [UgoProperty]
        [PropPageButton(
            Text = PlatformLocalizationDictionary.DataBaseRefLabel,
            Icon = Prisarix.Data.Images.DbEdit,
            HandlerType = typeof(DbIdEditorButtonHandler))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<ElDbCaseDbIdSelector>))]
        [RefreshProperties(RefreshProperties.All)]
        [Property(Text = PlatformLocalizationDictionary.DataBaseRefLabel, Category = PlatformLocalizationDictionary.CategoryDataBase, ReadOnly = false, HasResetMenuItem = true)]
        public int DbId {
            // Zero is treated as "no record" and stored as -1. Setting 0 and then reading gives
            // -1, while any other value, negative ones included, is kept unchanged.
            get { return _dbId; }
            set {
                if (value == 0) {
                    _dbId = -1;
                } else {
                    _dbId = value;
                }
            }
        }

        /// <summary>
        /// Built from the empty placeholder so that it names the DbElDbCase record type even when
        /// no record is linked.
        /// </summary>
        public Type DbIdType {
            get { return this.EmptyDbRef().GetType(); }
        }

        /// <summary>
        /// Supplies the stored id to the base class, which may be -1 when no record is set.
        /// </summary>
        protected override int GetDbId() {
            return DbId;
        }

        /// <summary>
        /// A new empty list each call, so a case adds no nested rows to the specification.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo) {
            return new List<IDbSpecificationObject>();
        }

        /// <summary>
        /// Throws if Db is null, since DbRef is read through an `as` cast.
        /// </summary>
        public override string ToString() {
            return this.Db.DbName;
        }

        /// <summary>
        /// Number of outgoing cables, filled by SetDataFromOutCabels.
        /// </summary>
        public int SplitCount { get; set; }

        /// <summary>
        /// Largest SectionalAreaL among outgoing wire cables, filled by SetDataFromOutCabels.
        /// </summary>
        public double MaxSection { get; set; }

        /// <summary>
        /// SplitCount counts every outgoing cable, including those with no wire cable; MaxSection
        /// comes only from cables that have one and stays 0 if none do.
        /// </summary>
        public void SetDataFromOutCabels() {
            // Reset before the loop so that values from an earlier call do not remain. For
            // example, cables with sections 2.5, none and 4 give SplitCount 3 and MaxSection 4.
            SplitCount = this.OutCabels.Count;
            MaxSection = 0;
            foreach (var groupCable in OutCabels) {
                if (groupCable.WireCable != null) {
                    var section = groupCable.WireCable.SectionalAreaL;

                    if (section > MaxSection) {
                        MaxSection = section;
                    }
                }
            }
        }

        #region Реализация IBuildingInfoMark

        /// <summary>
        /// Plain storage with no type check, unlike FloorObj below.
        /// </summary>
        IRoomContour IBuildingInfoMark.RoomObj { get; set; }

        /// <summary>
        /// Only a ScsFloorContour is accepted; any other contour type makes the cast throw.
        /// </summary>
        IBuildingModelFloorContour IBuildingInfoMark.FloorObj {
            get { return this._floorObj; }
            set { this._floorObj = (ScsFloorContour)value; }
        }

        #endregion

        #region Реализация IElBox
        /// <summary>
        /// Like ToString, these members read through Db and throw when no DbElDbCase record is
        /// attached.
        /// </summary>
        public string DbName => Db.DbName;

        public string DbSeries => Db.DbSeries;

        /// <summary>
        /// This box type has no fider type or input value, so both members report an empty string.
        /// </summary>
        public string BoxFiderType => string.Empty;

        public string BoxFiderIn => string.Empty;

        public string NkuName => this.Db.DbName;

        #endregion

        /// <summary>
        /// Used when building marks are assigned by area. It returns the cases to mark within a
        /// given area object.
        /// </summary>
        public sealed class CaseMarkObjectProvider : IBuildingMarkObjectProvider {
            /// <summary>
            /// Gathers the cases directly under the area node, plus the node itself when it is an
            /// ElCase. Non-node areas yield an empty list.
            /// </summary>
            List<IBuildingInfoMark> IBuildingMarkObjectProvider.GetMarkObjects(IAreaObject areaObject) {
                var group = areaObject as AcadNode;
                if (group == null) {
                    return Enumerable.Empty<IBuildingInfoMark>().ToList();
                }

                // Direct children only; cases nested deeper under other children are not returned.
                var objects = group.GetChildren<ElDbCase>().Cast<IBuildingInfoMark>().ToList();

                var elCase = areaObject as ElCase;
                if (elCase != null) {
                    objects.Add(elCase);
                }

                return objects;
            }
        }
    }
}
namespace Prisarix.CAE {
    using System;
    using Prisarix.Data;
    using Prisarix.Data.UI;
    using Prisarix.ObjectLib.WireCommon.Db.DbFider;
    
    /// <summary>
    /// Used by the DbId type converter to limit selection to the same record type that DbIdType
    /// reports.
    /// </summary>
    public class ElDbCaseDbIdSelector : IObjectTypeSelector {
        public Type SelectType() {
            return DbElDbCase.EmptyObjRef.GetType();
        }
    }
}
