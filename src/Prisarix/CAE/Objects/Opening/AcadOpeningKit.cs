/*
 * Represents an openings kit placed on the drawing and linked by DbId to a DbOpeningKit record,
 * and reads the data it exposes from that record. Almost every dimension and level property looks
 * up the first direct child space element that wraps a DbOpening. It combines that element's shape
 * and Z position with MountingHeightMm, Orientation and the floor contour to give sizes and height
 * marks in millimetres or formatted metres. Changing the mounting height triggers a tube update
 * and a 3D view refresh, except while serialization is in progress. The kit also fills
 * specifications, builds building-model objects through an element creator and writes a stored DWG
 * schema to a temporary file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using static Prisarix.OS;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.Utils.Geometry3d;
using System.IO;

namespace Prisarix.CAE.Objects.Opening
{
    [SpecTableRoot]
    [NoteTable(Text = CaeModelLocalizationDictionary.Отверстия)]
    [UgoType(127, Text = CaeModelLocalizationDictionary.Отверстия, Version = 7)]
    [EvosProductInstance(typeof(AcadOpeningKitProductInstancePublisher))]
    public sealed class AcadOpeningKit : AcadNode, IDbSpecificationObject, IAcadKit, IDbIdProvider,
        IBuildingModelObjectProvider, INeedableUpdate, IMarkableObject, IExtensionableObject, IFitToThreadObject,
        ILabeledObjectEx, IMountingHeightProvider, IDwgSchemaListObject, IBuildingInfoMark
    {
        /// <summary>
        /// Resolved once in the constructor and used only by GenerateModelObjects to build the
        /// kit's model elements.
        /// </summary>
        private readonly IElementModelCreator _elementModelCreator;
        /// <summary>
        /// Kept equal to the Version given in the UgoType attribute on the class.
        /// </summary>
        public const int Version = 7;
        private double _mountingHeightMm;
        private bool _isReversed;

        /// <summary>
        /// Resolves the element model creator from the platform container, so the service must be
        /// registered before any kit is constructed.
        /// </summary>
        public AcadOpeningKit([NotNull] IAcadNet net)
            : base(net)
        {
            _elementModelCreator = CwPlatform.ResolveNotNull<IElementModelCreator>();
        }

        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Комплект,
            Category = PlatformLocalizationDictionary.Комплект, HasResetMenuItem = true)]
        [PropertyOrder(200)]
        [PropPageButton(Text = PlatformLocalizationDictionary.Комплект,
            Icon = Images.Нет, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<AcadOpeningKitDbIdSelector>))]
        public int DbId { get; set; }

        /// <summary>
        /// The linked record cast to DbOpeningKit; it is null when DbRef holds some other record
        /// type.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Комплект)]
        public DbOpeningKit Db => DbRef as DbOpeningKit;

        public IDbSpace DbSpace => Db;

        protected override IDbObject EmptyDbRef()
        {
            return DbOpeningKit.EmptyObjRef;
        }

        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Derived from the empty placeholder record, so it always names the DbOpeningKit runtime
        /// type whatever DbId holds.
        /// </summary>
        public Type DbIdType
        {
            get { return (EmptyDbRef()).GetType(); }
        }


        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.ИмяЭлементаНаЧертеже)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.ИмяЭлементаНаЧертеже,
            Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(100)]
        public override string TitleName
        {
            get { return base.TitleName; }
            set { base.TitleName = value; }
        }


        /// <summary>
        /// Walks every DbSpaceElement nested anywhere under the kit record and merges their report
        /// objects, so the specification lists the contents rather than the kit itself. A null Db
        /// yields an empty list, and null entries are skipped.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(
            IMarkersFiltersInfo specFiltersInfo)
        {
            List<IDbSpecificationObject> r = new List<IDbSpecificationObject>();
            foreach (DbSpaceElement se in Db?.GetChildrenRecursively<DbSpaceElement>() ?? new List<DbSpaceElement>())
            {
                if (se != null)
                {
                    r.AddRange(se.GetChildReportObjects(specFiltersInfo));
                }
            }

            return r;
        }

        /// <summary>
        /// The kit always counts as one unit in the specification, and any value assigned to it is
        /// discarded.
        /// </summary>
        double IDbSpecificationObject.SpecCount
        {
            get { return 1.0; }
            set { }
        }

        #region IBuildingModelObjectProvider 

        /// <summary>
        /// Produces nothing when the record or its Instances collection is missing; otherwise the
        /// creator builds the elements from this kit.
        /// </summary>
        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            if (Db?.Instances == null)
            {
                return new List<IBuildingModelObject>();
            }

            var objects = new List<IBuildingModelObject>();
            objects.AddRange(_elementModelCreator.CreateKitElements(this));

            return objects;
        }

        /// <summary>
        /// Cases are tested in order, so a DbOpening gets the opening wrapper and a
        /// DbOpeningElement gets the element wrapper, both tagged with Usage. Any other record
        /// falls back to a generic reference properties object.
        /// </summary>
        public object CreateElementPropertiesObject(IDbObject elementDb)
        {
            return elementDb switch
            {
                DbOpening dbEl => new OpeningModelObject(dbEl, Usage),
                DbOpeningElement dbOpEl => new OpeningElementModelObject(dbOpEl, Usage),
                _ => new ElementRefPropertiesObject(elementDb),
            };
        }
        #endregion

        #region IMarkableObject
        /// <summary>
        /// Reads back the title name; assignments are ignored, so a comment cannot be stored
        /// separately.
        /// </summary>
        public string Comment
        {
            get { return TitleName; }

            set { }
        }

        /// <summary>
        /// Reads and writes TitleName directly, so a marking change renames the element on the
        /// drawing.
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Маркировка)]
        public string Marking
        {
            get { return TitleName; }
            set { TitleName = value; }
        }

        /// <summary>
        /// Front for IsDoMarkingSerializable, which is the value that gets persisted.
        /// </summary>
        [Reflection.Property(Text = PlatformLocalizationDictionary.Маркировать,
            Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(101)]
        public bool IsDoMarking
        {
            get { return IsDoMarkingSerializable; }
            set { IsDoMarkingSerializable = value; }
        }

        [UgoProperty(DefValue = false)]
        public bool IsDoMarkingSerializable { get; set; } = true;
        #endregion

        [NoteField(Text = CadToolwareLocalizationDictionary.HeightMm)]
        [PropertyOrder(100)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.МонтажнаяВысота_Мм,
            Category = PlatformLocalizationDictionary.Размещение)]
        [UgoProperty(ItemType = typeof(double), DefValue = 0)]
        public double MountingHeightMm
        {
            get => _mountingHeightMm;
            set
            {
                if (_mountingHeightMm.Equals(value))
                {
                    return;
                }

                _mountingHeightMm = value;
                if (!SerializationInProgress)
                {
                    OnRecalcView();
                    UpdateView(false);
                }
            }
        }

        /// <summary>
        /// Metre form of the mounting height, for example 1500 mm gives 1.5.
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.HeightM)]
        public double MountingHeightM
        {
            get { return MountingHeightMm / 1000d; }
        }

        public bool FitToThread => true;

        /// <summary>
        /// The tube update service is optional and runs first when it resolves; the 3D center is
        /// then placed at the mounting height.
        /// </summary>
        protected override void OnRecalcView()
        {
            if (CwPlatform.TryResolve(out IOpeningTubeUpdateService service) && service != null)
            {
                service.Update(this);
            }

            SetCenter3DHeight(MountingHeightMm);
        }

        public IDbDwgSchemaListObject DbDwgSchemaObject =>
            Db;

        /// <summary>
        /// Takes the schema at schemaIndex from the given list object and writes its DWG bytes to
        /// the shared temp path. Any earlier file there is deleted first, so every call replaces
        /// the previous schema.
        /// </summary>
        public void CreateSchemaFile(IDbDwgSchemaListObject dbOpsDevice, int schemaIndex)
        {
            DbDwgFiles dbFile = dbOpsDevice.DbDwgSchemaList[schemaIndex];

            if (File.Exists(DwgSchemaFilePath))
            {
                File.Delete(DwgSchemaFilePath);
            }

            File.WriteAllBytes(DwgSchemaFilePath, dbFile.DwgFile);
        }

        /// <summary>
        /// Built again on each read, but always the same file name in the temp folder, so every kit
        /// shares one schema file.
        /// </summary>
        public string DwgSchemaFilePath
        {
            get
            {
                string tempFilePath = PathCombiner.Combine(PathCombiner.GetTempPath(), "tempDwgSchemaFile.dwg");
                return tempFilePath;
            }
        }

        [NoteField(Text = PlatformLocalizationDictionary.Примечание)]
        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Примечание,
            Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(199)]
        public string Remark { get; set; }

        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Ориентация,
            Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(200)]
        public ObjectOrientation Orientation { get; set; } = ObjectOrientation.Horizontal;

        /// <summary>
        /// A vertical kit is tilted 90 degrees, given in radians; a horizontal kit keeps the base
        /// rotation.
        /// </summary>
        protected override double Get3DBetaRotation()
        {
            if (Orientation == ObjectOrientation.Vertical)
            {
                return 90.0.ToRadians();
            }

            return base.Get3DBetaRotation();
        }

        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.ОтСоединителя,
            Category = PlatformLocalizationDictionary.Общие, ReadOnly = true)]
        [PropertyOrder(210)]
        [Markable(PlatformLocalizationDictionary.ОтСоединителяМарка)]
        public string From { get; set; }

        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.ДоСоединителя,
            Category = PlatformLocalizationDictionary.Общие, ReadOnly = true)]
        [PropertyOrder(220)]
        [Markable(PlatformLocalizationDictionary.ДоСоединителя)]
        public string To { get; set; }

        public IAreaContour FromContour { get; set; }

        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Реверс,
            Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(230)]
        public bool IsReversed
        {
            get => _isReversed;
            // Temporaries hold both values, because assigning From first would overwrite the value
            // that To needs.
            set
            {
                // меняем местами from и to
                var from = To;
                var to = From;
                From = from;
                To = to;

                _isReversed = value;
            }
        }

        [NoteField(Text = PlatformLocalizationDictionary.Назначение)]
        [UgoProperty]
        [PropertyOrder(230)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Назначение,
            Category = PlatformLocalizationDictionary.Общие)]
        public string Usage { get; set; }

        /// <summary>
        /// Read from the kit record; it is empty when no record is linked.
        /// </summary>
        [PropertyOrder(240)]
        [NoteField(Text = PlatformLocalizationDictionary.ПределОгнестойкости)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.ПределОгнестойкости,
            Category = PlatformLocalizationDictionary.Общие, ReadOnly = true)]
        public string FireResistanceLimit => Db?.FireResistanceLimit ?? string.Empty;

        /// <summary>
        /// Searches only the direct Items of the kit record, not nested levels, and returns the
        /// first space element's DbOpening. Null means no record or no opening element.
        /// </summary>
        public DbOpening GetFirstDbOpening()
        {
            return Db?.Items.OfType<DbSpaceElement>().FirstOrDefault(se=>se.UtilityObject is DbOpening)?.UtilityObject as DbOpening;
        }

        /// <summary>
        /// Same search as GetFirstDbOpening, but returns the element item itself so that its
        /// Position can be read.
        /// </summary>
        private IDbSpaceElementItem GetFirstIDbSpaceElementItem()
        {
            return Db?.Items.OfType<DbSpaceElement>()
                .FirstOrDefault(se => se.UtilityObject is DbOpening);
        }

        /// <summary>
        /// Round openings report their Length as depth and every other form reports Depth; no
        /// opening gives 0.
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Глубина)]
        public double Depth
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return 0.0;
                }
                if (dbOpening.Form != OpeningForm.Round)
                {
                    return dbOpening.Depth;
                }
                return dbOpening.Length;
            }
        }

        /// <summary>
        /// Non-zero only for rectangular openings.
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Высота)]
        public double Height
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return 0.0;
                }
                if (dbOpening.Form != OpeningForm.Rectangle)
                {
                    return 0.0;
                }
                return dbOpening.Height;
            }
        }

        /// <summary>
        /// Non-zero only for rectangular openings.
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Ширина)]
        public double Width
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return 0.0;
                }
                if (dbOpening.Form != OpeningForm.Rectangle)
                {
                    return 0.0;
                }
                return dbOpening.Width;
            }
        }

        /// <summary>
        /// Non-zero only for round openings.
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Диаметр)]
        public double Diameter
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return 0.0;
                }
                if (dbOpening.Form != OpeningForm.Round)
                {
                    return 0.0;
                }
                return dbOpening.Diameter;
            }
        }

        [NoteField(Text = PlatformLocalizationDictionary.Размеры)]
        public string Dimensions
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return string.Empty;
                }

                return CreateOpeningSize(dbOpening);
            }
        }

        /// <summary>
        /// Rectangles give width x depth x height, for example "300x200x150". Every other form
        /// gives diameter and length, for example "110Øx200.5". The 0.## format rounds to two
        /// decimals and drops trailing zeros.
        /// </summary>
        private string CreateOpeningSize(DbOpening dbOpening)
        {
            return dbOpening.Form != OpeningForm.Rectangle
                ? $"{dbOpening.Diameter:0.##}Øx{dbOpening.Length:0.##}"
                : $"{dbOpening.Width:0.##}x{dbOpening.Depth:0.##}x{dbOpening.Height:0.##}";
        }

        /// <summary>
        /// Height of the opening's lower edge relative to the floor, formatted as a height mark;
        /// empty when there is no opening element.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ОтметкаНиза_М)]
        public string BottomLevel
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                var iElementItem = GetFirstIDbSpaceElementItem();

                if (dbOpening == null || iElementItem == null)
                {
                    return string.Empty;
                }

                return HeightFormatUtils.GetFormatedAbsolutHeight(GetBottomLevel(dbOpening));
            }
        }

        /// <summary>
        /// Same bottom edge as BottomLevel, shifted by the floor's absolute height so the mark is
        /// relative to the building.
        /// </summary>
        public string AbsBottomLevel
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                var iElementItem = GetFirstIDbSpaceElementItem();

                if (dbOpening == null || iElementItem == null)
                {
                    return string.Empty;
                }

                var hAbs = GetBottomLevel(dbOpening);
                var floorHeightInMm = GetFloorAbsolutHeightInMm();
                return HeightFormatUtils.GetFormatedAbsolutHeight(hAbs + floorHeightInMm);
            }
        }

        /// <summary>
        /// Returns 0 rather than empty when no opening exists, so AbsBottomLevelInMm then equals
        /// the floor height alone.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ОтметкаНиза_Мм)]
        public double BottomLevelInMm
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                return GetBottomLevel(dbOpening);
            }
        }

        public double AbsBottomLevelInMm
        {
            get
            {
                var floorHeightInMm = GetFloorAbsolutHeightInMm();
                return BottomLevelInMm + floorHeightInMm;
            }
        }

        /// <summary>
        /// Extent along the opening's axis: Depth for non-round forms and Length for round ones,
        /// matching the Depth property.
        /// </summary>
        private double GetLength(DbOpening dbOpening)
        {
            return dbOpening.Form != OpeningForm.Round ? dbOpening.Depth : dbOpening.Length;
        }

        /// <summary>
        /// Center = mounting height + element Z, and the function subtracts half of the extent that
        /// is vertical. Vertical kits use the axis length; horizontal round kits use the diameter,
        /// and the other horizontal forms use the height. Example: 1000 + 200 = 1200 center,
        /// horizontal rectangle 400 high → 1000; vertical with length 600 → 900.
        /// </summary>
        private double GetBottomLevel(DbOpening dbOpening)
        {
            if (dbOpening == null)
            {
                return 0.0;
            }
            var length = GetLength(dbOpening);
            var iElementItem = GetFirstIDbSpaceElementItem();
            if (iElementItem == null)
            {
                return 0.0;
            }
            var hCenter = MountingHeightMm + iElementItem.Position.Z;
            return Orientation == ObjectOrientation.Vertical ?
                hCenter - length / 2.0 :
                dbOpening.Form == OpeningForm.Round
                    ? hCenter - dbOpening.Diameter / 2.0
                    : hCenter - dbOpening.Height / 2.0;
        }

        [NoteField(Text = CaeProjectLocalizationDictionary.ОтметкаВерха_М)]
        public string TopLevel
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                return HeightFormatUtils.GetFormatedAbsolutHeight(GetTopLevel(dbOpening));
            }
        }

        [NoteField(Text = CaeProjectLocalizationDictionary.ОтметкаВерха_Мм)]
        public double TopLevelInMm
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                return GetTopLevel(dbOpening);
            }
        }

        /// <summary>
        /// Subtracts the opening's top edge (center plus half the vertical extent) from the room
        /// floor height of the contour, which gives the room height that remains above the opening.
        /// Example: room 3000, center 1200, height 400 → 3000 − 1400 = 1600. A missing opening,
        /// element or floor contour gives 0.
        /// </summary>
        private double GetTopLevel(DbOpening dbOpening)
        {
            if (dbOpening == null)
            {
                return 0.0;
            }
            var length = GetLength(dbOpening);
            var iElementItem = GetFirstIDbSpaceElementItem();
            if (iElementItem == null)
            {
                return 0.0;
            }

            var contour = this.GetContour<IBuildingModelFloorContour>();
            if (contour == null)
            {
                return 0.0;
            }

            var openingHeight = GetOpeningCenterHeight(iElementItem);
            return Orientation == ObjectOrientation.Vertical
                ? contour.RoomFloorHeight - (openingHeight + length / 2.0)
                : dbOpening.Form == OpeningForm.Round
                    ? contour.RoomFloorHeight - (openingHeight + dbOpening.Diameter / 2.0)
                    : contour.RoomFloorHeight - (openingHeight + dbOpening.Height / 2.0);
        }

        /// <summary>
        /// Center height above the floor: mounting height plus the element's own Z offset inside
        /// the kit.
        /// </summary>
        private double GetOpeningCenterHeight(IDbSpaceElementItem dbSpaceElementItem)
        {
            return MountingHeightMm + dbSpaceElementItem.Position.Z;
        }

        /// <summary>
        /// Round openings are marked by their center and other forms by their bottom edge.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЭтажа__М)]
        public string HeightNoteInM
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return string.Empty;
                }
                return dbOpening.Form == OpeningForm.Round
                    ? CenterHeightInM
                    : BottomLevel;
            }
        }

        /// <summary>
        /// Same choice as HeightNoteInM, with the floor's absolute height added; empty if either
        /// the opening or its element is missing.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЗдания__М)]
        public string AbsHeightNoteInM
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                var iElementItem = GetFirstIDbSpaceElementItem();
                if (dbOpening == null || iElementItem == null)
                {
                    return string.Empty;
                }
                var floorHeightInMm = GetFloorAbsolutHeightInMm();

                return dbOpening.Form == OpeningForm.Round
                    ? HeightFormatUtils.GetFormatedAbsolutHeight(CenterHeightInMm + floorHeightInMm)
                    : HeightFormatUtils.GetFormatedAbsolutHeight(BottomLevelInMm + floorHeightInMm);
            }
        }

        /// <summary>
        /// Millimetre version of HeightNoteInM, with the same center-or-bottom choice by form.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЭтажа__Мм)]
        public double HeightNoteInMm
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return 0.0;
                }
                return dbOpening.Form == OpeningForm.Round
                    ? CenterHeightInMm
                    : BottomLevelInMm;
            }
        }

        /// <summary>
        /// Adds the floor's absolute height to HeightNoteInMm's choice; 0 when there is no opening.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ВысотнаяОтметка_ОтносительноЗдания__Мм)]
        public double AbsHeightNoteInMm
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return 0.0;
                }
                var floorHeightInMm = GetFloorAbsolutHeightInMm();
                return dbOpening.Form == OpeningForm.Round
                    ? CenterHeightInMm + floorHeightInMm
                    : BottomLevelInMm + floorHeightInMm;
            }
        }

        /// <summary>
        /// Absolute height of the floor contour the kit sits on, or 0 when the kit has no floor
        /// contour.
        /// </summary>
        private double GetFloorAbsolutHeightInMm()
        {
            var contour = this.GetContour<IBuildingModelFloorContour>();
            return contour?.FloorAbsolutHeight ?? 0.0;
        }

        /// <summary>
        /// Formatted center height relative to the floor; empty when the kit has no opening
        /// element.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ОтметкаЦентра_М)]
        public string CenterHeightInM
        {
            get
            {
                var iElementItem = GetFirstIDbSpaceElementItem();
                if (iElementItem == null)
                {
                    return string.Empty;
                }
                return HeightFormatUtils.GetFormatedAbsolutHeight(GetOpeningCenterHeight(iElementItem));
            }
        }

        /// <summary>
        /// Center height plus the floor's absolute height, formatted; empty without an opening
        /// element.
        /// </summary>
        public string AbsCenterHeightInM
        {
            get
            {
                var iElementItem = GetFirstIDbSpaceElementItem();
                if (iElementItem == null)
                {
                    return string.Empty;
                }
                var openingHeight = GetOpeningCenterHeight(iElementItem);
                var floorHeightInMm = GetFloorAbsolutHeightInMm();

                return HeightFormatUtils.GetFormatedAbsolutHeight(openingHeight + floorHeightInMm);
            }
        }

        /// <summary>
        /// Numeric center height; 0 without an element, so AbsCenterHeightInMm then equals the
        /// floor height alone.
        /// </summary>
        [NoteField(Text = CaeProjectLocalizationDictionary.ОтметкаЦентра_Мм)]
        public double CenterHeightInMm
        {
            get
            {
                var iElementItem = GetFirstIDbSpaceElementItem();
                if (iElementItem == null)
                {
                    return 0.0;
                }
                return GetOpeningCenterHeight(iElementItem);
            }
        }

        public double AbsCenterHeightInMm
        {
            get
            {
                var floorHeightInMm = GetFloorAbsolutHeightInMm();
                return CenterHeightInMm + floorHeightInMm;
            }
        }

        /// <summary>
        /// Empty whenever no opening element exists, even if the kit record carries a description.
        /// </summary>
        [NoteField(Text = PlatformLocalizationDictionary.Описание)]
        public string Description
        {
            get
            {
                var dbOpening = GetFirstDbOpening();
                if (dbOpening == null)
                {
                    return string.Empty;
                }

                return Db?.DbDescription ?? string.Empty;
            }
        }

        /// <summary>
        /// For non-horizontal kits, X and Z are swapped in both corners, which matches the 90
        /// degree tilt. Each axis keeps its own min and max pair, so the box stays well ordered.
        /// Example: min (0,0,-50), max (400,100,50) → min (-50,0,0), max (50,100,400).
        /// </summary>
        protected internal override BoundBox3d GetBoundBox()
        {
            var boundBox = base.GetBoundBox();
            if (Orientation == ObjectOrientation.Horizontal)
            {
                return boundBox;
            }

            var min = boundBox.Min;
            var max = boundBox.Max;

            var newMin = new Point3d(min.Z, min.Y, min.X);
            var newMax = new Point3d(max.Z, max.Y, max.X);

            return new BoundBox3d(newMin, newMax);
        }

        /// <summary>
        /// Room and floor contours plus the mark strings for building, floor, room and numbering,
        /// used by building info marking. Only the members with a Markable attribute are offered as
        /// mark sources.
        /// </summary>
        public IRoomContour RoomObj { get; set; }

        public IBuildingModelFloorContour FloorObj { get; set; }

        [Markable(CaeProjectLocalizationDictionary._Здания)]
        public string BuildingMark { get; set; }

        [Markable(CaeProjectLocalizationDictionary._Этажа)]
        public string FloorMark { get; set; }

        public string RoomMark { get; set; }

        [Markable(CaeProjectLocalizationDictionary.ThroughtNumber)]
        public string NumberInProjectMark { get; set; }

        [Markable(CaeProjectLocalizationDictionary.NumberInBuilding)]
        public string NumberInBuildingMark { get; set; }

        [Markable(CaeProjectLocalizationDictionary.NumberOnFloor)]
        public string NumberInFloorMark { get; set; }

        public string NumberInRoomMark { get; set; }

        public string MarkVariantId { get; set; }

        /// <summary>
        /// Defaults to true, so a new kit is included in the specification until the user turns it
        /// off.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(201)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.УчитыватьВСпецификации,
            Category = PlatformLocalizationDictionary.Комплект)]
        public bool IsSpec { get; set; } = true;
    }
}
