/*
 * Adapts one room contour's lighting-calculation data for editing in a property grid and for the
 * illumination calculation. ElLumRoomData holds no room values of its own. Room name, height and
 * area are read from and written to the contour, the room category goes to the CAE extension, the
 * environment values go to the lighting extension, and the calculation inputs and results go to
 * the LumRoomData object. When it is built, it splits the contour into a list of rectangle records
 * that carry heights and ceiling-tile step. Later edits must be pushed to those records through
 * StepOfCeilingTiles or RefreshParameters. ElRoomDataDbIdSelector supplies the object type that
 * the luminaire picker for LightingDbId offers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.Environment;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using DbEnvironment = Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;

namespace Prisarix.SCS
{
    using CalcObject = global::Prisarix.ObjectLib.ESN.CalcObject;
    using DbImpl = global::Prisarix.ObjectLib.ESN.Db.DbImpl;
    using ElContours = global::Prisarix.ObjectLib.ESN.ElContours;
    using Enums = global::Prisarix.ObjectLib.ESN.Enums;
    using FrameworkElement = global::System.Windows.FrameworkElement;
    using LumRoomData = global::Prisarix.ObjectLib.ESN.LumRoomData;

    /// <summary>
    /// Fixes the order of the property-grid categories, from general source data (1) through
    /// environment and reflection to calculation results (5). Properties then sort within their
    /// category by their PropertyOrder values.
    /// </summary>
    [CategoryOrders(
                    //Исходные данные
                    PlatformLocalizationDictionary.sysPlatformGlobalDefaultCategory, 1,
                    WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryGeneral, 2,
                    WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment, 3,
                    WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryReflection, 4,
                    //Результаты расчета
                    WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation, 5
    )]
    public sealed class ElLumRoomData : IEnvExplCategoryProvider, CalcObject.IElLumRoomData
    {
        /// <summary>
        /// One record per rectangle of the contour, in the order the contour returns them. It is
        /// rebuilt by CopyRectsFromRoom, and each record keeps its own CalcList of per-rectangle
        /// calculation results.
        /// </summary>
        private readonly List<CwRoomRectData> _rectList = [];
        /// <summary>
        /// Whole-room calculation results. The list is exposed as is through TotalCalcList, so
        /// callers fill it directly, and ClearCalculationInfo() empties it.
        /// </summary>
        private readonly List<CwCalculationResult> _totalCalcList = [];
        /// <summary>
        /// Lighting extension of the room. It is the source of the contour itself and of every
        /// environment property except the room category.
        /// </summary>
        private readonly ElContours.ElRoomExtension _lightingData;
        /// <summary>
        /// CAE extension found on the same contour. Both constructors refuse to finish without it,
        /// so later property access can use it without a null check.
        /// </summary>
        private readonly CaeRoomExtension _caeData;
        /// <summary>
        /// Cached database choice. It stays null until the DataBaseInfo getter first finds a
        /// default or the setter assigns one.
        /// </summary>
        private IDataBaseInfo _dataBaseInfo;

        public List<CwRoomRectData> RectList => _rectList;
        public List<CwCalculationResult> TotalCalcList => _totalCalcList;

        #region Конструктор
        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="lightingData">Расширение контура помещения для расчёта освещения</param>
        public ElLumRoomData(ElContours.ElRoomExtension lightingData)
        {
            // Only this constructor guards its argument. The second one dereferences roomContour
            // directly.
            Guard.ThrowIf.Argument.IsNull(lightingData, nameof(lightingData));
            // LumRoomData must be set before CopyRectsFromRoom runs below, because that method
            // copies work-surface height, mount height and tile step from it into every rectangle.
            LumRoomData = lightingData.LumRoomData;
            _lightingData = lightingData;
            // A missing contour and a contour without a CaeRoomExtension both end as null here,
            // and both cases lead to the exception below.
            _caeData = lightingData.Contour?.GetExtension<CaeRoomExtension>();
            if (_caeData is null)
            {
                throw new NullReferenceException($"{nameof(_caeData)} is null");
            }
            CopyRectsFromRoom(lightingData.Contour);
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        /// <param name="roomContour">Контур помещение</param>
        /// <param name="lumRoomData">Данные для расчета освещения контура помещения</param>
        public ElLumRoomData(ElContours.ElRoomExtension roomContour, LumRoomData.ScsLumRoomData lumRoomData)
        {
            // Uses the supplied calculation data instead of the one held by the extension. It is
            // assigned first for the same reason as in the other constructor: CopyRectsFromRoom
            // reads it.
            LumRoomData = lumRoomData;

            _lightingData = roomContour;
            _caeData = roomContour.Contour?.GetExtension<CaeRoomExtension>();
            if (_caeData is null)
            {
                throw new NullReferenceException($"{nameof(_caeData)} is null");
            }

            CopyRectsFromRoom(roomContour.Contour);
        }
        #endregion конструктор


        /// <summary>
        /// Shared target of the calculation properties below. Replacing it after construction does
        /// not refresh RectList, whose records still hold the heights and tile step copied from the
        /// previous object.
        /// </summary>
        public LumRoomData.IScsLumRoomData LumRoomData { get; set; }


        public DbElLighting Lighting
        {
            // Resolves the luminaire each time from the active DbElLighting source, using the id
            // stored in LumRoomData. It yields null when there is no active source, no object has
            // that id, or the object is not a DbElLighting.
            get => LightingDataObject?.Object as DbElLighting;
            // Only the id is stored, and assigning null stores -1. Reading back goes through
            // LightingDataObject, so the value read depends on what the active source holds at
            // that moment.
            set => LumRoomData.LightingDbId = value?.DbId ?? -1;
        }

        
        public IDataObject LightingDataObject
        {
            get
            {
                // The ?. covers only a missing active source. The DataTypedSources indexer is
                // applied without a check for a DbElLighting entry.
                return Prisarix.Data.AddIn.GetActiveSource(typeof(DbElLighting))?.DataTypedSources[typeof(DbElLighting)].GetDataObject(LumRoomData.LightingDbId);
            }

        }

        #region Свойства окружения с категориями взрывоопасности и пожароопасности
        /// <summary>
        /// Название контура
        /// </summary>
        [PropertyOrder(100)]
        [Reflection.Property(
            Text = CaeProjectLocalizationDictionary.lblRoomName,
            Category = PlatformLocalizationDictionary.sysPlatformGlobalDefaultCategory
        )]
        public string RoomName { get => _lightingData.Contour.RoomName; set => _lightingData.Contour.RoomName = value; }

        /// <summary>
        /// Описание помещения
        /// </summary>
        [PropertyOrder(102)]
        [Reflection.Property(
            Text = CaeProjectLocalizationDictionary.lblRoomDescription,
            Category = PlatformLocalizationDictionary.sysPlatformGlobalDefaultCategory
        )]
        public string RoomDescription { get => _lightingData.Contour.RoomDescription; set => _lightingData.Contour.RoomDescription = value; }

        [PropertyOrder(103)]
        [Reflection.Property(
            Text = CaeProjectLocalizationDictionary.lblRoomArea,
            Category = PlatformLocalizationDictionary.sysPlatformGlobalDefaultCategory,
            ReadOnly = true
        )]
        public double RoomArea { get => _lightingData.Contour.RoomArea; }

        /// <summary>
        /// Высота контура, мм
        /// </summary>
        [PropertyOrder(107)]
        [Reflection.Property(
            Text = CaeProjectLocalizationDictionary.lblRoomHeight,
            Description = CaeProjectLocalizationDictionary.tipRoomHeight,
            Category = PlatformLocalizationDictionary.sysPlatformGlobalDefaultCategory
        )]
        public double RoomHeight
        {
            get => _lightingData.Contour.RoomHeightMm;
            set => _lightingData.Contour.RoomHeightMm = value;
        }

        /// <summary>
        /// Категория окружения
        /// </summary>
        [PropertyOrder(200)]
        [Reflection.Property(
            Text = CaeProjectLocalizationDictionary.lblRoomCategory,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment
            )]
        public EnvRoomCategoryEnum EnvRoomCategory { get => _caeData.EnvRoomCategory; set => _caeData.EnvRoomCategory = value; }

        /// <summary>
        /// Взрыво- и пожароопасность
        /// </summary>
        [PropertyOrder(201)]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommonDbWindowsEnvexplcategory,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment
            )]
        public EnvExplCategoryEnum EnvExplCategory { get => _lightingData.EnvExplCategory; set => _lightingData.EnvExplCategory = value; }

        /// <summary>
        /// Категория пожароопасности
        /// </summary>
        [PropertyOrder(202)]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommonDbWiringEnvFireCategory,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment
            )]
        public EnvFireCategoryEnum EnvFireCategory { get => _lightingData.EnvFireCategory; set => _lightingData.EnvFireCategory = value; }

        /// <summary>
        /// Класс взрывоопасной смеси
        /// </summary>
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.EnvExplCategoryNotExplosion))]
        [PropertyOrder(203)]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommonDbWindowsEnvironmentExplosiveGas_Class,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment
            )]
        public DbEnvironment.EnvExplosionMixtureCategoryEnum EnvExplosionMixtureCategory { get => _lightingData.EnvExplosionMixtureCategory; set => _lightingData.EnvExplosionMixtureCategory = value; }

        /// <summary>
        /// Группа взрывоопасной смеси
        /// </summary>
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.EnvExplCategoryNotExplosion))]
        [PropertyOrder(204)]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommonDbWindowsEnvironmentExplosiveGas_Group,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment
            )]
        public DbEnvironment.EnvExplosionMixtureGroupEnum EnvExplosionMixtureGroup { get => _lightingData.EnvExplosionMixtureGroup; set => _lightingData.EnvExplosionMixtureGroup = value; }

        /// <summary>
        /// Окружение
        /// </summary>
        [PropertyOrder(205)]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommonDbEnvironmentSurrounding,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment
            )]
        public EnvSurroundingEnum EnvSurrounding { get => _lightingData.EnvSurrounding; set => _lightingData.EnvSurrounding = value; }

        /// <summary>
        /// Температура окружения, °C
        /// </summary>
        [PropertyOrder(206)]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommonDbEnvironmentTemp,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbWindowsCategoryEnvironment
            )]
        public double EnvTemperature { get => _lightingData.EnvTemperature; set => _lightingData.EnvTemperature = value; }
        #endregion свойства окружения с категориями взрывоопасности и пожароопасности

        #region Свойства расчетной модели
        /// <summary>
        /// Вид освещения
        /// </summary>
        [PropertyOrder(110)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = ElsLocalizationDictionary.lblLightLook,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryGeneral
            )]
        [TypeConverter(typeof(Enums.EnvironmentLightLookCategoryConverter))]
        public string LightLook { get => LumRoomData.LightLook; set => LumRoomData.LightLook = value; }

        /// <summary>
        /// ДЛЛ
        /// </summary>
        [PropertyOrder(130)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = ElsLocalizationDictionary.lblLumLl,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryGeneral
            )]
        [TypeConverter(typeof(LumRoomData.LumScalesProvider))]
        public double LumLl { get => LumRoomData.LumLl; set => LumRoomData.LumLl = value; }

        /// <summary>
        /// Коэф. отражения стен
        /// </summary>
        [PropertyOrder(220)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingrowalls,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryReflection,
            Description = WireCommonLocalizationDictionary.sysFromRange
            )]
        public double RoWalls { get => LumRoomData.RoWalls; set => LumRoomData.RoWalls = value; }

        /// <summary>
        /// Коэф. отражения пола
        /// </summary>
        [PropertyOrder(230)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingroformpf,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryReflection,
            Description = WireCommonLocalizationDictionary.sysFromRange
            )]
        public double RoSurface { get => LumRoomData.RoSurface; set => LumRoomData.RoSurface = value; }

        /// <summary>
        /// Коэф. отражения потолка
        /// </summary>
        [PropertyOrder(210)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingceiling,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryReflection,
            Description = WireCommonLocalizationDictionary.sysFromRange
            )]
        public double RoCeiling { get => LumRoomData.RoCeiling; set => LumRoomData.RoCeiling = value; }

        /// <summary>
        /// Кфэф. запаса
        /// </summary>
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingSafeCoef,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryReflection,
            Description = WireCommonLocalizationDictionary.sysMoreThanZeroValue
            )]
        public double SafeCoefK { get => LumRoomData.SafeCoefK; set => LumRoomData.SafeCoefK = value; }

        /// <summary>
        /// Заданная освещенность, лк
        /// </summary>
        [PropertyOrder(370)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = ElsLocalizationDictionary.lblLumLl,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation
            )]
        public double ReqLux { get => LumRoomData.ReqLux; }

        /// <summary>
        /// Рассчитанная освещенность, лк
        /// </summary>
        [PropertyOrder(380)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingCalcLux,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation,
            ReadOnly = true
            )]
        public double CalcLux { get => LumRoomData.CalcLux; set => LumRoomData.CalcLux = value; }

        /// <summary>
        /// Высота рабочей поверхности, мм
        /// </summary>
        [PropertyOrder(160)]
        [Reflection.Property(
            Text = ElsLocalizationDictionary.sysMountHeight,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryGeneral)]
        public double WorkSurfaceHeight { get => LumRoomData.WorkSurfaceHeightMm; set => LumRoomData.WorkSurfaceHeightMm = value; }

        /// <summary>
        /// Высота установки свтильника, мм
        /// </summary>
        [PropertyOrder(310)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.sysLightingMountHeight,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation
            )]
        public double LightingMountHeightPrp { get => LumRoomData.LightingMountHeightMm; set => LumRoomData.LightingMountHeightMm = value; }

        /// <summary>
        /// Метод расчета
        /// </summary>
        [PropertyOrder(320)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingcalcmode,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation
            )]
        public LumRoomData.ElLumLtCalcMode CalcMode { get => LumRoomData.CalcMode; set => LumRoomData.CalcMode = value; }

        /// <summary>
        /// Источник данных
        /// </summary>
        [PropertyOrder(325)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContourAndCalcModeIsByType))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingDataBaseId,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation
        )]
        [Editor(typeof(Data.Editor.DataSourcesEditor), typeof(FrameworkElement))]
        public IDataBaseInfo DataBaseInfo
        {
            get
            {
                // The loader is resolved on every read, even when a cached value already exists.
                var dbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
                // On first read it picks the first source of the global database whose DataSource
                // is the same instance as the active DbElBoard source. If none matches, the result
                // stays null and the search is repeated on the next read.
                return _dataBaseInfo ?? (_dataBaseInfo = 
                    dbLoader.DataBase.AllSources.FirstOrDefault(info => ReferenceEquals(info.DataSource, Prisarix.Data.AddIn.GetActiveSource(typeof(DbImpl.DbElBoard)))));
            }
            set
            {
                // Assigning null clears the cache, so the next read of DataBaseInfo falls back to
                // the default search again.
                _dataBaseInfo = value;
                var isLightingBySeries = new DbElLightingSeriesProvider();

                // Keeps the chosen series only if the newly selected source offers it; otherwise
                // the series is reset to null. Example: with series "A" and a new source offering
                // only "B" and "C", LightingSeria becomes null. LightingDataSource reads
                // DataBaseInfo through the getter, so after assigning null the series is checked
                // against the default source.
                LightingSeria = isLightingBySeries.GetSeries(LightingDataSource).Contains(LightingSeria) ? LightingSeria : null;
            }
        }

        /// <summary>
        /// Falls back to the active DbElBoard source when no database is selected or none matched.
        /// The series list and the series check in the DataBaseInfo setter both read from here.
        /// </summary>
        public IDataSource LightingDataSource => DataBaseInfo is null ? Prisarix.Data.AddIn.GetActiveSource(typeof(DbImpl.DbElBoard)) : DataBaseInfo.DataSource;

        /// <summary>
        /// Серия светильника для поиска подходящих светильников
        /// </summary>
        [PropertyOrder(327)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContourAndCalcModeIsByType))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingSeria,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation,
            TypeConverter = typeof(DbElLightingSeriesProvider),
            HasResetMenuItem = true
        )]
        public string LightingSeria { get; set; } = null;

        /// <summary>
        /// Светильник, по которому основывается расчет
        /// </summary>
        [PropertyOrder(330)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContourAndCalcModeIsByLighting))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLighting,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation,
            EditorType = typeof(Data.UI.DbIdEditorModal)
            )]
        [TypeConverter(typeof(Data.UI.DbIdConverterWithSelector<ElRoomDataDbIdSelector>))]
        public int LightingDbId { get => LumRoomData.LightingDbId; set => LumRoomData.LightingDbId = value; }
        /// <summary>
        /// Object type used when picking a value for LightingDbId. ElRoomDataDbIdSelector passes it
        /// to the id editor.
        /// </summary>
        public Type LightingDbIdType => LumRoomData.LightingDbIdType;

        /// <summary>
        /// Фактическое количество светильников на контуре
        /// </summary>
        [PropertyOrder(350)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingActuallumCount,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation,
            ReadOnly = true
            )]
        public int CalcLightingsCount { get => LumRoomData.CalcLightingsCount; set => LumRoomData.CalcLightingsCount = value; }

        /// <summary>
        /// Количество размещённых на контуре светильников
        /// </summary>
        [PropertyOrder(360)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingAlredyLuminairesCount,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation,
            ReadOnly = true
            )]
        public int MountedLightingsCount { get => LumRoomData.MountedLightingsCount; set => LumRoomData.MountedLightingsCount = value; }

        /// <summary>
        /// Шаг плитки потолка помещения
        /// </summary>
        [PropertyOrder(340)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(CalcObject.PropertyVisible.PropertyVisible.LumRoomDataIsRoomContour))]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.lblWireCommondbLightingStepofceilingtiles,
            Category = WireCommonLocalizationDictionary.sysWireCommonDbLightingCategoryCalculation
            )]
        public int StepOfCeilingTiles
        {
            // The getter reads only LumRoomData. The rectangle records are kept equal to it solely
            // by the setter below.
            get => LumRoomData.StepOfCeilingTiles;
            set
            {
                // Writes the room-level value first, then copies it to every rectangle record so
                // that per-rectangle calculations use the same tile step. Setting
                // LumRoomData.StepOfCeilingTiles directly would skip this copy.
                LumRoomData.StepOfCeilingTiles = value;
                foreach (var rectRTree in RectList)
                { rectRTree.StepOfCeilingTiles = value; }
            }
        }

        /// <summary>
        /// No grid attributes are applied here, unlike the other calculation properties.
        /// </summary>
        public int LightingCount { get => LumRoomData.LightingCount; set => LumRoomData.LightingCount = value; }

        /// <summary>
        /// Hidden from the property grid; it is only a flag kept on this object and is not
        /// forwarded to LumRoomData.
        /// </summary>
        [Reflection.Property(
            Visible = false
            )]
        public bool ShowLightCountPrp { get; set; }

        /// <summary>
        /// Value list for the LightingSeria drop-down. It is also created directly by the
        /// DataBaseInfo setter to check a series against a newly chosen source.
        /// </summary>
        private class DbElLightingSeriesProvider : ValueListConverter<ElLumRoomData, string>
        {
            protected override List<string> GetValues(ElLumRoomData roomData)
            {
                // The converter can be asked for values without a room object; an empty list then
                // means no choices.
                if (roomData is null)
                {
                    return new List<string>();
                }

                return GetSeries(roomData.LightingDataSource);
            }

            public List<string> GetSeries(IDataSource lightingDataSource)
            {
                if (lightingDataSource is not null)
                {
                    // Collects the DbSeries of every DbElLighting object in the source, with
                    // duplicates removed and in first-seen order. Example: objects with series A,
                    // B, A give the list [A, B]. Objects of other types in that typed source are
                    // skipped by OfType.
                    return lightingDataSource.DataTypedSources[typeof(DbImpl.DbElLighting)].DataObjects
                        .Select(obj => obj.Object).OfType<DbImpl.DbElLighting>().Select(obj => obj.DbSeries).Distinct().ToList();
                }
                // Without a data source there are no series. The DataBaseInfo setter then resets
                // LightingSeria to null unless it is already null.
                return new List<string>();
            }
        }
        #endregion Свойства расчетной модели

        #region Методы
        /// <summary>
        /// Очищает информацию (протокол) расчета
        /// </summary>
        public void ClearCalculationInfo()
        {
            // Empties each rectangle's results as well as the room totals. RectList itself and the
            // input values on each record are kept.
            foreach (var rectRTree in RectList)
            {
                rectRTree.CalcList.Clear();
            }
            TotalCalcList.Clear();
        }

        /// <summary>
        /// Очищает информацию (протокол) расчета указанного прямоугольника.
        /// </summary>
        /// <param name="rectData">Прямоугольник, информацию расчета которого необходимо очистить.</param>
        public void ClearCalculationInfo(CwRoomRectData rectData)
        {
            // Clears the given record only when it compares equal with == to a record in RectList.
            // A record that is not in this room's list is left untouched, and TotalCalcList is not
            // cleared.
            foreach (var rectRTree in RectList)
            {
                if (rectData == rectRTree)
                {
                    rectData.CalcList.Clear();
                }
            }
        }

        /// <summary>
        /// Rebuilds RectList from the contour's current rectangle split. It is called by both
        /// constructors and can be called again after the contour's geometry changes.
        /// </summary>
        public void CopyRectsFromRoom(RoomContour roomContour)
        {
            // Clearing first means the old records, together with their CalcList results, are
            // dropped rather than merged.
            RectList.Clear();

            // The contour must be an AcadContour. Any other RoomContour type fails this cast with
            // an InvalidCastException.
            var array = ((AcadContour)roomContour).CountourRectArray;
            for (var i = 0; i < array.Count; i++)
                {
                    var cwRoomRectData = new CwRoomRectData();
                    var acadContourRect = ((AcadContour)roomContour).GetContourRect(i);
                    // Side A is the length of the edge from vertex 1 to vertex 2, and side B is
                    // the edge from vertex 0 to vertex 1. Example: vertices (0,0), (4000,0),
                    // (4000,3000) give B = 4000 and A = 3000.
                    cwRoomRectData.A = (acadContourRect.Vertecies[2] - acadContourRect.Vertecies[1]).Length();
                    cwRoomRectData.B = (acadContourRect.Vertecies[1] - acadContourRect.Vertecies[0]).Length();
                    // Heights and tile step are copied as values at this moment. Later edits reach
                    // the records only through RefreshParameters (heights) or the
                    // StepOfCeilingTiles setter.
                    cwRoomRectData.WorkSurfHeight = LumRoomData.WorkSurfaceHeightMm;
                    // Room height comes from the contour, not from LumRoomData, and
                    // RefreshParameters does not update it later.
                    cwRoomRectData.Height = roomContour.RoomHeightMm;
                    cwRoomRectData.LightHeight = LumRoomData.LightingMountHeightMm;
                    cwRoomRectData.StepOfCeilingTiles = LumRoomData.StepOfCeilingTiles;

                    RectList.Add(cwRoomRectData);
            }
        }

        /// <summary>
        /// Обновляет результаты расчета прямоугольников, из которых состоит текущий контур.
        /// </summary>
        public void RefreshParameters()
        {
            // Pushes the current work-surface and mount heights into every rectangle record, so
            // edits made through LumRoomData reach the per-rectangle data. Room height, side
            // lengths, tile step and existing results are left as they are.
            var wsh = LumRoomData.WorkSurfaceHeightMm;
            var lmh = LumRoomData.LightingMountHeightMm;
            foreach (var rectData in RectList)
            {
                rectData.LightHeight = lmh;
                rectData.WorkSurfHeight = wsh;
            }
        }
        #endregion Методы
    }

    /// <summary>
    /// Type selector named by the TypeConverter on LightingDbId. It lets the id editor offer
    /// objects of the type the room's calculation data reports.
    /// </summary>
    public class ElRoomDataDbIdSelector : Data.UI.IObjectTypeSelector
    {
        private readonly ElLumRoomData _roomData;

        public ElRoomDataDbIdSelector(ElLumRoomData roomData)
        {
            _roomData = roomData;
        }

        /// <summary>
        /// Read on every call, so a LumRoomData replaced after the selector was created is still
        /// reflected.
        /// </summary>
        public Type SelectType() => _roomData.LightingDbIdType;
    }
}
