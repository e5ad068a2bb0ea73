using System.IO;
using System.Xml.Serialization;
using Prisarix.Acad.Interop.Enum;
using Prisarix.CAE;
using Prisarix.ObjectLib.SCS.Enums;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Attributes;
using Prisarix.Utils;
using Prisarix.SCS.AddIn;
using Prisarix.SCS.AddIn.Localization;
namespace Prisarix.SCS
{
    /// <summary>
    /// Проект СКС
    /// </summary>
    [ProjectAttribute(
        Name = @"СКС",
        Text = PlatformLocalizationDictionary.СКС,
        Category = PlatformLocalizationDictionary.СКС,
        Description = ScsAddinLocalizationDictionary.ПроектПоСКС,
        Creator = typeof(ScsProjectCreator),
        Icon = Images.wsprj,
        IconSmall = Images.wsprj16
    )]
    [XmlInclude(typeof(ScsMarkPortConfiguration))]
    public sealed class ScsProject : CaeOpsScsProject
    {
        #region Fields

        /// <summary>
        /// Cached project file path; stays null until first assigned through PrjPath.
        /// </summary>
        private string _prjPath;
        private readonly IScsValueSettingService _scsValueSettingService;

        #endregion

        public ScsProject()
        {
            // Every setting property below delegates to this shared service, so the project holds
            // none of these values itself.
            _scsValueSettingService = CwPlatform.ResolveNotNull<IScsValueSettingService>();
        }

        #region CaeProject Members

        /// <summary>
        /// Not serialized with the project; it is set from where the project file is opened.
        /// </summary>
        [XmlIgnore]
        public string PrjPath
        {
            get { return _prjPath; }
            set
            {
                // The path is replaced only when it resolves to a different full path, so relative
                // and absolute spellings of the same file keep the first stored form.
                // Path.GetFullPath throws on a null or empty value once a path is already stored.
                if (_prjPath == null || Path.GetFullPath(_prjPath) != Path.GetFullPath(value))
                {
                    _prjPath = value;
                }
            }
        }

        /// <summary>
        /// Прокладка трасс
        /// </summary>
        public TraceRoutingMethodEnum TraceRoutingMethod
        {
            // Reads and writes go straight to the settings service, so two projects created in one
            // session share these values when the service resolves to one instance.
            get { return _scsValueSettingService.TraceRoutingMethod; }
            set { _scsValueSettingService.TraceRoutingMethod = value; }
        }
        
        /// <summary>
        /// Margin used with the estimation routing method; stored in the service as
        /// ReserveForEstMethod.
        /// </summary>
        public double ReserveForTraceRouteMethod
        {
            get { return _scsValueSettingService.ReserveForEstMethod; }
            set { _scsValueSettingService.ReserveForEstMethod = value; }
        }
        
        /// <summary>
        /// When enabled, patch cords are meant to be collected automatically into the bill of
        /// materials.
        /// </summary>
        public bool DoPatchCordAutoCollecting
        {
            get { return _scsValueSettingService.DoPatchCordAutoCollecting; }
            set { _scsValueSettingService.DoPatchCordAutoCollecting = value; }
        }

        /// <summary>
        /// Добавить к длине между точками, расстояние между коробками и розеткой, считать что расстояние между ними одинаковое
        /// </summary>
        public double AddLengthPtoP
        {
            get { return _scsValueSettingService.AddLengthPtoP; }
            set { _scsValueSettingService.AddLengthPtoP = value; }
        }

        /// <summary>
        /// Добавить к длине от рабочего места до настенного люка
        /// </summary>
        public double AddLengthPan
        {
            get { return _scsValueSettingService.AddLengthPan; }
            set { _scsValueSettingService.AddLengthPan = value; }
        }

        /// <summary>
        /// Добавить к длине повод от рабочего места до поэтажной коробки.
        /// </summary>
        public double AddLengthPort
        {
            get { return _scsValueSettingService.AddLengthPort; }
            set { _scsValueSettingService.AddLengthPort = value; }
        }

