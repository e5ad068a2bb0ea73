/*
 * An abstract base for fixtures placed on pipe traces and bound to a database record through DbId.
 * Editable grid properties are turned into stored ids through platform services resolved with
 * CwPlatform; SystemPrp maps between a system name and SystemId and also sets the object's layer.
 * SetOrientation stores Euler angles in TransformMatrix and sets HasAutoOrientation, and the
 * Get3D*Rotation overrides then pick either those angles turned by MainAxeRotation or fixed
 * angles. GenerateModelObjects combines UGO data, the trace position, the database parameters and
 * the axes into one TbFixtureElementModel, and GetChildReportObjects decides whether the fixture
 * appears in the specification.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Acad.Objects;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Desing;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.Report.Specification;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.Piping.Common.Pipes;
using Prisarix.PipingDB.Fittings.Joints;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace Prisarix.Piping.Common.Fixture
{
    /// <summary>
    /// Базовый класс арматуры. Арматура включается в трубопроводы как объект моделирования и имеет привязку к базе данных.
    /// </summary>
    [SpecTableRoot]
    [NoteTable(Text = PipingDBLocalizationDictionary.Арматура)]
    [OptionsType(typeof(FixtureBaseOptions))]
    [EvosProductInstance(typeof(SimpleDbProductInstancePublisher))]
    public abstract class TbFixtureBase : AcadNode, ITubeSystem, IDbIdTypeProvider, INetObjectDescription, IFitToThreadObject,
        IDbSpecificationObject, IDbIdProvider, IBuildingModelObjectProvider, INeedableUpdate, ISetWithOptions,
        IBuildingInfoMark, ILabeledObject, IFixturePipeObject, IAutoOrientedObject, ICustomModelObjectTypeDefinition
    {
        public const int Version = 13;

        #region SpecField

        /// <summary>
        /// Привязка к базе данных. Предоставляет доступ к параметрам арматуры.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Дб)]
        public DbFixture Db => DbRef as DbFixture;

        #endregion

        #region UgoProperties

        public virtual bool FitToThread => true;

        /// <summary>
        /// With no database record bound, the coefficient falls back to 0.
        /// </summary>
        public double LocalResistanceCoefficient => Db?.LocalResistanceCoefficientForCalculation ?? 0d;

        #endregion

        #region Порядок вывода свойств в окне параметров

        /// <summary>
        /// Подбирать автоматически условное обозначение трубопровода.
        /// </summary>
        [UgoProperty(DefValue = true)]
        [Property(Text = PipingCommonLocalizationDictionary.ПодбиратьАвтоматическиУОТрубопровода, Category = PlatformLocalizationDictionary.Общие, Description = PipingCommonLocalizationDictionary.ПодбиратьАвтоматическиУсловноеОбозначениеТрубопровода)]
        [PropertyOrder(102)]
        public bool AllowAutoSetSystem { get; set; } = true;

        /// <summary>
        /// Включать объект в спецификацию.
        /// </summary>
        [UgoProperty]
        [PropertyOrder(201)]
        [Property(Text = PlatformLocalizationDictionary.ВключатьВСпецификацию, Category = PlatformLocalizationDictionary.Дб)]
        public bool IsSpec { get; set; } = true;

        /// <summary>
        /// Условное обозначение трубопровода
        /// </summary>
        [Property(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода, Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(101)]
        [TypeConverter(typeof(SystemValuesProvider))]
        public string SystemPrp
        {
            get
            {
                // The service is resolved again on each read, so the shown name always follows the
                // current SystemId.
                var waterSys = CwPlatform.ResolveNotNull<IWaterSystemService>();
                return waterSys.GetSystemNameById(SystemId);
            }
            set
            {
                // The name is turned into an id first, so that the layer assignment and
                // CommonDeviceCreator both get the new SystemId.
                var waterSys = CwPlatform.ResolveNotNull<IWaterSystemService>();
                SystemId = waterSys.GetSystemIdByName(value);
                waterSys.SetLayerForObject(this, SystemId);
                CommonDeviceCreator.OnChangeSystemId(SystemId);
            }
        }

        /// <summary>
        /// Идентификатор системы трубопровода.
        /// </summary>
        [UgoProperty]
        public int SystemId { get; set; }

        /// <summary>
        /// Обозначение
        /// </summary>
        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.Обозначение)]
        [Property(Text = PlatformLocalizationDictionary.Обозначение, Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(100)]
        public override string TitleName
        {
            get => base.TitleName;
            set => base.TitleName = value;
        }

        /// <summary>
        /// Each fixture counts as exactly one unit in the specification, and the setter drops any
        /// value the report tries to write.
        /// </summary>
        double IDbSpecificationObject.SpecCount
        {
            get => 1;
            set
            {
                //nop
            }
        }

        /// <summary>
        /// Returns at most one item. The list is empty when IsSpec is false, and the filter is not
        /// checked in that case. Otherwise it holds the cached spec object for (Net, DbIdType,
        /// DbId, count 1), but only if the cache returns one and the filters show this fixture.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var list = new List<IDbSpecificationObject>();
            if (!IsSpec)
            {
                return list;
            }
            IDbSpecificationObject cache = SpecTableCache.GetRealSpecObject(Net, DbIdType, DbId, 1);
            if (cache is not null && specFiltersInfo.ShowObject(this))
            {
                list.Add(cache);
            }

            return list;
        }

        /// <summary>
        /// Привязка к базе данных. Предоставляет доступ к параметрам арматуры.
        /// </summary>
        [PropertyOrder(200)]
        [Property(Text = PlatformLocalizationDictionary.Дб, Category = PlatformLocalizationDictionary.Дб, HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverterWithSelector<FixtureBaseUserDbIdSelector>))]
        public virtual int UserDbId
        {
            // UserDbId is the grid-facing view of DbId, with no storage of its own.
            get => DbId;
            set
            {
                // DbId is written before the notifications, so listeners that read the image or
                // the resistance data already see the new record.
                DbId = value;
                InvokePropertyGridImageChanged();
                NotifyPropertyChanged("ResistenceFactor");
            }
        }

        /// <summary>
        /// Тип арматуры.
        /// </summary>
        [Property(Text = PipingCommonLocalizationDictionary.ТипАрматуры, Category = PlatformLocalizationDictionary.Дб, TypeConverter = typeof(FixtureTypeValuesConverter), ReadOnly = true)]
        [PropertyOrder(210)]
        public string FixtureType => TbFixtures.GetNameByType(Db?.GetType());

        /// <summary>
        /// Определяет, является ли арматура автоориентируемой, для готового трубопровода.
        /// </summary>
        [UgoProperty(DefValue = false)]
        [PropertyOrder(200)]
        [Property(Text = CadToolwareLocalizationDictionary.Автоориентированная, Category = CadToolwareLocalizationDictionary.Геометрия)]
        public bool IsAutoOriented { get; set; } = true;

        /// <summary>
        /// Содержит последний определённый алгоритмом угол поворота арматуры.
        /// </summary>
        /// <attention>
        /// Алгоритм устанавливает самое последнее вычисленное значение.
        /// </attention>
        [UgoProperty]
        [PropertyOrder(200)]
        public AcadObjectTransform TransformMatrix { get; set; } = new AcadObjectTransform();


        /// <summary>
        /// All Markable strings start empty rather than null.
        /// </summary>
        [Markable(CaeProjectLocalizationDictionary.НомерВПроекте)]
        public virtual string NumberInProjectMark { get; set; } = string.Empty;

        [Markable(CaeProjectLocalizationDictionary.Здание)]
        public string BuildingMark { get; set; } = string.Empty;

        [Markable(CaeProjectLocalizationDictionary.Этаж)]
        public string FloorMark { get; set; } = string.Empty;

        [Markable(CaeProjectLocalizationDictionary.Помещение)]
        public string RoomMark { get; set; } = string.Empty;

        [Markable(CaeProjectLocalizationDictionary.НомерВЗдании)]
        public string NumberInBuildingMark { get; set; } = string.Empty;

        [Markable(CaeProjectLocalizationDictionary.НомерНаЭтаже)]
        public virtual string NumberInFloorMark { get; set; } = string.Empty;

        [Markable(CaeProjectLocalizationDictionary.НомерВПомещении)]
        public string NumberInRoomMark { get; set; } = string.Empty;

        /// <summary>
        /// This holds the value behind IsDoMarking, which has no UGO attribute of its own.
        /// </summary>
        [UgoProperty(DefValue = false)]
        public bool IsDoMarkingSerializable { get; set; } = true;
        #endregion

        #region Public

        /// <summary>
        /// Компонент арматуры.
        /// </summary>
        [UgoProperty]
        public virtual int DbId { get; set; }

        protected override int GetDbId() => DbId;

        /// <summary>
        /// Subclasses can override either level. By default both resolve to the runtime type of the
        /// empty database reference.
        /// </summary>
        public virtual Type DbIdType => UserDbIdType;

        public virtual Type UserDbIdType => this.EmptyDbRef().GetType();

        /// <summary>
        /// For example, SystemPrp "T1" and TitleName "V-3" give "T1 &gt; V-3".
        /// </summary>
        public string GetNetObjectDescription() => SystemPrp + " > " + TitleName;

        #endregion

        #region Public Inner

        protected TbFixtureBase(IAcadNet net)
            : base(net)
        {
            // The generator is resolved once per instance as the concrete FixtureViewGenerator and
            // used through its interface for all views and layers.
            _fixtureViewGenerator = CwPlatform.ResolveNotNull<FixtureViewGenerator>();
            // DbId stays -1 until UserDbId or BindToDbInner sets a record.
            DbId = -1;
        }

        #endregion

        private readonly IFixtureViewGenerator _fixtureViewGenerator;

        public override void Load()
        {
            base.Load();
            // Runs after base.Load, so the converter works on the values that were just loaded.
            TbPipeFixtureMainAxeRotationConvertor.Convert(this);
        }

        protected override string GetTooltipString()
        {
            // The first line holds the UGO text and the quoted title. The second line holds the Db
            // text, or the localized no-binding message when Db is null.
            var sb = $"{UgoTypeAttribute.GetText(this)} \"{TitleName}\"\n{(Db == null ? PipingCommonLocalizationDictionary.НетПривязкиКБД.GetLocalizedString() : Db.ToString())}";
            var sys = SystemPrp;

            // A null or empty system name uses the label without a value; otherwise the name is
            // formatted into the label.
            sb = string.IsNullOrEmpty(sys) ? sb + "\n" + PipingCommonLocalizationDictionary.Система__.GetLocalizedString() : sb + "\n" + string.Format(PipingCommonLocalizationDictionary.Система__0_.GetLocalizedString(), sys);

            return sb;
        }

        protected override void OnRecalcView()
        {
            // Only elements that belong to a TbTrace are updated. On other traces, or with no
            // trace, the view recalculation does nothing here.
            TbTrace thisTrace = AcadTrace.GetElementTrace(this) as TbTrace;
            if (thisTrace is not null)
            {
                thisTrace.UpdateObjectOnThisTrace(this, true);
                RecalcHeight();
            }
        }

        /// <summary>
        /// Adds the Z of the position on the trace to the stored center Z and keeps X and Y. For
        /// example, Center.Z 1.0 with a trace Z of 0.3 gives Center3D.Z 1.3. The data access is
        /// disposed when the method returns.
        /// </summary>
        public void RecalcHeight()
        {
            Point3d positionOnTrace = AcadTrace.GetPositionOnTrace(this); // получим смещение объекта относительно трассы

            using var dataAccess = GetDataAccess();
            var zCenter = dataAccess.WoElement.Center.Z + positionOnTrace.Z; // получим координату трасссы, затем — прибавим координату объекта на трассе
            Point3d center = new Point3d(dataAccess.WoElement.Center.X, dataAccess.WoElement.Center.Y, zCenter);
            dataAccess.WoElement.Center3D = center;
        }

        #region 3D Управление

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            List<IViewPart> views = new List<IViewPart>();
            // With no bound record there is nothing to draw, so an empty list is returned.
            if (Db == null)
            {
                return views;
            }
            // The views are built from the fixture kind derived from Db's runtime type, with
            // arguments 0, AxeX and true.
            views.AddRange(_fixtureViewGenerator.Get3DViews(
                TbFixtures.GetEnumByType(Db.GetType()), Db, 0, Point3d.AxeX, true));
            string layerName = Get3DObjectLayer();
            // Every generated part is put on the fixture layer for this drawing's paperId.
            views.ForEach(v => v.LayerName = layerName);
            return views;
        }

        public override string Get3DObjectLayer() => _fixtureViewGenerator.GetFixtureLayerName(AcId.paperId);

        #endregion

        #region Ориентация

        /// <summary>
        /// Only SetOrientation changes this flag. It is true after a non-null matrix and false
        /// after a null one.
        /// </summary>
        [UgoProperty(DefValue = false)]
        public bool HasAutoOrientation { get; set; }

        /// <summary>
        /// Поворот основной оси арматуры в градусах.
        /// </summary>
        [UgoProperty(DefValue = -1.7976931348623157E+308)]
        [Property(Text = CadToolwareLocalizationDictionary.Развернуть, Category = CadToolwareLocalizationDictionary.Геометрия)]
        [PropertyOrder(202)]
        public double MainAxeRotation { get; set; }

        /// <summary>
        /// With a null matrix the angles fall back to 90°, MainAxeRotation and 90°, the same values
        /// the Get3D*Rotation overrides use when auto orientation is off.
        /// </summary>
        public void SetOrientation(Matrix3d rotationMatrix)
        {
            if (rotationMatrix == null)
            {
                TransformMatrix.AlphaAngle = 90;
                TransformMatrix.BetaAngle = MainAxeRotation;
                TransformMatrix.GammaAngle = 90;
                HasAutoOrientation = false;
                return;
            }
            Guard.ThrowIf.Argument.IsNull(rotationMatrix, "rotationMatrix");
            rotationMatrix.GetCoordinateSystem(out _, out Point3d axisX, out Point3d axisY, out Point3d axisZ);
            Point3d ugoRotation = GetUgoRotation();
            // If the matrix X axis points more than 90° away from the UGO direction, X and Y are
            // turned 180° about Z, so X faces the UGO side while Z stays unchanged. For example,
            // an angle of 120° triggers the flip and 60° does not.
            if (ugoRotation.AngleTo(axisX) > Math.PI / 2)
            {
                axisX = Point3DExtension.RotateBy(axisX, Math.PI, axisZ);
                axisY = Point3DExtension.RotateBy(axisY, Math.PI, axisZ);
            }
            var newRotationMatrix = AlphaBetaGamaRotation.ConvertFromAxis(axisX, axisY, axisZ);
            // The converted angles are in radians and are stored as degrees.
            TransformMatrix.AlphaAngle = newRotationMatrix.Alpha.ToDegrees();
            TransformMatrix.BetaAngle = newRotationMatrix.Beta.ToDegrees();
            TransformMatrix.GammaAngle = newRotationMatrix.Gamma.ToDegrees();
            HasAutoOrientation = true;
        }

        /// <summary>
        /// Rebuilds the rotation from the stored angles in degrees. It then turns Y and Z about X
        /// by MainAxeRotation, so the user's turn about the main axis is added on top of the
        /// automatic orientation while X keeps its direction.
        /// </summary>
        private AlphaBetaGamaRotation GetResultRotationMatrix()
        {
            Matrix3D matrix = Matrix3DFactory.CreateRotationMatrix(TransformMatrix.AlphaAngle.ToRadians(), TransformMatrix.BetaAngle.ToRadians(), TransformMatrix.GammaAngle.ToRadians());
            Point3d axisX = matrix.X;
            Point3d axisY = matrix.Y;
            Point3d axisZ = matrix.Z;
            // развернём на относительный угол основную ось:
            double uAngle = MainAxeRotation;
            axisY = Point3DExtension.RotateBy(axisY, uAngle.ToRadians(), axisX);
            axisZ = Point3DExtension.RotateBy(axisZ, uAngle.ToRadians(), axisX);
            return AlphaBetaGamaRotation.ConvertFromAxis(axisX, axisY, axisZ);
        }
        #endregion

        #region Происхождение
        /// <summary>
        /// Категория.
        /// </summary>
        private string _category;

        /// <summary>
        /// Категория.
        /// </summary>
        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.Категория, Category = CadToolwareLocalizationDictionary.Геометрия, HasResetMenuItem = true)]
        [TypeConverter(typeof(CategoryNamesConverter))]
        [PropertyOrder(300)]
        public string Category
        {
            get => _category;
            set
            {
                _category = value;
                // Every assignment, including a repeated or null value, is passed to the
                // categories cache.
                CwPlatform.ResolveNotNull<ICategoriesCache>().Add(value);
            }
        }

        #endregion

        bool IAutoOrientedObject.BindToDb(IDbObject dbObject)
        { 
            // Forwards to the virtual method so that subclasses can change how a database object
            // is accepted.
            return BindToDbInner(dbObject);
        }

        protected virtual bool BindToDbInner(IDbObject dbObject)
        {
            // Only a DbFixtureJoint whose Fixture is a DbFixture can be bound. Anything else
            // returns false and leaves DbId unchanged.
            if (dbObject is not DbFixtureJoint)
            {
                return false;
            }
            if (((DbFixtureJoint) dbObject).Fixture is not DbFixture dbFixture)
            {
                return false;
            }
            // When the record is already bound, true is returned without using the setter, so no
            // grid image or property-change events are raised.
            if (UserDbId == dbFixture.DbId)
            {
                return true;
            }
            UserDbId = dbFixture.DbId;
            return true;
        }
        
        public void OnClassificationFailed()
        {
        }

        /// <summary>
        /// The alpha angle is tied to the UGO orientation unless both IsAutoOriented and
        /// HasAutoOrientation are true.
        /// </summary>
        protected override bool Get3DBindAlphaToUgoOrientation()
        {
            if (IsAutoOriented && HasAutoOrientation)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The 3D position comes from the translation stored in TransformMatrix.
        /// </summary>
        public override Point3d Get3DObjectPosition() => new Point3d(TransformMatrix.X, TransformMatrix.Y, TransformMatrix.Z);

        protected override double Get3DAlphaRotation()
        {
            // Each of the three rotation getters rebuilds GetResultRotationMatrix on its own and
            // returns radians.
            if (IsAutoOriented && HasAutoOrientation)
            {
                return GetResultRotationMatrix().Alpha;
            }
            // The fixed path matches the null-matrix fallback in SetOrientation: 90°,
            // MainAxeRotation and 90°.
            return 90.0.ToRadians();
        }

        protected override double Get3DBetaRotation()
        {
            if (IsAutoOriented && HasAutoOrientation)
            {
                return GetResultRotationMatrix().Beta;
            }
            return MainAxeRotation.ToRadians();
        }

        protected override double Get3DGammaRotation()
        {
            if (IsAutoOriented && HasAutoOrientation)
            {
                return GetResultRotationMatrix().Gamma;
            }
            return 90.0.ToRadians();
        }

        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            List<IBuildingModelObject> objects = new List<IBuildingModelObject>();

            WoUgoData ugoData = new WoUgoData();
            // The list stays empty when the UGO data can't be read. Otherwise exactly one element
            // is produced.
            if (CwPlatform.ResolveNotNull<IWoUgoManager>().GetWoUgoData(AcId, out ugoData) == ErrCode.Success)
            {
                // The view is updated before the model is built, so that GetGraphic3DView below
                // uses the current state.
                UpdateView(false);
                TbFixtureModelDwgViewCreator dwgCreator = new TbFixtureModelDwgViewCreator(ugoData) { IsFixture = true };
                TbFixtureElementModel element = new TbFixtureElementModel(this, dwgCreator);
                element.Layer = _fixtureViewGenerator.GetFixtureLayer(AcId.paperId);
                // This is a subclass hook, called before rotation and positioning.
                SetDataToFixtureElementModel(element);
                // The element is tilted by Slope3D about the Y axis (0, 1, 0).
                element.Rotate(Slope3D, new Point3d(0, 1, 0));
                element.Center = AcadTrace.GetPositionOnTrace(this);
                element.ViewParts.AddRange(GetGraphic3DView());
                var contour = this.GetContour<TbFloorContour>();
                if (contour != null)
                {
                    // The note level is the absolute height. For example, a center Z of 1.2 on a
                    // floor at 3.0 is formatted from 4.2.
                    dwgCreator.NoteLevel = HeightFormatUtils.GetFormatedAbsolutHeight(element.Center.Z + contour.FloorAbsolutHeight);
                }
                // Database parameters are copied only when a record is bound, while DbDbIdType is
                // always set.
                if (Db != null)
                {
                    element.CodeOrShortName = Db.CodeOrShortName;
                    element.Diameter = Db.Diameter;
                    element.ConventionalPressure = Db.ConventionalPressure;
                    element.OperatingPressure = Db.OperatingPressure;
                    element.DbId = Db.DbId;
                }
                element.DbDbIdType = DbIdType;

                objects.Add(element);

                //зададим координатную систему.
                GetCoordSystem(out var _, out var axisX, out var axisY, out var axisZ);
                element.AxisX = axisX;
                element.AxisY = axisY;
                element.AxisZ = axisZ;
            }


            return objects;
        }

        protected virtual void SetDataToFixtureElementModel(TbFixtureElementModel elementModel)
        {
            // The default marks the element as not auto-selected, and subclasses can override
            // this.
            elementModel.AutoSelect = false;
        }

        [Property(Visible = false)]
        public LocalResistanceType ResistanceType => Db?.LocalResistanceType ?? LocalResistanceType.КМС;
        public event EventHandler PropertyGridImageChanged;
        /// <summary>
        /// This is raised from the UserDbId setter so that the property grid can refresh the
        /// fixture image.
        /// </summary>
        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        Prisarix.CAE.RoomsAndFloors.IRoomContour IBuildingInfoMark.RoomObj { get; set; }
        IBuildingModelFloorContour IBuildingInfoMark.FloorObj { get; set; }
        /// <summary>
        /// The comment mirrors TitleName, and writes to it are ignored.
        /// </summary>
        public virtual string Comment
        {
            get => TitleName;
            set
            {
                //nop
            }
        }

        /// <summary>
        /// The label marking reads and writes TitleName directly.
        /// </summary>
        string ILabeledObject.Marking
        {
            get => TitleName;
            set => TitleName = value;
        }

        [Property(Text = PlatformLocalizationDictionary.ОтображатьВБоМ, Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(101)]
        public virtual bool IsDoMarking
        {
            get => IsDoMarkingSerializable;
            set => IsDoMarkingSerializable = value;
        }

        /// <summary>
        /// The custom model type is the fixture type name taken from Db's runtime type.
        /// </summary>
        public string CustomTypeDefinition => FixtureType;
    }
}
