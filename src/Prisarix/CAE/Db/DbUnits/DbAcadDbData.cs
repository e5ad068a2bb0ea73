/*
 * Holds the catalogue data shared by product records: names, descriptions, a classifier code, a
 * normative document, an article, a manufacturer, a link, an image reference and an abstract mass.
 * Attributes on each property map it to the property grid, to data fields and to EVOS export
 * setters. The EvosProduct attribute on the class is inherited by derived types, so they all use
 * one closed publisher type. Category reports DbSeries, and the grid image is taken from
 * DbImageRef. SetDbDataFrom copies catalogue values from another record through these same
 * setters, so their notifications fire during the copy.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Kit.ImageContainer;
using Prisarix.Platform.PlatformIfaces;
using System;
using System.ComponentModel;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.CAE.Db.DbUnits;

/// <summary>
/// <para type="description">База данных. Единица. Каталог. Базовый класс.</para>
/// </summary>
[EvosProduct(typeof(DbDefaultLinearEvosProductPublisher<object>))]
public abstract class DbAcadDbData : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbSeriesProvider
{
    /// <summary>
    /// Backing store for DbName. It starts empty, but the setter stores any value it is given, null
    /// included.
    /// </summary>
    private string _name = string.Empty;
    /// <summary>
    /// Backing store for DbSeries, which Category also reads, so one field feeds both properties.
    /// </summary>
    private string _dbSeries = string.Empty;

    /// <summary>
    /// <para type="description">Описание изделия</para>
    /// </summary>
    [PropertyOrder(103)]
    [Editor(typeof(MultilineEditor), typeof(System.Windows.FrameworkElement))]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertyDescription,
        Name = "Description",
        EditorType = typeof(MultilineEditor),
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertyDescription,
        Name = "Description",
        EditorType = typeof(MultilineEditor),
        MaxLength = 4096,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    public string DbDescription { get; set; } = string.Empty;

    /// <summary>
    /// <para type="description">Описание (составное)</para>
    /// </summary>
    [PropertyOrder(103)]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertySpecDescription,
        Name = "SpecDescription",
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertySpecDescription,
        Name = "SpecDescription",
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    /// <para type="description">Код классификатора</para>
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertyClassifierCode,
        Category = PlatformLocalizationDictionary.PropertyCategoryTechnicalSpec
    )]
    public string DbClassificatorCode { get; set; } = string.Empty;

    /// <summary>
    /// <para type="description">Масса</para>
    /// </summary>
    [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
    public abstract string Mass { get; set; }

    /// <summary>
    /// <para type="description">Нормативный документ</para>
    /// </summary>
    [PropertyOrder(104)]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertyOtherDocument,
        Name = nameof(DbDocument),
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertyOtherDocument,
        Name = nameof(DbDocument),
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    public string DbDocument { get; set; } = string.Empty;

    /// <summary>
    /// <para type="description">Артикул</para>
    /// </summary>
    [PropertyOrder(106)]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertyArticle,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertyArticle,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    public string Code { get; set; } = string.Empty;

    /// <summary>
    /// <para type="description">Производитель</para>
    /// </summary>
    [PropertyOrder(108)]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertyManufacturer,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertyManufacturer,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    public string Manufacturer { get; set; } = string.Empty;

    /// <summary>
    /// <para type="description">Ссылка на производителя</para>
    /// </summary>
    [PropertyOrder(109)]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertyManufacturerWebsite,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertyManufacturerWebsite,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData,
        Name = nameof(Url),
        Description = PlatformLocalizationDictionary.PropertyManufacturerWebsiteDescription,
        EditorType = typeof(UrlEditor)
    )]
    public string Url { get; set; }

    /// <summary>
    /// <para type="description">Изображение</para>
    /// </summary>
    [DataOldImageFieldName("DbImage")]
    [PropertyOrder(120)]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertyImage,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData,
        HasResetMenuItem = true
    )]
    [DataFieldParent
    (
        Text = PlatformLocalizationDictionary.PropertyImage,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData,
        MainImage = true,
        HasResetMenuItem = true
    )]
    public DbImages? DbImageRef { get; set; }


    /// <summary>
    /// <para type="description">Стандартный категоризатор данных каталога (используется в экспорте в ЭВОС)</para>
    /// </summary>
    [EvosProperty(typeof(EvosCategoryPropertySetter), keyValue: false)]
    public override string Category => DbSeries;

    ///<inheritdoc cref="IPropertyGridImageProvider"/>
    IImageSource? IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

    /// <summary>
    /// <para type="description">Ссылка на серию (класс)</para>
    /// </summary>
    [PropertyOrder(101)]
    [Property
    (
        Text = PlatformLocalizationDictionary.PropertyClass,
        Name = "Series",
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
    [DataFieldPrimitive
    (
        Text = PlatformLocalizationDictionary.PropertyClass,
        Name = "Series",
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    public virtual string DbSeries
    {
        // Returns the stored series. Category returns this same value, and the EVOS category
        // setter uses Category as its source.
        get => _dbSeries;
        // The field is passed by ref so the base helper SetCategoryChangedValue performs the
        // assignment. Because Category mirrors DbSeries, a change of series is also a change of
        // category.
        set => SetCategoryChangedValue(ref _dbSeries, value);
    }

    /// <summary>
    /// <para type="description">DbSpecDescription||DbDescription||DbName</para>
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.PropertySpecDescription, Category = PlatformLocalizationDictionary.PropertyCategoryCommonData)]
    public string DbSpecDescriptionOrDbDescriptionOrDbName
    {
        // Returns the first of three texts that is not empty, in a fixed order of preference.
        get
        {
            // IsNullOrEmpty treats null and "" as missing, but a value of only spaces counts as
            // present and is returned.
            if (!string.IsNullOrEmpty(DbSpecDescription))
            {
                return DbSpecDescription;
            }

            // Reached only when the spec description is missing. For example, spec "" and
            // description "Valve" give "Valve".
            if (!string.IsNullOrEmpty(DbDescription))
            {
                return DbDescription;
            }

            // Last fallback. DbName is returned unchecked, so the result can still be empty or
            // null when all three are unset.
            return DbName;
        }
    }

    ///<inheritdoc cref="IPropertyGridImageProvider"/>
    public event EventHandler? PropertyGridImageChanged;

    /// <inheritdoc cref="IPropertyGridImageProvider.PropertyGridImage"/>
    protected void OnPropertyGridImageChanged()
    {
        // The null-conditional call does nothing when no handler is attached. The sender is this
        // record, and the arguments carry no data.
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// <para type="description">Копирование данных каталога из другого объекта</para>
    /// </summary>
    public void SetDbDataFrom(DbAcadDbData data)
    {
        // data must not be null, or the first read throws. DbClassificatorCode and Url are not
        // assigned here and keep their current values. DbName goes first, and its setter raises a
        // Text change.
        DbName = data.DbName;
        // Assigned through the DbSeries setter, so SetCategoryChangedValue runs just as it does
        // for a direct edit.
        DbSeries = data.DbSeries;
        DbDescription = data.DbDescription;
        DbSpecDescription = data.DbSpecDescription;
        DbDocument = data.DbDocument;
        Code = data.Code;
        Manufacturer = data.Manufacturer;
        DbImageRef = data.DbImageRef;
        // Mass is abstract, so both the read from data and the write here run the derived classes'
        // own accessors.
        Mass = data.Mass;
    }

    /// <summary>
    /// <para type="description">Наименование</para>
    /// </summary>
    [PropertyOrder(99)]
    [Prisarix.Reflection.Property
    (
        Name = "Name",
        Text = PlatformLocalizationDictionary.PropertyName,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [DataFieldPrimitive
    (
        Name = "Name",
        Text = PlatformLocalizationDictionary.PropertyName,
        Main = true,
        Category = PlatformLocalizationDictionary.PropertyCategoryCommonData
    )]
    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
    public override string DbName
    {
        // Reads the backing field directly, with no fallback for null.
        get => _name;
        set
        {
            // The value is stored without comparing it to the old one, so every assignment
            // notifies, even when the value is unchanged.
            _name = value;
            // The change is announced under the name "Text", not "DbName", so listeners bound to
            // Text refresh whenever the name is edited.
            InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
        }
    }
}