        /// <summary>
        /// Коэффициент запаса длины кабеля.
        /// </summary>
        public double LengthSafeCoef
        {
            get { return _scsValueSettingService.LengthSafeCoef; }
            set { _scsValueSettingService.LengthSafeCoef = value; }
        }

        /// <summary>
        /// Алгоритм нумерации рабочих мест.
        /// </summary>
        public NumWpAlgorithms NumWpAlgorithm
        {
            get { return _scsValueSettingService.NumWpAlgorithm; }
            set { _scsValueSettingService.NumWpAlgorithm = value; }
        }
        
        /// <summary>
        /// Length limit for copper cable runs, kept in the settings service.
        /// </summary>
        public double MaxCuprumLength
        {
            get { return _scsValueSettingService.MaxCuprumLength; }
            set { _scsValueSettingService.MaxCuprumLength = value; }
        }
        
        /// <summary>
        /// Lower bound for horizontal cable length, kept in the settings service.
        /// </summary>
        public double MinHorizontalLength
        {
            get { return _scsValueSettingService.MinHorizontalLength; }
            set { _scsValueSettingService.MinHorizontalLength = value; }
        }
        
        /// <summary>
        /// Коэффициент заполнения кабелеположителей внутри квартир\офисов
        /// </summary>
        public double MaxCanalFill
        {
            get { return _scsValueSettingService.MaxCanalFill; }
            set { _scsValueSettingService.MaxCanalFill = value; }
        }
        
        /// <summary>
        /// Коэффициент заполнения желобов
        /// </summary>
        public double MaxGutterFill
        {
            get { return _scsValueSettingService.MaxGutterFill; }
            set { _scsValueSettingService.MaxGutterFill = value; }
        }
        
        /// <summary>
        /// Fill factor for tubes, alongside the canal and gutter fill factors above.
        /// </summary>
        public double MaxTubeFill
        {
            get { return _scsValueSettingService.MaxTubeFill; }
            set { _scsValueSettingService.MaxTubeFill = value; }
        }

        /// <summary>
        /// Floor area allotted per workplace.
        /// </summary>
        public double SquarePerWp
        {
            get { return _scsValueSettingService.SquarePerWp; }
            set { _scsValueSettingService.SquarePerWp = value; }
        }
        
        /// <summary>
        /// Offset of the workplace note from its symbol.
        /// </summary>
        public double WpNoteShift
        {
            get { return _scsValueSettingService.WpNoteShift; }
            set { _scsValueSettingService.WpNoteShift = value; }
        }

        /// <summary>
        /// Поворачивать точки для проводки в верх\низ комнаты.
        /// </summary>
        public bool IsAutoRotateWp
        {
            get { return _scsValueSettingService.IsAutoRotateWp; }
            set { _scsValueSettingService.IsAutoRotateWp = value; }
        }
        
        /// <summary>
        /// Mark prefixes for each panel group: horizontal, intermediate, main, phone and
        /// second-view cross.
        /// </summary>
        public string HorizontalCrossMrk
        {
            get { return _scsValueSettingService.HorizontalCrossMrk; }
            set { _scsValueSettingService.HorizontalCrossMrk = value; }
        }

        public string IntermediateCrossMrk
        {
            get { return _scsValueSettingService.IntermediateCrossMrk; }
            set { _scsValueSettingService.IntermediateCrossMrk = value; }
        }
        
        public string MainCrossMrk
        {
            get { return _scsValueSettingService.MainCrossMrk; }
            set { _scsValueSettingService.MainCrossMrk = value; }
        }

        public string PhoneCrossMrk
        {
            get { return _scsValueSettingService.PhoneCrossMrk; }
            set { _scsValueSettingService.PhoneCrossMrk = value; }
        }

