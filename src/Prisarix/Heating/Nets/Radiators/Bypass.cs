/*
 * Models a heating bypass that belongs to a parent device (a Radiator or a SmoothPipesCase), joins
 * two of its chokes, and can carry a tap or valve fixture. GetBypassCurvePnts is the shared core.
 * It turns the two chokes, LengthToRadiator and the device size into an axis polyline. That
 * polyline feeds the 3D cylinder views, the tap's position and orientation, and the TubeModel
 * segments built by GenerateModelObjects. The fixture is identified by the pair FixtureType and
 * TapId, which the TapFixtureDb setter writes together and GetThreeWayFixtureDataObject reads back
 * from the net's database objects. The pipe id and radius fall back from the bypass's own PipeId
 * to the parent device's pipe.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad._3D;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.EBimTools;
using Prisarix.EBimTools.Attributes;
using Prisarix.Extensions;
using Prisarix.Heating.DB;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Radiators.ObjectEditor;
using Prisarix.Heating.Nets.Radiators.PropertyVisible;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjects;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.PipingDB.Environment;
using Prisarix.PipingDB.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using PipeProjectDatabase = Prisarix.PipingDB.PipeProjectDatabase;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// The public DbId is the pipe used for drawing and tubes. IDbIdProvider.DbId is the fixture's
    /// TapId. Keep the two apart when changing either.
    /// </summary>
    [HtDeviceNode]
    [EBimTitleName]
    [UgoType(6502, Version = Version, Text = HtNetsLocalizationDictionary.Байпас_Отопление_)]
    [CategoryOrders(PlatformLocalizationDictionary.Общие, 1,
        HtNetsLocalizationDictionary.Геометрия, 2,
        PipingDBLocalizationDictionary.Обвязка, 3)]
    [EvosProductInstance(typeof(LinearProductInstancePublisher))]
    public sealed class Bypass : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider,
        IBuildingModelObjectProvider, IRadiatorChild
    {
        /// <summary>
        /// Builds the tap's 3D view parts and gives the fixture layer name and layer.
        /// </summary>
        private readonly IFixtureViewGenerator _fixtureViewGenerator;
        /// <summary>
        /// Maps a fixture kind to its scheme symbol name and data, and looks symbol data up by
        /// name.
        /// </summary>
        private readonly IFixtureUgoSettingsService _fixtureUgoSettingsService;
        private readonly IUgoBaseComponent _ugoComponent;
        private readonly IUgoTypes _ugoTypes;
        /// <summary>
        /// Backing store for a scheme symbol name set by the user. Null or empty means the
        /// ThreeWayTapSchemeUgoName getter falls back to the default for the current FixtureType.
        /// </summary>
        private string _threeWayTapSchemeUgoName;

        /// <summary>
        /// The catalogue types the tap selector offers. SelectTapFixtureDb checks the current type
        /// against this list before opening the selector.
        /// </summary>
        private static readonly List<Type> ThreeWayFixtureTypes = new List<Type>
        {
            typeof(DbTap),
            typeof(DbValve)
        };

        /// <summary>
        /// Passed to the UgoType attribute as the stored object version.
        /// </summary>
        public const int Version = 8;

        /// <summary>
        /// In the same units as the device Length and Height. It offsets every choke point away
        /// from the device body.
        /// </summary>
        private double _lengthToRadiator = 100;

        /// <summary>
        /// TapId starts at -1, which means no catalogue fixture. The TapId &gt; 0 check in
        /// GetGraphicDefaultViewParts therefore skips the tap view until one is chosen, while
        /// FixtureType already defaults to Tap.
        /// </summary>
        public Bypass(IAcadNet net, IFixtureUgoSettingsService fixtureUgoSettingsService,
            IFixtureViewGenerator fixtureViewGenerator, IUgoBaseComponent ugoComponent, IUgoTypes ugoTypes) : base(net)
        {
            TapId = -1;
            FixtureType = TbFixtureType.Tap;
            _fixtureUgoSettingsService = fixtureUgoSettingsService;
            _fixtureViewGenerator = fixtureViewGenerator;
            _ugoComponent = ugoComponent;
            _ugoTypes = ugoTypes;
        }

        /// <summary>
        /// Resolves all four services from the platform container. It fails at construction if any
        /// of them is not registered.
        /// </summary>
        public Bypass(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IFixtureUgoSettingsService>(),
            CwPlatform.ResolveNotNull<IFixtureViewGenerator>(), CwPlatform.ResolveNotNull<IUgoBaseComponent>(),
            CwPlatform.ResolveNotNull<IUgoTypes>())
        {
        }

        /// <summary>
        /// Builds a new list on every call, so a caller may change it without affecting later
        /// calls.
        /// </summary>
        public static List<Type> GetFillingTypes()
        {
            return new List<Type> { typeof(DbBolt), typeof(DbThermometer) };
        }

        /// <summary>
        /// Pairs with PipeDb: the object's catalogue reference is a pipe.
        /// </summary>
        protected override IDbObject EmptyDbRef()
        {
            return DbPipe.EmptyObjRef;
        }

        /// <summary>
        /// Null whenever DbRef holds something other than a DbPipe.
        /// </summary>
        public DbPipe PipeDb => DbRef as DbPipe;

        /// <summary>
        /// Uses the public DbId, so the result falls back to the parent device's pipe when PipeId
        /// is not set.
        /// </summary>
        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Наличие
        /// </summary>
        [Property(Text = HtNetsLocalizationDictionary.Наличие, Category = PlatformLocalizationDictionary.Общие),
         PropertyOrder(100), UgoProperty, HtDeviceNodeProperty]
        public bool IsPresent { get; set; }

        [HtDeviceNodeProperty]
        public Type HtDeviceNodeType => typeof(DbBypass);

        /// <summary>
        /// Длина до базы
        /// </summary>
        [UgoProperty]
        [Property(Text = HtDbLocalizationDictionary.LengthToRadiator, Category = HtNetsLocalizationDictionary.Геометрия)]
        [PropertyOrder(200)]
        [HtDeviceNodeProperty]
        public double LengthToRadiator
        {
            // Negative values are dropped silently and raise no notification. Zero is accepted and
            // puts Left/Right choke points flush with the device ends.
            get { return _lengthToRadiator; }
            set
            {
                if (value < 0) return;
                _lengthToRadiator = value;
                // Notifies TreeText rather than this property; ToString also shows this length.
                NotifyPropertyChanged(nameof(TreeText));
            }
        }

        /// <summary>
        /// Первый штуцер
        /// </summary>
        [UgoProperty]
        [Property(Text = HtDbLocalizationDictionary.FirstChoke, Category = HtNetsLocalizationDictionary.Геометрия)]
        [PropertyOrder(210)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ParentIsRadiator))]
        [HtDeviceNodeProperty]
        public ChokeIds FirstChokeId { get; set; }

        /// <summary>
        /// Второй штуцер
        /// </summary>
        [UgoProperty]
        [Property(Text = HtDbLocalizationDictionary.SecondChoke, Category = HtNetsLocalizationDictionary.Геометрия)]
        [PropertyOrder(220)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ParentIsRadiator))]
        [HtDeviceNodeProperty]
        public ChokeIds SecondChokeId { get; set; }

        /// <summary>
        /// Обвязка байпаса
        /// </summary>
        [UgoProperty, TypeConverter(typeof(DbIdConverter<DbPipe>)),
         Property(Text = PipingDBLocalizationDictionary.Труба, Category = PlatformLocalizationDictionary.Общие,
             EditorType = typeof(DbIdEditorT<DbPipe>), HasResetMenuItem = true)]
        [PropertyOrder(110)]
        public int PipeId { get; set; }

        /// <summary>
        /// Запорно-регулируемая арматура на обвязке байпаса
        /// </summary>
        [PropertyOrder(300)]
        [Property(Text = PlatformLocalizationDictionary.Арматура,
            Category = PipingDBLocalizationDictionary.Обвязка, ReadOnly = false,
            EditorType = typeof(SelectObjectEditor<TabFixtureSelector>))]
        [TypeConverter(typeof(FixtureToShortNameConverter))]
        [HtDeviceNodeProperty]
        [ResetThreeWayFixtureMenuItem]
        public DbFixture TapFixtureDb
        {
            // Resolves through FixtureType and TapId. It returns null when the net has no such
            // object or when that object is not a DbFixture.
            get => GetThreeWayFixtureDataObject()?.Object as DbFixture;

            set
            {
                // Assigning null keeps the current fixture.
                if (value == null)
                    return;
                TapId = value.DbId;
                TbFixtureType oldType = FixtureType;
                // FixtureType follows the runtime type of the selected object, so choosing a
                // DbValve switches the lookup type used by GetThreeWayFixtureDataObject.
                FixtureType = TbFixtures.GetEnumByType(value.GetType());
                // A catalogue id below 1 clears the stored symbol name, so the getter returns the
                // default. Changing the fixture kind replaces the name with the new kind's
                // default. Choosing another fixture of the same kind keeps a name the user picked.
                if (value.DbId < 1)
                    ThreeWayTapSchemeUgoName = string.Empty;
                else if (oldType != FixtureType)
                    ThreeWayTapSchemeUgoName = _fixtureUgoSettingsService.GetUgoName(GetThreeWayUgoFixture());
                NotifyPropertyChanged(nameof(TreeText));
            }
        }

        /// <summary>
        /// Управляющая арматура на байпасе(схемная +)
        /// </summary>
        [UgoProperty]
        [PropertyOrder(305)]
        [Property(Text = PipingCommonLocalizationDictionary.ThreeWayTapSchemeUgoName,
            Category = PipingDBLocalizationDictionary.Обвязка)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsThreeWayTapPreset))]
        [EditorAttribute(typeof(SelectObjectEditor<ThreeWayTapSchemeUgoNameSelector>), typeof(UITypeEditor))]
        public string ThreeWayTapSchemeUgoName
        {
            get
            {
                // The stored name wins. Otherwise the default is recomputed from FixtureType on
                // every read, so it follows later type changes.
                if (!string.IsNullOrEmpty(_threeWayTapSchemeUgoName))
                    return _threeWayTapSchemeUgoName;
                return DefaultThreeWaySchemeUgoName();
            }
            set
            {
                _threeWayTapSchemeUgoName = value;
            }
        }

        /// <summary>
        /// Returns the symbol name for ThreeWayValve when FixtureType is ThreeWayTapPreset and for
        /// Tap otherwise. It returns an empty string if the settings service has no data for that
        /// kind.
        /// </summary>
        public string DefaultThreeWaySchemeUgoName()
        {
            UgoFixtures ugoFixture = GetThreeWayUgoFixture();
            WoUgoData woData;
            return _fixtureUgoSettingsService.GetUgoData(ugoFixture, out woData) ? woData.UgoName : string.Empty;
        }

        /// <summary>
        /// Editor callback for the symbol name. It returns an empty string when the fixture is not
        /// counted or its symbol type has no id (-1). Otherwise it opens the symbol browser and
        /// returns the picked name, or the current name when the browser returns false.
        /// </summary>
        public object SelectThreeWayTapSchemeUgoName()
        {
            if (FixtureType == TbFixtureType.Не_Учитывается)
                return string.Empty;
            Type fixtureType = TbFixtures.GetUgoTypeByEnum(FixtureType);
            Guard.ThrowIf.Postcondition.Failed(fixtureType != null, "fixtureType != null");
            int typeId = _ugoTypes.GetTypeId(fixtureType);
            if (typeId == -1)
                return string.Empty;
            WoUgoData data;

            bool red = _ugoComponent.ShowUgoBase(out data, typeId, false, true);
            return red ? data.UgoName : ThreeWayTapSchemeUgoName;
        }

        /// <summary>
        /// Returns null when TapId matches no object of the resolved type, including the initial
        /// -1.
        /// </summary>
        public IDataObject GetThreeWayFixtureDataObject()
        {
            return Net.DatabaseObjects.GetDataObject(GetThreeWayFixtureType(), TapId);
        }

        /// <summary>
        /// An uncounted fixture (Не_Учитывается) still resolves as a Tap type, so lookups always
        /// have a concrete type to search.
        /// </summary>
        private Type GetThreeWayFixtureType()
        {
            return TbFixtures.GetTypeByEnum(FixtureType != TbFixtureType.Не_Учитывается
                ? FixtureType
                : TbFixtureType.Tap);
        }

        /// <summary>
        /// When the current type is one of the offered types, the selector opens positioned on that
        /// type and TapId. Otherwise it opens with only the list. The result is null when no object
        /// comes back or it is not a DbFixture.
        /// </summary>
        public DbFixture SelectTapFixtureDb()
        {
            IDataObject dbFix;
            Type fixtureType = GetThreeWayFixtureType();
            if (ThreeWayFixtureTypes.Contains(fixtureType))
            {
                Guard.ThrowIf.Variable.IsNull(fixtureType, nameof(fixtureType));
                dbFix = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>()
                    .SelectDataObject(ThreeWayFixtureTypes, fixtureType, TapId);
            }
            else
            {
                dbFix = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>()
                    .SelectDataObject(ThreeWayFixtureTypes);
            }

            return dbFix?.Object as DbFixture;
        }

        /// <summary>
        /// Explicit implementation: generic id consumers read and write the fixture's TapId, not
        /// the pipe id the public DbId returns.
        /// </summary>
        int IDbIdProvider.DbId
        {
            get => TapId;
            set => TapId = value;
        }

        [UgoProperty]
        public TbFixtureType FixtureType { get; set; }

        /// <summary>
        /// Fixtures that are not taps always pass. A tap passes only when its TapType is
        /// ПроходнойРегулирующий.
        /// </summary>
        private bool DbTapFilter(DbFixture fixture)
        {
            DbTap tap = fixture as DbTap;
            return tap == null || tap.TapType == TapType.ПроходнойРегулирующий;
        }

        [UgoProperty]
        public int TapId { get; set; }

        /// <summary>
        /// Положение управляющей арматуры
        /// </summary>
        [UgoProperty]
        [HtDeviceNodeProperty]
        public ChokeOnBypass TapPosition { get; set; }

        /// <summary>
        /// Exposes TapPosition as a choke id for the property grid. For example, with chokes 3 and
        /// 5, choosing 3 stores ФЛ and choosing 5 stores ВЛ. If both chokes are equal, the setter
        /// always stores ФЛ.
        /// </summary>
        [Property(Text = HtDbLocalizationDictionary.TapPosition, Category = PipingDBLocalizationDictionary.Обвязка,
            TypeConverter = typeof(TapPositionPropertyValues))]
        [PropertyOrder(310)]
        public ChokeIds TapPositionProperty
        {
            get
            {
                if (TapPosition != ChokeOnBypass.ФЛ)
                    return SecondChokeId;
                return FirstChokeId;
            }
            set
            {
                TapPosition = FirstChokeId == value ? ChokeOnBypass.ФЛ : ChokeOnBypass.ВЛ;
            }
        }

        /// <summary>
        /// Builds a new wrapper on each read. The fixture kind comes from the stored data type's
        /// name rather than from FixtureType.
        /// </summary>
        [CanBeNull]
        public HtRadiatorFixtures ThreeWayFixture
        {
            get
            {
                var db = GetThreeWayFixtureDataObject();
                if (db == null)
                    return null;
                TbFixtureType type = TbFixtures.GetEnumByTypeName(db.DataType.Text);
                return new HtRadiatorFixtures(Net) { FixtureType = type, DbId = db.Id };
            }
        }

        /// <summary>
        /// Structure-editing flags: children may be added, but the bypass itself cannot be removed
        /// or reordered.
        /// </summary>
        public bool IsCanAddToObj => true;

        public bool IsCanRemoveObj => false;

        public bool IsCanUpObj => false;

        public bool IsCanDownObj => false;

        /// <summary>
        /// Draws nothing unless the bypass is present, its two chokes differ and both exist on a
        /// HeatingReDrawableDevice parent. It then adds the parent-specific pipe geometry, the
        /// children's own 3D views, and the tap view when a catalogue tap is set.
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            var res = new List<IViewPart>();
            if (!IsPresent || FirstChokeId == SecondChokeId)
                return res;
            var device = ParentObject as HeatingReDrawableDevice;
            if (device == null)
                return res;
            if (!device.GetChoke(FirstChokeId).IsPresent || !device.GetChoke(SecondChokeId).IsPresent)
                return res;

            var rad = device as Radiator;
            if (rad != null)
                res.AddRange(Get3DViewsForRadiatorBypass(rad));

            var pipeCase = device as SmoothPipesCase;
            if (pipeCase != null)
                res.AddRange(Get3DViewsForRegisterBypass(pipeCase));

            foreach (var dev in GetChildren<I3DObjectView>())
                res.AddRange(dev.Get3DView());

            if (TapId > 0)
                GetTapViewOnBypass(res);
            return res;
        }

        /// <summary>
        /// Строятся view-parts на объекте регистры: ответвления
        /// </summary>
        private IEnumerable<IViewPart> Get3DViewsForRegisterBypass(SmoothPipesCase register)
        {
            var res = new List<IViewPart>();
            if (register == null)
                return res;
            Point3d pnt = new Point3d(-register.Length / 2 - LengthToRadiator, 0, register.Height / 2);
            var rad = GetRadius();
            res.Add(new ConeViewPart(pnt, rad, rad, register.Height, true));
            return res;
        }

        /// <summary>
        /// A radiator gets one cylinder per consecutive pair in the axis polyline. Repeated points
        /// are skipped so no zero-length part is created.
        /// </summary>
        private IEnumerable<IViewPart> Get3DViewsForRadiatorBypass(Radiator radiator)
        {
            var res = new List<IViewPart>();
            if (radiator == null || FirstChokeId == SecondChokeId)
                return res;
            double rad = GetRadius();

            List<Point3d> curvePnts = GetBypassCurvePnts();
            if (curvePnts.Count < 2)
                return res;
            for (int i = 1; i < curvePnts.Count; i++)
            {
                Point3d curvePnt = curvePnts[i - 1];
                Point3d prCurvePnt = curvePnts[i];
                if (prCurvePnt == curvePnt)
                    continue;
                ConeViewPart part = ConeViewPart(prCurvePnt, curvePnt, rad);
                res.Add(part);
            }

            return res;
        }

        /// <summary>
        /// Builds a frame whose z axis runs along the segment, with x = AxeZ × z and y = z × x, and
        /// converts it to three rotation angles. For a vertical segment, such as (0,0,0) to
        /// (0,0,100), x has zero length, so all angles stay 0. The cylinder is centred at the
        /// segment midpoint and is as long as the segment.
        /// </summary>
        private static ConeViewPart ConeViewPart(Point3d curvePnt, Point3d prCurvePnt, double radius)
        {
            Point3d z = (prCurvePnt - curvePnt).Normalize();
            Point3d x, y;
            double alpha, beta, gamma;
            Point3d vector = Point3d.AxeZ;
            x = vector.CrossProduct(z);
            y = z.CrossProduct(x);
            alpha = 0.0;
            beta = 0.0;
            gamma = 0.0;
            if (!x.IsZeroLength && !y.IsZeroLength && !z.IsZeroLength)
            {
                x = x.Normalize();
                y = y.Normalize();
                z = z.Normalize();

                AlphaBetaGammaFromAxis angles = new AlphaBetaGammaFromAxis(x, y, z);
                alpha = angles.Get3DAlphaRotation();
                beta = angles.Get3DBetaRotation();
                gamma = angles.Get3DGammaRotation();
            }

            ConeViewPart part = new ConeViewPart((prCurvePnt + curvePnt) * 0.5, radius, radius,
                (prCurvePnt - curvePnt).Length(),
                true, alpha, -beta, gamma);
            return part;
        }

        /// <summary>
        /// Tap parts are generated around the origin and then moved to the choke point chosen by
        /// TapPosition.
        /// </summary>
        private void GetTapViewOnBypass(List<IViewPart> res)
        {
            var radiator = ParentObject as HeatingReDrawableDevice;
            if (radiator == null)
                return;
            List<IViewPart> tapViewParts = GetTapViewParts(radiator);
            Point3d tapPosition = GetTapPosition(radiator);
            foreach (var view in tapViewParts)
            {
                view.Move(tapPosition.X, tapPosition.Y, tapPosition.Z);
                res.Add(view);
            }
        }

        /// <summary>
        /// Reads the tap as a DbTap by TapId. The radius is the larger of the bypass pipe radius
        /// and the parent's connection radius, so the tap is never thinner than either pipe. Every
        /// part is put on the fixture layer.
        /// </summary>
        [NotNull]
        private List<IViewPart> GetTapViewParts(HeatingReDrawableDevice htDevice)
        {
            if (htDevice == null)
                return new List<IViewPart>();
            var tapDataObject = Net.DatabaseObjects.GetDataObject(typeof(DbTap), TapId);
            DbTap tap = null;
            if (tapDataObject != null)
                tap = tapDataObject.Object as DbTap;
            List<IViewPart> viewPart = _fixtureViewGenerator.Get3DViews(tap,
                Math.Max(GetRadius(), GetParentFillingRadius()), GetTapOrientation(), true);
            var layer = _fixtureViewGenerator.GetFixtureLayerName(AcId.paperId);
            viewPart.ForEach(v => v.LayerName = layer);
            return viewPart;
        }

        /// <summary>
        /// The polyline is either empty or has at least two points, so the index reads are safe.
        /// The direction is the end segment at the tap's choke, pointing toward that choke, turned
        /// a quarter turn about the Y axis.
        /// </summary>
        private Point3d GetTapOrientation()
        {
            List<Point3d> l = GetBypassCurvePnts();
            if (l.Count == 0)
                return default(Point3d);
            if (TapPosition == ChokeOnBypass.ФЛ)
                return (l[0] - l[1]).RotateBy(Math.PI / 2, Point3d.AxeY);
            return (l[l.Count - 1] - l[l.Count - 2]).RotateBy(Math.PI / 2, Point3d.AxeY);
        }

        /// <summary>
        /// Returns the origin when the parent is missing or the selected choke is absent.
        /// </summary>
        private Point3d GetTapPosition(HeatingReDrawableDevice radiator)
        {
            if (radiator == null)
                return new Point3d();
            Choke choke = TapPosition == ChokeOnBypass.ФЛ
                ? radiator.GetChoke(FirstChokeId)
                : radiator.GetChoke(SecondChokeId);
            if (choke == null || !choke.IsPresent)
                return new Point3d();
            return GetPointForChoke(choke, radiator);
        }

        /// <summary>
        /// Возвращает список точек которые формируют осевую линию байпаса
        /// </summary>
        public List<Point3d> GetBypassCurvePnts()
        {
            var res = new List<Point3d>();
            var radiator = ParentObject as HeatingReDrawableDevice;
            if (radiator == null)
                return res;

            if (FirstChokeId == SecondChokeId)
                return res;
            Choke choke1 = radiator.GetChoke(FirstChokeId);
            if (choke1 == null || !choke1.IsPresent)
                return res;
            Choke choke2 = radiator.GetChoke(SecondChokeId);
            if (choke2 == null || !choke2.IsPresent)
                return res;
            // Chokes of the same type are joined by one straight segment. Otherwise the route
            // drops to the level z = -LengthToRadiator, runs along it and rises to the second
            // choke, with Y set to 0 on the bend points. For example, with device Length 1000,
            // LengthToRadiator 100, a Left choke at height 50 and a Bottom choke 200 from the
            // left, the route is (-600, d, 50), (-600, 0, -100), (-300, 0, -100). The last choke
            // point is skipped because it already lies at z = -100.
            if (choke1.ChokeType == choke2.ChokeType)
            {
                res.Add(GetPointForChoke(choke1, radiator));
                res.Add(GetPointForChoke(choke2, radiator));
            }
            else
            {
                Point3d pnt1 = GetPointForChoke(choke1, radiator);
                Point3d pnt2 = GetPointForChoke(choke2, radiator);
                res.Add(pnt1);
                double z = -LengthToRadiator;
                if (!pnt1.Z.EqualsWithEpsilon(z, 0.00001))
                    res.Add(new Point3d(pnt1.X, 0, z));
                res.Add(new Point3d(pnt2.X, 0, z));
                if (!pnt2.Z.EqualsWithEpsilon(z, 0.00001))
                    res.Add(pnt2);
            }

            return res;
        }

        /// <summary>
        /// Coordinates are local to the device: x from its middle, z from its bottom. Left and
        /// Right chokes sit LengthToRadiator beyond the ends at their own height and depth shift.
        /// Bottom and Top chokes sit that far below the bottom or above the top. Any other choke
        /// type maps to the origin.
        /// </summary>
        private Point3d GetPointForChoke(Choke choke, HeatingReDrawableDevice device)
        {
            switch (choke.ChokeType)
            {
                case ChokeType.Left:
                    return new Point3d(-device.Length / 2 - LengthToRadiator, choke.DepthShift, choke.LengthFromBottom);
                case ChokeType.Right:
                    return new Point3d(device.Length / 2 + LengthToRadiator, choke.DepthShift, choke.LengthFromBottom);
                case ChokeType.Bottom:
                    return new Point3d(-device.Length / 2 + choke.LengthFromLeft, 0, -LengthToRadiator);
                case ChokeType.Top:
                    return new Point3d(-device.Length / 2 + choke.LengthFromLeft, 0, LengthToRadiator + device.Height);
            }

            return new Point3d();
        }

        /// <summary>
        /// Uses the bypass's own pipe when PipeId &gt; 0, then the radiator's PipeId or the
        /// register's DischargePipeId, and otherwise -1. Writes are ignored.
        /// </summary>
        public int DbId
        {
            get
            {
                if (PipeId > 0)
                    return PipeId;
                var row = ParentObject as Radiator;
                if (row != null)
                    return row.PipeId;
                var tub = ParentObject as SmoothPipesCase;
                if (tub != null)
                    return tub.DischargePipeId;
                return -1;
            }
            set { }
        }

        private double LengthBetweenPoints(Point3d first, Point3d second)
        {
            return Math.Sqrt(Math.Pow(first.X - second.X, 2) + Math.Pow(first.Y - second.Y, 2) +
                             Math.Pow(first.Z - second.Z, 2));
        }

        /// <summary>
        /// Sum of the polyline segment lengths. It is 0 when the polyline has fewer than two
        /// points.
        /// </summary>
        private double Length
        {
            get
            {
                double res = 0;
                List<Point3d> curvePnts = GetBypassCurvePnts();
                for (int i = 0; i < curvePnts.Count - 1; i++)
                {
                    res += LengthBetweenPoints(curvePnts[i], curvePnts[i + 1]);
                }

                return res;
            }
        }

        /// <summary>
        /// Количество схемных обозначений в спецификации
        /// </summary>
        public double SpecCount
        {
            // Fixed at one unit per bypass. Writes are ignored.
            get => 1;
            set { }
        }

        public bool IsSpec
        {
            // Counts in the specification exactly when the bypass is present. Writes are ignored.
            get => IsPresent;
            set { }
        }

        /// <summary>
        /// Reports the bypass's tap (the id <see cref="IDbIdProvider"/> gives) as one catalogue
        /// object; nothing while the bypass is absent, its fixture is not counted, or the filter
        /// hides it.
        /// </summary>
        public List<IDbSpecificationObject> GetChildReportObjects(Prisarix.CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo)
        {
            var res = new List<IDbSpecificationObject>();
            if (!IsSpec || FixtureType == TbFixtureType.Не_Учитывается || !specFiltersInfo.ShowObject(this))
            {
                return res;
            }

            // The cache resolves the fixture's catalogue entry by its lookup type and TapId for
            // one unit. A null result adds nothing.
            var realSpecObject = Prisarix.CAE.Report.Specification.SpecTableCache.GetRealSpecObject(Net, GetThreeWayFixtureType(), TapId, SpecCount);
            if (realSpecObject != null)
            {
                res.Add(realSpecObject);
            }

            return res;
        }

        public override Enum Image => Images.BypassForTi;

        /// <summary>
        /// Child model objects are created first. Their connection points are merged into the axis
        /// polyline, and element models are moved by the parent device's rotation. Children with a
        /// single connection point, other than HtRadiatorFixtures, are remembered by that point so
        /// they can be aligned after sorting.
        /// </summary>
        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            var res = new List<IBuildingModelObject>();
            if (!IsPresent)
                return res;
            var curvePnts = GetBypassCurvePnts();
            Dictionary<Point3d, ElementModel> childModelObjects = new Dictionary<Point3d, ElementModel>();
            foreach (var provider in GetChildren<IBuildingModelObjectProvider>())
            {
                foreach (var buildingModelObject in provider.GenerateModelObjects(context))
                {
                    var pnts = buildingModelObject.CpPoints;
                    curvePnts.AddRange(pnts);
                    var element = buildingModelObject as ElementModel;
                    if (element != null)
                    {
                        buildingModelObject.MoveToPosition(
                            HeatingReDrawableDevice.GetRotatedPos(MainOwner as HeatingReDrawableDevice, element.Center) - element.Center,
                            new Point3d());
                    }

                    if (pnts.Count == 1 && !(provider is HtRadiatorFixtures))
                        childModelObjects[pnts[0]] = element;
                    res.Add(buildingModelObject);
                }
            }

            // Orders points by X. Ties on X are broken by Z, descending where X is negative and
            // ascending where X is positive. For example, two points at X = -600 with Z 50 and
            // -100 come out 50 first, so the path runs down the left side, across, and up the
            // right. Ties at X = 0 compare as equal.
            CollectionUtills.InsertionSort(curvePnts,
                (p1, p2) => p1.X.CompareTo(p2.X) != 0 ? p1.X.CompareTo(p2.X) : Math.Sign(p1.X) * p1.Z.CompareTo(p2.Z));

            // Both steps need the sorted list. Connectors run between neighbouring sorted points,
            // so child fixtures split the bypass into separate tube segments.
            RotateFixtures(curvePnts, childModelObjects);
            CreateConnectors(res, curvePnts);
            if (ThreeWayFixture != null)
                GenerateTapFixtureModel(res);
            return res;
        }

        /// <summary>
        /// Each remembered fixture is pointed along the vector from its point back to the previous
        /// sorted point. A fixture at index 0 gets a zero vector because both indices resolve to 0.
        /// </summary>
        private void RotateFixtures(List<Point3d> bypassCurvePnts, Dictionary<Point3d, ElementModel> childModelObjects)
        {
            foreach (var item in childModelObjects)
            {
                // Exact Point3d match. The keys are the same connection points that were appended
                // to the list.
                int i = bypassCurvePnts.IndexOf(item.Key);
                if (i == -1)
                    continue;
                int i1 = i > 0 ? i - 1 : i;
                int i2 = i < bypassCurvePnts.Count - 1 ? i : bypassCurvePnts.Count - 1;
                Point3d dir = bypassCurvePnts[i1] - bypassCurvePnts[i2];
                item.Value.MoveToPosition(new Point3d(), dir);
            }
        }

        /// <summary>
        /// Creates one TubeModel per pair of distinct neighbouring points. Each uses the pipe from
        /// DbId, the radius from GetRadius, and the first return water system when one exists.
        /// </summary>
        private void CreateConnectors(List<IBuildingModelObject> res, List<Point3d> bypassCurvePnts)
        {
            if (bypassCurvePnts.Count == 0)
                return;
            int currentPipeId = DbId;
            var radSection = new CircleSectionItem(GetRadius(), 0, 0);
            for (int i = 1; i < bypassCurvePnts.Count; i++)
            {
                if (bypassCurvePnts[i - 1] == bypassCurvePnts[i])
                    continue;
                var bypassInfo = new BypassExProperties(this);
                var viewCreator = new TubeModelDwgViewCreator();
                var tubeModel = new TubeModel(AcId, viewCreator, DbId) { ExistWay = false };
                tubeModel.AddPoint(bypassCurvePnts[i - 1]);
                tubeModel.AddPoint(bypassCurvePnts[i]);
                tubeModel.Layer = HeatingReDrawableDevice.GetObjectLayer();
                var ws = CwPlatform.ResolveNotNull<IWaterSystemService>().GetReturnSystems().FirstOrDefault();
                if (ws != null)
                    tubeModel.SystemId = ws.Id;
                tubeModel.AutoSelect = false;
                var part = new SectionTraceViewPart(true, 0, 0, 0)
                { UseConnectorHeight = false, SectionItem = radSection };
                tubeModel.ViewParts.Add(part);
                viewCreator.SetPipeData(PipeProjectDatabase.DbPipe.GetPipe(currentPipeId));
                tubeModel.PropertiesObject = bypassInfo;
                // Coordinates are divided by 1000 and rounded to three decimals. A 350-unit
                // segment, for example, gives 0.35.
                bypassInfo.Length =
                    Math.Round((bypassCurvePnts[i - 1] - bypassCurvePnts[i]).Length() / 1000, 3);
                res.Add(tubeModel);
            }
        }

        /// <summary>
        /// Adds nothing unless the current symbol name resolves to symbol data. The local
        /// resistance is 0 without a catalogue fixture. The views are built around the origin and
        /// then moved to the tap's choke point, rotated with the parent device.
        /// </summary>
        private void GenerateTapFixtureModel(List<IBuildingModelObject> res)
        {
            if (!_fixtureUgoSettingsService.GetUgoDataByName(ThreeWayTapSchemeUgoName, out var data))
                return;
            var viewCreator = new TbFixtureModelDwgViewCreator(data);
            var fixtureModel = new TbFixtureElementModel(this, viewCreator)
            {
                LocalResistanceCoefficient = TapFixtureDb?.LocalResistanceCoefficientForCalculation ?? 0,
                AutoSelect = false
            };

            var heating = MainOwner as HeatingReDrawableDevice;

            fixtureModel.ViewParts.AddRange(GetTapViewParts(heating));
            fixtureModel.Layer = _fixtureViewGenerator.GetFixtureLayer(AcId.paperId);
            Point3d tapPosition = GetTapPosition(heating);
            tapPosition = HeatingReDrawableDevice.GetRotatedPos(MainOwner as HeatingReDrawableDevice, tapPosition);

            fixtureModel.MoveToPosition(tapPosition, new Point3d());
            viewCreator.IsFixture = true;
            if (ThreeWayFixture.Db is DbFixture db)
            {
                fixtureModel.CodeOrShortName = db.CodeOrShortName;
                fixtureModel.Diameter = db.Diameter;
                fixtureModel.ConventionalPressure = db.ConventionalPressure;
                fixtureModel.OperatingPressure = db.OperatingPressure;
                fixtureModel.DbId = db.DbId;
            }

            // The id type is always DbTap, even when the selected fixture is a DbValve.
            fixtureModel.DbDbIdType = typeof(DbTap);
            res.Add(fixtureModel);
        }

        private UgoFixtures GetThreeWayUgoFixture()
        {
            return FixtureType == TbFixtureType.ThreeWayTapPreset ? UgoFixtures.ThreeWayValve : UgoFixtures.Tap;
        }

        /// <summary>
        /// A PipeId of 0 or more uses the bypass's own pipe radius. Otherwise the parent's
        /// connection radius is used, and 10 when that is not positive.
        /// </summary>
        private double GetRadius()
        {
            if (PipeId > -1)
                return PipeProjectDatabase.DbPipe.GetRadius(PipeId);
            var radius = GetParentFillingRadius();
            return radius > 0 ? radius : 10;
        }

        /// <summary>
        /// Если может - возвращает радиус присоединения базового элемента 
        /// </summary>
        private double GetParentFillingRadius()
        {
            int pipeid;
            if (MainOwner is Radiator rad)
                pipeid = rad.PipeId;
            else
            if (MainOwner is SmoothPipesCase pipeSmoothPipesCase)
                pipeid = pipeSmoothPipesCase.DischargePipeId;
            else
                return 10;

            return PipeProjectDatabase.DbPipe.GetRadius(pipeid);
        }

        /// <summary>
        /// Shows the localized bypass label with LengthToRadiator, then the fixture's short name
        /// when a catalogue fixture resolves.
        /// </summary>
        public override string ToString()
        {
            string str = string.Format(HtNetsLocalizationDictionary.Байпас_DL__0_мм.GetLocalizedString(), DoubleParser.ToString(LengthToRadiator, null));
            DbFixture fixture = TapFixtureDb;
            if (fixture != null)
                str += ", " + fixture.ShortName;
            return str;
        }

        public override string TitleName => ToString();

        /// <summary>
        /// Lists only the bypass's two chokes as tap positions. The list is empty when there is no
        /// instance.
        /// </summary>
        public class TapPositionPropertyValues : ValueListConverter<Bypass, ChokeIds>
        {
            protected override List<ChokeIds> GetValues(Bypass inst)
            {
                if (inst != null)
                    return new List<ChokeIds>
                    {
                        inst.FirstChokeId,
                        inst.SecondChokeId,
                    };
                return new List<ChokeIds>();
            }
        }
    }
}
