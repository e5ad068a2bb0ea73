/*
 * Models one vertical pipe segment of a piping net between HeightDown and HeightUp. It resolves
 * its pipe record from DbId through the base DbRef and works out its insulation state from that
 * record or from InsulationId. It then feeds the derived radius, insulation thickness and length
 * into specification rows, drawing view parts and building-model tube objects. DbId, InsulationId,
 * the stored insulation thickness, the cached InsulationRef and the two trim sizes are the state
 * shared by these paths. Settings can be copied from another segment or, when no pipe is chosen
 * yet, from the largest-diameter pipe of the matching system.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.Acad.NetBuilder;
using Prisarix.Acad.Objects;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Common.Nets;
using Prisarix.CAE.Report.Specification;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Evos.Services.ProductInstancePublishers;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Base.PropertyVisible;
using static Prisarix.Piping.Common.Base.PropertyVisible.PropertyVisible;
using static Prisarix.Piping.Common.Base.PropertyVisible.PropertyReadOnly;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Module.BuildingModel.ModelObjectsDwgVeiwsCreators;
using Prisarix.Piping.Common.WaterSystems;
using Prisarix.Utils;
using Prisarix.CAE.Localization;
using Prisarix.Piping.Common.BuildingModel;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.WS;
using Prisarix.WS.DbObjects;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Вертикальный участок трубопровода в.о.
    /// </summary>
    [UgoType(UgoTypesDictionaries.vert_pipe, Text = PipingDBLocalizationDictionary.Вертикальныйучастоктрубопровода, Version = Version)]
    [EvosProductInstance(typeof(LinearProductInstancePublisher))]
    public sealed class TbVerticalPipePart : VerticalStructSegment,
        IAutoCalcHeatLossProvider,
        ITbTraceThread, IEquatable<ITbTraceThread>, IStructureCompose, IDbSpecificationObject, IBuildingModelObjectProvider
    {
        public const int Version = 16;

        /// <summary>
        /// DbId and InsulationId start at -1, which the rest of the class reads as "no pipe chosen"
        /// and "no separate insulation". Diameter auto-selection and automatic heat-loss
        /// calculation start switched on.
        /// </summary>
        public TbVerticalPipePart(IAcadNet net) : base(net)
        {
            DbId = -1;
            TitleName = PipingDBLocalizationDictionary.Вертикальныйучастоктрубопровода.GetLocalizedString();
            InsulationId = -1;
            AutoSelect = true;
            AutoCalcHeatLoss = true;
        }

        #region IStructureCompose Members

        [NoteField(Text = CadToolwareLocalizationDictionary.Вертикальныйучастоктрубопровода)]
        public override string TitleName
        {
            get
            {
                // Built on every read, so it always shows the current system name, height range
                // and diameter. D shows 0 when no pipe record resolves, and the setter discards
                // any value.
                return $"{PipingDBLocalizationDictionary.Вертикальныйучастоктрубопровода.GetLocalizedString()}: {SystemNamePrp} (H = {GetHeightString()} мм, D = {PipeDb?.Diameter ?? 0} мм)";
            }
            set { }
        }

        private string GetHeightString()
        {
            // Formats both heights with two decimals in invariant culture, bottom first: for
            // example 0 and 3000 give "0.00-3000.00".
            return HeightDown.ToInvariantString("0.00") + "-" + HeightUp.ToInvariantString("0.00");
        }

        /// <summary>
        /// All four tree-editing capabilities return false, so a tree view cannot add, remove or
        /// reorder children under this segment.
        /// </summary>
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

        #region Данные БД

        [PropertyOrder(100), Property(Text = PlatformLocalizationDictionary.Данные,
            Category = PlatformLocalizationDictionary.Данные, HasResetMenuItem = true)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof (DbIdEditorModal), typeof (System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof (DbIdConverterWithSelector<VerticalPipeUserDbIdSelector>))]
        public int UserDbId
        {
            get { return DbId; }
            // Writes straight through to DbId and raises a change for TreeText, so tree captions
            // refresh after the user picks another pipe record.
            set
            {
                DbId = value;
                NotifyPropertyChanged(nameof(TreeText));
            }
        }

        [UgoProperty] public int DbId { get; set; }

        [PropertyOrder(101), Property(Text = PlatformLocalizationDictionary.Спецификация, Category = PlatformLocalizationDictionary.Данные)]
        [UgoProperty, NotNull] public bool IsSpec { get; set; } = true;

        public Type DbIdType => UserDbIdType;

        protected override int GetDbId()
        {
            return DbId;
        }

        public Type UserDbIdType => typeof(DbPipe);

        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var reportObjects = new List<IDbSpecificationObject>();

            // When the segment is excluded from the specification, neither the pipe row nor the
            // insulation row is reported.
            if (!IsSpec)
                return reportObjects;

            // The pipe row is looked up by record type and DbId, with Length passed as its
            // quantity. It and the insulation row are each added only if the filter accepts this
            // segment.
            IDbSpecificationObject statisticsDbObject = SpecTableCache.GetRealSpecObject(Net, DbIdType, DbId, Length);
            if (statisticsDbObject != null && specFiltersInfo.ShowObject(this))
                reportObjects.Add(statisticsDbObject);
            InsulationRef insulationObject = InsulationSpecRef;
            if (insulationObject != null && specFiltersInfo.ShowObject(this))
                reportObjects.Add(insulationObject);

            return reportObjects;
        }

        double IDbSpecificationObject.SpecCount
        {
            // The specification quantity of the segment is its length, and assigned values are
            // ignored.
            get { return Length; }
            set { }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbPipe.EmptyObjRef;
        }

        [PropertyOrder(102), Property(Text = PipingDBLocalizationDictionary.Водопроводнаярубашкатрубы,
            Category = PlatformLocalizationDictionary.Данные, ReadOnly = true,
            Application = new [] { ApplicationTypeEnum.Piping })]
        public WSPipeKind PipeKind => PipeDb == null ? WsPipeKindService.DefaultWsPipeKind : PipeDb.WsPipeKind;

        [PropertyOrder(103), Property(Text = PipingDBLocalizationDictionary.Каналыдлятруб, 
            Category = PlatformLocalizationDictionary.Данные, ReadOnly = true,
            Application = new [] { ApplicationTypeEnum.Piping })]
        public SewerPipeKind SewerPipeKind
        {
            // Falls back to the service default when no pipe record resolves, the same way
            // PipeKind does.
            get { return PipeDb == null ? WsPipeKindService.DefaultSewerPipeKind : PipeDb.SewerPipeKind; }
            set { }
        }

        [UgoProperty]
        public PipeInsulation InsulationPresence
        {
            // Priority order: a pipe record with built-in insulation gives StructureInsulated,
            // whatever InsulationId holds. Otherwise a negative InsulationId gives None, and any
            // other value gives Insulated.
            get { return (PipeDb?.HasInsulation == true) ? PipeInsulation.StructureInsulated : InsulationId < 0 ? PipeInsulation.None : PipeInsulation.Insulated; }
            set
            {
                // Only switching from Insulated to None has an effect, by clearing InsulationId to
                // -1. Assigning Insulated or StructureInsulated changes nothing, because those
                // states come only from the record and the id.
                if (value == PipeInsulation.None && InsulationPresence == PipeInsulation.Insulated)
                {
                    InsulationId = -1;
                }
            }
        }

        public DbPipe PipeDb
        {
            // Reads the record through the base DbRef resolved from DbId. The setter stores only
            // the record's id, so the next read resolves it again.
            get { return (DbPipe)DbRef; }
            set { DbId = value.DbId; }
        }

        #endregion Данные БД

        /// <summary>
        /// Holds a user-entered thickness, which is used only when the pipe is not
        /// structure-insulated and the insulation record does not supply its own thickness.
        /// </summary>
        private double _insulationThickness;

        /// <summary>
        /// толщина изоляционного слоя
        /// </summary>
        [UgoProperty, PropertyOrder(402)]
        [Property(Text = PipingCommonLocalizationDictionary.ТолщинаИзоляционногоСлоя_Мм, Category = PipingDBLocalizationDictionary.Изоляция, Description = PipingCommonLocalizationDictionary.ТолщинаИзоляционногоСлоя_Мм)]
        public double InsulationThickness
        {
            get
            {
                if (InsulationPresence == PipeInsulation.StructureInsulated)
                {
                    // In the StructureInsulated state the pipe record must exist, because that
                    // state is derived from it.
                    Guard.ThrowIf.Invariant.Failed(PipeDb is not null);
                    return PipeDb?.InsulationThickness ?? 0.0;
                }

                InsulationRef insulationRef = InsulationRef;
                // When an insulation record flags that it carries a thickness, that thickness
                // overrides the stored field. With no insulation record, the stored field is
                // returned.
                return insulationRef is {IsInsulationThickness: true} ? insulationRef.Db.InsulationThickness : _insulationThickness;
            }
            set
            {
                // Negative values are dropped, and so is any value while the thickness comes from
                // the pipe record.
                if (value < 0 || InsulationPresence == PipeInsulation.StructureInsulated)
                    return;

                _insulationThickness = value;
            }
        }

        /// <summary>
        /// привязка к БД
        /// </summary>
        [UgoProperty, PropertyOrder(403)]
        [Property(Text = PipingCommonLocalizationDictionary.ПривязкаКБД_Изоляция_, Category = PipingDBLocalizationDictionary.Изоляция, Description = PipingCommonLocalizationDictionary.НомерЗаписиВТаблице_ИзоляционныйМатериал_ИзБазыДанныхПроекта_, EditorType = typeof(DbIdEditorT<Insulation>), HasResetMenuItem = true)]
        [TypeConverter(typeof(DbIdConverter<Insulation>))]
        public int InsulationId { get; set; }

        private InsulationRef _insulation;

        private InsulationRef InsulationRef
        {
            get
            {
                // Separate insulation only exists in the Insulated state. Structure insulation is
                // part of the pipe record and has no record of its own here.
                if (InsulationPresence == PipeInsulation.None ||
                    InsulationPresence == PipeInsulation.StructureInsulated)
                {
                    return null;
                }

                if (_insulation == null)
                {
                    // Created once and then reused, using the outer diameter that is current at
                    // that first access.
                    _insulation = new InsulationRef(PipeDb?.OutDiameter ?? 0.0);
                }

                // The id is refreshed on every read, so the cached instance always points at the
                // current InsulationId.
                _insulation.DbId = InsulationId;

                return _insulation;
            }
        }

        [CanBeNull]
        public InsulationRef InsulationSpecRef
        {
            get
            {
                InsulationRef insulationRef = InsulationRef;
                if (insulationRef == null)
                    return null;
                // Each read recomputes the quantity as the insulation volume before handing the
                // shared cached instance to the specification.
                insulationRef.SpecCount = CalcInsulation();

                return _insulation;
            }
        }

        private double CalcInsulation()
        {
            // Without a pipe record, or with a non-positive outer diameter, there is no volume to
            // compute. A non-positive result from the cylinder formula is also reported as 0.
            if (PipeDb == null || PipeDb.OutDiameter <= 0)
                return 0;

            double v = Insulation.GetCylinderVolume(PipeDb.OutDiameter, InsulationThickness, Length);
            if (v > 0)
                return v;

            return 0;
        }

        /// <summary>
        /// фиксировать диаметр веток
        /// </summary>
        [PropertyOrder(299), UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.ФиксироватьДиаметрВеток, Category = PlatformLocalizationDictionary.Редактирование)]
        [DynamicPropertyFilter(typeof(IsProductTypeWs))]
        public bool IsTraceFixateDiameterForBranches { get; set; }

        private bool _autoSelect;

        /// <summary>
        /// выбирать диаметр
        /// </summary>
        [PropertyOrder(300), UgoProperty]
        [Property(Text = PipingCommonLocalizationDictionary.ПодбиратьДиаметр, Category = PlatformLocalizationDictionary.Редактирование)]
        [DynamicPropertyReadOnly(typeof(TraceFixationDisabledTbVerticalTracePart))]
        public bool AutoSelect
        {
            // Fixing branch diameters forces this to false regardless of the stored flag. The
            // stored value comes back once fixing is turned off.
            get { return (!IsTraceFixateDiameterForBranches) && _autoSelect; }
            set { _autoSelect = value; }
        }

        /// <summary>
        /// Участок магистрали?
        /// </summary>
        [UgoProperty, PropertyOrder(500)]
        [Property(Text = PipingCommonLocalizationDictionary.УчастокМагистрали, Category = PipingCommonLocalizationDictionary.Магистраль, Description = PipingCommonLocalizationDictionary.ЯвляетсяЛиДанныйУчастокФрагментомМагистрали_)]
        public bool IsTrunkObject { get; set; }

        /// <summary>
        /// Имя магистрали
        /// </summary>
        [UgoProperty, PropertyOrder(501)]
        [Property(Text = PipingCommonLocalizationDictionary.ИмяМагистрали, Category = PipingCommonLocalizationDictionary.Магистраль, Description = PipingCommonLocalizationDictionary.ИмяМагистрали)]
        public string TrunkName { get; set; }

        #region IAutoCalcHeatLossProvider members

        /// <summary>
        /// Удельная Теплопотеря участка (Вт/м)
        /// </summary>
        [UgoProperty, PropertyOrder(302)]
        [Property(Text = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м, Category = PlatformLocalizationDictionary.Редактирование, Description = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м)]
        [DynamicPropertyFilter(typeof(TbIsNotAutoCalcHeatLoss))]
        public double SpecificHeatLoss { get; set; }

        /// <summary>
        /// Удельная Теплопотеря участка
        /// </summary>
        [UgoProperty, PropertyOrder(302)]
        [Property(Text = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м, Category = PlatformLocalizationDictionary.Редактирование,
            Description = PipingCommonLocalizationDictionary.УдельнаяТеплопотеряУчастка_Вт_м, ReadOnly = true)]
        [DynamicPropertyFilter(typeof(TbIsAutoCalcHeatLoss))]
        public double AutoSpecificHeatLoss { get; set; }

        /// <summary>
        /// Автоматически считать удельную теплопотерю участка?
        /// </summary>
        [UgoProperty, PropertyOrder(301)]
        [Property(Text = PipingCommonLocalizationDictionary.АвтоматическиСчитатьУдельнуюТеплопотерюУчастка,
            Category = PlatformLocalizationDictionary.Редактирование, Description = PipingCommonLocalizationDictionary.АвтоматическиСчитатьУдельнуюТеплопотерюУчастка)]
        public bool AutoCalcHeatLoss { get; set; }

        #endregion IAutoCalcHeatLossProvider members

        /// <summary>
        /// коэффициент учитывающий потери напора в местных сопротивлениях [для систем с учетом зарастания труб - определяется по п. 8.3 СНиП 2.04.01-85*]
        /// [2 - для подающих и циркуляционных распределительных трубопроводов]
        /// [0,5 - для трубопроводов в пределах тепловых пунктов, а также для трубопроводов водоразборных стояков с полотенцесушителями]
        /// [0,1 - для трубопроводов водоразборных стояков без полотенцесушителей и циркуляционных стояков]
        /// </summary>
        [UgoProperty(DefValue = 0.2), PropertyOrder(300)]
        [Property(Text = PipingCommonLocalizationDictionary.ПотериНапораВМестныхСопротивлениях, Category = PlatformLocalizationDictionary.Редактирование, Description = PipingCommonLocalizationDictionary.Коэффициент_УчитывающийПотериНапораВМестныхСопротивленияхДляСистемСУчетомЗарастанияТруб_ОпределяетсяПоП_8_3СНиП2_04_01_850_2_ДляПодающихИЦиркуляционныхРаспределительныхТрубопроводов_0_5_ДляТрубопроводовВПределахТепловыхПунктов_АТакжеДляТрубопроводовВодоразборныхСтояковСПолотенцесушителями_0_1_ДляТрубопроводовВодоразборныхСтояковБезПолотенцесушителейИЦиркуляционныхСтояков_)]
        public double LocalHeadLossFactor { get; set; }

        #region Результаты расчетов ГВС

        /// <summary>
        /// скорость воды
        /// </summary>
        [UgoProperty, PropertyOrder(405)]
        [Property(Text = PipingCommonLocalizationDictionary.СкоростьВоды_М_с, Category = CaeProjectLocalizationDictionary.РезультатыРасчета, ReadOnly = true, Application = new [] { ApplicationTypeEnum.Piping })]
        public double MaxVelocity { get; set; }

        /// <summary>
        /// расход
        /// </summary>
        [UgoProperty, PropertyOrder(402)]
        [Property(Text = PipingCommonLocalizationDictionary.Расход_Л_с, Category = CaeProjectLocalizationDictionary.РезультатыРасчета, ReadOnly = true, Application = new [] { ApplicationTypeEnum.Piping })]
        public double MaxDischarge { get; set; }

        /// <summary>
        /// напор
        /// </summary>
        [UgoProperty, PropertyOrder(403)]
        [Property(Text = PipingCommonLocalizationDictionary.Напор_м, Category = CaeProjectLocalizationDictionary.РезультатыРасчета, ReadOnly = true, Application = new [] { ApplicationTypeEnum.Piping })]
        public double Pressure { get; set; }

        /// <summary>
        /// потеря напора
        /// </summary>
        [UgoProperty, PropertyOrder(404)]
        [Property(Text = PipingCommonLocalizationDictionary.ПотеряНапора_М, Category = CaeProjectLocalizationDictionary.РезультатыРасчета, ReadOnly = true, Application = new [] { ApplicationTypeEnum.Piping })]
        public double PressureLoss { get; set; }

        #endregion Результаты расчетов ГВС

        public double OutRadius
        {
            get
            {
                // Uses a 12.5 fallback radius when there is no record or the outer diameter is
                // effectively zero (within 0.00001). Otherwise it is half the diameter: an outer
                // diameter of 57 gives 28.5.
                if (PipeDb == null || PipeDb.OutDiameter.EqualsWithEpsilon(0, 0.00001))
                    return 12.5;

                return PipeDb.OutDiameter/2;
            }
        }

        private string GetPipeLayer()
        {
            // The layer is resolved from the platform service on each call, so a changed layer
            // configuration takes effect on the next redraw.
            return CwPlatform.ResolveNotNull<IWaterTubeConfigurationLayerService>().GetLayerFor(this);
        }

        [PropertyOrder(101), Property(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода, Category = PlatformLocalizationDictionary.Общие, ReadOnly = true)]
        public string SystemNamePrp => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(SystemId);

        public int SystemId
        {
            get
            {
                // A parent joint's system wins over the owning node's tube system. With neither,
                // the result is -1. Assigned values are ignored.
                if (ParentObject is TbVerticalPipeJoint joint)
                    return joint.SystemId;
                if (MainAcadNodeOwner is ITubeSystem tubeSystem)
                    return tubeSystem.SystemId;

                return -1;
            }
            set { }
        }

        public IWsSystemBaseSettings System
        {
            // Resolved through the service on each access from the current SystemId, so it follows
            // reparenting.
            get { return CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystem(SystemId); }
        }

        public override void InitializeWith(IVerticalStructSegment segment)
        {
            // Only another vertical pipe part is a valid source. Any other segment type leaves
            // this one unchanged.
            var p = segment as TbVerticalPipePart;
            if (p == null)
                return;

            UserDbId = p.UserDbId;
            InsulationId = p.InsulationId;
            // Thickness is copied before presence, and the presence setter can only clear
            // InsulationId. So the copied InsulationId is what actually decides the resulting
            // insulation state.
            InsulationThickness = p.InsulationThickness;
            InsulationPresence = p.InsulationPresence;
        }

        /// <summary>
        /// Инициализация свойств трубы по трубе системы с максимальным диаметром
        /// </summary>
        /// <param name="traces">Трассы</param>
        /// <param name="threadId">Идентификатор участка системы</param>
        public override void InitializeWith(List<IAcadTrace> traces, string threadId)
        {
            // Runs only for a segment with no pipe chosen yet. An existing choice, including one
            // picked by the user, is kept.
            if (DbId != -1)
            {
                return;
            }

            //получение диаметра и указателя на трубу БД с максимальными диаметром в системе
            int maxDbId = -1;
            double maxRadius = 0;
            // индекс изоляции и толщина максимального по диаметру трубы 
            // (при работе инициализации, для вертикальных частей, могут оказаться одни трубы без других)
            int insulationId = -1;
            double insulationThickness = 0;
            PipeInsulation insulationPresence = PipeInsulation.None;
            // Only threads whose pipe reference is valid take part. If none exist, nothing is
            // changed.
            var threads = traces.OfType<TbTrace>().SelectMany(trace => trace.Threads).Where(thread => thread.IsValidDbRef()).ToList();
            if (threads.Count == 0)
                return;
            string systemName = ThreadIdHelper.GetSystemName(threadId);
            foreach (TbTraceThread thread in threads)
            {
                // The system name comes from threadId, so threads of other systems on the same
                // traces are skipped.
                if (thread.System.Name != systemName)
                {
                    continue;
                }

                double radius = PipeProjectDatabase.DbPipe.GetRadius(thread.DbId);
                // A strict comparison keeps the first thread among equal radii. For radii 10, 16,
                // 16 the first 16 wins, and its insulation settings are taken along with its DbId.
                if (radius > maxRadius)
                {
                    maxRadius = radius;
                    maxDbId = thread.DbId;
                    insulationPresence = thread.InsulationPresence;
                    insulationId = thread.InsulationId;
                    insulationThickness = thread.InsulationThickness;
                }
            }
            // If no thread matched the system, maxDbId is still -1 and the segment stays without a
            // pipe.
            DbId = maxDbId;
            // Insulation is copied only from an Insulated winner. Structure-insulated or
            // uninsulated winners leave this segment's insulation settings as they were.
            if (insulationPresence == PipeInsulation.Insulated)
            {
                InsulationId = insulationId;
                InsulationThickness = insulationThickness;
                InsulationPresence = insulationPresence;
            }
        }

        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            var graphList = new List<IViewPart>();

            // Graphics are produced only when the owning node is an AcadNode. Otherwise an empty
            // list is returned.
            if (!(MainAcadNodeOwner is AcadNode))
                return graphList;

            // The drawn circle is the outer radius plus the insulation layer: radius 28.5 with
            // thickness 30 gives 58.5.
            var baseCircle = new CircleSectionItem(OutRadius + InsulationThickness, 0.0, 0.0);

            var acadObject = SectionTraceViewPartCreator.CreateVerticalTracePart(
                new Point3d(0, 0, 0), HeightDown, HeightUp, baseCircle, GetPipeLayer());

            // A gap is recorded only when at least one end is trimmed. It spans the whole height
            // and carries both trim sizes, so the view part can cut each end.
            if (DownTrimSize > 0 || UpTrimSize > 0)
            {
                acadObject.SegmentGaps.Add(new SectionTraceGap(
                    new Point3d(0, 0, HeightDown),
                    new Point3d(0, 0, HeightUp),
                    DownTrimSize, UpTrimSize));
            }

            graphList.Add(acadObject);

            return graphList;
        }

        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            // Same radius rule as OutRadius: half the outer diameter, or 12.5 when missing or
            // zero. Insulation thickness is then added, so the model tube includes the insulation
            // layer.
            double baseRadius = PipeDb != null && !PipeDb.OutDiameter.EqualsWithEpsilon(0, 0.00001)
                ? PipeDb.OutDiameter/2
                : 12.5;
            baseRadius += InsulationThickness;

            var modelObjects = new List<IBuildingModelObject>();

            // Each trim size is converted into a notch length by comparing it with the sum of both
            // trims and the segment height. The two notches are then cut from the top and from the
            // bottom.
            double notchUp = SectionTraceGap.GetProportionalGapSize(UpTrimSize,
                UpTrimSize + DownTrimSize, HeightUp - HeightDown);
            double notchDown = SectionTraceGap.GetProportionalGapSize(DownTrimSize,
                UpTrimSize + DownTrimSize, HeightUp - HeightDown);

            if (notchUp > 0)
            {
                // The trimmed top end becomes a thin virtual tube of radius 0.1. It keeps the end
                // connected in the model without a full-size body.
                var objUp = GetVerticalPartModelObject(0.1,
                    HeightUp - notchUp, HeightUp,
                    virtualPart: true);
                modelObjects.Add(objUp);
            }

            // The full-radius body spans only the untrimmed middle, between the two notches.
            var baseObject = GetVerticalPartModelObject(baseRadius,
                HeightDown + notchDown, HeightUp - notchUp);
            modelObjects.Add(baseObject);

            // Objects are listed top notch, then body, then bottom notch. Either notch is left out
            // when its length is not positive.
            if (notchDown > 0)
            {
                var objDwn = GetVerticalPartModelObject(0.1,
                    HeightDown, HeightDown + notchDown,
                    virtualPart: true);
                modelObjects.Add(objDwn);
            }

            return modelObjects;
        }

        private TubeModel GetVerticalPartModelObject(double radius, double downHeight, double upHeight,
            bool virtualPart = false)
        {
            var renderManager = new TubeModelDwgViewCreator();
            // Each model object gets its own view creator loaded with the pipe data for the
            // current DbId.
            renderManager.SetPipeData(PipeProjectDatabase.DbPipe.GetPipe(DbId));
            var modelObject = new TubeModel(AcId, renderManager, PipeDb.DbId)
            {
                Virtual = virtualPart
            };

            // A single circular cross-section is swept between the two axis points added below, at
            // x = 0 and y = 0.
            var graficPart = new SectionTraceViewPart(true, 0, 0, 0)
            {
                SectionItem = new CircleSectionItem(radius, 0, 0),
                UseConnectorHeight = false
            };

            modelObject.ViewParts.Add(graficPart);
            modelObject.AddPoint(new Point3d(0, 0, downHeight));
            modelObject.AddPoint(new Point3d(0, 0, upHeight));
            // Insulation is flagged from the effective thickness, not from InsulationPresence. A
            // structure-insulated pipe whose record gives a positive thickness is therefore
            // flagged too.
            modelObject.HasInsulation = InsulationThickness > 0;
            modelObject.InsulationDbId = InsulationId;
            // Gives the model object a properties wrapper around this segment.
            modelObject.PropertiesObject = new TbVerticalPipePartExProperties(this);

            return modelObject;
        }

        /// <summary>
        /// The outer diameter plus the insulation on both sides: 57 with 30 mm insulation gives
        /// 117. The diameter counts as 0 when no record resolves.
        /// </summary>
        public double DiameterWithInsulation => (PipeDb?.OutDiameter ?? 0) + 2 * InsulationThickness;

        #region Операции обрезки (удаления интервала) типа ОО 0.5

        [UgoProperty]
        public double UpTrimSize { get; set; }

        [UgoProperty]
        public double DownTrimSize { get; set; }

        public void ResetGapSegments()
        {
            // Returns early when nothing is trimmed, so an untrimmed segment is not marked
            // modified.
            if (UpTrimSize == 0.0 && DownTrimSize == 0.0)
                return;

            UpTrimSize = 0.0;
            DownTrimSize = 0.0;
            base.Modify();
        }

        public void SetGap(Point3d basePoint, Point3d endPoint, double gapSize)
        {
            // The base point must lie within 0.01 of the top axis point. The size must also differ
            // by more than 0.00001, so repeating the same gap does not call Modify again.
            if ((basePoint - new Point3d(0, 0, HeightUp)).Length() < 0.01
                && !UpTrimSize.EqualsWithEpsilon(gapSize, 0.00001))
            {
                UpTrimSize = gapSize;
                base.Modify();
            }

            // Checked on its own rather than as an else branch, so a zero-height segment whose
            // ends coincide gets both trims set.
            if ((basePoint - new Point3d(0, 0, HeightDown)).Length() < 0.01
                && !DownTrimSize.EqualsWithEpsilon(gapSize, 0.00001))
            {
                DownTrimSize = gapSize;
                base.Modify();
            }
        }

        #endregion

        #region IEquatable<ITbTraceThread> Members

        public bool Equals(ITbTraceThread other)
        {
            if (other == null)
                return false;

            // Two segments count as equal when their system, pipe record, insulation record and
            // insulation thickness (within 0.00001) match. Heights, length and trims are not
            // compared.
            return SystemId == other.SystemId
                && DbId == other.DbId
                && InsulationId == other.InsulationId
                && InsulationThickness.EqualsWithEpsilon(other.InsulationThickness, 0.00001);
        }

        #endregion
    }
}
