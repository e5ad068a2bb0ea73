/*
 * Holds the settings for calculating the SCS model and exposes each one as a property whose order,
 * label, category, conditional visibility and editor are declared through attributes. Most
 * properties are thin pass-throughs. Some store into the private ScsValueSettings instance, some
 * into static members of other types, the canal fill limits into the GroomingSettingsStorage
 * singleton, and the cross-product ones into an ICrossProductSettingsService resolved on first
 * use. The constructor creates one net from the supplied factory, and ResetPanels builds the four
 * panel objects on that net; Initialize and SetDefault both call it. The id and name properties
 * without attributes act on whichever panel objects are current, so a later ResetPanels replaces
 * what they read and write.
 */
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.Settings;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE.GUI;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.Enums;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.SCS.Localization;
using static Prisarix.SCS.Module.PropertyVisible.PropertyVisible;
using Prisarix.SCS.TraceModule;
using Prisarix.Studio.Attributes;
using Prisarix.Utils;

namespace Prisarix.SCS.Module
{
    /// <summary>
    /// Сервис, управляющий настройками расчета принципиально-структурной модели СКС
    /// </summary>
    [Component]
    public sealed class ScsValueSettingService : CwComponent, IScsValueSettingService
    {
        #region Поля

        /// <summary>
        /// Локальные настройки
        /// </summary>
        private readonly ScsValueSettings _scsValueSettings;

