/*
 * Abstract base for catalog devices that keeps the descriptive text fields shown in the property
 * grid and persisted through DataFieldPrimitive attributes, several of them also tagged with Evos
 * property setters. Category and series are kept as separate fields and joined into a read-only
 * Category path. A Sort write raises changing and then changed notifications, while a DbCategory
 * write raises only changed. DbTitle and DbSpecDescriptionOrDbName each fall back between
 * ShortName and DbName, in opposite order. Assigning the 3D view reference runs a virtual hook
 * except during database serialization, and the image reference supplies the property grid image,
 * whose change event only derived classes raise.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Localization;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Graphic.Db;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using System.Drawing;
using Prisarix.Graphic.Interfaces;
using Prisarix.CAE.Model.Localization;
using MultilineEditor = Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor;

namespace Prisarix.CAE.Db.DbDevice
{
    /// <summary> Класс, реализующий Base-Obj </summary>
    [DbConverter(typeof(DbNameConverter))]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<>))]
    public abstract class DbAcadDevice : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, IDbSeriesCategoryProvider
    {
        /// <summary>
        /// Base class for catalog devices: sizes, descriptive fields, series and category, 3D view
        /// and image.
        /// </summary>
        private string _dbCategory;
        /// <summary>
        /// Series backing field; it stays null until assigned, and Category treats null the same as
        /// empty.
        /// </summary>
        private string _sort;
        /// <summary>
        /// Backing field, so the DbGraphicRef setter can call the change hook after storing the
        /// value.
        /// </summary>
        private DbGraphic _dbGraphicRef;
        #region Размеры

        /// <summary>
        /// The sizes are abstract, so each derived class decides how Width, Height and Depth are
        /// stored and which attributes they carry.
        /// </summary>
        public abstract double Width { get; set; }

        /// <summary> Высота </summary>
        public abstract double Height { get; set; }

        public abstract double Depth { get; set; }

        #endregion // Размеры

        #region Описание устройства

        /// <summary>
        /// Description carries no EvosProperty attribute, unlike most of the general fields next to
        /// it.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.ProductDescription, Category = DataBaseLocalizationDictionary.Term_Category_General, EditorType = typeof(MultilineEditor), MaxLength = 4096),
         Editor(typeof(MultilineEditor), typeof(FrameworkElement)),
         PropertyOrder(130)]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Persisted under the field name "Name" instead of the property name DbName.
        /// </summary>
        [DataFieldPrimitive(Name = "Name", Text = CaeDbLocalizationDictionary.FullName, Category = DataBaseLocalizationDictionary.Term_Category_General, EditorType = typeof(MultilineEditor), MaxLength = 4096),
         EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter)),
         Editor(typeof(MultilineEditor), typeof(FrameworkElement)),
         PropertyOrder(140)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// PropertyOrder 500 puts the code after the other general fields, which sit between 110
        /// and 180.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_Code, Category = DataBaseLocalizationDictionary.Term_Category_General, MaxLength = 4096)]
        [PropertyOrder(500)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_Standart, Category = DataBaseLocalizationDictionary.Term_Category_General),
         EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter)),
         PropertyOrder(150)]
        public string Standart { get; set; } = string.Empty;

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.OrderCode, Category = DataBaseLocalizationDictionary.Term_Category_General),
         EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true),
         PropertyOrder(160)]
        public string Code { get; set; } = string.Empty;

        /// <summary> Масса в КГ </summary>
        [DataFieldPrimitive(Text = DataBaseLocalizationDictionary.Term_protected_Mass, Category = DataBaseLocalizationDictionary.Term_Category_Condition),
         EvosProperty(typeof(EvosProductMassInKgPropertySetter)),
         PropertyOrder(290)]
        public string Mass { get; set; } = string.Empty;

        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_Manufacturer, Category = DataBaseLocalizationDictionary.Term_Category_General),
         EvosProperty(typeof(EvosManufacturerPropertySetter), true),
         PropertyOrder(170)]
        public string Manufacturer { get; set; } = string.Empty;

        /// <summary>
        /// Assigning ShortName here gives a new device an empty name rather than null, in line with
        /// the string.Empty initializers on the other text fields.
        /// </summary>
        protected DbAcadDevice()
        {
            ShortName = string.Empty;
        }

        /// <summary>
        /// DbTitle tries this name first, while DbSpecDescriptionOrDbName uses it only when DbName
        /// is empty.
        /// </summary>
        [DataFieldPrimitive(Text = DataBaseLocalizationDictionary.Term_protected_Name, Category = DataBaseLocalizationDictionary.Term_Category_General, Main = true),
        EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter)),
        PropertyOrder(110)]
        public string ShortName { get; set; }

        /// <summary>
        /// Always raises category change, even when the value is the same.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Term_Category, Category = DataBaseLocalizationDictionary.Term_Category_General),
         PropertyOrder(119)]
        public string DbCategory
        {
            get { return _dbCategory; }
            set
            {
                // The value is stored without an equality check and without a changing
                // notification, so assigning the same value still raises changed once.
                _dbCategory = value;
                OnCategoryChanged();
            }
        }

        /// <summary>
        /// Virtual, so an override takes over the equality check and the changing and changed
        /// notifications that the base setter raises.
        /// </summary>
        [DataFieldPrimitive(Text = CaeDbLocalizationDictionary.Sort, Category = DataBaseLocalizationDictionary.Term_Category_General),
         EvosProperty(typeof(EvosProductSeriesPropertySetter)),
        PropertyOrder(120)]
        public virtual string Sort
        {
            get { return _sort; }
            // Skips notification when the value is unchanged, and raises changing before the write
            // and changed after it, so listeners see the old then the new category.
            set
            {
                // An equal value returns before any notification, so listeners never see a change
                // that did not happen.
                if (_sort == value)
                {
                    return;
                }

                OnCategoryChanging();
                _sort = value;
                OnCategoryChanged();
            }
        }

        /// <summary>
        /// Category has no storage of its own: it is recomputed on every read from DbCategory and
        /// Sort, so it changes whenever either of them does.
        /// </summary>
        [EvosProperty(typeof (EvosCategoryPropertySetter))]
        public override string Category
        {
            // Joins category and series as a path, for example "Pumps" and "X10" give "Pumps\X10";
            // with only one set, that one alone; with neither, an empty string.
            get
            {
                if (string.IsNullOrEmpty(DbCategory))
                {
                    // Returning "" instead of Sort keeps the result from being null when Sort is
                    // null.
                    return string.IsNullOrEmpty(Sort) ? "" : Sort;
                }
                // For example, DbCategory "Pumps" with a null Sort gives just "Pumps", with no
                // trailing separator.
                return string.IsNullOrEmpty(Sort) ? DbCategory : DbCategory + @"\" + Sort;
            }
        }

        #endregion // Описание устройства

        #region SpecData

        [SpecField(Text = CaeModelLocalizationDictionary.Term_DbSpecDescriptionOrDbName)]
        public string DbSpecDescriptionOrDbName
        {
            // Used in specifications: full name when present, otherwise the short name.
            get
            {
                // An empty DbName counts as missing, so the result can still be null or empty when
                // ShortName is too.
                if (string.IsNullOrEmpty(DbName))
                    return ShortName;

                return DbName;
            }
        }
        #endregion // SpecData

        /// <summary>
        /// Tree title prefers the short name and falls back to the full name.
        /// </summary>
        public override string DbTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(ShortName))
                {
                    return ShortName;
                }
                // When both names are empty this returns DbName, so the title can be null or
                // empty.
                return DbName;
            }
        }

        /// <summary> Ссылка на страницу сайта производителя </summary>
        [DataFieldPrimitive(Text = DataBaseLocalizationDictionary.Term_Url, Category = DataBaseLocalizationDictionary.Term_Category_General, Description = DataBaseLocalizationDictionary.Description_Url, Name = "Url",
        EditorType = typeof(UrlEditor)),
         EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter)),
        PropertyOrder(175)]
        public string Url { get; set; }

        #region Устройство 3D

        [DataFieldParent(Text = DataBaseLocalizationDictionary.Term_View3d, Category = DataBaseLocalizationDictionary.Term_Category_General, HasResetMenuItem = true),
        PropertyOrder(176)]
        public DbGraphic DbGraphicRef
        {
            get
            {
                return _dbGraphicRef;
            }
            // While being read from the database the change hook is not called, so derived classes
            // do not react to values being loaded.
            set
            {
                _dbGraphicRef = value;
                // IsDbSerialization comes from DbObject; the field is assigned in both cases, and
                // only the hook is skipped.
                if (!IsDbSerialization)
                {
                    OnDbGraphicRefChanged();
                }
            }
        }

        /// <summary>
        /// Does nothing by default; overrides run after the field already holds the new value, so
        /// they can read it through DbGraphicRef.
        /// </summary>
        protected virtual void OnDbGraphicRefChanged() { }

        /// <summary>
        /// Virtual, so derived types may supply another 3D view; by default it is the assigned
        /// reference, which may be null.
        /// </summary>
        public virtual IDbGraphic Db3dView => DbGraphicRef;

        #endregion // Устройство 3D

        #region Image

        /// <summary>
        /// Assigning this property does not raise PropertyGridImageChanged, so the grid only learns
        /// of a new image when a derived class calls OnPropertyGridImageChanged.
        /// </summary>
        [DataFieldParent(Text = DataBaseLocalizationDictionary.Term_Image, Category = DataBaseLocalizationDictionary.Term_Category_General, MainImage = true, HasResetMenuItem = true),
         PropertyOrder(180)]
        public virtual DbImages DbImageRef { get; set; }

        /// <summary>
        /// Null when no image is assigned.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;
        /// <summary>
        /// Derived classes call this when the grid image changes.
        /// </summary>
        protected void OnPropertyGridImageChanged()
        {
            // With no subscribers the null-conditional call does nothing; the sender is this
            // device and no data is passed in the event arguments.
            PropertyGridImageChanged?.Invoke(this, System.EventArgs.Empty);
        }

        #endregion // Image
    }
}
