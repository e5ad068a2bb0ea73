/*
 * Holds project-wide OPS settings as attributed properties for a property editor, yet most keep no
 * value of their own: they read and write the grooming settings singleton, static members of
 * ScsCord, OpsBusBuilder, OpsSettingFields and the canal spec classes, or a lazily resolved
 * cross-product service. Several instances therefore see the same values, and constructing one
 * rewrites the shared grooming settings. Properties with private backing fields check the input
 * range first and then copy the accepted value to a static mirror, so those mirrors change only
 * when a setter runs, as in the constructor and SetDefaultValues.
 */
using System.Collections.Generic;
using Prisarix.Acad.Interop.Enum;
using Prisarix.Acad.Settings;
using Prisarix.CAE.GUI;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Localization;
using Prisarix.Kit.Localization;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.OPS
{
    /// <summary>
    /// Gives the editor categories their display ranks 1 to 8, pairing each category constant with
    /// its position.
    /// </summary>
    [CategoryOrders(OpsCoreLocalizationDictionary.ПараметрыКабеляИКНС, 1, OpsCoreLocalizationDictionary.ЗИП, 2, WireCommonLocalizationDictionary.КаналыИТрубы, 3, PlatformLocalizationDictionary.ПараметрыПроекта, 4, ObjectLibOpsLocalizationDictionary.Общие, 5, ObjectLibOpsLocalizationDictionary.Камера, 6, ObjectLibOpsLocalizationDictionary.ТВНаблюдение, 7, PlatformLocalizationDictionary.СлужебныеСлоиВыноскиПовышеннойДетализации, 8)]
    public sealed class OpsCommonProjectSettings
    {
        #region Поля

        /// <summary>
        /// Backing value for TraceRoutingMethod; the getter reads this copy, not OpsBusBuilder, so
        /// it reflects only assignments made through this class.
        /// </summary>
        private TraceRoutingMethodEnum _traceRoutingMethod;
        /// <summary>
        /// Cache for the cross-product service, filled on first use by CrossProductSettingsService.
        /// </summary>
        private ICrossProductSettingsService _crossProductSettings;
        /// <summary>
        /// These initial values sit only in the backing fields; the static mirrors in ScsCord,
        /// OpsSettingFields and DbOpsFireSensorBase are not updated from them until the matching
        /// setter runs.
        /// </summary>
        private double _addWireLength = 10.0;
        private double _zipFireSensor = 10.0;
        private double _zipSecurity = 10.0;
        private double _zipFireSensorBase = 10.0;
        private double _zipLineAddresses = 20.0;

        #endregion

        /// <summary>
        /// Assigns the cable and canal defaults through the setters, so ScsCord.SafeCoefStatic and
        /// the shared grooming settings receive them at construction; the ZIP, shift and camera
        /// values are left to their initializers or static holders.
        /// </summary>
        public OpsCommonProjectSettings()
        {
            // Even though the field already holds 10, this assignment is what pushes the reserve
            // into ScsCord.SafeCoefStatic.
            AddWireLength = 10.0;
            MaxCanalFill = 40.0;
            MaxGutterFill = 50.0;
            MaxTubeFill = 50.0;
            // Sets the same cable restriction mode on the shared grooming settings for tube,
            // gutter and cable canals; because the storage is a singleton, every construction
            // overwrites whatever mode was set there before.
            GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Tube).RestrictCablesType = ScsRestrictionCablesInCanalEnum.CablesOfNonMatchingNumbers;
            GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Gutter).RestrictCablesType = ScsRestrictionCablesInCanalEnum.CablesOfNonMatchingNumbers;
            GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Cable).RestrictCablesType = ScsRestrictionCablesInCanalEnum.CablesOfNonMatchingNumbers;
        }

        /// <summary>
        /// Resets the listed settings through their setters, so each static mirror and shared store
        /// is rewritten as well. TraceRoutingMethod, IsTraceFireProofMode,
        /// LinearFireSensorCeilDistance and the cross-product service values keep their current
        /// state. ZipLineAddresses gets 20, which its setter accepts because it lies in 0 to 100.
        /// </summary>
        internal void SetDefaultValues()
        {
            AddWireLength = 10.0;
            MaxGutterFill = 50.0;
            MaxCanalFill = 40.0;
            MaxTubeFill = 50.0;
            ZipFireSensor = 10.0;
            ZipSecurity = 10.0;
            ZipFireSensorBase = 10.0;
            ZipLineAddresses = 20.0;
            ShiftVector = 5.0;
            ShiftXVector = 5.0;
            // These unit choices are written into static holders through InfoMeasureUnit,
            // CableCanalMeasureUnit and GutterMeasureUnit, not into this instance.
            InfoMeasureUnit = SCS.CableMeasureUnit.Both;
            CableCanalMeasureUnit = CanalMeasureUnit.YogangFull;
            GutterMeasureUnit = CanalMeasureUnit.YogangFull;
            CalcVoltageLoss = false;
            DistanceOfDetection = 20;
            DistanceOfRecognition = 100;
            DistanceOfIdentification = 250;
            InstallDistanceQuant = 10;
        }

        #region Свойства отображения
        /// <summary>
        /// Запас для кабеля СКС
        /// </summary>
        [PropertyOrder(100)]
        [ColumnInfo(Name = "AddWireLength")]
        [Property(Text = WireCommonLocalizationDictionary.ЗапасДляСетевогоКабеля_, Category = OpsCoreLocalizationDictionary.ПараметрыКабеляИКНС)]
        public double AddWireLength
        {
            get
            {
                return _addWireLength;
            }
            set
            {
                // Values outside 0 to 100 inclusive fall back to 10 rather than being clamped: 150
                // and -1 both store 10, while 0 and 100 are kept as given.
                if (value > 100 || value < 0)
                {
                    _addWireLength = 10.0;
                }
                else
                {
                    _addWireLength = value;
                }
                // Runs after either branch, so ScsCord.SafeCoefStatic equals the stored reserve
                // after any assignment, including a rejected one.
                ScsCord.SafeCoefStatic = _addWireLength;
            }
        }
        
        /// <summary>
        /// Максимальное процентное заполнение канала
        /// </summary>
        [PropertyOrder(101)]
        [ColumnInfo(Name = "MaxCanalFill")]
        [Property(Text = WireCommonLocalizationDictionary.МаксимальноеЗаполнениеКаналаПроцентов, Description = WireCommonLocalizationDictionary.ОписаниеМаксимальныйПроцентЗаполненияКанала, Category = OpsCoreLocalizationDictionary.ПараметрыКабеляИКНС)]
        public double MaxCanalFill
        {
            get
            {
                // No local storage: the value lives in the grooming settings singleton for cable
                // canals, so reads return whatever any code last set there, and no range check is
                // applied on set.
                return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Cable).MaxFill;
            }
            set
            {
                GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Cable).MaxFill = value;
            }
        }

        /// <summary>
        /// Максимальное процентное заполнение лотка
        /// </summary>
        [PropertyOrder(102)]
        [ColumnInfo(Name = "MaxGutterFill")]
        [Property(Text = WireCommonLocalizationDictionary.МаксимальноеЗаполнениеЛоткаПроцентов, Description = WireCommonLocalizationDictionary.ОписаниеМаксПроцентЗаполненияЛотка, Category = OpsCoreLocalizationDictionary.ПараметрыКабеляИКНС)]
        public double MaxGutterFill
        {
            get
            {
                // Same pass-through as MaxCanalFill, for the gutter grooming settings.
                return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Gutter).MaxFill;
            }
            set
            {
                GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Gutter).MaxFill = value;
            }
        }

        /// <summary>
        /// Максимальное процентное заполнение трубы
        /// </summary>
        [PropertyOrder(103)]
        [ColumnInfo(Name = "MaxTubeFill")]
        [Property(Text = WireCommonLocalizationDictionary.МаксимальноеЗаполнениеТрубыПроцентов, Description = WireCommonLocalizationDictionary.ОписаниеМаксимальныйПроцентЗаполненияТрубы, Category = OpsCoreLocalizationDictionary.ПараметрыКабеляИКНС)]
        public double MaxTubeFill
        {
            get
            {
                // Same pass-through, for the tube grooming settings.
                return GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Tube).MaxFill;
            }
            set
            {
                GroomingSettingsStorage.Instance.GetGroomingSettings(ScsCanalTypeEnum.Tube).MaxFill = value;
            }
        }

        [PropertyOrder(104)]
        [ColumnInfo(Name = "TraceRoutingMethod")]
        [Property(Text = WireCommonLocalizationDictionary.МетодТрассировки, Description = WireCommonLocalizationDictionary.ОписаниеТрассировкиПоКратчайшемуПути, Category = OpsCoreLocalizationDictionary.ПараметрыКабеляИКНС)]
        public TraceRoutingMethodEnum TraceRoutingMethod
        {
            get
            {
                return _traceRoutingMethod;
            }
            set
            {
                // Stores the value locally and copies it to OpsBusBuilder so trace routing picks
                // it up; both assignments must stay together to keep the getter and the builder in
                // agreement.
                _traceRoutingMethod = value;
                OpsBusBuilder.TraceRoutingMethod = value;
            }
        }

        [PropertyOrder(105)]
        [ColumnInfo(Name = "IsTraceFireProofMode")]
        [Property(Text = WireCommonLocalizationDictionary.ПроложитьКабельПоТрудносгораемомуВУстановленномПрямом, Category = OpsCoreLocalizationDictionary.ПараметрыКабеляИКНС)]
        public bool IsTraceFireProofMode
        {
            // Pure pass-through to OpsBusBuilder, so the getter reflects changes made there by
            // other code, unlike TraceRoutingMethod.
            get => OpsBusBuilder.IsTraceFireProofMode;
            set => OpsBusBuilder.IsTraceFireProofMode = value;
        }
        
        /// <summary>
        /// Запас в пожарных извещателях
        /// </summary>
        [PropertyOrder(1)]
        [ColumnInfo(Name = "ZipFireSensor")]
        [Property(Text = OpsCoreLocalizationDictionary.ИзвещателиПожарные__, Category=OpsCoreLocalizationDictionary.ЗИП)]
        public double ZipFireSensor
        {
            get
            {
                return _zipFireSensor;
            }
            set
            {
                // Same fallback as AddWireLength: anything outside 0 to 100 becomes 10, and the
                // resulting value is then copied to OpsSettingFields.ZipStaticFireSensor.
                if (value > 100 || value < 0)
                {
                    _zipFireSensor = 10.0;
                }
                else
                {
                    _zipFireSensor = value;
                }
                OpsSettingFields.ZipStaticFireSensor = _zipFireSensor;
            }
        }

        /// <summary>
        /// Запас в охранных извещателях
        /// </summary>
        [PropertyOrder(2)]
        [ColumnInfo(Name = "ZipSecurity")]
        [Property(Text = OpsCoreLocalizationDictionary.ИзвещателиОхранные__, Category=OpsCoreLocalizationDictionary.ЗИП)]
        public double ZipSecurity
        {
            get
            {
                return _zipSecurity;
            }
            set
            {
                // Falls back to 10 for values outside 0 to 100, then mirrors the result to
                // OpsSettingFields.ZipStaticGuardAnnunciator.
                if (value > 100 || value < 0)
                {
                    _zipSecurity = 10.0;
                }
                else
                {
                    _zipSecurity = value;
                }
                OpsSettingFields.ZipStaticGuardAnnunciator = _zipSecurity;
            }
        }

        /// <summary>
        /// Запас в базовых основаниях
        /// </summary>
        [PropertyOrder(3)]
        [ColumnInfo(Name = "ZipFireSensorBase")]
        [Property(Text = OpsCoreLocalizationDictionary.БазовыеОснования__, Category=OpsCoreLocalizationDictionary.ЗИП)]
        public double ZipFireSensorBase
        {
            get
            {
                return _zipFireSensorBase;
            }
            set
            {
                // Falls back to 10 for values outside 0 to 100, then mirrors the result to
                // DbOpsFireSensorBase.ZipStatic rather than OpsSettingFields.
                if (value > 100 || value < 0)
                {
                    _zipFireSensorBase = 10.0;
                }
                else
                {
                    _zipFireSensorBase = value;
                }
                DbOpsFireSensorBase.ZipStatic = _zipFireSensorBase;
            }
        }

        /// <summary>
        /// Запас в адресных линиях
        /// </summary>
        [PropertyOrder(4)]
        [ColumnInfo(Name = "ZipLineAddresses")]
        [Property(Text = OpsCoreLocalizationDictionary.РезервАдресныхЛиний__, Category=OpsCoreLocalizationDictionary.ЗИП)]
        public double ZipLineAddresses
        {
            get
            {
                return _zipLineAddresses;
            }
            set
            {
                // Unlike the other ZIP setters, an out-of-range value is ignored: assigning 120
                // leaves both the field and OpsSettingFields.ZipLineAddresses at their previous
                // value, for example 20.
                if (value < 0 || value > 100)
                {
                    return;
                }
                _zipLineAddresses = value;
                // Mirrors the same value the field just took, so the two stay equal after each
                // accepted assignment.
                OpsSettingFields.ZipLineAddresses = value;
            }
        }

        /// <summary>
        /// Вынос устройства ОПС
        /// </summary>
        [PropertyOrder(30)]
        [ColumnInfo(Name = "ShiftVector")]
        [Property(Text = WireCommonLocalizationDictionary.ВыносУУстройстваОпс, Category = WireCommonLocalizationDictionary.КаналыИТрубы)]
        public double ShiftVector { get; set; } = 5.0;
        
        /// <summary>
        /// Вынос устройства ОПС по вертикали
        /// </summary>
        [PropertyOrder(31)]
        [ColumnInfo(Name = "ShiftXVector")]
        [Property(Text = WireCommonLocalizationDictionary.ВыносПоВертикалиУстройстваОпс, Category = WireCommonLocalizationDictionary.КаналыИТрубы)]
        public double ShiftXVector { get; set; } = 5.0;

        [PropertyOrder(41)]
        [ColumnInfo(Name = "CableCanalMeasureUnit")]
        [Property(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияДляКанала, Category = PlatformLocalizationDictionary.ПараметрыПроекта)]
        public CanalMeasureUnit CableCanalMeasureUnit
        {
            get
            {
                // Unit choices for cable canals and gutters live in static members of the spec
                // classes, shared across instances, and are set without validation.
                return SpecCableCanalRefToDb.CableMeasureUnit;
            }
            set
            {
                SpecCableCanalRefToDb.CableMeasureUnit = value;
            }
        }

        [PropertyOrder(42)]
        [ColumnInfo(Name = "GutterMeasureUnit")]
        [Property(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияДляЛотков, Category = PlatformLocalizationDictionary.ПараметрыПроекта)]
        public CanalMeasureUnit GutterMeasureUnit
        {
            get
            {
                return SpecGutterCanalRefToDb.GutterMeasureUnit;
            }
            set
            {
                SpecGutterCanalRefToDb.GutterMeasureUnit = value;
            }
        }

        [PropertyOrder(43)]
        [ColumnInfo(Name = "InfoMeasureUnit")]
        [Property(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияДляКабеля, Category = PlatformLocalizationDictionary.ПараметрыПроекта)]
        public SCS.CableMeasureUnit InfoMeasureUnit
        {
            get
            {
                // Reads and writes ScsCord.MeasureUnit directly, the same class whose
                // SafeCoefStatic the reserve setter updates.
                return ScsCord.MeasureUnit;
            }
            set
            {
                ScsCord.MeasureUnit = value;
            }
        }

        /// <summary>
        /// Расчет падения напряжения по оборудованию
        /// </summary>
        [PropertyOrder(51)]
        [ColumnInfo(Name = "CalcVoltageLoss")]
        [Property(Text = OpsCoreLocalizationDictionary.УчитыватьПадениеНапряжения, Category = ObjectLibOpsLocalizationDictionary.Общие)]
        public bool CalcVoltageLoss
        {
            get
            {
                // Stored in OpsSettingFields, like the camera resolution values below; no local
                // copy exists.
                return OpsSettingFields.CalcVoltageLoss;
            }
            set
            {
                OpsSettingFields.CalcVoltageLoss = value;
            }
        }

        /// <summary>
        /// Линейное разрешение для обнаружения объекта, пикселей/м
        /// </summary>
        [PropertyOrder(71)]
        [ColumnInfo(Name = "DistanceOfDetection")]
        [Property(Text = OpsCoreLocalizationDictionary.ЛинейноеРазрешениеДляОбнаруженияОбъекта_пикселей_м, Category = ObjectLibOpsLocalizationDictionary.ТВНаблюдение)]
        public double DistanceOfDetection
        {
            get
            {
                // Pass-through with no range check; SetDefaultValues gives 20, 100 and 250 for the
                // three resolution levels in property order 71 to 73.
                return OpsSettingFields.DistanceOfDetection;
            }
            set
            {
                OpsSettingFields.DistanceOfDetection = value;
            }
        }
        /// <summary>
        /// Линейное разрешение для распознавания объекта, пикселей/м
        /// </summary>
        [PropertyOrder(72)]
        [ColumnInfo(Name = "DistanceOfRecognition")]
        [Property(Text = OpsCoreLocalizationDictionary.ЛинейноеРазрешениеДляРаспознаванияОбъекта_пикселей_м, Category = ObjectLibOpsLocalizationDictionary.ТВНаблюдение)]
        public double DistanceOfRecognition
        {
            get
            {
                return OpsSettingFields.DistanceOfRecognition;
            }
            set
            {
                OpsSettingFields.DistanceOfRecognition = value;
            }
        }
        /// <summary>
        /// Линейное разрешение для идентификации объекта, пикселей/м
        /// </summary>
        [PropertyOrder(73)]
        [ColumnInfo(Name = "DistanceOfIdentification")]
        [Property(Text = OpsCoreLocalizationDictionary.ЛинейноеРазрешениеДляИдентификацииОбъекта_пикселей_м, Category = ObjectLibOpsLocalizationDictionary.ТВНаблюдение)]
        public double DistanceOfIdentification
        {
            get
            {
                return OpsSettingFields.DistanceOfIdentification;
            }
            set
            {
                OpsSettingFields.DistanceOfIdentification = value;
            }
        }

        /// <summary>
        /// Высота установки линейного извещателя от перекрытия, мм
        /// </summary>
        [PropertyOrder(10)]
        [ColumnInfo(Name = "LinearFireSensorFloorDistance")]
        [Property(Text = OpsCoreLocalizationDictionary.ВысотаУстановкиЛинейногоИзвещателяОтПерекрытия_мм, Category = ObjectLibOpsLocalizationDictionary.ЛинейныйИзвещатель)]
        public double LinearFireSensorCeilDistance
        {
            // Pass-through to OpsSettingFields; SetDefaultValues does not assign it, so it keeps
            // whatever the static holder holds.
            get { return OpsSettingFields.LinearFireSensorCeilDistance; }
            set { OpsSettingFields.LinearFireSensorCeilDistance = value; }
        }

        /// <summary>
        /// The same property order is also used on another member of this class.
        /// </summary>
        [PropertyOrder(100)]
        [ColumnInfo(Name = "InstallDistanceQuant")]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ШагВысотыУстановки, Category = ObjectLibOpsLocalizationDictionary.УстановкаОборудования, TypeConverter = typeof(PrecisionValueConverter))]
        public double InstallDistanceQuant { get; set; } = 10;

        /// <summary>
        /// Resolves the service from the platform on first access and caches it in
        /// _crossProductSettings, so every later property read or write reuses the same instance.
        /// </summary>
        private ICrossProductSettingsService CrossProductSettingsService => _crossProductSettings ?? (_crossProductSettings = CwPlatform.ResolveNotNull<ICrossProductSettingsService>());

        [PropertyOrder(110)]
        [ColumnInfo(Name = "DefaultNoteLayerRule")]
        [Property(Text = PlatformLocalizationDictionary.СлужебныеСлоиВыноскиПовышеннойДетализации, Category = KitLocalizationDictionary.Видимость, Description = PlatformLocalizationDictionary.ОписаниеОпределяетВидимостьСлужебныхСлоевПовышеннойДетализации)]
        public NoteLayerRule DefaultNoteLayerRule
        {
            // The remaining properties keep nothing locally; they read and write the cross-product
            // service, so values are shared with whatever else uses that service.
            get => CrossProductSettingsService.DefaultNoteLayerRule;
            set => CrossProductSettingsService.DefaultNoteLayerRule = value;
        }

        [PropertyOrder(1000)]
        [ColumnInfo(Name = "CollaborationServerAddress")]
        [Property(Category = CaeProjectLocalizationDictionary.Коллаборация, Text = CaeProjectLocalizationDictionary.АдресСервераПроектов)]
        public string CollaborationServerAddress
        {
            get => CrossProductSettingsService.EvosCollaborationServerUrl;
            // Null is replaced by an empty string before storing, so the service never receives
            // null through this setter; the project and branch setters do the same.
            set => CrossProductSettingsService.EvosCollaborationServerUrl = value ?? string.Empty;
        }

        [PropertyOrder(1100)]
        [ColumnInfo(Name = "CollaborationServerProject")]
        [Property(Category = CaeProjectLocalizationDictionary.Коллаборация, Text = CaeProjectLocalizationDictionary.ПроектСервера, EditorType = typeof(ServerStatusView))]
        public string CollaborationServerProject
        {
            // Stored in the service like the address; the property is shown with ServerStatusView
            // as its editor.
            get => CrossProductSettingsService.EvosCollaborationServerProject;
            set => CrossProductSettingsService.EvosCollaborationServerProject = value ?? string.Empty;
        }

        [PropertyOrder(1110)]
        [ColumnInfo(Name = "CollaborationServerBranch")]
        [Property(Category = CaeProjectLocalizationDictionary.Коллаборация, Text = CaeProjectLocalizationDictionary.Ветка)]
        public string CollaborationServerBranch
        {
            get => CrossProductSettingsService.EvosCollaborationServerBranch;
            set => CrossProductSettingsService.EvosCollaborationServerBranch = value ?? string.Empty;
        }

        [PropertyOrder(200)]
        [ColumnInfo(Name = "OpeningSizeLimitOfAbbreviatedMarking")]
        [Property(Category = CaeModelLocalizationDictionary.Обозначения, Text = CaeProjectLocalizationDictionary.ПорогСокращенногоОбозначенияПоРазмеруПроема, Description = CaeProjectLocalizationDictionary.ОписаниеПорогСокращенногоОбозначенияПоРазмеруПроема)]
        public double OpeningSizeLimitOfAbbreviatedMarking
        {
            get => CrossProductSettingsService.OpeningSizeLimitOfAbbreviatedMarking;
            // Values the extension judges below zero within a tolerance of 1e-05 are stored as 0,
            // so -5 becomes 0 while 12.5 passes unchanged.
            set => CrossProductSettingsService.OpeningSizeLimitOfAbbreviatedMarking = DoubleExtensions.Less(value, 0, 1e-05) ? 0 : value;
        }

        [PropertyOrder(1300)]
        [ColumnInfo(Name = "AutoRotateMaxWallDistanceMm")]
        [Property(Category = CaeProjectLocalizationDictionary.АвторазворотАксуссуаров, Text = CaeProjectLocalizationDictionary.ПорогРасстоянияАвторазворота, Description = CaeProjectLocalizationDictionary.ОписаниеПорогРасстоянияАвторазворота)]
        public double AutoRotateMaxWallDistanceMm
        {
            get => CrossProductSettingsService.AutoRotateMaxWallDistanceMm;
            // Passed through without a range check, unlike the opening size limit above.
            set => CrossProductSettingsService.AutoRotateMaxWallDistanceMm = value;
        }
        
        /// <summary>
        /// Supplies the choice list for InstallDistanceQuant through its TypeConverter attribute;
        /// the object argument is ignored and the list is rebuilt on each call.
        /// </summary>
        private sealed class PrecisionValueConverter : ValueListConverter<object, double>
        {
            protected override List<double> GetValues(object obj)
            {
                // The four allowed steps include 10, the property's initial value and the one
                // SetDefaultValues assigns.
                return new List<double> { 0, 10, 50, 100 };
            }
        }
        #endregion
    }
}
