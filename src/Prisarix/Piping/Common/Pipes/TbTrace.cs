/*
 * Models a pipeline trace made of one or more tube thread children, each with its own system,
 * thread id, 2D schema offset and 3D offsets. The layout properties (tube layout, distance between
 * tubes, offset from the axis line and tube count) recompute the thread offsets as soon as they
 * are set. Redraw2D sends the 2D offsets to the drawing. Thread ids are linked to connection
 * points through a wrapper that each query opens and closes. SetThreadIds rebuilds the ids from
 * system names, renames the matching connection points in a collision-free order, then reapplies
 * layers. Report, note and tooltip values join the per-thread values, mostly with ";".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Module;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Module;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.PipeSettings;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Utils.Collections;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;
using Prisarix.Collections.Heap;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// A sealed trace whose geometry and report data come from its TbTraceThread children, which it
    /// exposes as Threads. The trace keeps trace-wide settings and hydraulic results, and pushes
    /// layout changes down to each thread.
    /// </summary>
    [NoteTable(Text = PipingDBLocalizationDictionary.Трубопровод)]
    [NotShowTreeInUpp]
    [UgoType(6006, Text = PipingDBLocalizationDictionary.Трубопровод,
        Version = TbTrace.Version, IsVisibleInUgoEditor = false)]
    [CategoryOrders(new object[]
    {
        CadToolwareLocalizationDictionary.Конструктор, 1,
        PlatformLocalizationDictionary.Общие, 2,
        PlatformLocalizationDictionary.Строка, 3,
        PipingDBLocalizationDictionary.Тепловая_изоляция, 4,
        PlatformLocalizationDictionary.Места, 5,
        PipingCommonLocalizationDictionary.Магистраль, 6
    })]
    public sealed class TbTrace : SlopedTrace<TbTraceThread>, 
        ITbTrace,
        ITraceObject,
        IThreadContainer,
        IThreadsProvider,
        ITubeSystem,
        IDbIdTypeProvider,
        IBuildingModelObjectProvider,
        IDbSpecificationObject,
        INetObjectDescription,
        IMarkableObject,
        IAutoCalcHeatLossProvider
    {
        // Backing field for DbId and read or written only through that property.
        [Obsolete]
        private int _dbId;

        // When false, GetChildReportObjects returns an empty list, so none of this trace's
        // insulation reaches the specification.
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.Учитывать_в_спецификации,
            Category = PlatformLocalizationDictionary.Строка)]
        [PropertyOrder(301)]
        public bool IsSpec { get; set; } = true;

        // Backing field for SecondDbId and touched only by that property.
        [Obsolete]
        private int _secondDbId;

        // Holds the last non-negative value given to InsulationThickness, because the setter drops
        // negative input.
        private double _insulationThickness;

        // Supplies the on-schema distance between pipes that UpdateThreads2DOffsets converts into
        // paper units.
        private readonly IHtSettingService _htSettingService;
        // Used by CreateLayerForSystem to create a system's layer on this object's paper.
        private readonly IAcadLayerService _acadLayerService;
        // Creates a new wrapper for every thread-id query or update, and also turns a handle into
        // an id in FitElementToThread.
        private readonly IWoFactory _acadServicesWoFactory;
        // Used to look up systems and their layers, to assign layers to this trace and to
        // connected objects, and to pick the second tube's system when a tube is added.
        private readonly IWaterSystemService _waterSystemService;
        // Backing field for TwinTubeLayout and read only through the property, whose setter
        // recomputes offsets.
        private TbLayoutForTwinTubeSystem _twinTubeLayout;
        // Holds the value exactly as it was set. The DistanceBetweenTubes getter rounds it, so the
        // offset math and CanUnite both work with the rounded number.
        private double _distanceBetweenTubes;

        public double SpecCount { get; set; } = 1;

        public double MinDistanceBetweenTubes { get; set; } = 200;

        [Obsolete]
        private int _systemId;
        // The user's own choice. The effective AutoSelect also takes
        // IsTraceFixateDiameterForBranches into account.
        private bool _autoSelect;

        // Resolves every service once from the given container. ThreadsProperties receives a
        // deferred OfType query over ContentList rather than a copy, so each enumeration of it
        // sees the threads present at that moment.
        internal TbTrace(IAcadNet net, IContainer container)
            : base(net)
        {
            _htSettingService = container.Resolve<IHtSettingService>();
            TrunkName = string.Empty;
            // This goes through the property setter and stores true in _autoSelect. While diameter
            // fixation is on, the getter still reports false.
            AutoSelect = true;
            AutoCalcHeatLoss = true;
            TitleName = PipingDBLocalizationDictionary.Труба.GetLocalizedString();
            ThreadsProperties = new TraceThreadsProperties(ContentList.OfType<TbTraceThread>(), this,
                container.ResolveNotNull<IWaterSystemService>());
            _acadLayerService = container.Resolve<IAcadLayerService>();
            _acadServicesWoFactory = container.Resolve<IWoFactory>();
            _waterSystemService = container.Resolve<IWaterSystemService>();
        }

        // Used when no container is supplied: it takes the platform-wide container and resolves
        // all services from there.
        public TbTrace(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        // Passed to the UgoType attribute on the class, so it must stay a compile-time constant.
        public const int Version = 20;

        [UgoProperty]
        [NoteField(Text = PlatformLocalizationDictionary.Наименование)]
        [Property(Text = PlatformLocalizationDictionary.Наименование, Category = PlatformLocalizationDictionary.Общие)]
        [PropertyOrder(1)]
        public override string TitleName
        {
            get => base.TitleName;
            set => base.TitleName = value;
        }

        [UgoProperty(DefValue = TbLayoutForTwinTubeSystem.Vertical)]
        [Property(Text = PipingCommonLocalizationDictionary.РасположениеДвойныхТруб,
            Category = CadToolwareLocalizationDictionary.Конструктор)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ThreadsCountIsGreaterOne))]
        [PropertyOrder(100)]
        public TbLayoutForTwinTubeSystem TwinTubeLayout
        {
            // Setting the layout moves the threads between the horizontal and vertical axes, then
            // refreshes their text.
            get => _twinTubeLayout;
            set
            {
                _twinTubeLayout = value;
                UpdateThreads3DOffsets();
                UpdateThreadsText();
            }
        }

        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.РасстояниеМеждуТрубами_Мм,
            Category = CadToolwareLocalizationDictionary.Конструктор)]
        [DynamicPropertyText(typeof(PropertyBuilder.PropertyBuilder.DistanceBetweenTubesText))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ThreadsCountIsGreaterOne))]
        [PropertyOrder(101)]
        public double DistanceBetweenTubes
        {
            // Rounds to a whole number using .NET's default banker's rounding: 150.6 gives 151 and
            // 150.5 gives 150.
            get => Math.Round(_distanceBetweenTubes);
            set
            {
                // The raw value is stored, and the offsets below are computed from the rounded
                // getter.
                _distanceBetweenTubes = value;
                UpdateThreads3DOffsets();
                UpdateThreadsText();
            }
        }

        // Recomputes 2D before 3D. The two calculations share no state, so this order only sets
        // which values are updated first.
        public void UpdateThreadsView()
        {
            UpdateThreads2DOffsets();
            UpdateThreads3DOffsets();
        }

        // Spreads the threads evenly across DistanceBetweenTubes. The threads are first ordered by
        // their current offset on the active axis, then each one takes the next slot in that
        // order. With one thread, it sits on the axis offset and no spreading is done.
        internal void UpdateThreads3DOffsets()
        {
            if (Threads.Count == 1)
            {
                Threads[0].Offset3DHorizontal = Offset3DFromAxis;
                Threads[0].Offset3DVertical = 0;
            }

            // Zero or one thread: returns here. This also keeps the division by Count - 1 from
            // ever seeing zero.
            if (Threads.Count <= 1)
            {
                return;
            }

            // The step between neighbouring tubes. With 3 tubes and a distance of 300, delta is
            // 150.
            var delta = DistanceBetweenTubes / (Threads.Count - 1);
            // Reads TwinTubeLayout each time it compares, so threads are ranked by their existing
            // offset on the same axis that is about to be reassigned.
            Comparison<TbTraceThread> comparison = (t1, t2) =>
            {
                if (TwinTubeLayout == TbLayoutForTwinTubeSystem.Horizontal)
                {
                    return t1.Offset3DHorizontal.CompareTo(t2.Offset3DHorizontal);
                }

                return t1.Offset3DVertical.CompareTo(t2.Offset3DVertical);
            };
            // Draining the heap gives the order in which threads receive slot i. That order is
            // what keeps the relative placement of the tubes stable when they are respaced.
            var minHeap = new MinHeap<TbTraceThread>(Threads,
                new ComparerByComparison<TbTraceThread>(comparison));
            var i = 0;
            while (minHeap.Count > 0)
            {
                var current = minHeap.ExtractDominating();

                if (TwinTubeLayout == TbLayoutForTwinTubeSystem.Horizontal)
                {
                    // Centres the row on the axis offset. With 2 tubes, a distance of 200 and an
                    // axis offset of 50, the offsets are -100+0+50 = -50 and -100+200+50 = 150.
                    current.Offset3DHorizontal = -DistanceBetweenTubes / 2 + delta * i + Offset3DFromAxis;
                    current.Offset3DVertical = 0;
                }
                else
                {
                    // In the vertical layout every tube stays on the axis offset and the tubes
                    // stack upward from 0: 0 and 200 for two tubes 200 apart.
                    current.Offset3DHorizontal = Offset3DFromAxis;
                    current.Offset3DVertical = delta * i;
                }

                i++;
            }
        }

        // ForBothTubes spreads the threads on the schema. Any other value gives every thread a 2D
        // offset of 0. CanUnite also requires this value to match when a trace has more than one
        // thread.
        [UgoProperty(DefValue = default(TbSchemaVisualization))]
        [Property(Text = CadToolwareLocalizationDictionary.Условное_обозначение_труб,
            Category = CadToolwareLocalizationDictionary.Конструктор)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ThreadsCountIsGreaterOne))]
        [PropertyOrder(102)]
        public TbSchemaVisualization SchemaVisualization { get; set; }

        // Places the threads symmetrically around the trace line on the schema. With spacing d, 2
        // threads get -d/2 and +d/2, and 3 threads get -d, 0 and d. When the visualization is not
        // ForBothTubes, d is 0 and every thread gets 0.
        private void UpdateThreads2DOffsets()
        {
            if (Threads.Count == 0)
            {
                return;
            }

            var paperSizeService = CwPlatform.ResolveNotNull<IPaperSizeService>();
            // The on-schema distance from the heating settings is converted through the paper size
            // service for this object's paper.
            var distance = SchemaVisualization == TbSchemaVisualization.ForBothTubes
                ? paperSizeService.GetPaperSize(_htSettingService.Settings.DistanceBetweenPipesOnSchema, AcId.paperId)
                : 0;
            var offset = -distance * (Threads.Count - 1) / 2;
            for (var i = 0; i < Threads.Count; i++)
            {
                Threads[i].Offset2D = offset + distance * i;
            }
        }

        // When true, the AutoSelect getter always returns false, whatever _autoSelect holds.
        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.ФиксироватьДиаметрВеток,
            Category = PlatformLocalizationDictionary.Места)]
        [DynamicPropertyFilter(typeof(Base.PropertyVisible.PropertyVisible.IsProductTypeWs))]
        [PropertyOrder(399)]
        public bool IsTraceFixateDiameterForBranches { get; set; }

        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметр,
            Category = PlatformLocalizationDictionary.Места)]
        [DynamicPropertyReadOnly(typeof(Base.PropertyVisible.PropertyReadOnly.TraceFixationDisabledTbTrace))]
        [PropertyOrder(400)]
        public bool AutoSelect
        {
            // Example: with _autoSelect true and fixation on, this returns false. Turning fixation
            // off makes true visible again without setting AutoSelect.
            get => !IsTraceFixateDiameterForBranches && _autoSelect;
            set => _autoSelect = value;
        }

        [UgoProperty]
        [DynamicPropertyFilter(typeof(Base.PropertyVisible.PropertyVisible.TbIsNotAutoCalcHeatLoss))]
        [Property(Text = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м,
            Category = PlatformLocalizationDictionary.Места,
            Description = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м,
            Application = new[] {ApplicationTypeEnum.CAE})]
        [PropertyOrder(402)]
        public double SpecificHeatLoss { get; set; }

        // Read-only twin of SpecificHeatLoss, shown under the opposite dynamic filter and at the
        // same property order, 402.
        [UgoProperty]
        [DynamicPropertyFilter(typeof(Base.PropertyVisible.PropertyVisible.TbIsAutoCalcHeatLoss))]
        [Property(Text = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м,
            Category = PlatformLocalizationDictionary.Места,
            Description = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м,
            Application = new[] { ApplicationTypeEnum.CAE }, ReadOnly = true)]
        [PropertyOrder(402)]
        public double AutoSpecificHeatLoss { get; set; }

        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.АвтоматическиСчитатьУдельнуюТеплопотерюУчастка,
            Category = PlatformLocalizationDictionary.Места,
            Description = PipingCommonLocalizationDictionary.АвтоматическиСчитатьУдельнуюТеплопотерюУчастка,
            Application = new[] {ApplicationTypeEnum.CAE})]
        [PropertyOrder(401)]
        public bool AutoCalcHeatLoss { get; set; }

        [UgoProperty(DefValue = 0.2)]
        [Property(Text = PipingCommonLocalizationDictionary.ПотериНапораВМестныхСопротивлениях,
            Category = PlatformLocalizationDictionary.Места,
            Description = PipingCommonLocalizationDictionary.Коэффициент_УчитывающийПотериНапораВМестныхСопротивленияхДляСистемСУчетомЗарастанияТруб_ОпределяетсяПоП_8_3СНиП2_04_01_850_2_ДляПодающихИЦиркуляционныхРаспределительныхТрубопроводов_0_5_ДляТрубопроводовВПределахТепловыхПунктов_АТакжеДляТрубопроводовВодоразборныхСтояковСПолотенцесушителями_0_1_ДляТрубопроводовВодоразборныхСтояковБезПолотенцесушителейИЦиркуляционныхСтояков_,
            Application = new[] {ApplicationTypeEnum.CAE})]
        [PropertyOrder(403)]
        public double LocalHeadLossFactor { get; set; }

        [UgoProperty(DefValue = false)]
        [Property(Text = PipingCommonLocalizationDictionary.УчастокМагистрали, Category =
            PipingCommonLocalizationDictionary.Магистраль,
            Description =
                PipingCommonLocalizationDictionary.ЯвляетсяЛиДанныйУчастокФрагментомМагистрали_,
            Application = new[] {ApplicationTypeEnum.CAE})]
        [PropertyOrder(600)]
        public bool IsTrunkObject { get; set; }

        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.ИмяМагистрали, Category =
            PipingCommonLocalizationDictionary.Магистраль,
            Description =
                PipingCommonLocalizationDictionary.ИмяМагистрали,
            Application = new[] { ApplicationTypeEnum.CAE })]
        [PropertyOrder(601)]
        public string TrunkName { get; set; }

        // Hydraulic result. Together with MaxDischarge and Pressure, it decides whether the
        // tooltip gets its hydraulic line.
        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.СкоростьВоды_М_с, Category = CaeProjectLocalizationDictionary.Гидравлический_расчет,
            Application = new[] {ApplicationTypeEnum.CAE},
            ReadOnly = true)]
        [PropertyOrder(405)]
        public double MaxVelocity { get; set; }

        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.Расход_Л_с, Category = CaeProjectLocalizationDictionary.Гидравлический_расчет,
            Application = new[] {ApplicationTypeEnum.CAE},
            ReadOnly = true)]
        [PropertyOrder(402)]
        public double MaxDischarge { get; set; }

        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.Напор_м, Category = CaeProjectLocalizationDictionary.Гидравлический_расчет,
            Application = new[] {ApplicationTypeEnum.CAE},
            ReadOnly = true)]
        [PropertyOrder(403)]
        public double Pressure { get; set; }

        [UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.ПотеряНапора_М, Category = CaeProjectLocalizationDictionary.Гидравлический_расчет,
            Application = new[] {ApplicationTypeEnum.CAE},
            ReadOnly = true)]
        [PropertyOrder(404)]
        public double PressureLoss { get; set; }

        // Threads are copied first, so the Offset3DFromAxisPrp assignment, which recomputes 3D
        // offsets, acts on the new threads and not on the old ones.
        public void SetFromTrace(TbTrace trace)
        {
            CopyThreads(trace.Threads);
            Orientation = trace.Orientation;
            SchemaVisualization = trace.SchemaVisualization;
            Offset3DFromAxisPrp = trace.Offset3DFromAxisPrp;
        }

        // Makes sure a layer exists for every thread's system. The trace itself goes on the layer
        // of the first thread's system. With no threads, no layer is assigned to the trace.
        public void SetLayers()
        {
            foreach (var thread in Threads)
            {
                CreateLayerForSystem(thread.SystemId);
            }

            if (Threads.Count > 0)
            {
                _waterSystemService.SetLayerForObject(this, Threads[0].SystemId);
            }
        }

        private void CreateLayerForSystem(int systemId)
        {
            // A system id with no system, or a system with no layer, is skipped quietly.
            var layer = _waterSystemService.GetSystem(systemId)?.GetLayer();
            if (layer != null)
            {
                _acadLayerService.CreateLayer(AcId.paperId, layer);
            }
        }

        [NoteField(Text = PipingCommonLocalizationDictionary.УсловныйДиаметр)]
        public string NoteDiameter => GetStringForThreads(t => DoubleParser.ToString(t.Db?.Diameter ?? 0, null), ";");

        [NoteField(Text = PipingCommonLocalizationDictionary.ВнешнийДиаметр_ТолщинаСтенки)]
        public string NotePipeSize => GetStringForThreads(t => t.Db?.NotePipeSize ?? "-", ";");

        // Always returns a pipe object: the first thread's Db, or a new empty DbPipe when there
        // are no threads, the first thread is null or it has no Db.
        [NoteField(Text = PipingCommonLocalizationDictionary.ТрубаОсновная)]
        public DbPipe NoteMainTube
        {
            get
            {
                if (Threads.Count == 0)
                {
                    return new DbPipe();
                }

                var thread = Threads[0];
                if (thread == null)
                {
                    return new DbPipe();
                }

                if (thread.Db == null)
                {
                    return new DbPipe();
                }

                return thread.Db;
            }
        }

        // Joins the selected values with the separator placed only between them. No threads give
        // an empty string. Because the check looks at the builder's length, an empty first value
        // adds no leading separator: values "" and "B" give "B".
        private string GetStringForThreads(Func<TbTraceThread, string> select, [NotNull] string separator)
        {
            var sb = new StringBuilder();
            foreach (var thread in Threads)
            {
                if (sb.Length > 0)
                {
                    sb.Append(separator);
                }

                sb.Append(select(thread));
            }

            return sb.ToString();
        }

        // Supplies the empty pipe reference that the base class uses as this trace's empty
        // database reference.
        protected override IDbObject EmptyDbRef()
        {
            return DbPipe.EmptyObjRef;
        }

        public Type DbIdType => typeof(DbPipe);

        // Collects only the insulation specification references of the threads, skipping threads
        // without one. The result is empty when IsSpec is off or the markers filter hides this
        // trace.
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            if (!IsSpec)
            {
                return new List<IDbSpecificationObject>();
            }

            if (!specFiltersInfo.ShowObject(this))
            {
                return new List<IDbSpecificationObject>();
            }

            return Threads.Select(thread => thread.InsulationSpecRef)
                .Where(ins => ins != null)
                .Cast<IDbSpecificationObject>()
                .ToList();
        }

        // Always returns an empty read-only list.
        public ReadOnlyCollection<SectionTraceViewPart> GetGeomParts(CanalGeomParams parameters)
        {
            return new List<SectionTraceViewPart>().AsReadOnly();
        }

        // Uses the first thread's height at that position. With no threads it falls back to the
        // trace's last point height.
        public double GetHeightByPosition(Point3d pos)
        {
            if (!Threads.Any())
            {
                return LastPointHeight;
            }
            return Threads[0].GetHeightByPosition(pos);
        }

        public string DbCanalName => null;

        public string DbCanalProofSystems => string.Empty;

        // Reports the first thread's system name, or an empty string when there are no threads.
        // The setter ignores any value given to it.
        public string SystemPrp
        {
            get
            {
                var thread = Threads.FirstOrDefault();
                if (thread == null)
                {
                    return string.Empty;
                }

                return thread.System.Name;
            }
            set { }
        }

        // One short system name per thread, joined with ";". A thread with no system contributes
        // an empty entry.
        [NoteField(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопроводаОбеихТруб)]
        public string SystemPrpNote => GetStringForThreads(t => t.System != null ? t.System.ShortSystemName : string.Empty, ";");

        public bool AllowAutoSetSystem => false;

        [NoteField(Text = CadToolwareLocalizationDictionary.Уровень)]
        public string NoteLevel
        {
            // Absolute level = the floor contour's absolute height (0 when no contour is found) +
            // each thread's first point height, formatted and joined with ";".
            get
            {
                var contour = this.GetContour<TbFloorContour>();
                var zeroLevel = contour?.FloorAbsolutHeight ?? 0;
                return GetStringForThreads(t => HeightFormatUtils.GetFormatedAbsolutHeight(zeroLevel + t.FirstPointHeight), ";");
            }
        }

        [SubProperty]
        public TraceThreadsProperties ThreadsProperties { get; }

        // Setting this directly does not move any thread. Offset3DFromAxisPrp and
        // LineOrientationChanged recompute the offsets after they change it.
        [UgoProperty]
        public double Offset3DFromAxis { get; set; }

        [Property(Text = PipingCommonLocalizationDictionary.СдвигТрубОтОсевойЛинии_Мм,
            Category = PlatformLocalizationDictionary.Общие, HasResetMenuItem = true,
            TypeConverter = typeof(OffsetFromAxisConverter))]
        public double? Offset3DFromAxisPrp
        {
            get
            {
                // A value near zero is shown as null, so the grid treats it as reset. Setting null
                // writes 0.
                if (DoubleExtensions.EqualsWithEpsilon(Offset3DFromAxis, 0))
                {
                    return null;
                }

                return Offset3DFromAxis;
            }
            set
            {
                Offset3DFromAxis = value ?? 0;
                UpdateThreads3DOffsets();
            }
        }

        [Obsolete]
        [UgoProperty]
        public int DbId
        {
            get => _dbId;
            set => _dbId = value;
        }

        [Obsolete]
        [UgoProperty]
        public int SecondDbId
        {
            get => _secondDbId;
            set => _secondDbId = value;
        }

        [Obsolete]
        [UgoProperty(DefValue = TbTraceTubeCount.One)]
        [Property(Visible = false)]
        public TbTraceTubeCount TraceTubeCount { get; set; }

        // Trace length rounded with Math.Round's default banker's rounding.
        private double RoundLength => Math.Round(Length);

        [Obsolete]
        [UgoProperty]
        public double Height { get; set; }

        // Horizontal layout: the second tube shares Height. Vertical layout: it sits
        // DistanceBetweenTubes higher, for example Height 1000 and distance 200 give 1200.
        [Obsolete]
        public double SecondTubeHeight =>
            TwinTubeLayout == TbLayoutForTwinTubeSystem.Horizontal ? Height : Height + DistanceBetweenTubes;

        [Obsolete]
        [UgoProperty]
        public int SystemId
        {
            // Returns the first thread's system whenever a thread exists. In that case, a value
            // written through the setter is stored but not returned.
            get => Threads.Count == 0 ? _systemId : Threads[0].SystemId;
            set => _systemId = value;
        }

        [Obsolete]
        [UgoProperty]
        public int SecondTubeSystemId { get; set; }

        // Puts one thread tooltip per line. In the CAE application it adds a hydraulic line when
        // velocity, discharge or pressure is positive. A positive PressureLoss alone does not add
        // it.
        protected override string GetTooltipString()
        {
            var tooltip = GetStringForThreads(t => t.ToolTip, Environment.NewLine);
            if (ApplicationTypeEnum.CAE == ApplicationInformation.ApplicationType)
            {
                if (MaxVelocity > 0 || MaxDischarge > 0 || Pressure > 0)
                {
                    tooltip += Environment.NewLine;
                    tooltip += string.Format(PipingCommonLocalizationDictionary.Расход_1_Напор_2_Потеря_3_Скорость_4.GetLocalizedString(),
                        MaxDischarge, Pressure, PressureLoss, MaxVelocity);
                }
            }

            return tooltip;
        }

        [Obsolete]
        [UgoProperty]
        public double InsulationThickness
        {
            get => _insulationThickness;
            set
            {
                // Negative values are ignored and the previous thickness is kept.
                if (value < 0)
                {
                    return;
                }

                _insulationThickness = value;
            }
        }

        [Obsolete]
        [UgoProperty]
        public int InsulationId { get; set; }

        // Produces "system > title", for example "T1 > Pipe". With no threads the system part is
        // empty.
        public string GetNetObjectDescription()
        {
            return SystemPrp + " > " + TitleName;
        }

        [Property(Visible = false)]
        public ApplicationTypeEnum AppType => ApplicationInformation.ApplicationType;

        // When the trace direction flips, the sign of the axis offset is inverted. The tubes
        // therefore stay on the same physical side, the 3D offsets are recomputed and the trace is
        // saved.
        public override void LineOrientationChanged()
        {
            Offset3DFromAxis = -Offset3DFromAxis;
            UpdateThreads3DOffsets();
            Save();
        }

        IEnumerable<ITbTraceThread> IThreadsProvider.Threads => Threads;

        List<TbTraceThread> IThreadContainer.Threads => Threads;

        // Replaces every current child thread with new threads created on this trace's paper, each
        // taking its state from the matching source thread through CopyAcadObject.
        public void CopyThreads(IEnumerable<TbTraceThread> threads)
        {
            foreach (var thread in Threads)
            {
                RemoveChild(thread);
            }

            foreach (var thread in threads)
            {
                var newThread = (TbTraceThread) Net.ObjectFactory.CreateDo(typeof(TbTraceThread), AcId.paperId);
                CopyAcadObject.Do(thread, newThread);
                AddChild(newThread);
            }
        }

        // Same replacement as the overload above, except each new thread is filled from configured
        // thread settings instead of copied from an existing thread.
        public void CopyThreads(IEnumerable<IConfiguratedTraceThreadsProperties> newThreads)
        {
            foreach (var thread in Threads)
            {
                RemoveChild(thread);
            }

            foreach (var properties in newThreads)
            {
                var thread = Net.ObjectFactory.CreateDo<TbTraceThread>(AcId.paperId);
                thread.CopyFromSettings(properties);
                AddChild(thread);
            }
        }

        // Each call opens its own wrapper bound to this trace, reads the value, closes the wrapper
        // and disposes it on exit. Loops over connection points therefore open one wrapper per
        // point.
        public string GetThreadIdByCpIndex(int cpIndex)
        {
            using var service = _acadServicesWoFactory.NewWsWoWrapper() ;
            service.WorkWith(AcId);
            service.Open();
            var id = service.WoLinks.GetThreadId(cpIndex);
            service.Close();
            return id;
        }

        // Writes the id through a short-lived wrapper and returns the same id that was passed in.
        public string SetThreadIdForCpIndex(int cpIndex, string threadId)
        {
            using var service = _acadServicesWoFactory.NewWsWoWrapper();
            service.WorkWith(AcId);
            service.Open();
            service.WoLinks.SetThreadId(cpIndex, threadId);
            service.Close();
            return threadId;
        }

        // Reads the thread id stored for an offset number on the connector, through a new wrapper.
        public string GetThreadIdByOffsetNumber(int offsetNumber)
        {
            using var service = _acadServicesWoFactory.NewWsWoWrapper();
            service.WorkWith(AcId);
            service.Open();
            var id = service.WoConnector.GetOffsetThreadId(offsetNumber);
            service.Close();
            return id;
        }

        // Asks the connector for a thread's end point at a connection point, in 3D or 2D
        // coordinates.
        public Point3d GetThreadEndPoint(string threadId, int cpInd, bool is3D)
        {
            using var service = _acadServicesWoFactory.NewWsWoWrapper();
            service.WorkWith(AcId);
            service.Open();
            var point = service.WoConnector.GetThreadEndPoint(threadId, cpInd, is3D);
            service.Close();
            return point;
        }

        // For every connection node that maps to a connection point carrying a thread id,
        // refreshes the view of the objects at that node so they follow their thread. A trace with
        // no AcId returns at once.
        public void FitElementsToThread()
        {
            if (AcId.IsNull)
            {
                return;
            }

            Net.WoHlGraphIterator.GetConnectionNodes(out GlobalId[] globalIds, AcId);
            foreach (var node in globalIds)
            {
                if (node.IsNull)
                {
                    continue;
                }

                var cpIndex = Net.WoHlGraphIterator.GetCpIndexByNode(node, AcId);
                if (cpIndex == -1)
                {
                    continue;
                }

                var threadId = GetThreadIdByCpIndex(cpIndex);
                if (string.IsNullOrEmpty(threadId))
                {
                    continue;
                }

                // Only the second list of objects at the node is refreshed.
                Net.WoHlGraphIterator.GetNodeObjects(out _, out var otherTrace, node);
                foreach (var objId in otherTrace)
                {
                    var acadNode = (AcadNode) Net.OpenObject(objId);
                    acadNode.UpdateView(true);
                }
            }
        }

        // Converts the element's handle into an id and asks the connector to shift that element
        // onto its thread.
        public void FitElementToThread(GlobalId globalId)
        {
            using var service = _acadServicesWoFactory.NewWsWoWrapper();
            service.WorkWith(AcId);
            service.Open();
            service.WoConnector.ShiftElementOnConnector(_acadServicesWoFactory.GetIdByHandle(globalId.handle));
            service.Close();
        }

        // Reapplies the stored first and last point heights to the 3D geometry.
        protected override void OnRecalcView()
        {
            SetFirstHeight3D(FirstPointHeight);
            SetLastHeight3D(LastPointHeight);
        }

        protected override void UpdateViewDependentObjects()
        {
            UpdateConnectedItems();
        }

        // Regenerates ids only when some thread's id encodes a system name different from its
        // current system's name. In that case the trace and every thread are also marked modified.
        public void UpdateThreadIds()
        {
            var needUpdate = Threads.Any(t => ThreadIdHelper.GetSystemName(t.ThreadId) != t.System.Name);
            if (!needUpdate)
            {
                return;
            }

            SetThreadIds();
            Modify();
            Threads.ForEach(t => t.Modify());
        }

        // Builds an old-to-new id pair for each thread and assigns the new id at once. It then
        // renames the connection points that still carry the old ids and reapplies layers.
        internal void SetThreadIds()
        {
            var threadHelper = new ThreadIdHelper();
            var threadsIdsMappings = new List<Tuple<string, string>>();
            foreach (var thread in Threads)
            {
                var mapping = new Tuple<string, string>(thread.ThreadId,
                    threadHelper.GetThreadId(thread.System.Name));
                thread.ThreadId = mapping.Item2;
                threadsIdsMappings.Add(mapping);
            }

            UpdateThreadsConnectionsRecursive(threadsIdsMappings);
            SetLayers();
        }

        // Handles one pair per call and removes it until the list is empty. A pair is picked first
        // when its new id is not the old id of another pending pair, so renaming it cannot merge
        // points that still need their own rename. Example: with A→B and B→C, B→C runs first, then
        // A→B. When no pair qualifies, the first pair is used.
        private void UpdateThreadsConnectionsRecursive(List<Tuple<string, string>> threadsIdsMappings)
        {
            if (!threadsIdsMappings.Any())
            {
                return;
            }
            var childlessId = threadsIdsMappings.FirstOrDefault(pair =>
                !threadsIdsMappings.Select(pair1 => pair1.Item1).Contains(pair.Item2)) ?? threadsIdsMappings.First();
            threadsIdsMappings.Remove(childlessId);
            UpdateConnectedNodes(childlessId.Item1, childlessId.Item2);
            UpdateThreadsConnectionsRecursive(threadsIdsMappings);
        }

        private void UpdateConnectedNodes(string oldId, string threadId)
        {
            // Empty ids and unchanged ids need no rename.
            if (string.IsNullOrEmpty(oldId) || string.IsNullOrEmpty(threadId) || oldId == threadId)
            {
                return;
            }

            // The filter is deferred, so each connection point's current id is read through its
            // own wrapper during the loop.
            var connectionPointIds = GetConnectionPointsIds().Where(cp => GetThreadIdByCpIndex(cp) == oldId);
            foreach (var cp in connectionPointIds)
            {
                SetThreadIdForCpIndex(cp, threadId);
            }
        }

        // Recomputes the 2D offsets, then draws each thread on its layer, shifted only when both
        // tubes are shown. Finally it has the linker check the nodes at the trace's connections.
        protected override void Redraw2D()
        {
            UpdateThreads2DOffsets();
            foreach (var thread in Threads)
            {
                AddOffset(SchemaVisualization == TbSchemaVisualization.ForBothTubes ? thread.Offset2D : 0,
                    thread.ThreadId, thread.LayerName);
            }

            Net.WoHlGraphIterator.GetConnectionNodes(out GlobalId[] objIds, AcId);
            Net.ObjectLinker.CheckNodes(objIds);
        }

        // Returns the first thread with that system id, or null.
        public TbTraceThread GetThread(int systemId)
        {
            return Threads.FirstOrDefault(t => t.SystemId == systemId);
        }

        // Returns the first thread with that thread id, or null.
        public TbTraceThread GetThreadByThreadId(string threadId)
        {
            return Threads.FirstOrDefault(t => t.ThreadId == threadId);
        }

        public override bool Show2DUgo => false;

        // The graphic consists of every thread's view parts, in thread order.
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            return Threads.SelectMany(thread => thread.GetViewParts()).ToList();
        }

        // Refreshes each object connected to this trace. Always returns null.
        public override List<GlobalId> UpdateConnectedItems()
        {
            foreach (var connIds in GetConnectedItemIdsByNodes())
            {
                // Проверка на возможное присоединение к трассовой стойке
                var connObj = Net.OpenObject(connIds.Key) as AcadNode;
                // A twin stand-pipe connection point only causes its owning stand pipe to be
                // redrawn. The other updates are skipped for it.
                if (connObj is TbTwinStandPipeConnPoint standPipeConnPoint)
                {
                    (standPipeConnPoint.MainOwner as TbTwinStandPipe)?.UpdateView();
                    continue;
                }

                var connectionUpdatable = connObj as ITraceConnectionUpdatable;
                connectionUpdatable?.UpdateConnection(this, connIds.Value);

                if (connObj is AcadEncircling)
                {
                    // Encircling objects get their system, layer and fit reapplied from the thread
                    // at their connection point.
                    UpdateObjectOnThisTrace(connObj, true);
                }

                if (connObj is IObjectView objectView)
                {
                    objectView.UpdateView(true);
                    connObj.SaveMe();
                }
            }

            return null;
        }

        // Gives an object attached to this trace its system and layer. The system comes from the
        // thread id at the object's connection point. Without such an id it falls back to the
        // first thread's system, or -1 when there are no threads. An object with no main node, or
        // with no connection point index, is left untouched.
        public override void UpdateObjectOnThisTrace(IAcadNode obj, bool doFit)
        {
            if (obj == null)
            {
                return;
            }

            var node = default(GlobalId);
            Net.WoHlGraphIterator.GetMainObjectNode(ref node, obj.AcId);
            if (node.IsNull)
            {
                return;
            }

            var cpIndex = Net.WoHlGraphIterator.GetCpIndexByNode(node, AcId);
            if (cpIndex <= -1)
            {
                return;
            }

            var systemId = Threads.Count == 0 ? -1 : Threads[0].SystemId;
            var threadId = GetThreadIdByCpIndex(cpIndex);
            if (!string.IsNullOrEmpty(threadId))
            {
                // The thread id encodes the system. An object on the second tube's connection
                // point therefore takes the second tube's system, not the first one's.
                systemId = ThreadIdHelper.GetSystemIdByThreadId(threadId);
            }

            if (obj is ITubeSystem system)
            {
                system.SystemId = systemId;
            }

            _waterSystemService.SetLayerForObject(obj, systemId);

            // Fitting is optional. Direction fitting and the shift onto the thread are applied
            // independently, depending on which interfaces the object implements.
            if (doFit)
            {
                if (obj is IFitDirectionToTraceObject fitObj)
                {
                    fitObj.FitDirection(this, cpIndex);
                }

                if (doFit && obj is IFitToThreadObject)
                {
                    FitElementToThread(obj.AcId);
                }
            }
        }

        // Only for exactly two threads: it swaps their horizontal and vertical 3D offsets, which
        // swaps the tubes in 3D. Thread ids are then regenerated, the view is redrawn and the
        // trace is saved.
        public void Revert3DTrace()
        {
            if (Threads.Count != 2)
            {
                return;
            }

            var first = Threads[0];
            var second = Threads[1];
            var temp = first.Offset3DHorizontal;
            first.Offset3DHorizontal = second.Offset3DHorizontal;
            second.Offset3DHorizontal = temp;
            temp = first.Offset3DVertical;
            first.Offset3DVertical = second.Offset3DVertical;
            second.Offset3DVertical = temp;
            SetThreadIds();
            UpdateView();
            Save();
        }

        // Concatenates the building-model objects of every thread, in thread order.
        List<IBuildingModelObject> IBuildingModelObjectProvider.GenerateModelObjects(BuildingModelContext context)
        {
            var objects = new List<IBuildingModelObject>();
            foreach (var thread in Threads)
            {
                var result = thread.GenerateModelObjects(context);
                objects.AddRange(result);
            }

            return objects;
        }

        // Two traces can be united only when all of these hold: both are tube traces with the same
        // thread count; they have the same schema visualization when there is more than one
        // thread; the rounded tube distances are equal; they share a vertex with no vertical pipe
        // needed there; the slopes match; the axis offsets match after orientation; and every
        // thread finds an equal thread with the same id.
        public override bool CanUnite(AcadTrace otherTrace)
        {
            if (!(otherTrace is TbTrace trace) || Threads.Count != trace.Threads.Count)
            {
                return false;
            }

            if (Threads.Count != 1)
            {
                if (SchemaVisualization != trace.SchemaVisualization)
                {
                    return false;
                }
            }

            if (!DoubleExtensions.EqualsWithEpsilon(DistanceBetweenTubes, trace.DistanceBetweenTubes))
            {
                return false;
            }

            if (!CompareHeights(this, trace))
            {
                return false;
            }

            if (!SlopedTrace<TbTraceThread>.CompareSlopes(this, trace))
            {
                return false;
            }

            if (!CompareOffsets3DFromAxis(trace))
            {
                return false;
            }

            return Threads.All(t1 => trace.Threads.Any(t2 => t2.ThreadId == t1.ThreadId && t2.Equals(t1)));
        }

        private bool CompareOffsets3DFromAxis(TbTrace tbTrace)
        {
            // The offset is given a sign according to orientation. An offset of 50 on a Direct
            // trace and -50 on a reversed trace both become 50 and compare equal.
            var current = Offset3DFromAxis * (Orientation == Orientation.Direct ? 1 : -1);
            var other = tbTrace.Offset3DFromAxis * (tbTrace.Orientation == Orientation.Direct ? 1 : -1);
            return DoubleExtensions.EqualsWithEpsilon(current, other);
        }

        private bool CompareHeights(TbTrace first, TbTrace second)
        {
            // Uses the first shared vertex. Traces with no common vertex never count as having
            // equal heights.
            var v1 = first.GetVertices();
            var v2 = second.GetVertices();
            var sameVertices = v1.Intersect(v2).ToList();
            return sameVertices.Any() && !PipeRouterService.NeedVerticalPipe(sameVertices.First(), first, second);
        }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.AppTypeIsHeating))]
        [Property(Text = PipingCommonLocalizationDictionary.КоличествоТруб,
            Category = CadToolwareLocalizationDictionary.Конструктор)]
        [PropertyOrder(100)]
        public TbTraceTubeCount TraceTubeCountPrp
        {
            // Any count other than 1, including 0, is reported as Two.
            get => Threads.Count == 1 ? TbTraceTubeCount.One : TbTraceTubeCount.Two;
            // Only the 2→1 and 1→2 transitions change the children. Every set, even one that
            // changes nothing, still regenerates ids and recomputes both kinds of offsets. A new
            // second thread takes the system suggested as a pair for the first thread's system.
            set
            {
                if (value == TbTraceTubeCount.One && Threads.Count == 2)
                {
                    RemoveChild(Threads[1]);
                }

                if (value == TbTraceTubeCount.Two && Threads.Count == 1)
                {
                    var thread = Net.ObjectFactory.CreateDo<TbTraceThread>(AcId.paperId);
                    AddChild(thread);
                    // The system is set after AddChild, and always before SetThreadIds, which
                    // builds the new thread's id from its system name.
                    thread.SystemId = _waterSystemService.GetSuitableSecondTubeId(Threads[0].SystemId);
                }

                SetThreadIds();
                UpdateThreads2DOffsets();
                UpdateThreads3DOffsets();
            }
        }
    }
}
