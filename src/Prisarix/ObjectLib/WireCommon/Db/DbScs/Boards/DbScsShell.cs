/*
 * Describes a cabinet catalog entry: its identity texts, article and manufacturer, web link, 3D
 * graphic, picture, overall dimensions, mass and classifier code. The attributes give each
 * property its place and editor in the property grid and name the Evos setter that fills it on
 * export. The series and the category are coupled: setting the series goes through the base
 * class's category-change helper, and Category itself just returns the series. The dimension
 * interface members are read-only views of the stored Db dimension fields, so the grid and the
 * interface always agree.
 */
using System;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.Localization;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbScsShell>))]
    public class DbScsShell : Prisarix.Data.DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider,
        IObjectWithDimensions
    {
        #region Свойства, общие для всех шкафов

        [PropertyOrder(100)]
        [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Наименование, Main = true,
            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// A backing field is needed because the setter must route through the base helper instead
        /// of being an auto-property; it starts empty rather than null.
        /// </summary>
        private string _dbSeries = string.Empty;

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.СерияП, Name = "Series",
            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), isRequired: false)]
        public string DbSeries
        {
            get => _dbSeries;
            // Category is derived from this value, so a plain assignment would skip the base
            // helper that the category change relies on.
            set => SetCategoryChangedValue(ref _dbSeries, value);
        }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Name = "Description",
            Category = PlatformLocalizationDictionary.Свойства, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DescriptionTm, Name = "SpecDescription",
            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), isRequired: false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Falls back in order: spec description, then description, then name. Null and empty are
        /// treated alike. Example: spec description "" and description "Rack 42U" give "Rack 42U".
        /// When both are empty, the result is DbName, which may itself be empty.
        /// </summary>
        [SpecField(
            Text = PlatformLocalizationDictionary.Обозначение_Tm,
            Category = PlatformLocalizationDictionary.Свойства)]
        public string DbSpecDescriptionOrDbDescriptionOrDbName =>
            !string.IsNullOrEmpty(DbSpecDescription)
                ? DbSpecDescription
                : !string.IsNullOrEmpty(DbDescription)
                    ? DbDescription
                    : DbName;

        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDocument, Name = "DbDocument",
            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), isRequired: false)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Marked required for the Evos export, as is Manufacturer below; the other Evos-bound text
        /// fields here are optional.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ARTICLE_NUMBER,
            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), isRequired: true)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Shown only for the EvviVel CAD platform. It has no initializer, so it is null rather
        /// than empty until it is set.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ETM_Code,
            Category = PlatformLocalizationDictionary.Свойства, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.MANUFACTURER,
            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), isRequired: true)]
        public string Manufacturer { get; set; } = string.Empty;

        /// <summary>
        /// Unlike most text fields here it has no initializer, so a new object has a null Url.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.WWW, Name = "Url",
            Category = PlatformLocalizationDictionary.Свойства, Description = PlatformLocalizationDictionary.WWWAddress,
            EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), isRequired: false)]
        public string Url { get; set; }

        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary._3D, Category = PlatformLocalizationDictionary.Свойства,
            HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Virtual so that derived shells can substitute another view; by default it is
        /// DbGraphicRef, which may be null.
        /// </summary>
        public virtual IDbGraphic Db3dView => DbGraphicRef;


        /// <summary>
        /// The attribute records the older stored field name "DbImage" for this reference.
        /// </summary>
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Картинка,
            Category = PlatformLocalizationDictionary.Свойства, HasResetMenuItem = true)]
        [DataOldImageFieldName("DbImage")]
        public DbImages DbImageRef { get; set; }

        #endregion Свойства, общие для всех шкафов

        #region Размеры

        /// <summary>
        /// Height, width and depth each default to 1000, so a new shell always has a non-zero size.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height,
            Category = PlatformLocalizationDictionary.Gabarit)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
        public double DbHeight { get; set; } = 1000;

        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина,
            Category = PlatformLocalizationDictionary.Gabarit)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
        public double DbWidth { get; set; } = 1000;

        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина,
            Category = PlatformLocalizationDictionary.Gabarit)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
        public double DbDepth { get; set; } = 1000;

        #endregion Размеры

        #region DbIfaces

        /// <summary>
        /// These three members satisfy IObjectWithDimensions by returning the stored Db values
        /// unchanged, with no conversion.
        /// </summary>
        public double Width => DbWidth;

        public double Height => DbHeight;

        public double Depth => DbDepth;

        #endregion DbIfaces


        /// <summary>
        /// Explicit implementation; yields null when no image reference is set.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;


        public event EventHandler PropertyGridImageChanged;

        private void InvokePropertyGridImageChanged()
        {
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mass is kept as free text, not as a number, so nothing here validates it.
        /// </summary>
        [PropertyOrder(280)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса,
            Category = PlatformLocalizationDictionary.Theoher)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), isRequired: false)]
        public string Mass { get; set; } = string.Empty;

        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодКлассификатора,
            Category = PlatformLocalizationDictionary.Спецификация)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        #region Overrides the base class

        /// <summary>
        /// There is no separate storage: Category always mirrors DbSeries, so changing the series
        /// is the only way to change it.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), isRequired: false)]
        public override string Category => DbSeries;

        #endregion Overrides the base class
    }
}