        public string SecondViewCrossMrk
        {
            get { return _scsValueSettingService.SecondViewCrossMrk; }
            set { _scsValueSettingService.SecondViewCrossMrk = value; }
        }

        /// <summary>
        /// ID группы щитов
        /// </summary>
        public int PanelId
        {
            get { return _scsValueSettingService.PanelId; }
            set { _scsValueSettingService.PanelId = value; }
        }

        /// <summary>
        /// Порядок сортировки таблиц щитов (по ID или по имени)
        /// </summary>
        public ScsGroupPanelOrder PanelOrder
        {
            get { return _scsValueSettingService.PanelOrder; }
            set { _scsValueSettingService.PanelOrder = value; }
        }

        /// <summary>
        /// Название группы щитов
        /// </summary>
        public string PanelName
        {
            get { return _scsValueSettingService.PanelName; }
            set { _scsValueSettingService.PanelName = value; }
        }

        /// <summary>
        /// Задействовать телефонную группу щитов
        /// </summary>
        public bool HasPhoneCross
        {
            get { return _scsValueSettingService.HasPhoneCross; }
            set { _scsValueSettingService.HasPhoneCross = value; }
        }

        /// <summary>
        /// ID телефонной группы щитов
        /// </summary>
        public int PhoneId
        {
            get { return _scsValueSettingService.PhoneId; }
            set { _scsValueSettingService.PhoneId = value; }
        }

        /// <summary>
        /// Порядок сортировки телефонной таблицы щитов (по ID или по имени)
        /// </summary>
        public ScsGroupPanelOrder PhoneOrder
        {
            get { return _scsValueSettingService.PhoneOrder; }
            set { _scsValueSettingService.PhoneOrder = value; }
        }

        /// <summary>
        /// Название телефонной группы щитов
        /// </summary>
        public string PhoneName
        {
            get { return _scsValueSettingService.PhoneName; }
            set { _scsValueSettingService.PhoneName = value; }
        }


        /// <summary>
        /// Признак задействования коммутаторной группы щитов
        /// </summary>
        public bool HasCommutation
        {
            get { return _scsValueSettingService.HasCommutation; }
            set { _scsValueSettingService.HasCommutation = value; }
        }

        /// <summary>
        /// ID коммутаторной группы щитов
        /// </summary>
        public int CommutationId
        {
            get { return _scsValueSettingService.CommutationId; }
            set { _scsValueSettingService.CommutationId = value; }
        }

        /// <summary>
        /// Порядок сортировки коммутаторной таблицы щитов (по ID или по имени)
        /// </summary>
        public ScsGroupPanelOrder СommutationOrder
        {
            // The property name begins with a Cyrillic letter, so code and serialized data must
            // spell it the same way.
            get { return _scsValueSettingService.СommutationOrder; }
            set { _scsValueSettingService.СommutationOrder = value; }
        }

        /// <summary>
        /// Название коммутаторной группы щитов
        /// </summary>
        public string CommutationName
        {
            get { return _scsValueSettingService.CommutationName; }
            set { _scsValueSettingService.CommutationName = value; }
        }

        /// <summary>
        /// Задействовать групоу щитов с объединением 2-х гнезд
        /// </summary>
        public bool HasSecondView
        {
            get { return _scsValueSettingService.HasSecondView; }
            set { _scsValueSettingService.HasSecondView = value; }
        }

        /// <summary>
        /// ID групоу щитов
        /// </summary>
        public int SecondPanelId
        {
            get { return _scsValueSettingService.SecondPanelId; }
            set { _scsValueSettingService.SecondPanelId = value; }
        }

        /// <summary>
        /// Порядок сортировки таблицы групоу щитов (по ID или по имени)
        /// </summary>
        public ScsGroupPanelOrder SecondViewOrder
        {
            get { return _scsValueSettingService.SecondViewOrder; }
            set { _scsValueSettingService.SecondViewOrder = value; }
        }

