using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyReadOnly;
using Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.IfcTools.TypesConfiguration;
using Prisarix.Studio.Tree;

#if !evvivel
using Prisarix.Acad.SlopeTraceKit;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using DbWires = Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Canal = Prisarix.ObjectLib.WireCommon.Canals.Canal;
#endif

namespace Prisarix.SCS
{
    [Serializable]
    [UgoType(2002,
            Text = WireCommonLocalizationDictionary.Trace_Wire_Info,
            Version = Version)]
    [IfcType(typeof(ScsTrace))]
    [Prisarix.EBimTools.Attributes.EBimConnectorAttribute]
    [CAE.Db.Evos.Attributes.EvosProductInstanceAttribute(typeof(CAE.Evos.Services.ProductInstancePublishers.LinearProductInstancePublisher))]
#pragma warning disable CA1416
    [CategoryOrders(PlatformLocalizationDictionary.Parameters, 1, PlatformLocalizationDictionary.ScsAdditional, 2)]
#pragma warning restore CA1416
    public class ScsCanal : AcadData, ISpecEquipCountProvider, IScsCanal
    {
        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        public DbWireCanals.DbCanalMountSystem Db => DbRef as DbWireCanals.DbCanalMountSystem;

        protected override IDbObject EmptyDbRef() => DbWireCanals.DbCanalMountSystem.EmptyObjRef;

        private double _cordS;
        private int _calcCordN;
        private double _calcFilling;
        private GroomingMethodEnum _groomingMethod;

        protected const double DefaultSize = 10.0;

        public const int Version = 19;

        private string _cabelCanalName = string.Empty;

        private int _canalCount = -1;

        private bool _autoCanalCount = true;

        private int _restrictCablesCount = 1;

        private AcadSystemLayer _configLayer = new AcadSystemLayer();

        private double _mountFreq = 1;

        private int _dbId = -1; //Код в БД

        private bool _isSpec = true; //Объект, информация о котором отображается в спецификации

        private double _specCount = 1; //Количество элементов данного класса

        public ScsCanal(IAcadNet net, Settings.ISettingsService settingsService) : base(net)
        {
            _settingsService = settingsService;

            IsMaster = false;
            IsSlave = false;
            GroomingMethod = GroomingSettings.GroomingMethod;
            RestrictCablesCount = GroomingSettings.RestrictCablesCount;
            RestrictCablesType = GroomingSettings.RestrictCablesType;
        }

        public ScsCanal(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<Settings.ISettingsService>())
        {
        }

        [Prisarix.EBimTools.Attributes.EBimCanalNameAttribute]
        public virtual string DbCanalName => "-";

        [NoteField(Text = CadToolwareLocalizationDictionary.FireProofSystems)]
        public string DbCanalProofSystems
        {
            get
            {
                DbWireCanals.DbCanalMountSystem canalMountSystem = Db;
                if (canalMountSystem is not null)
                {
                    return canalMountSystem.FireProofCableMode == DbWires.FireProofLines.FireProofCableMode.ByNumber 
                        ? string.Empty 
                        : canalMountSystem.FireProofCableSystems;
                }

                return string.Empty;
            }
        }

        public virtual string CanalNameFormattedString(string volumeName)
        {
            if (CanalType == DbWireCanals.ScsCanalTypeEnum.Local || Db is null)
                return DbCanalName;
            return Db.DbName;
        }

        public virtual string SizesFormattedString(string volumeName) => "-";

        [PropertyAttribute(Visible = false)]
        public bool IsSimpleCanal
        {
            get
            {
                if (GetType() == typeof(ScsCanal))
                {
                    return true;
                }

                return false;
            }

        }

        public static bool IsVerticalMountingType(TraceMountType traceMountType)
        => traceMountType is TraceMountType.EmbeddedIn or TraceMountType.UnderConstruction;