        /// <summary>
        /// Net created once in the constructor. Every panel object built by ResetPanels is
        /// constructed on it, so the four panels of this service share this single net for their
        /// whole lifetime.
        /// </summary>
        private readonly IAcadNet _settingsNet;
        /// <summary>
        /// Cache for the cross-product settings service. It stays null until the
        /// CrossProductSettingsService property is first read, which fills it.
        /// </summary>
        private ICrossProductSettingsService _crossProductSettings;

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>
        public ScsValueSettingService(IAcadNetFactory netFactory)
        {
            // Checked before NewNet is called, so a null factory is rejected here rather than
            // failing while the net is being created.
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            // The net must exist before Initialize or SetDefault run, because ResetPanels passes
            // it to every panel constructor.
            _settingsNet = netFactory.NewNet();
            // Starts with whatever values ScsValueSettings gives itself. Initialize does not
            // overwrite the length, order or flag values; only SetDefault assigns them.
            _scsValueSettings = new ScsValueSettings();
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Not kept in _scsValueSettings: both accessors go straight to ScsAutoTracer, so the value
        /// is shared with that type and is not affected by ResetPanels. ReserveForEstMethod below
        /// is shown or hidden by the TraceRoutingMethodIsEstimation filter.
        /// </summary>
        [PropertyOrder(106)]
        [ColumnInfo(Name = "TraceRoutingMethod")]
        [Property(Text = WireCommonLocalizationDictionary.МетодЗадачиТрассы, Description = WireCommonLocalizationDictionary.МетодКоторыйИспользованПриПостроенииТрассыКабеля,
            Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public TraceRoutingMethodEnum TraceRoutingMethod
        {
            get { return ScsAutoTracer.TraceRoutingMethod; }
            set { ScsAutoTracer.TraceRoutingMethod = value; }
        }

        /// <summary>
        /// Pass-through to _scsValueSettings with no range check; any double, including a negative
        /// one, is stored as given. SetDefault assigns 10.
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = ScsCoreLocalizationDictionary.ЗапаснаяДлинаКабеля__, Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public double LengthSafeCoef
        {
            get { return _scsValueSettings.LengthSafeCoef; }
            set { _scsValueSettings.LengthSafeCoef = value; }
        }

        /// <summary>
        /// Stored unchanged in _scsValueSettings; SetDefault assigns 10, against 4 for AddLengthPan
        /// and 1 for AddLengthPort.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = ScsCoreLocalizationDictionary.ДобавочнаяДлинаМаг_Кабеля_М, Description = ScsCoreLocalizationDictionary.ДобавочнаяДлинаМагистральногоКабеля_М,
            Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public double AddLengthPtoP
        {
            get { return _scsValueSettings.AddLengthPtoP; }
            set { _scsValueSettings.AddLengthPtoP = value; }
        }

        [PropertyOrder(102)]
        [Property(Text = ScsCoreLocalizationDictionary.ДобавочнаяДлинаГор_Кабеля_панель__М, Description = ScsCoreLocalizationDictionary.ДобавочнаяДлинаГоризонтальногоКабеля_панель__М,
            Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public double AddLengthPan
        {
            get { return _scsValueSettings.AddLengthPan; }
            set { _scsValueSettings.AddLengthPan = value; }
        }

        [PropertyOrder(103)]
        [Property(Text = ScsCoreLocalizationDictionary.ДобавочнаяДлинаГор_Кабеля_порт__М, Description = ScsCoreLocalizationDictionary.ДобавочнаяДлинаГоризонтальногоКабеля_порт__М,
            Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public double AddLengthPort
        {
            get { return _scsValueSettings.AddLengthPort; }
            set { _scsValueSettings.AddLengthPort = value; }
        }

        /// <summary>
        /// No check ties this value to MinHorizontalLength; the two are stored independently.
        /// SetDefault assigns 90.0 and 15 respectively.
        /// </summary>
        [PropertyOrder(104)]
        [Property(Text = ScsCoreLocalizationDictionary.МаксимальнаяДлинаГор_Кабеля_М, Description = ScsCoreLocalizationDictionary.МаксимальнаяДлинаГорирознтальногоКабеля_М,
            Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public double MaxCuprumLength
        {
            get { return _scsValueSettings.MaxCuprumLength; }
            set { _scsValueSettings.MaxCuprumLength = value; }
        }

        [PropertyOrder(105)]
        [Property(Text = ScsCoreLocalizationDictionary.МинимальнаяДлинаГор_Кабеля_М, Description = ScsCoreLocalizationDictionary.МинимальнаяДлинаГоризонтальногоКабеля_М,
            Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public double MinHorizontalLength
        {
            get { return _scsValueSettings.MinHorizontalLength; }
            set { _scsValueSettings.MinHorizontalLength = value; }
        }

        /// <summary>
        /// Visibility depends on the TraceRoutingMethodIsEstimation filter, but the value is stored
        /// and read whatever routing method is selected. SetDefault assigns 20.
        /// </summary>
        [PropertyOrder(107)]
        [DynamicPropertyFilter(typeof(TraceRoutingMethodIsEstimation))]
        [Property(Text = ScsCoreLocalizationDictionary.ЗапасДляОценочногоМетода__,
            Description = ScsCoreLocalizationDictionary.КомпенсируетСложностьМаршрута_НаКоторомТрассаМожетВдольОтрезкаОднойОсиПроходитьНесколькоРаз_РекомендуемоеЗначение20_,
            Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public double ReserveForEstMethod
        {
            get { return _scsValueSettings.ReserveForEstMethod; }
            set { _scsValueSettings.ReserveForEstMethod = value; }
        }

        [PropertyOrder(108)]
        [Property(Text = ScsCoreLocalizationDictionary.АвтоматическийПодсчетПатчКордов, Category = WireCommonLocalizationDictionary.ENTITYDATA)]
        public bool DoPatchCordAutoCollecting
        {
            get { return _scsValueSettings.DoPatchCordAutoCollecting; }
            set { _scsValueSettings.DoPatchCordAutoCollecting = value; }
        }

        /// <summary>
        /// Each get and set looks the canal type up again in the GroomingSettingsStorage singleton,
        /// so the value lives there and not in this service. It is therefore shared with every
        /// other user of that storage and survives ResetPanels. Initialize and SetDefault both
        /// assign 40.0.
        /// </summary>
        [PropertyOrder(301)]
        [Property(Text = WireCommonLocalizationDictionary.МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_КАНАЛА, Description = WireCommonLocalizationDictionary.МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_КАНАЛА,
            Category = WireCommonLocalizationDictionary.CommonSettings)]
        public double MaxCanalFill
        {
            get { return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.NetworkCanal).MaxFill; }
            set { GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.NetworkCanal).MaxFill = value; }
        }

        /// <summary>
        /// Same lookup pattern as MaxCanalFill, but keyed by GutterCanal; the default written by
        /// Initialize and SetDefault is 50.0.
        /// </summary>
        [PropertyOrder(302)]
        [Property(Text = WireCommonLocalizationDictionary.МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_ЖЕЛОБА, Description = WireCommonLocalizationDictionary.МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_ЖЕЛОБА,
            Category = WireCommonLocalizationDictionary.CommonSettings)]
        public double MaxGutterFill
        {
            get { return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GutterCanal).MaxFill; }
            set { GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GutterCanal).MaxFill = value; }
        }

        /// <summary>
        /// Keyed by TubeCanal in the same storage; the default is 50.0.
        /// </summary>
        [PropertyOrder(303)]
        [Property(Text = WireCommonLocalizationDictionary.МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_ТРУБЫ, Description = WireCommonLocalizationDictionary.МАКСИМАЛЬНОЕ_ЗАПОЛНЕНИЕ_ТРУБЫ,
            Category = WireCommonLocalizationDictionary.CommonSettings)]
        public double MaxTubeFill
        {
            get { return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TubeCanal).MaxFill; }
            set { GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TubeCanal).MaxFill = value; }
        }

        /// <summary>
        /// SetDefault assigns ByCoordinatesAndView.
        /// </summary>
        [PropertyOrder(200)]
        [Property(Text = ScsCoreLocalizationDictionary.НумерацияТелекоммуникационныхРозеток, Category = CadToolwareLocalizationDictionary.Common)]
        public NumWpAlgorithms NumWpAlgorithm
        {
            get { return _scsValueSettings.NumWpAlgorithm; }
            set { _scsValueSettings.NumWpAlgorithm = value; }
        }

        /// <summary>
        /// SetDefault assigns ToOrNew; DistributeByLevel defaults to false alongside it.
        /// </summary>
        [PropertyOrder(300)]
        [Property(Text = ObjectLibScsLocalizationDictionary.МетодГруппыПодключенийВ, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        public AttachToPanelType AttachMethod
        {
            get { return _scsValueSettings.AttachMethod; }
            set { _scsValueSettings.AttachMethod = value; }
        }

        [PropertyOrder(301)]
        [Property(Text = ObjectLibScsLocalizationDictionary.РаспределятьГруппыПодключенийПоЭтажам, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        public bool DistributeByLevel
        {
            get { return _scsValueSettings.DistributeByLevel; }
            set { _scsValueSettings.DistributeByLevel = value; }
        }

        /// <summary>
        /// The value is edited through UgoPropertyObjectNotFilteredEditor. The object itself is
        /// replaced by ResetPanels, so references held elsewhere to an earlier panel no longer
        /// match this property.
        /// </summary>
        [PropertyOrder(302)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПанельПодключенияТелекоммуникационныхРозеток, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
        public ScsSwitchUtpPanel Panel
        {
            get { return _scsValueSettings.Panel; }
            set { _scsValueSettings.Panel = value; }
        }

        /// <summary>
        /// Carries no grid attributes and works directly on the current Panel object, so its value
        /// follows whichever panel ResetPanels last installed.
        /// </summary>
        public int PanelId
        {
            get { return Panel.DbId; }
            set
            {
                // DbId is written twice, first with -1 and then with the requested id, so the
                // panel's setter always runs with -1 before receiving the new value, even when
                // that value equals the old one.
                Panel.DbId = -1;
                Panel.DbId = value;
            }
        }

        [PropertyOrder(302)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПорядокПодключенияПанели, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        public ScsGroupPanelOrder PanelOrder
        {
            get { return _scsValueSettings.PanelOrder; }
            set { _scsValueSettings.PanelOrder = value; }
        }

        /// <summary>
        /// Shown through the ScsValueSettingServiceHasPhoneCross filter. The object is kept and
        /// reset regardless of HasPhoneCross.
        /// </summary>
        [PropertyOrder(304)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПанельДляТелефонныхРозеток, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasPhoneCross))]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
        public ScsSwitchUtpPanel PhonePanel
        {
            get { return _scsValueSettings.PhonePanel; }
            set { _scsValueSettings.PhonePanel = value; }
        }

        /// <summary>
        /// Same two-step write as PanelId, applied to PhonePanel: -1 first, then the requested id.
        /// </summary>
        public int PhoneId
        {
            get { return PhonePanel.DbId; }
            set
            {
                PhonePanel.DbId = -1;
                PhonePanel.DbId = value;
            }
        }

        #region Телефонные розетки

        /// <summary>
        /// The phone panel and PhoneOrder declare the filter named after this flag; the flag itself
        /// only stores a bool. SetDefault assigns false.
        /// </summary>
        [PropertyOrder(303)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПодключатьТелефонныеРозетки, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        public bool HasPhoneCross
        {
            get { return _scsValueSettings.HasPhoneCross; }
            set { _scsValueSettings.HasPhoneCross = value; }
        }

        [PropertyOrder(305)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПорядокПодключенияЛитераторасимвол, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasPhoneCross))]
        public ScsGroupPanelOrder PhoneOrder
        {
            get { return _scsValueSettings.PhoneOrder; }
            set { _scsValueSettings.PhoneOrder = value; }
        }

        #endregion

        #region Коммутацию

        /// <summary>
        /// Its visibility filter is named after the second-view flag, and HasSecondView's filter is
        /// named after this one. The setters do not change each other's flag, so both can be true
        /// if assigned directly. SetDefault sets both to false.
        /// </summary>
        [PropertyOrder(306)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПодключатьСКоммутацией, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasNotSecondView))]
        public bool HasCommutation
        {
            get { return _scsValueSettings.HasCommutation; }
            set { _scsValueSettings.HasCommutation = value; }
        }


        [PropertyOrder(307)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПанельДляКоммуникаций, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasNotSecondViewAndHasCommutation))]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
        public ScsCommutatorPanel CommutationPanel
        {
            get { return _scsValueSettings.CommutationPanel; }
            set { _scsValueSettings.CommutationPanel = value; }
        }

        public int CommutationId
        {
            get { return CommutationPanel.DbId; }
            set
            {
                // Same -1-then-id sequence as PanelId. Here Db is also read between the two
                // writes, as the note beside that line explains.
                CommutationPanel.DbId = -1;
                var bd = CommutationPanel.Db; // Потому что в DbId первую строку вырезали
                CommutationPanel.DbId = value;
            }
        }

        /// <summary>
        /// The identifier starts with a Cyrillic letter, so it must be referenced exactly as
        /// written, as SetDefault does. SetDefault assigns NumberTLetter.
        /// </summary>
        [PropertyOrder(308)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПорядокПодключенияЛитераТорасимвол, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasNotSecondViewAndHasCommutation))]
        public ScsGroupPanelOrder СommutationOrder
        {
            get { return _scsValueSettings.СommutationOrder; }
            set { _scsValueSettings.СommutationOrder = value; }
        }

        #endregion


        #region Второй вид

        /// <summary>
        /// SetDefault assigns false. Its panel and order members are filtered on this flag being
        /// set and HasCommutation being clear.
        /// </summary>
        [PropertyOrder(309)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПодключатьСВторогоВида, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasNotCommutation))]
        public bool HasSecondView
        {
            get { return _scsValueSettings.HasSecondView; }
            set { _scsValueSettings.HasSecondView = value; }
        }

        [PropertyOrder(310)]
        [Property(Text = ObjectLibScsLocalizationDictionary.Видеокоммуникации, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasSecondViewAndHasNotCommutation))]
        [Editor(typeof(UgoPropertyObjectNotFilteredEditor), typeof(UITypeEditor))]
        public ScsSwitchUtpPanel SecondViewPanel
        {
            get { return _scsValueSettings.SecondViewPanel; }
            set { _scsValueSettings.SecondViewPanel = value; }
        }

        /// <summary>
        /// Mirrors CommutationId for SecondViewPanel, including the read of Db between writing -1
        /// and writing the new id.
        /// </summary>
        public int SecondPanelId
        {
            get { return SecondViewPanel.DbId; }
            set
            {
                SecondViewPanel.DbId = -1;
                var bd = SecondViewPanel.Db; // Потому что в DbId первую строку вырезали
                SecondViewPanel.DbId = value;
            }
        }

        /// <summary>
        /// SetDefault gives this the same NumberTLetter order it gives СommutationOrder.
        /// </summary>
        [PropertyOrder(311)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПорядокПодключенияВторогоВида, Category = ScsCoreLocalizationDictionary.ГруппыПодключений)]
        [DynamicPropertyFilter(typeof(ScsValueSettingServiceHasSecondViewAndHasNotCommutation))]
        public ScsGroupPanelOrder SecondViewOrder
        {
            get { return _scsValueSettings.SecondViewOrder; }
            set { _scsValueSettings.SecondViewOrder = value; }
        }