        /// <summary>
        /// Название группы щитов с объединением 2-х гнезд
        /// </summary>
        public string SecondViewName
        {
            get { return _scsValueSettingService.SecondViewName; }
            set { _scsValueSettingService.SecondViewName = value; }
        }

        /// <summary>
        /// Детализировать 2 группы щитов по этажам
        /// </summary>
        public bool DistributeByLevel
        {
            get { return _scsValueSettingService.DistributeByLevel; }
            set { _scsValueSettingService.DistributeByLevel = value; }
        }

        /// <summary>
        /// Метод подключения порта к щиту
        /// </summary>
        public AttachToPanelType AttachMethod
        {
            get { return _scsValueSettingService.AttachMethod; }
            set { _scsValueSettingService.AttachMethod = value; }
        }

        /// <summary>
        /// Единицы измерения для вывода информационного блока на чертеже
        /// </summary>
        public CableMeasureUnit MeasureUnit
        {
            // Exposed as MeasureUnit but stored in the service as InfoMeasureUnit.
            get { return _scsValueSettingService.InfoMeasureUnit; }
            set { _scsValueSettingService.InfoMeasureUnit = value; }
        }

        /// <summary>
        /// Единицы измерения кабельных каналов на вывод спецификации
        /// </summary>
        public CanalMeasureUnit CableCanalMeasureUnit
        {
            get { return _scsValueSettingService.CableCanalMeasureUnit; }
            set { _scsValueSettingService.CableCanalMeasureUnit = value; }
        }

        /// <summary>
        /// Единицы измерения желобов на вывод спецификации
        /// </summary>
        public CanalMeasureUnit GutterMeasureUnit
        {
            get { return _scsValueSettingService.GutterMeasureUnit; }
            set { _scsValueSettingService.GutterMeasureUnit = value; }
        }

        /// <summary>
        /// Правило слоя для выносок.
        /// </summary>
        public NoteLayerRule DefaultNoteLayerRule
        {
            get { return _scsValueSettingService.DefaultNoteLayerRule; }
            set { _scsValueSettingService.DefaultNoteLayerRule = value; }
        }

        /// <summary>
        /// Collaboration server settings, stored in the service like the rest.
        /// </summary>
        public string CollaborationServerAddress
        {
            get { return _scsValueSettingService.CollaborationServerAddress; }
            set { _scsValueSettingService.CollaborationServerAddress = value; }
        }

        public string CollaborationServerProject
        {
            get { return _scsValueSettingService.CollaborationServerProject; }
            set { _scsValueSettingService.CollaborationServerProject = value; }
        }

        /// <summary>
        /// Предельный раскрыв отверстия в стене, при котором возможно сокращение записи маркировки (м.)
        /// </summary>
        public double OpeningSizeLimitOfAbbreviatedMarking
        {
            get { return _scsValueSettingService.OpeningSizeLimitOfAbbreviatedMarking; }
            set { _scsValueSettingService.OpeningSizeLimitOfAbbreviatedMarking = value; }
        }
        /// <summary>
        /// Максимальное расстояние от стены для поворота порта/розетки/гнезда/ввода ВК (в мм)
        /// </summary>
        public double AutoRotateMaxWallDistanceMm
        {
            get { return _scsValueSettingService.AutoRotateMaxWallDistanceMm; }
            set { _scsValueSettingService.AutoRotateMaxWallDistanceMm = value; }
        }

        /// <summary>
        /// Flags stored on the project itself rather than in the service, marking one-time data
        /// conversions that have already run.
        /// </summary>
        public bool IsWorkPlacesConverted { get; set; }

        public bool IsCommutatorPanelsConverted { get; set; }
        #endregion

        /// <summary>
        /// Shows the localized project type name instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return ScsAddinLocalizationDictionary.ПроектСКС.GetLocalizedString();
        }
    }
}