        public static double GetCanalShift(int currentCanalNumber, int canalCount, double distanceBetweenCanals)
            => distanceBetweenCanals * (currentCanalNumber - ((canalCount - 1.0) / 2.0));

        public ElBanGroupSegment FindGroupBan(GlobalId groupId)
        {
            foreach (IAcadObject acObj in ContentList)
            {
                if (acObj is ElBanGroupSegment ban && ban.GroupRef.AcId == groupId)
                {
                    return ban;
                }
            }
            return null;
        }

        public void MoveGroupBansTo(ScsCanal target)
        {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));

            if (target == this)
            {
                return;
            }
            bool massChanged = false;
            foreach (ElBanGroupSegment ban in GetChildren<ElBanGroupSegment>())
            {
                if (target.FindGroupBan(ban.GroupRef.AcId) is not null)
                {
                    ban.Delete();
                    continue;
                }
                ContentList.Remove(ban);
                target.AddChild(ban);
                massChanged = true;
            }

            if (massChanged)
            {
                SaveMe();
            }
        }

        public void DeleteGroupBans()
        {
            foreach (ElBanGroupSegment ban in GetChildren<ElBanGroupSegment>())
            {
                ban.Delete();
            }
        }

        protected override string ContentNameDefault =>
            WireCommonLocalizationDictionary.MountSystem.GetLocalizedString();

        [UgoProperty]
        public string CabelCanalName
        {
            get => _cabelCanalName;
            set => _cabelCanalName = value;
        }

        [PropertyOrder(100)]
        [Reflection.Property(Text = StudioKitLocalizationDictionary.Command_Type, Category = PlatformLocalizationDictionary.ScsAdditional, ReadOnly = true)]
        public string CanalNameText => string.IsNullOrEmpty(Db?.DbName) ? ContentNameDefault : Db?.DbName;

        public virtual DbWireCanals.ScsCanalTypeEnum CanalType => DbWireCanals.ScsCanalTypeEnum.Local;

        [UgoProperty]
        public int CanalCount
        {
            get => _canalCount <= 0 ? 1 : _canalCount;
            set => _canalCount = value;
        }

        [PropertyOrder(138)]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.TubesQuantity,
            Category = PlatformLocalizationDictionary.ScsAdditional)]
        [DynamicPropertyFilter(typeof(PropertyVisible.CanalTypeCableOrTube))]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.IsAutomaticCanalCount))]
        public int CanalCountProp
        {
            get => CanalCount;
            set => CanalCount = value;
        }

        [PropertyOrder(137)]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.TubesAutomaticQuantity,
            Category = PlatformLocalizationDictionary.ScsAdditional)]
        [DynamicPropertyFilter(typeof(PropertyVisible.CanalTypeCableOrTube))]
        [UgoProperty(DefValue = true)]
        public bool AutoCanalCount
        {
            get => _autoCanalCount;
            set => _autoCanalCount = value;
        }

        [UgoProperty(DefValue = ScsRestrictionCablesInCanalEnum.BY_VOLUME)]
        public ScsRestrictionCablesInCanalEnum RestrictCablesType { get; set; }

        [UgoProperty(DefValue = 1)]
        public int RestrictCablesCount
        {
            get => _restrictCablesCount < 1 ? 1 : _restrictCablesCount;
            set
            {
                if (value < 1)
                {
                    return; //Некорректный ввод от пользователя в UI
                }

                _restrictCablesCount = value;
            }
        }

        [PropertyOrder(131)]
        [DynamicPropertyFilter(typeof(PropertyVisible.ScsOrOpsCanalTypeCableOrTube))]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.SelectionType, Category = PlatformLocalizationDictionary.ScsAdditional)]
        public ScsRestrictionCablesInCanalEnum RestrictCablesTypePrp
        {
            get => RestrictCablesType;
            set => RestrictCablesType = value;
        }
        [PropertyOrder(132)]
        [DynamicPropertyFilter(typeof(PropertyVisible.ScsOrOpsCanalTypeCableOrTubeRestrictedByNumber))]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.SelectNumberOfCables, Category = PlatformLocalizationDictionary.ScsAdditional)]
        public int RestrictCablesCountPrp
        {
            get => RestrictCablesCount;
            set => RestrictCablesCount = value;
        }

        public AcadSystemLayer ConfigLayer
        {
            get => _configLayer;
            set => _configLayer = value;
        }

        [UgoProperty]
        [Obsolete]
        public double HeightSerializer
        {
            get => HeightOfVersionNoSlope / 1000;
            set => HeightOfVersionNoSlope = value * 1000;
        }

        public double HeightOfVersionNoSlope { get; set; }

        [PropertyOrder(171)]
        [UgoProperty(DefValue = 1.0)]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.MountingFrequency, Category = PlatformLocalizationDictionary.ScsAdditional)]
        public double MountFreq
        {
            get => _mountFreq <= 0 ? 1 : _mountFreq;
            set
            {
                if (value <= 0)
                {
                    _mountFreq = 1;
                    return;
                }

                _mountFreq = value;
            }
        }
        [Reflection.Property(Text = WireCommonLocalizationDictionary.Area, Category = WireCommonLocalizationDictionary.Parameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.ItNotSimpleCanal))]
        [UgoProperty]
        public double CordS
        {
            get => _cordS.Round(3);
            set => _cordS = value.Round(3);
        }

        [Reflection.Property(Text = WireCommonLocalizationDictionary.ConductorsCount, Category = WireCommonLocalizationDictionary.Parameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.ItNotSimpleCanal))]
        [UgoProperty]
        public int CordN
        {
            get => _calcCordN;
            set => _calcCordN = value;
        }
        private readonly Settings.ISettingsService _settingsService;

        public virtual GroomingSettings GroomingSettings =>
            GroomingSettingsStorage.Instance.GetGroomingSettings(CanalType);

        [Reflection.Property(Text = WireCommonLocalizationDictionary.FillingRate, Category = WireCommonLocalizationDictionary.Parameters, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(PropertyVisible.ItNotSimpleCanal))]
        [UgoProperty]
        public double Filling
        {
            get => _calcFilling;
            set => _calcFilling = value;
        }
        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Type_Sizes, Category = PlatformLocalizationDictionary.Parameters, HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(Data.UI.DbIdEditorModal), typeof(System.Drawing.Design.UITypeEditor))]
        [DynamicPropertyFilter(typeof(PropertyVisible.CanalIsBoundToDb))]
        [TypeConverter(typeof(Data.UI.DbIdConverterWithSelector<Canal.ScsCanalDbIdSelector>))]
        public int DbId
        {
            get => _dbId;
            set => _dbId = value;
        }

        public Type DbIdType => DbRef.GetType();

        protected override int GetDbId() => DbId;

        [PropertyOrder(190)]
        [UgoProperty]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Specification, Category = PlatformLocalizationDictionary.ScsAdditional)]
        public bool IsSpec
        {
            get => _isSpec;
            set => _isSpec = value;
        }

        public virtual List<CAE.Model.BoM.IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<CAE.Model.BoM.IDbSpecificationObject>();
        }

        public double SpecCount
        {
            get => _specCount;
            set => _specCount = value;
        }

        string ISpecEquipCountProvider.CountType
            => WireCommonLocalizationDictionary.Material_Length.GetLocalizedString();

        [UgoProperty]
        public GroomingMethodEnum GroomingMethod
        {
            get => _groomingMethod;
            set => _groomingMethod = value;
        }

        public override Enum Image => ObjectLib.WireCommon.Db.Images.Local;

        public virtual ReadOnlyCollection<SectionTraceViewPart> GetGeomParts(CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            return new List<SectionTraceViewPart>
            {
                GetDefaultGeomSectionAtIndex(0, parameters)
            }.AsReadOnly();
        }

        private SectionTraceViewPart GetDefaultGeomSectionAtIndex(int index, CanalGeomParams parameters)
        {
            const double size = DefaultSize / 2.0;

            SectionTraceViewPart section = new(true, 0, 0, 0)
            {
                SectionItem = new CircleSectionItem(size, 0.0, 0.0),
                ThreadId = index.ToString(),
                LayerName = string.IsNullOrEmpty(Db?.LayerName)
                    ? parameters.Trace?.LayerName
                    : Db.LayerName,
                UseConnectorHeight = false,
                Is3DExtend = true
            };

            if (!parameters.IsModel)
            {
                section.StartHeight = parameters.StartHeight;
                section.EndHeight = parameters.EndHeight;
            }

            return section;

        }

        public double GetHeightByPosition(Point3d pos)
        {
            if (ParentObject is IScsTrace trace)
            {
                return trace.GetHeightByPosition(pos);
            }

            return 0;
        }

        public virtual IReadOnlyList<IBuildingModelObject> GetModelObjects(CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            var result = new List<IBuildingModelObject>(1);

            SectionTraceViewPart section = GetDefaultGeomSectionAtIndex(0, parameters);
            ScsSimpleCanalSegmentProperties properties = CreateSegmentProperties(section.ThreadId, parameters);

            if (parameters.IsVertical)
            {
                ElementModel element = new(this, new ElementModelDwgViewCreator(default))
                {
                    Center = parameters.Position,
                    Layer = parameters.Layer,
                };

                element.Rotate(parameters.RotationAngle, Point3d.AxeZ);

                element.ViewParts.Add(section);
                element.PropertiesObject = properties;

                result.Add(element);
                return result;
            }

            var connector = new ConnectorModel(AcId, new ConnectorModelDwgViewCreator())
            {
                Layer = parameters.Layer
            };
            connector.Points.AddRange(parameters.CurvePoints3d);
            section.IsNeedExtend = false;
            connector.ViewParts.Add(section);
            connector.PropertiesObject = properties;
            result.Add(connector);

            return result;

        }

        internal ScsSimpleCanalSegmentProperties CreateSegmentProperties(string threadId, CanalGeomParams parameters)
        {
            Guard.ThrowIf.Argument.IsNull(threadId, nameof(threadId));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            var properties = new ScsSimpleCanalSegmentProperties(this);
            FillSegmentProperties(properties, threadId, parameters);
            return properties;
        }

        protected DbWireCanals.CableCanal.DbSegment.ScsCanalGeomInfoT<T> CreateGeomInfo<T>(SectionTraceViewPart sectionItem, T dbCanal, CanalGeomParams parameters)
            where T : DbWireCanals.DbScsCanal
        {
            Guard.ThrowIf.Argument.IsNull(sectionItem, nameof(sectionItem));
            Guard.ThrowIf.Argument.IsNull(dbCanal, nameof(dbCanal));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            var result = new DbWireCanals.CableCanal.DbSegment.ScsCanalGeomInfoT<T>(sectionItem, dbCanal);
            FillSegmentProperties(result, sectionItem.ThreadId, parameters);
            return result;
        }

        private void FillSegmentProperties(ScsCanalSegmentProperties properties, string threadId, CanalGeomParams parameters)
        {
            properties.ThreadId = threadId;

            properties.Length = Math.Round(parameters.GetLengthByCurvePoints3d() / 1000, 3);

            //Высотная отметка трассы
            properties.LowestPointHeight = parameters.LowestPointHeight;
            properties.HighestPointHeight = parameters.HighestPointHeight;

            //Уклон
            properties.SlopeDegree = parameters.SlopeDegree;

            //Маркировка меняется в ScsSimpleCanalSegmentProperties
            properties.TraceMarking = parameters.TraceMarking;

            //Заполнение раскладки и количество кабелей
            properties.Filling = Filling;
            properties.CablesCount = CordN;
            properties.CablesSquare = CordS;
        }

        /// <summary>
        /// Find <see cref="ScsCanalSpace"/> by current index in config layer.
        /// </summary>
        protected void ApplyCalculatedFill(DbWireCanals.CableCanal.DbSegment.ScsCanalGeomInfo canalInfo, int physicalIndex)
        {
            Guard.ThrowIf.Argument.IsNull(canalInfo, nameof(canalInfo));
            if (ParentObject is not IScsWireTraceSegment trace)
            {
                return;
            }

            ScsCanalSpace canalSpace = ScsCanalSpace.FindPhysicalTube(trace.CanalSpaces, physicalIndex);
            if (canalSpace is not null)
            {
                canalInfo.ApplyCalculatedFill(canalSpace);
            }
        }


        /// <summary>
        /// Направление короба в плоскости XOY.
        /// </summary>
        public double RotationAxe => GetRotationAxe();

        public virtual double GetRotationAxe()
        {
            return 0;
        }

        protected double GetRotationAxe<T>()
        where T : ScsCanal
        {
            if (ParentObject is not ITraceVertical)
            {
                return 0;
            }

            // if start trace from vertical config, 
            // then the node of first vertical trace will be like graph head
            // note: graph head node, can be not the first node in current trace
            GlobalId nodeId = default;
            Net.WoHlGraphIterator.GetMainObjectNode(ref nodeId, ParentObject.AcId);
            if (nodeId.IsNull)
            {
                return 0;
            }

            Net.WoHlGraphIterator.GetNodeObjects(out GlobalId[] connectedObjectsId,
                out GlobalId[] _,
               nodeId);
            if (connectedObjectsId.Length == 0)
            {
                return 0; //Часто вызывается при пустой секции
            }

            GlobalId firstConnectedCanalId = connectedObjectsId[0];

            for (int i = 0; i < connectedObjectsId.Length; i++)
            {
                if (ParentObject.Net.OpenObject(connectedObjectsId[i]) is not ScsTrace trace ||
                    trace.Canal is not T canal ||
                    canal.DbId != DbId)
                {
                    continue;
                }

                firstConnectedCanalId = connectedObjectsId[i];
                break;
            }

            if (ParentObject.Net.OpenObject(firstConnectedCanalId) is not ScsTrace firstTraceWithMainCanal)
            {
                return 0;
            }

            int nodeIndex = Net.WoHlGraphIterator.GetCpIndexByNode(nodeId, firstConnectedCanalId);

            if (nodeIndex == -1)
            {
                return 0;
            }

            var direction = firstTraceWithMainCanal.GetDirection(nodeIndex);
            if (direction == Point3d.Zero)
            {
                return 0;
            }

            double angle = MathUtils.AngleBetweenVectors(new Point3d(0, 1), direction, new Point3d(0, 0, 1));

            return -angle;
        }

        public string LayerName
        {
            get
            {
                if (string.IsNullOrEmpty(Db?.LayerName))
                {
                    var layer = _settingsService.LayerSettings.GetLayer(nameof(ScsTrace));
                    return layer is null ? string.Empty : layer.LayerName;
                }

                return Db.LayerName;
            }
        }

        public override MarkerValue GetMarkerValue(IMarker marker)
        {
            return MainAcadNodeOwner.GetMarkerValue(marker);
        }

        public override void SetMarkerValue(IMarker marker, MarkerValue value)
        {
            //Can't set Markers on Scs objects yet
        }

        public override void CopyMarkersFromObjectIfEmpty(IMarkableObject otherObject)
        {
            MainAcadNodeOwner.CopyMarkersFromObjectIfEmpty(otherObject);
        }

        public override List<int> Markers => MainAcadNodeOwner.Markers;

        public override List<int> MarkersValues => MainAcadNodeOwner.MarkersValues;
    }
}