        #endregion

        /// <summary>
        /// Like the id properties, these four name properties carry no grid attributes and read or
        /// write DescriptionName on the current panel object. A name set before ResetPanels is lost
        /// with the replaced object.
        /// </summary>
        public string PanelName
        {
            get { return Panel.DescriptionName; }
            set { Panel.DescriptionName = value; }
        }

        public string PhoneName
        {
            get { return PhonePanel.DescriptionName; }
            set { PhonePanel.DescriptionName = value; }
        }

        public string CommutationName
        {
            get { return CommutationPanel.DescriptionName; }
            set { CommutationPanel.DescriptionName = value; }
        }

        public string SecondViewName
        {
            get { return SecondViewPanel.DescriptionName; }
            set { SecondViewPanel.DescriptionName = value; }
        }
        
        /// <summary>
        /// Stored in _scsValueSettings with no default from SetDefault or Initialize, so it keeps
        /// whatever value ScsValueSettings starts with or was last given.
        /// </summary>
        [PropertyOrder(300)]
        [Property(Text = WireCommonLocalizationDictionary.РекомендуемаяПлощадьНаРабочееМесто, Description = WireCommonLocalizationDictionary.РекомендуемаяПлощадьНаРабочееМесто_Описание, Category = WireCommonLocalizationDictionary.EquipmentPlacing)]
        public double SquarePerWp
        {
            get { return _scsValueSettings.SquarePerWp; }
            set { _scsValueSettings.SquarePerWp = value; }
        }

