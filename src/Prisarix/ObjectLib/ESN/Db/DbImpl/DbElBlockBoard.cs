/*
 * Defines an obsolete, hidden catalog entity for a block board. It holds the board's name, series,
 * descriptions, document, code, manufacturer, link and image. It also holds rated voltage and
 * current, short-circuit current, cable entry, protection, explosion safety, climate, mass, and
 * overall and mounting dimensions. Its DbConverter attribute names
 * DbElBlockBoardShellBanConverter, which copies most of these values into a new DbElBoard and
 * removes the original record. Category is derived from DbSeries, the property-grid image comes
 * from DbImageRef, and the empty object is kept in a static reference shared by every instance.
 * DbVoltage starts at 380, and DbCode, Manufacturer, Url and Mass start null.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Сущность "БлокНабор"(Блок набор)
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [System.Obsolete]
    [DbConverter(typeof(DbElBlockBoardShellBanConverter))]
    [DataType(Visible = false, Name = "ElBlockBoard" , Text = ElsLocalizationDictionary.BlockBoards , Category = ElsLocalizationDictionary.Switchgears)]
    public sealed class DbElBlockBoard :
        DbObject,
        IPropertyGridImageProvider,
        IUrlProvider,
        WireCommon.Db.DbEnvironment.BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// Writes to the static EmptyObjRef, so the last call on any DbElBlockBoard sets the value
        /// for all of them.
        /// </summary>
        public override void SetEmptyObject ( IDbObject emptyObject )
        {
            // This is the only write to EmptyObjRef, because its setter is private.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Kept apart from DbElBlock.EmptyObjRef, since each class declares its own static; it
        /// stays null until SetEmptyObject runs here.
        /// </summary>
        public static IDbObject EmptyObjRef { get ; private set ; }

        #region ParameterFields
        /// <summary>
        /// This is a plain auto-property; unlike DbElBlock.DbName, assigning it does not also
        /// assign Text.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name, Name = "Name", Main = true, Category = PlatformLocalizationDictionary.General)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Goes through SetCategoryChangedValue because Category returns this value; only two
        /// arguments are passed here, where DbElBlock passes a third. The converter copies the
        /// value into the new board's DbSeries.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series , Name = "Series" , Category = PlatformLocalizationDictionary.General)]
        public string DbSeries { get { return _dbSeries; } set { SetCategoryChangedValue(ref _dbSeries, value); } }
        /// <summary>
        /// Initialised to empty, so Category starts as an empty string rather than null.
        /// </summary>
        private string _dbSeries = string.Empty;

        /// <summary>
        /// Returns DbSpecDescription unless it is null or empty, and DbName otherwise. For example,
        /// with DbSpecDescription null and DbName "BB-2", the result is "BB-2".
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.SpecDescription)]
        public string DbSpecDescriptionOrDbName { get { return string.IsNullOrEmpty(DbSpecDescription) ? DbName : DbSpecDescription; } }

        /// <summary>
        /// DbDescription
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description , Name = "Description" , Category = PlatformLocalizationDictionary.General , EditorType = typeof(MultilineEditor) , MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// DbSpecDescription
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription , Name = "SpecDescription" , Category = PlatformLocalizationDictionary.General)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// DbClassificatorCode
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode , Category = PlatformLocalizationDictionary.Design)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// DbDocument
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Document , Name = "DbDocument" , Category = PlatformLocalizationDictionary.General)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// DbCode
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Code , Name = "Code" , Category = PlatformLocalizationDictionary.General)]
        public string DbCode { get; set; }

        /// <summary>
        /// Манифактурер
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer", Category = PlatformLocalizationDictionary.General)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// DbUrl
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Category = PlatformLocalizationDictionary.General, Description = PlatformLocalizationDictionary.UrlToCatalogWeb, EditorType = typeof(UrlEditor))]
        public string Url { get; set; }

        /// <summary>
        /// ImageRef
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Image , Category = PlatformLocalizationDictionary.General , MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        /// <summary>
        /// Коммутационный ток<para/>
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RatedCurrent, Name = "DbInom", Category = PlatformLocalizationDictionary.Electrotechnical)]
        public double DbInom { get; set; }

        /// <summary>
        /// Предельный ток КЗ
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ShortCircuitCurrent_kA, Name = "ShockIkz", Category = PlatformLocalizationDictionary.Electrotechnical)]
        public double ShockIkz { get; set; }

        /// <summary>
        /// Вариант подачи кабелей<para/>
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.CableEntry, Category = PlatformLocalizationDictionary.Execution, DefaultValue = ElCableLeadEnum.LEAD_UP)]
        public ElCableLeadEnum CableLeadIn { get; set; }

        /// <summary>
        /// Обозначение параметр Безопасность
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbSafeDegree, Category = PlatformLocalizationDictionary.Execution, HasResetMenuItem = true)]
        public SafeDegree DbSafeDegree { get; set; }

        /// <summary>
        /// Обозначение параметр Условия работы
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplSafe, Category = PlatformLocalizationDictionary.Execution, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        /// <summary>
        /// Уровень исполнения
        /// </summary>
        [PropertyOrder(303)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DegreeOfSecurity, Category = PlatformLocalizationDictionary.Execution, HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        /// <summary>
        /// Климатическое исполнение
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.ClimaticComplied, Category = PlatformLocalizationDictionary.Execution, HasResetMenuItem = true)]
        public ClimateTable DbClimate { get; set; }

        /// <summary>
        /// DbMass
        /// </summary>
        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass , Name = "Mass" , Category = PlatformLocalizationDictionary.Execution)]
        public string Mass { get; set; }

        /// <summary>
        /// DbHeight
        /// </summary>
        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height , Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbHeight { get; set; }

        /// <summary>
        /// DbWidth
        /// </summary>
        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width , Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbWidth { get; set; }

        /// <summary>
        /// DbDepth
        /// </summary>
        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth , Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbDepth { get; set; }

        /// <summary>
        /// Высота крепления
        /// </summary>
        [PropertyOrder(403)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.MountHeightInMm, Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbMountHeight { get; set; }

        /// <summary>
        /// Ширина крепления
        /// </summary>
        [PropertyOrder(404)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.MountWidthInMm, Category = PlatformLocalizationDictionary.Dimensions)]
        public double DbMountWidth { get; set; }

        /// <summary>
        /// Derived rather than stored: it always reads DbSeries, so there is no separate category
        /// value to keep in step with the series.
        /// </summary>
        public override string Category
        {
            get
            {
                return DbSeries;
            }
        }

        /// <summary>
        /// Напряжение коммутируемой сети
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RatedVoltage, Name = "DbVoltage", Category = PlatformLocalizationDictionary.Electrotechnical)]
        public double DbVoltage { get; set; } = 380;

        #endregion

        /// <summary>
        /// Returns the Image of DbImageRef through the null-conditional operator, so the grid gets
        /// null when no image reference is set. Reading it does not raise PropertyGridImageChanged.
        /// </summary>
        Prisarix.Kit.ImageContainer.IImageSource IPropertyGridImageProvider.PropertyGridImage { get { return DbImageRef?.Image; } }
        /// <summary>
        /// Raised through OnPropertyGridImageChanged, with this object as sender and
        /// EventArgs.Empty as data.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;
        /// <summary>
        /// With no subscribers, ?.Invoke does nothing. It reads the delegate once, so a handler
        /// removed between the null check and the call cannot cause a null dereference.
        /// </summary>
        private void OnPropertyGridImageChanged () { PropertyGridImageChanged?.Invoke(this, EventArgs.Empty); }
    }
}
