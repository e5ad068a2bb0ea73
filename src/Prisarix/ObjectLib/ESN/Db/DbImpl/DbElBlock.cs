/*
 * Defines the catalog entity for an electrical block as a sealed record whose attributed
 * properties hold its name, series, descriptions, codes, manufacturer, link, graphic, image,
 * contact type, mass and dimensions. The DataField attributes carry the field names, captions,
 * categories and order used by the data and property-grid layers. The EvosProperty attributes pair
 * properties with the setter types used when the product is published. Computed members read the
 * stored ones: Category returns DbSeries, Width, Height and Depth return the Db-prefixed
 * dimensions, and the spec text falls back to the name. DbCode, EtmCode, Manufacturer, Url and
 * Mass have no initializer and start null, while the other string fields start empty.
 */
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Both DbConverter attributes apply to this type, and the product publisher is parameterized
    /// on DbElBlock itself; Width, Height, Depth and Db3dView are the members shown that forward
    /// stored values to its interfaces.
    /// </summary>
    [DbConverter(typeof(DbFiderConverter))]
    [ItemSerializable]
    [DbConverter(typeof(DbFiderKitItemConverter))]
    [DataType(Name = "ElBlock" , Text = ElsLocalizationDictionary.Blocks , Category = ElsLocalizationDictionary.Switchgears)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElBlock>))]
    public sealed class DbElBlock :
        DbObjectKitFiderListProvider,
        IFiderDbBusOld,
        IUrlProvider,
        IDbGraphicProvider,
        IObjectWithDimensions
    {
        /// <summary>
        /// Writes to the static EmptyObjRef rather than to this instance, so a call on any
        /// DbElBlock replaces the value every instance sees; a later call overwrites an earlier
        /// one, and null is stored as given.
        /// </summary>
        public override void SetEmptyObject ( IDbObject emptyObject )
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Shared by all DbElBlock instances and writable only through SetEmptyObject; it stays
        /// null until that method runs.
        /// </summary>
        public static IDbObject EmptyObjRef { get ; private set ; }

        #region Parameters
        /// <summary>
        /// Assigning the name also assigns Text, so the displayed text follows the name; writing
        /// Text directly afterwards does not change _dbName.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Name , Name = "Name" , Main = true , Category = PlatformLocalizationDictionary.General)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
        public override string DbName { get { return _dbName; } set { _dbName = value ; Text = value ; } }
        /// <summary>
        /// Starts empty, but the setter stores whatever is assigned, null included.
        /// </summary>
        private string _dbName = string.Empty;

        /// <summary>
        /// The setter goes through SetCategoryChangedValue because Category returns this series, so
        /// changing the series changes the category; the third argument is passed as false here.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series , Name = "Series" , Category = PlatformLocalizationDictionary.General)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
        public string DbSeries { get { return _dbSeries; } set { SetCategoryChangedValue(ref _dbSeries, value, false); } }
        /// <summary>
        /// Initialised to empty, so Category does not start out null.
        /// </summary>
        private string _dbSeries = string.Empty;

        /// <summary>
        /// Returns the spec description when it holds text and DbName when it is null or empty; for
        /// example, DbSpecDescription "" with DbName "B1" gives "B1", while "Block B1" gives "Block
        /// B1". It is read-only and stores nothing of its own.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.SpecDescription)]
        public string DbSpecDescriptionOrDbName { get { return string.IsNullOrEmpty(DbSpecDescription) ? DbName : DbSpecDescription; } }

        /// <summary>
        /// DbDescription
        /// </summary>
        [System.ComponentModel.Editor(typeof(MultilineEditor), typeof(System.Windows.FrameworkElement))]
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description , Name = "Description" , Category = PlatformLocalizationDictionary.General , EditorType = typeof(MultilineEditor) , MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary>
        /// DbSpecDescription
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription , Name = "SpecDescription" , Category = PlatformLocalizationDictionary.General)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// DbClassificatorCode
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ClassificatorCode , Category = PlatformLocalizationDictionary.Design)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// DbCode
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Code , Name = "Code" , Category = PlatformLocalizationDictionary.General)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string DbCode { get; set; }

        /// <summary>Код аппарата в АЕПС.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode, Category = PlatformLocalizationDictionary.General, Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        /// <summary>Производитель
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Manufacturer, Name = "Manufacturer", Category = PlatformLocalizationDictionary.General)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// DbUrl
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Category = PlatformLocalizationDictionary.General, Description = PlatformLocalizationDictionary.UrlToCatalogWeb, EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }

        /// <summary>
        /// DbGraphicRef
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Graphic , Category = PlatformLocalizationDictionary.General, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Returns the same object as DbGraphicRef, typed as IDbGraphic; it is null whenever no
        /// graphic is attached, and resetting DbGraphicRef changes what it returns.
        /// </summary>
        public IDbGraphic Db3dView
        {
            get
            {
                return DbGraphicRef;
            }
        }

        /// <summary>
        /// Реализует <see cref="IObjectWithDimensions"/>
        /// </summary>
        public double Width => DbWidth;

        /// <summary>
        /// Реализует <see cref="IObjectWithDimensions"/>
        /// </summary>
        public double Height => DbHeight;

        /// <summary>
        /// Реализует <see cref="IObjectWithDimensions"/>
        /// </summary>
        public double Depth => DbDepth;

        /// <summary>
        /// ImageRef
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Image , Category = PlatformLocalizationDictionary.General , MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        /// <summary>Тип контакта
        /// </summary>
        [PropertyOrder(199)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Embodiment, Category = PlatformLocalizationDictionary.Execution, DefaultValue = AutomatContactType.STATIC)]
        public AutomatContactType ContactType { get; set; }

        /// <summary>
        /// DbMass
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass , Name = "Mass" , Category = PlatformLocalizationDictionary.Execution)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
        public string Mass { get; set; }

        /// <summary>
        /// DbHeight
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height , Category = PlatformLocalizationDictionary.Dimensions)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
        public double DbHeight { get; set; }

        /// <summary>
        /// DbWidth
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width , Category = PlatformLocalizationDictionary.Dimensions)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
        public double DbWidth { get; set; }

        /// <summary>
        /// DbDepth
        /// </summary>
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth , Category = PlatformLocalizationDictionary.Dimensions)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
        public double DbDepth { get; set; }

        /// <summary>
        /// FiderList
        /// </summary>
        [DataFieldChild(Name = "FiderList" , Text = ElsLocalizationDictionary.Fiders , RelationField = "BlockParent", EditorType = typeof(UnionsEditor) , IsPrivateRef = true , Category = PlatformLocalizationDictionary.Additional, IsOrdered = true, Visible = false)]
        public List<DbElFider> FiderListOld { get; set; }


        /// <summary>
        /// Has no storage of its own and always returns DbSeries; the EvosProperty attribute pairs
        /// this derived value with the category setter for publishing.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category
        {
            get
            {
                return DbSeries;
            }
        }

        /// <summary>
        /// Builds a new one-element list on every read, so a caller that changes the result does
        /// not affect later reads; the only entry is ElectricaImages.Block.
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get { return new List<Enum> { ElectricaImages.Block }; }
        }
        #endregion
    }
}