        /// <summary>
        /// Also untouched by SetDefault; it is held only in _scsValueSettings.
        /// </summary>
        [PropertyOrder(301)]
        [Property(Text = ScsCoreLocalizationDictionary.СмещениеВыноскиРМ_Мм, Category = WireCommonLocalizationDictionary.EquipmentPlacing)]
        public double WpNoteShift
        {
            get { return _scsValueSettings.WpNoteShift; }
            set { _scsValueSettings.WpNoteShift = value; }
        }

        /// <summary>
        /// Backed by ScsWorkPlace.IsAutoRotateByProject rather than _scsValueSettings, so changing
        /// it affects every user of that member. SetDefault assigns true.
        /// </summary>
        [PropertyOrder(302)]
        [Property(Text = ScsCoreLocalizationDictionary.АвтоориентацияРМ, Category = WireCommonLocalizationDictionary.EquipmentPlacing)]
        public bool IsAutoRotateWp
        {
            get { return ScsWorkPlace.IsAutoRotateByProject; }
            set { ScsWorkPlace.IsAutoRotateByProject = value; }
        }

        /// <summary>
        /// Единица измерения кабельного изделия в диалоговом окне
        /// </summary>
        [PropertyOrder(401)]
        [Property(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияРабочихМест, Category = PlatformLocalizationDictionary.Units)]
        public CableMeasureUnit InfoMeasureUnit
        {
            // Stored on ScsCord, not in this service; SetDefault assigns Meter.
            get { return ScsCord.MeasureUnit; }
            set { ScsCord.MeasureUnit = value; }
        }

