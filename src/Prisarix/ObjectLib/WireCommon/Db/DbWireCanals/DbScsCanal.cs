/*
 * Defines the base catalog record for a cable canal, whose properties carry attributes that set
 * their order and editor in the property grid, how they are stored as data fields, which Evos
 * setter publishes them to the product catalog, and which appear as specification fields. Several
 * values are derived from stored ones: DescriptionOrName picks the first non-empty text, and
 * Category always mirrors DbSeries. Size marking and mass are virtual with empty defaults so
 * derived canal types can supply real values. The reference object set through SetEmptyObject is
 * kept in a static property, so every instance and subclass shares one value. The property grid
 * image is read from DbImageRef, and derived classes signal a new image through the protected
 * helper that raises PropertyGridImageChanged.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Model;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.Common.Extensions;
using Prisarix.Graphic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals
{
    /// <summary>
    /// Класс кабельного канала.
    /// </summary>
    [EvosProduct(typeof(DbDefaultLinearEvosProductPublisher<object>))] // Специфицируемый объект.    
    public class DbScsCanal : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbSeriesProvider, ISpecEquipCountProvider, ISegmentLengthProvider
    {
        /// <summary>
        /// Событие изменения изображения для редактора свойств.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Справочный объект.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Вызывает PropertyGridImageChanged.
        /// </summary>
        protected void OnPropertyGridImageChanged()
        {
            // The null-conditional invoke skips the call when no handler is subscribed, so raising
            // the event with no listeners does nothing instead of throwing.
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Устанавливает справочный объект.
        /// </summary>
        /// <param name="emptyObject"></param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // EmptyObjRef is static, so this override replaces the shared reference for all
            // instances at once; the last object passed in wins.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Наименоваиние элемента.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Main = true, Category = PlatformLocalizationDictionary.MainCategory)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), noClearValue: false)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Backing field for DbSeries, starting as an empty string so Category never starts out
        /// null.
        /// </summary>
        private string _dbSeries = string.Empty;

        /// <summary>
        /// Серия.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = PlatformLocalizationDictionary.MainCategory)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), noClearValue: false)]
        public virtual string DbSeries
        {
            get => _dbSeries;
            // Writes go through SetCategoryChangedValue rather than a plain assignment; Category
            // returns DbSeries, so a new series also means a new category.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        /// <summary>
        /// Описание.
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, 
            Name = "Description", EditorType = typeof(MultilineEditor), 
            MaxLength = 4096, Category = PlatformLocalizationDictionary.MainCategory)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// Описание для спецификации.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription,
            Name = "SpecDescription", Category = PlatformLocalizationDictionary.MainCategory)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), noClearValue: false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Наименование спецификации.
        /// </summary>
        [SpecField(Text = "DbSpecDescription/DbDescription/Name [Empty]", Category = PlatformLocalizationDictionary.MainCategory)]
        public string DescriptionOrName
        {
            // Derived only, with no setter, so it can never disagree with the three stored fields
            // it reads.
            get
            {
                // Fallback order is the specification description, then the general description,
                // then DbName; null and empty both count as missing. With SpecDescription "",
                // Description "PVC duct" and Name "K-20", the result is "PVC duct". If all three
                // are empty it returns DbName, which may itself be empty.
                if (!String.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;
                else if (!String.IsNullOrEmpty(DbDescription))
                    return DbDescription;
                else
                    return DbName;
            }
        }

        /// <summary>
        /// Код классификатора.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode, Category = PlatformLocalizationDictionary.ClassificatorCategory)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// Обозначение документа.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.NormativeDocument, Name = "DbDocument", Category = PlatformLocalizationDictionary.MainCategory)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), noClearValue: false)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Код ETM.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ETM, Category = PlatformLocalizationDictionary.MainCategory, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        /// <summary>
        /// Артикул.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbCode, Category = PlatformLocalizationDictionary.MainCategory)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Производитель.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Category = PlatformLocalizationDictionary.MainCategory)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; } = string.Empty;

        /// <summary>
        /// Сайт производителя.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, 
            Name = "Url", Category = PlatformLocalizationDictionary.MainCategory, 
            Description = PlatformLocalizationDictionary.DescUrl,
            EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), noClearValue: false)]
        public string Url { get; set; }

        /// <summary>
        /// Размеры кабельного канала.
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.ГабаритыКанала, Category = PlatformLocalizationDictionary.MainCategory)]
        public virtual string CanalSizeMarking => string.Empty;

        /// <summary>
        /// Данные изображения.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.ImageContainer, Category = PlatformLocalizationDictionary.MainCategory, 
            MainImage = true, HasResetMenuItem = true)]
        public virtual DbImages DbImageRef { get; set; }

        /// <summary>
        /// Длина сегмента.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаСегмента_М, Category = PlatformLocalizationDictionary.DimensionsCategory)]
        public virtual double SegLength { get; set; }

        /// <summary>
        /// Масса в кг.
        /// </summary>
        public virtual string Mass
        {
            // The base canal has no mass, so the getter always returns an empty string; derived
            // types override it to report a value.
            get => string.Empty;
            // Assigned values are discarded here; a derived type must override both accessors to
            // store a mass.
            set { }
        }

        /// <summary>
        /// Категория.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), noClearValue: false)]
        public override string Category => DbSeries;

        /// <summary>
        /// Explicit implementation for specification counting; the localized unit string is looked
        /// up again on each read, so it follows the current UI language.
        /// </summary>
        string ISpecEquipCountProvider.CountType => WireCommonLocalizationDictionary.М_.GetLocalizedString();

        /// <summary>
        /// Yields null when no image container is assigned, leaving the property grid without an
        /// image instead of throwing.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;
    }
}
