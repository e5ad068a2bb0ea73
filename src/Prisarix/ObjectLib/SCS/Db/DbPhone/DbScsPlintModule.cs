/*
 * Holds the catalogue record for a terminal block module: port count and numbering, naming,
 * series, specification text, manufacturer data, graphic and image references, dimensions and
 * mass. The EvosProduct attribute names a publisher typed on this class, and each EvosProperty
 * attribute pairs a property with a setter type for that publishing. Category is read straight
 * from DbSeries, so series changes go through SetCategoryChangedValue. The specification field
 * takes the first non-empty of spec description, description and name. The property grid image
 * comes from DbImageRef, and its change event fires only when OnPropertyGridImageChanged is
 * called.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using System.ComponentModel;
#pragma warning disable 1591

namespace Prisarix.ObjectLib.SCS.Db.DbPhone
{
    /// <summary>
    /// Catalogue entry for a terminal block module, mirroring the phone profile's product fields
    /// and adding port settings.
    /// </summary>
    [DataType(Name = "ScsPlintModule", Text = ObjectLibScsLocalizationDictionary.Модули, Icon = Images.connector,
        Category = ObjectLibScsLocalizationDictionary.Устройства_Телефония)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbScsPlintModule>))]
    public sealed class DbScsPlintModule : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions
    {
        /// <summary>
        /// Static, so one empty reference is shared by all modules; each SetEmptyObject call
        /// replaces it.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Stores the argument unchanged, including null.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Only the static slot changes; the instance's own fields are untouched, and there is
            // no check or other side effect.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// All defaults come from property initializers: PortNum is 10, NumFromZero is false, most
        /// strings are empty, and EtmCode, Url, DbGraphicRef and DbImageRef stay null. The
        /// dimensions start at 0.
        /// </summary>
        public DbScsPlintModule()
        { }

        #region Свойства

        /// <summary>
        /// Количество портов
        /// </summary>
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоПортов, Category = PlatformLocalizationDictionary.CategoryPhysique)]
        public int PortNum { get; set; } = 10;

        /// <summary>
        /// Нумеровать ли порты с нуля
        /// </summary>
        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.НумероватьПарыСНуля, Category = PlatformLocalizationDictionary.CategoryPhysique)]
        public bool NumFromZero { get; set; } 

        #region из object.lib

        /// <summary>
        /// Marked Main and given the stored name "Name". Its EvosProperty flag is false, while Code
        /// and Manufacturer pass true.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Наименование, Main = true, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// An explicit backing field is needed because the setter passes it by ref to
        /// SetCategoryChangedValue, which an auto-property cannot do.
        /// </summary>
        private string _dbSeries = string.Empty;

        /// <summary>
        /// Order numbers 100 to 102 appear again on Depth, Width and Height, which sit in a
        /// different category.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.DbSeries, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
        public string DbSeries
        {
            // The getter returns the stored field as is, so Category reads whatever value the
            // setter last kept.
            get { return _dbSeries; }
            // Uses SetCategoryChangedValue because Category is read straight from the series.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        /// <summary>
        /// The attribute sets a multiline editor and a 4096 character limit; this field has no
        /// EvosProperty attribute.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.DbDescription, EditorType = typeof(MultilineEditor), MaxLength = 4096,
            Category = PlatformLocalizationDictionary.CategoryDb)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// Feeds the specification fallback first; leaving it empty hands that field over to the
        /// description.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Name = "SpecDescription", Text = PlatformLocalizationDictionary.СпецификационноеНаименование, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// "Дозагрузка" - описание для спецификации.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Спецификация, Category = PlatformLocalizationDictionary.CategoryDb)]
        public string DbSpecDescriptionOrDbDescriptionOrDbName
        {
            // For example, spec description "A" with description "X" yields "A", because the first
            // non-empty value wins.
            get
            {
                // An empty spec description falls through to the description, and then to the
                // name. For example, spec description "" with description "X" yields "X".
                if (!String.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;
                // Reached only when the spec description is null or empty; a null description
                // falls through to the name in the same way.
                if (!String.IsNullOrEmpty(DbDescription))
                    return DbDescription;
                // The last fallback, which can be empty because DbName defaults to an empty
                // string.
                return DbName;
            }
        }

        /// <summary>
        /// Order 500 and the common attributes category set it apart from the database group, and
        /// it carries no EvosProperty attribute.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.CategoryCommonAttributes)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// The stored name "DbDocument" is given explicitly and matches the property name.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НормативныйДокумент, Name = "DbDocument", Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// One of two properties here whose EvosProperty attribute passes true; the other is
        /// Manufacturer.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Артикул, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// No default value, so this may be null unlike the other catalogue strings.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодКсему_Компас, Category = PlatformLocalizationDictionary.CategoryDb, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        /// <summary>
        /// Passes true to EvosProperty, the same as Code.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Изготовитель, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; } = string.Empty;

        /// <summary>
        /// Left null by default.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Name = "Url", Text = PlatformLocalizationDictionary.Url, Description = PlatformLocalizationDictionary.UrlОписание, Category = PlatformLocalizationDictionary.CategoryDb, EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; } 

        /// <summary>
        /// Starts null and has a reset menu item; clearing it also empties Db3dView, which returns
        /// this same reference.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.ИмяГрафического, Category = PlatformLocalizationDictionary.CategoryDb, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// The old field name attribute maps data stored under "DbImage" onto this property. It is
        /// the main image, and the property grid image is read from it.
        /// </summary>
        [PropertyOrder(120)]
        [DataOldImageFieldName("DbImage")]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.CategoryDb, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        #region C3d

        /// <summary>
        /// Another view of DbGraphicRef, not a separate graphic.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        #endregion

        #endregion

        #region Габариты
        /// <summary>
        /// The dimensions default to 0 and have no range check, so negative values are kept as
        /// given.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина, Category = PlatformLocalizationDictionary.ОписаниеСвойств_Габариты)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
        public double Depth { get; set; }

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.ОписаниеСвойств_Габариты)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
        public double Width { get; set; }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.ОписаниеСвойств_Габариты)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
        public double Height { get; set; }
        #endregion

        /// <summary>
        /// Stored as text; the mass setter receives whatever string the user typed.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.CategoryPhysique)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
        public string Mass { get; set; } = string.Empty;

        /// <summary>
        /// Always mirrors DbSeries.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category => DbSeries;

        /// <summary>
        /// Null whenever no image reference is set.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <summary>
        /// Never raised by the DbImageRef setter, which is a plain auto-property; only
        /// OnPropertyGridImageChanged raises it.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Callers must call this after changing DbImageRef so that listeners can re-read the
        /// image.
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // The null-conditional call does nothing when no handler is attached, and the module
            // itself is passed as the sender.
            PropertyGridImageChanged?.Invoke(this, e);
        }
        #endregion
    }
}
