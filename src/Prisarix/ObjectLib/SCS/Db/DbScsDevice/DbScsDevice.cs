/*
 * Base class for SCS devices that holds the catalog fields (name, series, descriptions, document,
 * code, manufacturer, ETM code, URL), a 3D graphic reference, a main image, a mass and three
 * dimensions. Attributes on each property set its stored name, its place in the property grid and,
 * for most, the setter used on Evos export. The interface members add no data of their own: Width,
 * Height and Depth read the stored Db dimensions, Db3dView returns DbGraphicRef, and the property
 * grid image is taken from DbImageRef. Category mirrors DbSeries, so changing the series also
 * changes the category.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.SCS.Db.DbScsDevice;

/// <summary>
/// Базовый класс прибора, работающего по технологии СКС
/// </summary>
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbScsDevice>))]
public class DbScsDevice : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions
{
    #region Fields

    /// <summary>
    /// Backing field for DbSeries, kept explicit because its setter goes through
    /// SetCategoryChangedValue, and Category reads this value.
    /// </summary>
    private string _dbSeries = string.Empty;

    #endregion Fields

    #region Events

    /// <summary>
    /// Raised only through OnPropertyGridImageChanged. Setting DbImageRef does not raise it, so a
    /// caller that swaps the image has to call that method for listeners to see the change.
    /// </summary>
    public event EventHandler? PropertyGridImageChanged;

    #endregion Events

    #region Methods

    /// <summary>
    /// With no subscribers the null-conditional call does nothing; the sender is always this
    /// object.
    /// </summary>
    public void OnPropertyGridImageChanged(EventArgs e) => PropertyGridImageChanged?.Invoke(this, e);

    #endregion Methods

    #region Properties

    /// <summary>
    /// The setter uses SetCategoryChangedValue rather than a plain assignment because Category
    /// returns DbSeries, so a new series is also a new category. Order 101 places it right after
    /// Name (100).
    /// </summary>
    [DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.Series, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(101)]
    [EvosProperty(typeof(EvosProductSeriesPropertySetter))] // свойство объекта, устанавливаемое при экспорте в ЕВОС
    public string DbSeries { get => _dbSeries; set => SetCategoryChangedValue(ref _dbSeries, value); }

    /// <summary>
    /// Main = true marks this as the main field of the object; unlike DbSeries, its setter is a
    /// plain assignment.
    /// </summary>
    [DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Category = PlatformLocalizationDictionary.General, Main = true)]
    [PropertyOrder(100)]
    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
    public override string DbName { get; set; } = string.Empty;

    /// <summary>
    /// Edited with the multiline editor and limited to 4096 characters.
    /// </summary>
    [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.Description, Category = PlatformLocalizationDictionary.General, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
    [PropertyOrder(102)]
    public string DbDescription { get; set; } = string.Empty;

    [DataFieldPrimitive(Name = "SpecDescription", Text = PlatformLocalizationDictionary.SpecDescription, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(103)]
    [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
    public string DbSpecDescription { get; set; } = string.Empty;

    /// <summary>
    /// Not a DataFieldPrimitive, so it is not stored; it is computed on each read for the
    /// specification. Example: with DbSpecDescription empty and DbDescription "Wall box", the
    /// result is "Wall box"; with both empty it falls back to DbName, which may itself be empty.
    /// </summary>
    [SpecField(Text = PlatformLocalizationDictionary.SpecOrDescription, Category = PlatformLocalizationDictionary.General)]
    public string DbSpecDescriptionOrDbDescriptionOrDbName
    {
        get
        {
            if (!string.IsNullOrEmpty(DbSpecDescription))
                return DbSpecDescription;

            return !string.IsNullOrEmpty(DbDescription) ? DbDescription : DbName;
        }
    }

    [DataFieldPrimitive(Name = "DbDocument", Text = PlatformLocalizationDictionary.DbDocument, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(104)]
    [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]
    public string DbDocument { get; set; } = string.Empty;

    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Code, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(106)]
    [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), setEmpty: true)] // свойство объекта "Артикул", устанавливаемое при экспорте
    public string Code { get; set; } = string.Empty; // Обозначение

    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(108)]
    [EvosProperty(typeof(EvosManufacturerPropertySetter), setEmpty: true)] // свойство объекта, устанавливаемое при экспорте в ЕВОС
    public string Manufacturer { get; set; } = string.Empty;

    /// <summary>
    /// Shown only for the EvviVel CAD platform; unlike the other text fields it is nullable and has
    /// no default.
    /// </summary>
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, CadPlatform = CadPlatform.EvviVel, Category = PlatformLocalizationDictionary.General)]
    [PropertyOrder(107)]
    public string? EtmCode { get; set; }

    [DataFieldPrimitive(Name = "Url", Text = PlatformLocalizationDictionary.Url, Category = PlatformLocalizationDictionary.General, EditorType = typeof(UrlEditor), Description = PlatformLocalizationDictionary.UrlDescription)]
    [PropertyOrder(109)]
    [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
    public string? Url { get; set; }

    /// <summary>
    /// The same reference is exposed to IDbGraphicProvider through Db3dView; HasResetMenuItem
    /// offers a reset in the grid.
    /// </summary>
    [DataFieldParent(Text = PlatformLocalizationDictionary.CompositeGraphic, Category = PlatformLocalizationDictionary.General, HasResetMenuItem = true)]
    [PropertyOrder(110)]
    public DbGraphic? DbGraphicRef { get; set; } // 3D-представление ссылается на DbGraphic

    /// <summary>
    /// Null when no graphic is set.
    /// </summary>
    public IDbGraphic? Db3dView => DbGraphicRef;

    /// <summary>
    /// DataOldImageFieldName maps the older stored field name DbImage onto this property; it is
    /// virtual so derived devices can override it.
    /// </summary>
    [DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.General, MainImage = true, HasResetMenuItem = true)]
    [DataOldImageFieldName("DbImage")]
    [PropertyOrder(120)]
    public virtual DbImages? DbImageRef { get; set; }

    /// <summary>
    /// Width, Height and Depth are read-only views of DbWidth, DbHeight and DbDepth.
    /// </summary>
    public double Depth => DbDepth;

    public double Width => DbWidth;

    public double Height => DbHeight;

    /// <summary>
    /// Category is the series itself, which is why DbSeries notifies a category change when set.
    /// </summary>
    [EvosProperty(typeof(EvosCategoryPropertySetter))]
    public override string Category => DbSeries;

    #endregion Properties

    #region Explicit interface implementation of IPropertyGridImageProvider

    /// <summary>
    /// Null when no image reference is set.
    /// </summary>
    Kit.ImageContainer.IImageSource? IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

    #endregion

    #region Props
    /// <summary>
    /// Order 500 places the classifier code after the dimensions (300–302).
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassifierCode, Category = PlatformLocalizationDictionary.Attributes)]
    public string DbClassificatorCode { get; set; } = string.Empty;
    /// <summary>
    /// Mass is kept as text, not as a number; it is passed to the Evos mass setter as it stands.
    /// </summary>
    [PropertyOrder(280)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.Main)]
    [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
    public string Mass { get; set; } = string.Empty;

    //Размеры
    [PropertyOrder(300)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
    public double DbHeight { get; set; } = 1000;
    /// <summary>
    /// Every dimension defaults to 1000 until set.
    /// </summary>
    [PropertyOrder(301)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
    public double DbWidth { get; set; } = 1000;

    [PropertyOrder(302)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DepthOrLength, Category = PlatformLocalizationDictionary.Dimensions)]
    [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
    public double DbDepth { get; set; } = 1000;

    #endregion  Props
}