        /// <summary>
        /// Единица измерений для кабельных каналов
        /// </summary>
        [PropertyOrder(402)]
        [Property(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияКабельныхКаналов, Category = PlatformLocalizationDictionary.Units)]
        public CanalMeasureUnit CableCanalMeasureUnit
        {
            // Cable canals and corrugated canals each keep their own unit on separate types.
            // SetDefault sets both to Position.
            get { return SpecCableCanalRefToDb.CableMeasureUnit; }
            set { SpecCableCanalRefToDb.CableMeasureUnit = value; }
        }

        /// <summary>
        /// Единица измерений для гофроканала
        /// </summary>
        [PropertyOrder(402)]
        [Property(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияГофроканала, Category = PlatformLocalizationDictionary.Units)]
        public CanalMeasureUnit GutterMeasureUnit
        {
            get { return SpecGutterCanalRefToDb.GutterMeasureUnit; }
            set { SpecGutterCanalRefToDb.GutterMeasureUnit = value; }
        }

        /// <summary>
        /// Условное обозначение горизонтальной панелей
        /// </summary>
        [PropertyOrder(301)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПанельХОВОВЫ, Category = ScsCoreLocalizationDictionary.УсловныеОбозначенияНазначенияПатчПанелей)]
        public string HorizontalCrossMrk
        {
            // Accessed through the ScsSwitchUtpPanel type name, so this is a static member shared
            // by every panel instance, including those created by ResetPanels. Neither SetDefault
            // nor Initialize resets any of the five marks.
            get { return ScsSwitchUtpPanel.HorizontalCrossMrk; }
            set { ScsSwitchUtpPanel.HorizontalCrossMrk = value; }
        }

