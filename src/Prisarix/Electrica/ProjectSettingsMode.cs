/*
 * Project-wide electrical calculation conditions, exposed as attributed properties with category,
 * text and order. Some properties only store a value. Others forward every write at once to shared
 * objects: the earthing service and short-circuit calculator resolved from CwPlatform, the
 * cross-product settings service, or static fields of VoltageData. The regional coefficient and
 * region name are derived from the chosen region table. OnLoad pushes the stored fields into those
 * shared objects again and restores defaults for zero phase-imbalance limits. It must run once the
 * fields hold the project's values, so that the services and VoltageData match them.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Utils;
using static Prisarix.CAE.Localization.CaeProjectLocalizationDictionary;
using System.Xml.Serialization;
using Prisarix.CAE;
using Prisarix.CAE.GUI;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Localization;
using static Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible.PropertyVisible;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;
using Prisarix.Acad;
using Prisarix.Acad.Settings;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Electrica.Calc.CalcChecks.Checks.PropertyVisible;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Условия Проекта
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class ProjectSettingsMode
    {
        /// <summary>
        /// Resolved when the object is constructed, unlike the two lazily resolved services below.
        /// The note-layer rule, collaboration server, marking width and auto-rotate properties keep
        /// no local copy and read and write straight through this service.
        /// </summary>
        private readonly ICrossProductSettingsService _crossProductSettings = CwPlatform.ResolveNotNull<ICrossProductSettingsService>();

        /// <summary>
        /// Filled on first use of EarthingService and reused afterwards.
        /// </summary>
        private IElEarthingService _earthingService;

        /// <summary>
        /// Filled on first use of KzCalculator and reused afterwards.
        /// </summary>
        private IElKzCalculator _kzCalculator;

        #region Конструктор

        /// <summary>
        /// Assigns the field directly rather than the property, so constructing the object neither
        /// resolves nor updates the earthing service. OnLoad does that later.
        /// </summary>
        public ProjectSettingsMode() { _earthingMode = EarthingModeEnum.Old; }

        #endregion

        #region Свойства

        #region Заземление

        /// <summary>
        /// The ?? assignment resolves the service only on the first access and returns the cached
        /// instance after that.
        /// </summary>
        private IElEarthingService EarthingService => _earthingService ?? (_earthingService = CwPlatform.ResolveNotNull<IElEarthingService>());

        private EarthingModeEnum _earthingMode;

        /// <summary>
        /// Метод расчета заземления
        /// </summary>
        [Prisarix.Reflection.Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Заземление_75, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Заземление_75)]
        public EarthingModeEnum EarthingMode
        {
            get => _earthingMode;
            set
            {
                // The field is stored before forwarding, so the getter returns the new value. The
                // first write also triggers resolution of the earthing service.
                _earthingMode = value;
                EarthingService.ProjectModeEarth = value;
            }
        }

        #endregion

        /// <summary>
        /// Метод расчета нагрузок
        /// </summary>
        [PropertyOrder(100)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РасчетНагрузок,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодРасчета
            )]
        public PowerCalcModeEnum PowerCalcMode
        {
            get => _powerCalcMode;
            // Plain storage with no side effects and no validation.
            set { _powerCalcMode = value; }
        }

        /// <summary>
        /// Default load-calculation method when nothing else is set.
        /// </summary>
        private PowerCalcModeEnum _powerCalcMode = PowerCalcModeEnum.SP31_110;

        /// <summary>
        /// Региональный коэффициент
        /// </summary>
        [PropertyOrder(100)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.SpРегиональныйКоэффициент,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодикаСП256
            )]
        public Sp75RegionTableEnum RegionSpTable
        {
            get { return _regionSpTable; }
            set { _regionSpTable = value; }
        }

        /// <summary>
        /// The default table P752, so a new project's RegionSpCoefficient is 0.91.
        /// </summary>
        private Sp75RegionTableEnum _regionSpTable = Sp75RegionTableEnum.P752;

        /// <summary>
        /// Региональный коэффициет если выбран другой
        /// </summary>
        [PropertyOrder(101)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.CustomSpРегиональныйКоэффициент,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодикаСП256)]
        [DynamicPropertyFilter(typeof(RegionSpTableIsCustom))]
        public double RegionSpCoefficient
        {
            // Derived from the table choice: P751 gives 0.81, P752 gives 0.91, and Custom gives
            // CustomRegionCoefficient. For example, with Custom and a stored 2.5 the result is
            // 2.5. An enum value outside these three throws.
            get
            {
                switch (RegionSpTable)
                {
                    case Sp75RegionTableEnum.P751:
                        return 0.81;
                    case Sp75RegionTableEnum.P752:
                        return 0.91;
                    case Sp75RegionTableEnum.Custom:
                        {
                            // The getter has a side effect: a non-positive custom value (for
                            // example 0 or -3) is rewritten to 1 before it is returned.
                            if (CustomRegionCoefficient <= 0)
                            {
                                CustomRegionCoefficient = 1;
                            }
                            return CustomRegionCoefficient;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            // Always writes CustomRegionCoefficient, even while P751 or P752 is selected, where
            // the getter ignores it. Non-positive input is stored as 1, so -2 becomes 1 and 1.2
            // stays 1.2.
            set
            {
                CustomRegionCoefficient = value > 0 ? value : 1;
            }
        }

        /// <summary>
        /// Название региона
        /// </summary>
        public string RegionSpTableName
        {
            // Uses the same three cases as RegionSpCoefficient. A new table value must be added to
            // both switches, or both throw ArgumentOutOfRangeException.
            get
            {
                switch (RegionSpTable)
                {
                    case Sp75RegionTableEnum.P751:
                        return Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary.П7_5_1_.GetLocalizedString();
                    case Sp75RegionTableEnum.P752:
                        return Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary.П7_5_2__.
                            GetLocalizedString();
                    case Sp75RegionTableEnum.Custom:
                        // A custom table has no region name, so a dash is shown in its place.
                        return "-";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Коэффициет региональный для алгоритма СП75
        /// </summary>
        public double CustomRegionCoefficient { get; set; } = 1;

        #region Ток Короткого Замыкания

        /// <summary>
        /// Метод расчета c.з.
        /// </summary>
        [PropertyOrder(101)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РасчетТокаКЗ,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодРасчета)]
        public KzCalcModeEnum KzCalcMode
        {
            get => _kzCalcMode;
            set
            {
                // Stored first, then copied into the calculator's parameters. The first write
                // therefore resolves IElKzCalculator.
                _kzCalcMode = value;
                KzCalculator.KzParameters.KzCalcMode = KzCalcMode;
            }
        }

        /// <summary>
        /// Default short-circuit method; OnLoad sends it to the calculator again.
        /// </summary>
        private KzCalcModeEnum _kzCalcMode = KzCalcModeEnum.SimpleKz;

        /// <summary>
        /// Resolved lazily and cached, like EarthingService.
        /// </summary>
        private IElKzCalculator KzCalculator => _kzCalculator ?? (_kzCalculator = CwPlatform.ResolveNotNull<IElKzCalculator>());

        /// <summary>
        /// It has no initializer, so it starts at the enum's default value until set or loaded.
        /// </summary>
        private ElWireHeatModeEnum _wireHeatMode;

        /// <summary>
        /// Нагрев проводников при оценке отключающей способности
        /// </summary>
        [PropertyOrder(102)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.НагревПриКЗ,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодРасчета)]
        public ElWireHeatModeEnum WireHeatMode
        {
            get => _wireHeatMode;
            set
            {
                // Like KzCalcMode, it keeps a local copy and mirrors it into
                // KzCalculator.KzParameters.
                _wireHeatMode = value;
                KzCalculator.KzParameters.WireHeatMode = WireHeatMode;
            }
        }

        /// <summary>
        /// Starts at 1, which is also the lowest value the setter accepts.
        /// </summary>
        private double _cKzHeat = 1;

        /// <summary>
        /// Коэффициент увеличения активного сопротивления кабеля
        /// </summary>
        [PropertyOrder(103)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.Cнагр_Кз_,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодРасчета,
            Description = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.КоэффициентУвеличенияАктивногоСопротивленияКабеля)]
        public double CkzHeat
        {
            get => _cKzHeat;
            set
            {
                // Values below 1 are clamped to 1, so 0.8 becomes 1 while 1.3 stays 1.3.
                if (value < 1)
                    _cKzHeat = 1;
                else
                    _cKzHeat = value;
                // Reads the property after clamping, so the calculator receives the clamped value
                // and not the raw input.
                KzCalculator.KzParameters.CkzHeat = CkzHeat;
            }
        }

        #endregion

        #region ТЭП

        /// <summary>
        /// Расчетный коэффициент первой группы потребителей
        /// </summary>
        private double _tepFirstCoef = 1.0;

        /// <summary>
        /// Расчетный коэффициент этой группы потребителей
        /// </summary>
        [PropertyOrder(200)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.Расч_Коэф1_йГруппы,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодикаТЭП,
            Description = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РасчетныйКоэффициентПервойГруппыПотребителей)]
        public double TepFirstCoef
        {
            // The four group coefficients and the lighting coefficient are plain stored values
            // with no range check. Their defaults are 1.0, 0.7, 0.15, 0 and 0.8.
            get { return _tepFirstCoef; }
            set { _tepFirstCoef = value; }
        }

        /// <summary>
        /// Расчетный коэффициент второй группы потребителей
        /// </summary>
        private double _tepSecondCoef = 0.7;

        /// <summary>
        /// Расчетный коэффициент этой группы потребителей
        /// </summary>
        [PropertyOrder(201)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.Расч_Коэф2_йГруппы,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодикаТЭП,
            Description = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РасчетныйКоэффициентВторойГруппыПотребителей)]
        public double TepSecondCoef
        {
            get { return _tepSecondCoef; }
            set { _tepSecondCoef = value; }
        }

        /// <summary>
        /// Расчетный коэффициент третьей группы потребителей
        /// </summary>
        private double _tepThirdCoef = 0.15;

        /// <summary>
        /// Расчетный коэффициент этой группы потребителей
        /// </summary>
        [PropertyOrder(202)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.Расч_Коэф3_ейГруппы,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодикаТЭП,
            Description = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РасчетныйКоэффициентТретьейГруппыПотребителей)]
        public double TepThirdCoef
        {
            // Any value is accepted, including negatives, since no clamping is applied.
            get { return _tepThirdCoef; }
            set
            {
                _tepThirdCoef = value;
            }
        }

        /// <summary>
        /// Расчетный коэффициент четвертой группы потребителей
        /// </summary>
        private double _tepForthCoef = 0;

        /// <summary>
        /// Расчетный коэффициент этой группы потребителей
        /// </summary>
        [PropertyOrder(203)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.Расч_Коэф4_ойГруппы,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодикаТЭП,
            Description = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РасчетныйКоэффициентЧетвертойГруппыПотребителей)]
        public double TepForthCoef
        {
            get { return _tepForthCoef; }
            set { _tepForthCoef = value; }
        }

        /// <summary>
        /// Расчетный коэффициент освещения
        /// </summary>
        private double _tepLightCoef = 0.8;

        /// <summary>
        /// Расчетный коэффициент освещения
        /// </summary>
        [PropertyOrder(204)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.Расч_КоэфОсвещения,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МетодикаТЭП,
            Description = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РасчетныйКоэффициентОсвещения)]
        public double TepLightCoef
        {
            // Same plain-storage pattern as the group coefficients, with default 0.8.
            get
            {
                return _tepLightCoef;
            }
            set
            {
                _tepLightCoef = value;
            }
        }

        #endregion

        #region Прочее

        /// <summary>
        /// Максимально допустимая разность загрузфки фаз суммарной сети
        /// </summary>
        private double _maxPhDisbDistrNet = 15d;

        /// <summary>
        /// Максимально допустимая разность загрузки фаз
        /// </summary>
        [PropertyOrder(205)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.МаксимальнаяРазностьЗагрузкиФаз__,
            Category = Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary.РазностьЗагрузкиФаз,
            Description =
                Prisarix.Electrica.Calc.Localization.ElectricaCalcLocalizationDictionary
                    .МаксимальнаяРазностьЗагрузкиФазСети__)]
        public double MaxPhDisbDistrNet
        {
            // The getter reads the static VoltageData value, not the field, so it shows whatever
            // was last written there by any instance. The field exists so that OnLoad can restore
            // VoltageData from this object.
            get { return VoltageData.MaxPhaseDisbalanceDistrNet; }
            set
            {
                // No validation on write, so 0 or a negative value reaches VoltageData
                // immediately. Only OnLoad replaces non-positive values with the default.
                VoltageData.MaxPhaseDisbalanceDistrNet = value;
                _maxPhDisbDistrNet = value;
            }
        }

        /// <summary>
        /// Настройка  Слои с типом зависимости от объекта
        /// </summary>
        [PropertyOrder(300)]
        [Prisarix.Reflection.Property(
            Text = Prisarix.PlatformLocalizationDictionary.Слои_с_типом_зависимости_от_объекта,
            Category = Prisarix.Kit.Localization.KitLocalizationDictionary.ФункцииКоманд,
            Description = Prisarix.PlatformLocalizationDictionary.Размещать_в_слое_типа_зависимости_по_умолчанию_с_учетом_его_типа)]
        public NoteLayerRule DefaultNoteLayerRule {
            // No local field: the value lives only in the cross-product settings service.
            get => _crossProductSettings.DefaultNoteLayerRule;
            set => _crossProductSettings.DefaultNoteLayerRule = value;
        }

        /// <summary>
        /// Same pattern as MaxPhDisbDistrNet, backed by VoltageData and mirrored into a field, but
        /// with no Property attribute.
        /// </summary>
        public double MaxPhDisbSupplyNet
        {
            get { return VoltageData.MaxPhaseDisbalanceSupplyNet; }
            set
            {
                VoltageData.MaxPhaseDisbalanceSupplyNet = value;
                _maxPhDisbSupplyNet = value;
            }
        }

        /// <summary>
        /// Default 30, which is also what OnLoad restores when the stored value is 0 or below.
        /// </summary>
        private double _maxPhDisbSupplyNet = 30d;

        /// <summary>
        /// Same VoltageData-backed pattern as the two limits above.
        /// </summary>
        public double MaxPhDisbGroupNet
        {
            get { return VoltageData.MaxPhaseDisbalanceGroupNet; }
            set
            {
                VoltageData.MaxPhaseDisbalanceGroupNet = value;
                _maxPhDisbGroupNet = value;
            }
        }

        /// <summary>
        /// Default 30, which OnLoad restores when the stored value is 0 or below.
        /// </summary>
        private double _maxPhDisbGroupNet = 30d;

        /// <summary>
        /// Адрес сервера совместной работы (Эвос)
        /// </summary>
        [PropertyOrder(1000)]
        [Prisarix.Reflection.Property(
            Category = CaeProjectLocalizationDictionary.Сервер_совместной_работы_ЭВОС,
            Text = CaeProjectLocalizationDictionary.Адрес_сервера)]
        public string CollaborationServerAddress
        {
            get => _crossProductSettings.EvosCollaborationServerUrl;
            // A null value is stored as an empty string. The getter returns whatever the service
            // holds.
            set => _crossProductSettings.EvosCollaborationServerUrl = value ?? string.Empty;
        }

        /// <summary>
        /// Имя проекта сервера совместной работы (Эвос)
        /// </summary>
        [PropertyOrder(1100)]
        [Prisarix.Reflection.Property(
            Category = CaeProjectLocalizationDictionary.Сервер_совместной_работы_ЭВОС,
            Text = CaeProjectLocalizationDictionary.Имя_проекта,
            EditorType = typeof(ServerStatusView))]
        public string CollaborationServerProject
        {
            get => _crossProductSettings.EvosCollaborationServerProject;
            // Null becomes an empty string before it reaches the service, as for the server
            // address.
            set => _crossProductSettings.EvosCollaborationServerProject = value ?? string.Empty;
        }

        /// <summary>
        /// Ветка проекта сервера совместной работы (Эвос)
        /// </summary>
        [PropertyOrder(1110)]
        [Prisarix.Reflection.Property(
            Category = CaeProjectLocalizationDictionary.Сервер_совместной_работы_ЭВОС,
            Text = CaeProjectLocalizationDictionary.Ветка)]
        [Serialize]
        public string CollaborationServerBranch
        {
            get => _crossProductSettings.EvosCollaborationServerBranch;
            // Null is normalized to an empty string, like the other two collaboration settings.
            set => _crossProductSettings.EvosCollaborationServerBranch = value ?? string.Empty;
        }

        [PropertyOrder(1200)]
        [Prisarix.Reflection.Property(
            Category = CaeModelLocalizationDictionary.Форматирование_меток_розеток_и_выключателей,
            Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Ширина_проема_для_сокращенной_маркировки_мм,
            Description = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Группам_розеток_и_выключателей_с_размером_проема_больше_этой_ширины_применяется_классическое_форматирование_сдвоенных_и_строенных_розеток)]
        public double OpeningSizeLimitOfAbbreviatedMarking
        {
            get => _crossProductSettings.OpeningSizeLimitOfAbbreviatedMarking;
            // Any value that Less reports as below 0 is stored as 0, so a negative opening width
            // becomes 0.
            set => _crossProductSettings.OpeningSizeLimitOfAbbreviatedMarking = value.Less(0) ? 0 : value;
        }

        [PropertyOrder(1300)]
        [Prisarix.Reflection.Property(
            Category = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Автоповорот_элементов_Автоматика,
            Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Макс_Расст_до_Стены_при_автоповороте_элементов_Автоматики_мм,
            Description = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.Для_элементов_с_возможностью_автоповорота_их_поворот_возможен_до_ближайшей_стены_только_при_расстояние_до_стены_не_превышает_этого_значения)]
        public double AutoRotateMaxWallDistanceMm
        {
            get => _crossProductSettings.AutoRotateMaxWallDistanceMm;
            // Passed through unchanged, with no clamping, unlike the opening width above.
            set => _crossProductSettings.AutoRotateMaxWallDistanceMm = value;
        }

        #endregion

        #endregion

        /// <summary>
        /// Pushes the stored state into the shared objects. It works from the fields rather than
        /// the getters because the phase-imbalance getters read VoltageData, which is exactly what
        /// is being restored here.
        /// </summary>
        internal void OnLoad()
        {
            // The values are sent again so that the earthing service and the calculator match this
            // object, however its fields were filled.
            EarthingService.ProjectModeEarth = EarthingMode;
            KzCalculator.KzParameters.KzCalcMode = KzCalcMode;
            KzCalculator.KzParameters.WireHeatMode = WireHeatMode;
            KzCalculator.KzParameters.CkzHeat = CkzHeat;
            // В старых проектах допустимая разность загрузки фаз может прийти равной 0,
            // поэтому восстанавливаем значения по умолчанию
            if (_maxPhDisbDistrNet <= 0)
                _maxPhDisbDistrNet = 15d;
            // A non-positive supply-net limit is replaced with the default 30.
            if (_maxPhDisbSupplyNet <= 0)
                _maxPhDisbSupplyNet = 30d;
            // A non-positive group-net limit is replaced with the default 30.
            if (_maxPhDisbGroupNet <= 0)
                _maxPhDisbGroupNet = 30d;

            // The repaired limits go into the static VoltageData, so they apply to everything that
            // reads those fields, not just this instance.
            Prisarix.CAE.VoltageData.MaxPhaseDisbalanceDistrNet = _maxPhDisbDistrNet;
            Prisarix.CAE.VoltageData.MaxPhaseDisbalanceSupplyNet = _maxPhDisbSupplyNet;
            Prisarix.CAE.VoltageData.MaxPhaseDisbalanceGroupNet = _maxPhDisbGroupNet;
        }

    }

}
