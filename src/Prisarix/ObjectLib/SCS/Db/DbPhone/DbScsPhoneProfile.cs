/*
 * Models a phone mounting profile as a database catalog object with naming, manufacturer,
 * dimension and mass fields, plus references to a graphic and an image. EvosProperty attributes
 * pair individual properties with product-publishing setters, and the EvosProduct attribute on the
 * class names the publisher that uses them. Several values are derived rather than stored. The
 * specification text falls back from spec description to description to name, and Category mirrors
 * DbSeries. The 3D view and the property-grid image are read straight from the graphic and image
 * references. The image-change event is raised only through OnPropertyGridImageChanged.
 */
using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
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
using Prisarix.Kit.ImageContainer;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using System.ComponentModel;
#pragma warning disable 1591

namespace Prisarix.ObjectLib.SCS.Db.DbPhone
{
    [DataType(Name = "ScsPhoneProfile", Text = ObjectLibScsLocalizationDictionary.МонтажныйПрофиль, Icon = Images.connector,
        Category = ObjectLibScsLocalizationDictionary.Устройства_Телефония)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbScsPhoneProfile>))]
    public sealed class DbScsPhoneProfile : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions
    {
        /// <summary>
        /// Static and shared by every instance. It is null until SetEmptyObject runs, and each call
        /// overwrites the previous reference.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Writes to the static property, so the call made through any one instance sets the
        /// reference seen by all of them.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Property initializers run before this empty body, so a new profile starts with
        /// NumOfMaxModules at 20 and most string properties as empty strings.
        /// </summary>
        public DbScsPhoneProfile()
        { }

        #region Свойства

        /// <summary>
        /// Количество модулей
        /// </summary>
        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Кол_воМодулей, Category = PlatformLocalizationDictionary.CategoryPhysique)]
        public int NumOfMaxModules { get; set; } = 20;

        #region из object.lib

        /// <summary>
        /// Overrides the base DbName, starts it empty, and marks it as the main field stored under
        /// the name Name.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Наименование, Main = true, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Series gets a backing field because its setter goes through SetCategoryChangedValue,
        /// unlike the neighbouring auto-properties. Category below returns this value.
        /// </summary>
        private string _dbSeries = string.Empty;

        [PropertyOrder(101)]
        [DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.DbSeries, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
        public string DbSeries
        {
            get { return _dbSeries; }
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.DbDescription, EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = PlatformLocalizationDictionary.CategoryDb)]
        public string DbDescription { get; set; } = string.Empty;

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
            // Returns the first non-empty of three texts, using IsNullOrEmpty so null and empty
            // are treated alike. Example: with DbSpecDescription empty, DbDescription "Wall
            // profile" and DbName "P-20", it returns "Wall profile". With both descriptions empty,
            // it returns "P-20".
            get
            {
                if (!String.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;
                if (!String.IsNullOrEmpty(DbDescription))
                    return DbDescription;
                // DbName is returned without a check, so if it is also empty, or null after an
                // explicit assignment, the result is too.
                return DbName;
            }
        }

        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.CategoryCommonAttributes)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НормативныйДокумент, Name = "DbDocument", Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;

        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Артикул, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Unlike most neighbouring strings, EtmCode has no initializer, so it is null until
        /// assigned.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодКсему_Компас, Category = PlatformLocalizationDictionary.CategoryDb, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Изготовитель, Category = PlatformLocalizationDictionary.CategoryDb)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; } = string.Empty;

        /// <summary>
        /// Url also has no initializer and starts null.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Name = "Url", Text = PlatformLocalizationDictionary.Url, Description = PlatformLocalizationDictionary.UrlОписание, Category = PlatformLocalizationDictionary.CategoryDb, EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; } 

        /// <summary>
        /// Starts null, since no initializer is given. Db3dView below exposes this same reference.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.ИмяГрафического, Category = PlatformLocalizationDictionary.CategoryDb, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Marked as the main image. PropertyGridImage reads its Image, yielding null when no image
        /// is referenced.
        /// </summary>
        [PropertyOrder(120)]
        [DataOldImageFieldName("DbImage")]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.CategoryDb, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        #region C3d

        /// <summary>
        /// Expression-bodied, so it reads DbGraphicRef on every access and is null whenever that
        /// reference is.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        #endregion

        #endregion

        #region Габариты
        /// <summary>
        /// The three dimensions default to 0 and are plain doubles with no range check here, so any
        /// value, negative included, is stored as given.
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
        /// Mass is kept as text and starts empty. No parsing or unit conversion happens in this
        /// class.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.CategoryPhysique)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
        public string Mass { get; set; } = string.Empty;

        /// <summary>
        /// Read-only and computed on each access. For example, setting DbSeries to "Alpha" makes
        /// Category return "Alpha", and the Evos category setter is attached to this derived value.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category => DbSeries;

        /// <summary>
        /// Explicit interface member, reachable only through IPropertyGridImageProvider. The
        /// null-conditional returns null instead of throwing when DbImageRef is unset.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <summary>
        /// Only OnPropertyGridImageChanged raises this event. Nothing in this class calls that
        /// method, so assigning DbImageRef does not raise it by itself.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // The null-conditional invoke makes the call a no-op when no handler is subscribed,
            // and it passes this profile as the sender.
            PropertyGridImageChanged?.Invoke(this, e);
        }

        #endregion
    }
}