        /// <summary>
        /// Условное обозначение линейной панели
        /// </summary>
        [PropertyOrder(302)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПанельЛИНИЯ, Category = ScsCoreLocalizationDictionary.УсловныеОбозначенияНазначенияПатчПанелей)]
        public string IntermediateCrossMrk
        {
            get { return ScsSwitchUtpPanel.IntermediateCrossMrk; }
            set { ScsSwitchUtpPanel.IntermediateCrossMrk = value; }
        }

        /// <summary>
        /// Условное обозначение магистральной панели
        /// </summary>
        [PropertyOrder(303)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ПанельГГЯ, Category = ScsCoreLocalizationDictionary.УсловныеОбозначенияНазначенияПатчПанелей)]
        public string MainCrossMrk
        {
            get { return ScsSwitchUtpPanel.MainCrossMrk; }
            set { ScsSwitchUtpPanel.MainCrossMrk = value; }
        }

        /// <summary>
        /// Условное обозначение для телефонных панелей
        /// </summary>
        [PropertyOrder(304)]
        [Property(Text = ObjectLibScsLocalizationDictionary.ТелефонныёПанельТИШИНА, Category = ScsCoreLocalizationDictionary.УсловныеОбозначенияНазначенияПатчПанелей)]
        public string PhoneCrossMrk
        {
            get { return ScsSwitchUtpPanel.PhoneCrossMrk; }
            set { ScsSwitchUtpPanel.PhoneCrossMrk = value; }
        }

        /// <summary>
        /// Условное обозначение для панелей второго вида
        /// </summary>
        [PropertyOrder(305)]
        [Property(Text = ObjectLibScsLocalizationDictionary.Видеокоммуникации, Category = ScsCoreLocalizationDictionary.УсловныеОбозначенияНазначенияПатчПанелей)]
        public string SecondViewCrossMrk
        {
            get { return ScsSwitchUtpPanel.SecondViewCrossMrk; }
            set { ScsSwitchUtpPanel.SecondViewCrossMrk = value; }
        }

        /// <summary>
        /// The first access resolves the service from CwPlatform and stores it in
        /// _crossProductSettings through ??=. Every later access reuses the cached instance, so all
        /// properties below act on one service object.
        /// </summary>
        private ICrossProductSettingsService CrossProductSettingsService =>
            _crossProductSettings ??= CwPlatform.ResolveNotNull<ICrossProductSettingsService>();


        /// <summary>
        /// Способ группировки при вычислении линии-носителя для выносок
        /// </summary>
        [PropertyOrder(500)]
        [Property(Text = PlatformLocalizationDictionary.СпособВыбораСлоевЛинийНосителей, Category = KitLocalizationDictionary.SaveOrLoadModel, Description = PlatformLocalizationDictionary.СпособВыбораСлоевЛинийНосителейОписание)]
        public NoteLayerRule DefaultNoteLayerRule
        {
            get { return CrossProductSettingsService.DefaultNoteLayerRule; }
            set { CrossProductSettingsService.DefaultNoteLayerRule = value; }
        }
        
        /// <summary>
        /// The three collaboration server properties carry Serialize. Their setters turn null into
        /// string.Empty, so the service never receives null from them.
        /// </summary>
        [Serialize]
        [PropertyOrder(1000)]
        [Property(Category = CaeProjectLocalizationDictionary.EvosCollaborationServerSettings, Text = CaeProjectLocalizationDictionary.EvosCollaborationServerSettingsEvosCollaborationServerAddress)]
        public string CollaborationServerAddress
        {
            get => CrossProductSettingsService.EvosCollaborationServerUrl;
            set => CrossProductSettingsService.EvosCollaborationServerUrl = value ?? string.Empty;
        }

        /// <summary>
        /// Edited through ServerStatusView instead of a plain text field; the value stored is still
        /// just the string.
        /// </summary>
        [Serialize]
        [PropertyOrder(1100)]
        [Property(Category = CaeProjectLocalizationDictionary.EvosCollaborationServerSettings, Text = CaeProjectLocalizationDictionary.EvosCollaborationServerSettingsProject, EditorType = typeof(ServerStatusView))]
        public string CollaborationServerProject
        {
            get => CrossProductSettingsService.EvosCollaborationServerProject;
            set => CrossProductSettingsService.EvosCollaborationServerProject = value ?? string.Empty;
        }

        [Serialize]
        [PropertyOrder(1110)]
        [Property(Category = CaeProjectLocalizationDictionary.EvosCollaborationServerSettings, Text = CaeProjectLocalizationDictionary.EvosCollaborationServerSettingsEvosCollaborationServerBranch)]
        public string CollaborationServerBranch
        {
            get => CrossProductSettingsService.EvosCollaborationServerBranch;
            set => CrossProductSettingsService.EvosCollaborationServerBranch = value ?? string.Empty;
        }

        [PropertyOrder(1200)]
        [Property(Category = CaeModelLocalizationDictionary.FamilyConstructor, Text = CaeProjectLocalizationDictionary.OpeningSizeLimitOfAbbreviated, Description = CaeProjectLocalizationDictionary.OpeningSizeLimitOfAbbreviatedDescription)]
        public double OpeningSizeLimitOfAbbreviatedMarking
        {
            get => CrossProductSettingsService.OpeningSizeLimitOfAbbreviatedMarking;
            // Negative input is clamped: a value that Less reports as below 0 with tolerance 1e-5
            // is stored as 0. For example, -3 is stored as 0, while 12.5 is passed on unchanged.
            set => CrossProductSettingsService.OpeningSizeLimitOfAbbreviatedMarking = value.Less(0, 1e-5) ? 0 : value;
        }
        
        [PropertyOrder(1300)]
        [Property(Category = CaeProjectLocalizationDictionary.ProjectMarming, Text = CaeProjectLocalizationDictionary.MaxWallDistanceForWallAutoRotationMm, Description = CaeProjectLocalizationDictionary.MaxWallDistanceForWallAutoRotationMmDescription)]
        public double AutoRotateMaxWallDistanceMm
        {
            get => CrossProductSettingsService.AutoRotateMaxWallDistanceMm;
            // Unlike OpeningSizeLimitOfAbbreviatedMarking, this value is passed on without
            // clamping, so negative distances reach the service as given.
            set => CrossProductSettingsService.AutoRotateMaxWallDistanceMm = value;
        }
        #endregion

        #region Методы

        /// <summary>
        /// Инициализировать настройки
        /// </summary>
        public override void Initialize()
        {
            // Panels are rebuilt first so that fresh panel objects bound to _settingsNet exist
            // before anything else runs. Only the canal fill limits and cable restrictions are set
            // after that; the rest of _scsValueSettings keeps its constructor values.
            ResetPanels();
            
            MaxCanalFill = 40.0;
            MaxGutterFill = 50.0;
            MaxTubeFill = 50.0;

            // Each of the three canal types gets the Normal restriction through its own storage
            // entry. SetDefault does not touch these restrictions, so they are only set here.
            GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.TubeCanal).RestrictCablesType = ScsRestrictionCablesInCanalEnum.Normal;
            GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.GutterCanal).RestrictCablesType = ScsRestrictionCablesInCanalEnum.Normal;
            GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.NetworkCanal).RestrictCablesType = ScsRestrictionCablesInCanalEnum.Normal;
        }

        /// <summary>
        /// Установить настройки по умолчанию
        /// </summary>
        public void SetDefault()
        {
            // Writes the defaults through the public properties, so each value lands in its own
            // backing store: _scsValueSettings, the grooming storage or a static member. Marks,
            // SquarePerWp, WpNoteShift, the cable restrictions and every cross-product setting are
            // left untouched.
            ReserveForEstMethod = 20;
            LengthSafeCoef = 10;
            AddLengthPtoP = 10;
            AddLengthPan = 4;
            AddLengthPort = 1;
            MaxCuprumLength = 90.0;
            MinHorizontalLength = 15;
            MaxCanalFill = 40.0;
            MaxGutterFill = 50.0;
            MaxTubeFill = 50.0;
            NumWpAlgorithm = NumWpAlgorithms.ByCoordinatesAndView;
            AttachMethod = AttachToPanelType.ToOrNew;
            DistributeByLevel = false;
            PanelOrder = ScsGroupPanelOrder.LetterNumber;
            HasPhoneCross = false;
            PhoneOrder = ScsGroupPanelOrder.NumberLetter;
            HasCommutation = false;
            СommutationOrder = ScsGroupPanelOrder.NumberTLetter;
            HasSecondView = false;
            SecondViewOrder = ScsGroupPanelOrder.NumberTLetter;
            InfoMeasureUnit = CableMeasureUnit.Meter;
            CableCanalMeasureUnit = CanalMeasureUnit.Position;
            GutterMeasureUnit = CanalMeasureUnit.Position;
            TraceRoutingMethod = TraceRoutingMethodEnum.FewPaths;
            ReserveForEstMethod = 20;
            IsAutoRotateWp = true;
            DoPatchCordAutoCollecting = true;
            // Runs last, so any panel ids or names set earlier are discarded together with the
            // replaced panel objects.
            ResetPanels();
        }

        /// <summary>
        /// Replaces all four panel references with new objects built on the shared _settingsNet:
        /// three ScsSwitchUtpPanel instances and one ScsCommutatorPanel. The id and name properties
        /// then act on these new objects.
        /// </summary>
        private void ResetPanels()
        {
            Panel = new ScsSwitchUtpPanel(_settingsNet);
            PhonePanel = new ScsSwitchUtpPanel(_settingsNet);
            CommutationPanel = new ScsCommutatorPanel(_settingsNet);
            SecondViewPanel = new ScsSwitchUtpPanel(_settingsNet);
        }

        #endregion
    }
}
