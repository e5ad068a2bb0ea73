/*
 * Describes a heater catalog entry as a property-grid data object. Attributes on each property set
 * its label, category, order and editor, and many also name an Evos setter type used when the
 * product is published. DbName and DbTitle both resolve to Name, and Width, Height and Depth
 * expose DbWidth, DbHeight and DbDepth through IObjectWithDimensions. A series change goes through
 * the CategoryUtils helper, because the category reported to the catalog is the series itself. The
 * grid thumbnail comes from the main image reference, and one static empty-object reference is
 * shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using ImageListUI = Prisarix.Kit.ImageContainer.IImageSource;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Most of the interfaces listed here are met by plain auto-properties; the only category logic
    /// is the series-to-category mapping and the helper call below.
    /// </summary>
    [DataType(Name = "ElDbHeater", Text = ElsLocalizationDictionary.Heaters, Category = ElsLocalizationDictionary.Электроприемники)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<ElDbHeater>))]
    public sealed class ElDbHeater : CategoryUtilsProviderBase, IPropertyGridImageProvider, IDbObject, ICategoryProvider,
        INotifyPropertyChanged, IDbIdProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// Although this is an instance method, it writes the static EmptyObjRef, so the last call
        /// from any heater replaces the reference seen by all heaters.
        /// </summary>
        public void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Static, so the whole type shares one value; it stays null until SetEmptyObject runs, and
        /// only that method can change it.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        #region IDbObject
        
        /// <summary>
        /// Reads and writes go straight to Name, so the catalog name and the grid's main name field
        /// can never hold different values.
        /// </summary>
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
        public string DbName
        {
           
            get { return this.Name; }
            set { this.Name = value; }
        }
        
        /// <summary>
        /// Read-only alias of DbName, and through it of Name; it has no backing value of its own.
        /// </summary>
        public string DbTitle
        {
            get { return DbName; }
        }
        
        public bool IsDbSerialization { get; set; }
        
        public IDataObject DataObject { get; set; }
        #endregion

        #region Properties

        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование,
            Category = PlatformLocalizationDictionary.Общие_, Main = true)]
        public string Name { get; set; }


        /// <summary>
        /// Backing field for Siries; it is passed by reference to the category helper, which stores
        /// the new value itself.
        /// </summary>
        private string _siries;
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Category = PlatformLocalizationDictionary.Общие_)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
        public string Siries
        {
            get { return _siries; }
            // Uses SetCategoryChangedValue instead of a plain assignment because Category returns
            // the series, so any series change is also a category change.
            set { SetCategoryChangedValue(ref _siries, value); }
        }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Общие_,
            EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string Description { get; set; }
        
        /// <summary>
        /// Starts as an empty string, unlike Description or Code, so a new heater reads back an
        /// empty specification text instead of null; DbDocument below follows the same rule.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(
            Text = PlatformLocalizationDictionary.ОписаниеСпецификации,
            Name = "SpecDescription",
            Category = PlatformLocalizationDictionary.Общие_)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
        public string DbSpecDescription { get; set; } = string.Empty;
        
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НормативнТехДокумент, Name = "DbDocument", Category = PlatformLocalizationDictionary.Общие_)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;

        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НомерИзделия, Category = PlatformLocalizationDictionary.Общие_)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string Code { get; set; }

        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодЭтм, Category = PlatformLocalizationDictionary.Общие_,
            Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Общие_)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ВебСсылка, Name = "Url", Category = PlatformLocalizationDictionary.Общие_, Description = PlatformLocalizationDictionary.ВебСсылкаНаПолеПроизводителя,
            EditorType = typeof(Prisarix.Controls.UI.PropertyPage.Editors.UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }
        
        [PropertyOrder(110)]
        [DataFieldParent(
            Text = PlatformLocalizationDictionary.Изображения,
            Category = PlatformLocalizationDictionary.Общие_,
            HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }
        
        /// <summary>
        /// Exposes the same DbGraphicRef instance through its IDbGraphic interface, so it is null
        /// whenever no graphic is attached.
        /// </summary>
        public IDbGraphic Db3dView =>
            DbGraphicRef;
        
        /// <summary>
        /// Width, Height and Depth are read-only views of DbWidth, DbHeight and DbDepth; their
        /// label constants name millimetres, and the values are passed on without conversion.
        /// </summary>
        public double Width => DbWidth;
        
        public double Height => DbHeight;
        
        public double Depth => DbDepth;
        
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(
            Text = PlatformLocalizationDictionary.КдфПодКартинку,
            Category = PlatformLocalizationDictionary.Общие_, MainImage = true,
            HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }
       
        /// <summary>
        /// A new heater starts at 220, and the value is a double, so non-integer voltages are kept
        /// as entered.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Напряжение_В,
            Category = PlatformLocalizationDictionary.Электрика_)]
        public double Voltage { get; set; } = 220;

        /// <summary>
        /// The initializer gives a new object Two. The DefaultValue in the attribute is separate
        /// field metadata and does not assign this property.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.КоличествоФаз,
            DefaultValue = DbFider.PhaseCountEnum.THREE, Category = PlatformLocalizationDictionary.Электрика_)]
        public DbFider.PhaseCountEnum PhaseCount { get; set; } = DbFider.PhaseCountEnum.Two;

        /// <summary>
        /// A plain double with no range check; zero is both the declared default and the value of a
        /// new object.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.НоминальнаяМощность_кВт,
            DefaultValue = 0,
            Category = PlatformLocalizationDictionary.Электрика_)]
        public double NominalPower { get; set; }

        /// <summary>
        /// Cтепень защиты
        /// </summary>
        [PropertyOrder(299)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.СтепеньЗащиты,
            Category = PlatformLocalizationDictionary.УсловияЭксплуатации, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter),false)]
        public SafeDegree SafeDegree { get; set; }
        
        /// <summary>
        /// Cтепень защиты(Международный код степени защиты)
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.СтепеньЗащитыИкТип,
            Category = PlatformLocalizationDictionary.УсловияЭксплуатации, 
            AllowFilter = true, DefaultValue = "-",
            TypeConverter = typeof(SafeDegreeIkTypeValueListConverter)
            )]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter),false)]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// Stored under the data name IsExplSafe, which differs from the property name. The filter
        /// on ExplodeLevel below is a type named after this property.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(
            Name = "IsExplSafe",
            Text = WireCommonLocalizationDictionary.IsExplSafe,
            Category = PlatformLocalizationDictionary.УсловияЭксплуатации,
            DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter),false)]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        /// <summary>
        /// Whether the grid shows this property is decided at run time by the DynamicPropertyFilter
        /// type, not by a fixed attribute value.
        /// </summary>
        [PropertyOrder(302)]
        [Kit.Reflection.DynamicPropertyFilter(typeof(WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(
            Text = WireCommonLocalizationDictionary.СтепеньВзрывозащищенности1gb,
            Category = PlatformLocalizationDictionary.УсловияЭксплуатации, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter),false)]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        [PropertyOrder(303)]
        [DataFieldParent(
            Text = WireCommonLocalizationDictionary.Климат,
            Category = PlatformLocalizationDictionary.УсловияЭксплуатации, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter),false)]
        public ClimateTable Climate { get; set; }
        
        [PropertyOrder(304)]
        [DataFieldPrimitive(
            Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм2,
            Category = PlatformLocalizationDictionary.УсловияЭксплуатации)]
        [EvosProperty(typeof(EvosMaxCordSPropertySetter),false)]
        public double MaxSectionConductor { get; set; }
        
        /// <summary>
        /// Unlike the other physical values, this is a string, so whatever text is entered is
        /// stored as it is, with no numeric parsing.
        /// </summary>
        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса_кг,
            Category = PlatformLocalizationDictionary.УсловияЭксплуатации)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter),false)]
        public string Mass { get; set; }
        
        /// <summary>
        /// This value is read back through the Height property of IObjectWithDimensions, so
        /// changing it changes the reported height.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Длина_мм,
            Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter),false)]
        public double DbHeight{ get; set; }

        [PropertyOrder(501)] 
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина_мм,
            Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter),false)]
        public double DbWidth{ get; set; }

        [PropertyOrder(502)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина_мм,
            Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter),false)]
        public double DbDepth{ get; set; }
        //Класификатор             
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КласификаторКод,
            Category = PlatformLocalizationDictionary.Классификаторы)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        
        /// <summary>
        /// RefreshProperties.All makes the property grid query every property again after the
        /// identifier changes; the editor, the converter and the page button all work on this int.
        /// </summary>
        [PropertyAttribute(Text = PlatformLocalizationDictionary.Идентификатор, ReadOnly = false,
            Category = PlatformLocalizationDictionary.Общие_, HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.Идентификатор,
            Icon = Images.Identifier, HandlerType = typeof(Data.UI.DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(Data.UI.DbIdEditor<Data.UI.DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(Data.UI.DbIdConverter))]
        public int DbId { get; set; }
        
        /// <summary>
        /// An explicit implementation that forwards to the overridden Category, so writes made
        /// through ICategoryProvider reach its empty setter and are dropped.
        /// </summary>
        string ICategoryProvider.Category
        {
            get => this.Category;
            set => this.Category = value;
        }

        /// <summary>
        /// Passes the field reference, the new value and this object to CategoryUtils, which does
        /// the store; any change notification is left to that helper.
        /// </summary>
        private void SetCategoryChangedValue<T>(ref T valRef, T newValue)
        {
            CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this);
        }

        /// <summary>
        /// The category is derived from Siries: the getter returns it and the setter ignores its
        /// value, so the category can only change by setting the series.
        /// </summary>
        [EvosProperty(typeof(Prisarix.CAE.Db.Evos.EvosPropertySetters.EvosCategoryPropertySetter),false)]
        public override string Category
        {
            get => Siries;
            set{}
        }
        #endregion
        
        #region IPropertyGridImageProvider

        /// <inheritdoc />
        ImageListUI IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                // The null-conditional access returns null when no main image is assigned, instead
                // of throwing.
                return DbImageRef?.Image;
            }
        }

        /// <inheritdoc />
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Raises PropertyGridImageChanged with this heater as the sender; with no subscribers, the
        /// null-conditional call does nothing.
        /// </summary>
        private void InvokePropertyGridImageChanged()
        {
            this.PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
