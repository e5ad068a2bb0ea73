/*
 * Describes one catalog record for a current-limiting reactor, built on DbObject. Most of it is
 * flat properties whose attributes set their grid order, caption, category and, where present, an
 * Evos property setter. Some values are derived on read rather than stored: the specification
 * text, the short name and the active resistance. The 3D view, dimensions, grid image, short-name
 * and gadget-name members are thin views over those same properties, so they stay in step without
 * extra state. The one piece of state shared across instances is the static EmptyObjRef, which
 * instances set through SetEmptyObject.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model.FiderGadgets;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using System.ComponentModel;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Класс М-ЭСН12. Токоограничивающий реактор
    /// </summary>
    [DataType(Text = ElsLocalizationDictionary.Реакторы, Description = ElsLocalizationDictionary.Реакторы, Category = ElsLocalizationDictionary.Трансформаторы_РеакторыИУКРМ, Visible = true, Name = "ElResistReactor")]
    [EvosProductAttribute(typeof(DbGraphicProviderEvosProductPublisher<DbElResistReactor>))]
    public sealed class DbElResistReactor : DbObject, IPropertyGridImageProvider, IDbFiderGadget, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions
    {

        /// <summary>
        /// Writes the static EmptyObjRef, so every DbElResistReactor instance sees the same value
        /// and the most recent call on any instance replaces it.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }
        public static IDbObject EmptyObjRef { get; private set; }
        public override string ToString()
        {
            // Shows the record by its name, so list displays follow DbName; a null DbName yields
            // null here.
            return DbName;
        }

        private string _dbName = string.Empty;
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_NAME, Name = "Name", Main = true, Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        [
            EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)
        ]
        public override string DbName
        {
            get { return _dbName; }
            // Raises the change notification under the name "Text" rather than "DbName". There is
            // no equality check, so every assignment raises it, even with an unchanged value.
            set
            {
                _dbName = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }

        private string _dbSeries = string.Empty;
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_SERIES, Name = "Series", Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        [
            EvosProperty(typeof(EvosProductSeriesPropertySetter), false)
        ]
        public string DbSeries
        {
            get { return _dbSeries; }
            // Goes through SetCategoryChangedValue instead of a plain assignment because Category
            // returns DbSeries, so a change of series is also a change of category.
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }

        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_DESCRIPTION, Name = "Description", Category = PlatformLocalizationDictionary.IDS_GENERAL, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;


        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_DESC_SPECIFICATION, Name = "SpecDescription", Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        [
            EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)
        ]
        public string DbSpecDescription { get; set; } = string.Empty;

        [SpecField(Text = PlatformLocalizationDictionary.IDS_SPEC_TEXT)]
        public string DbSpecDescriptionOrDbName
        {
            get
            {
                // Falls back only on null or empty; a description of spaces counts as content. For
                // example, with DbSpecDescription "" and DbName "R-10", the result is "R-10".
                return string.IsNullOrEmpty(DbSpecDescription)
                    ? DbName
                    : DbSpecDescription;
            }
        }

        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_DOCUMENT, Name = "DbDocument", Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        [
            EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)
        ]
        public string DbDocument { get; set; } = string.Empty;

        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаименованиеВСоставеНКУ, Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        public string NameConsistingOfNcu
        {
            get => _nameConsistingOfNcu;
            set
            {
                // Like DbName, this announces the change as "Text", so listeners that watch the
                // display text refresh on either edit.
                _nameConsistingOfNcu = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("Text"));
            }
        }
        /// <summary>
        /// Starts as the localized NameIsEmpty string rather than empty. NameNcu_OR_DbName
        /// therefore returns that placeholder, not DbName, until the value is cleared to null or
        /// empty.
        /// </summary>
        private string _nameConsistingOfNcu = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.NameIsEmpty);
        [SpecField(Text = $"NameNcu/(DbName if NameNcu empty)", Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        public string NameNcu_OR_DbName
        {
            get
            {
                // The null-or-empty test picks the source. A value "Reactor A" is returned as is,
                // while "" returns DbName.
                return string.IsNullOrEmpty(NameConsistingOfNcu)
                    ? DbName
                    : NameConsistingOfNcu;
            }
        }

        /// <summary>
        /// DbCode, EtmCode, Manufacturer, Url, SafeDegreeIk and Mass have no initializer, so they
        /// start as null, unlike the string fields above that start empty.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_ARTICUL_PDM, Name = "Code", Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        [
            EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)
        ]
        public string DbCode { get; set; }


        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_ARTICUL_ETM
            , Category = PlatformLocalizationDictionary.IDS_GENERAL, Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = Prisarix.Utils.CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_MANUFACTURER, Name = "Manufacturer", Category = PlatformLocalizationDictionary.IDS_GENERAL)]
        [
            EvosProperty(typeof(EvosManufacturerPropertySetter), true)
        ]
        public string Manufacturer { get; set; }


        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_PAGE_ADDRESS__URL, Name = "Url", Category = PlatformLocalizationDictionary.IDS_GENERAL, Description = PlatformLocalizationDictionary.IDS_DESC_SITE_PAGE_ADDRESS__URL, EditorType = typeof(UrlEditor))]
        [
            EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)
        ]
        public string Url { get; set; }

        #region Изображение

        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.IDS_NAME_IMAGE_3_D, Category = PlatformLocalizationDictionary.IDS_GENERAL, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }
        /// <summary>
        /// The unprefixed members map one to one onto stored properties: Db3dView onto DbGraphicRef
        /// (null when no 3D view is set), Width onto DbWidth, Height onto DbHeight and Depth onto
        /// DbDepth.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;
        public double Width => DbWidth;
        public double Height => DbHeight;
        public double Depth => DbDepth;
        #endregion

        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.IDS_NAME_IMAGE, Category = PlatformLocalizationDictionary.IDS_GENERAL, MainImage = true, HasResetMenuItem = true)]
        [DataOldImageFieldName("DbImage")]
        public DbImages DbImageRef { get; set; }

        #region Элементы схемы
        /// <summary>
        /// New instances start with 220.0; every other electrical value starts at zero.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Voltage, Name = "DbVoltage", Category = PlatformLocalizationDictionary.ELECTRIC)]
        public double DbVoltage { get; set; } = 220.0;

        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.NominalCurrent, Name = "DbInom", Category = PlatformLocalizationDictionary.ELECTRIC)]
        public double DbInom { get; set; }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ПотериАктивнойМощности_КВт, Category = PlatformLocalizationDictionary.ELECTRIC, DefaultValue = 0)]
        public double PowerLoss { get; set; }

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокДинамическойСтойкости_КА,
            Category = PlatformLocalizationDictionary.ELECTRIC)]
        public double DbDinamicCurrentStability { get; set; }

        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокТермическойСтойкости_КА,
            Category = PlatformLocalizationDictionary.ELECTRIC)]
        public double DbThermalCurrentStability { get; set; }

        /// <summary>
        /// Stored as an int, so only whole values can be held.
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Время_дляТокаТермическойСтойкости__С,
            Category = PlatformLocalizationDictionary.ELECTRIC)]
        public int DbTimeThermalStability { get; set; }
        #endregion

        #region Неэлектрические параметры

        [PropertyOrder(299)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbSafeDegree, Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS, HasResetMenuItem = true)]
        [
            EvosProperty(typeof(EvosSafeDegreeIpPropertySetter), false)
        ]
        public SafeDegree DbSafeDegree { get; set; }

        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.DbSafeDegreeIk, Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [
            EvosProperty(typeof(EvosSafeDegreeIkPropertySetter), false)
        ]
        public string SafeDegreeIk { get; set; }

        [PropertyOrder(301)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.DbClimate, Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS, HasResetMenuItem = true)]
        [
            EvosProperty(typeof(EvosClimateMakingPropertySetter), false)
        ]
        public ClimateTable DbClimate { get; set; }

        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм_2,
            Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS)]
        [
            EvosProperty(typeof(EvosMaxCordSPropertySetter), false)
        ]
        public double DbMaxSectionConductor { get; set; }
        [PropertyOrder(303)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.MassInKg, Name = "Mass", Category = PlatformLocalizationDictionary.IDS_ENV_CONDITIONS)]
        [
            EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)
        ]
        public string Mass { get; set; }

        #endregion

        #region Параметры для расчета токов КЗ

        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.АктивноеСопротивлениеR_МОм
            , Category = PlatformLocalizationDictionary.IDS_ELECTRO, DefaultValue = 0, ReadOnly = true)]
        public double Ractive
        {
            get
            {
                // Guards against dividing by zero: a zero or negative DbInom gives 0 instead of
                // infinity or a meaningless negative-current result.
                if (DbInom <= 0)
                    return 0;
                // Computes 1000 * PowerLoss / DbInom² rounded to 4 decimals. For example,
                // PowerLoss 2 and DbInom 100 give 1000 * 2 / 10000 = 0.2. With PowerLoss 0.5 and
                // DbInom 3, the raw 55.5555… becomes 55.5556.
                return Math.Round(1000 * PowerLoss / (DbInom * DbInom), 4);
            }

            // Discards any assigned value, so neither loading nor editing can override the figure
            // derived from PowerLoss and DbInom.
            set { }
        }

        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.РеактивноеСопротивлениеX_МОм
            , Category = PlatformLocalizationDictionary.IDS_ELECTRO, DefaultValue = 0)]
        public double Xreactive { get; set; }



        [PropertyOrder(400)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_HEIGHT_MM, Category = PlatformLocalizationDictionary.IDS_DIMENSIONS)]
        [
            EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)
        ]
        public double DbHeight { get; set; }

        [PropertyOrder(401)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_WIDTH_MM, Category = PlatformLocalizationDictionary.IDS_DIMENSIONS)]
        [
            EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)
        ]
        public double DbWidth { get; set; }

        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_LENGTH_MM, Category = PlatformLocalizationDictionary.IDS_DIMENSIONS)]
        [
            EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)
        ]
        public double DbDepth { get; set; }
        #endregion

        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.IDS_CLASSIFICATOR_CODE, Category = PlatformLocalizationDictionary.IDS_CLASSIFICATION)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// Has no storage of its own; it always reads the current DbSeries.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category => DbSeries;

        #region Реализация IPropertyGridImageProvider

        /// <summary>
        /// Yields null when no main image is set, because of the null-conditional access.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        public event EventHandler PropertyGridImageChanged;

        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // Raises only when subscribers exist; with none attached, the call does nothing.
            PropertyGridImageChanged?.Invoke(this, e);
        }
        #endregion

        #region Реализация IDbFiderGadget

        public string GetShortName()
        {
            // Reuses the chain NameConsistingOfNcu, then DbName, so the short name follows the
            // same fallback and placeholder rules.
            return NameNcu_OR_DbName;
        }
        public string GetDefaultShortName()
        {
            // Uses the same localized key as FiderGadgetName, so the default short name and the
            // gadget name always read the same text.
            return LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Реактор);
        }
        #endregion

        #region Реализация IDbFiderGadgetProvider

        /// <summary>
        /// Looked up on each read rather than cached, so it reflects the localization active at the
        /// moment of the call.
        /// </summary>
        public string FiderGadgetName => LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.Реактор);
        #endregion
    }

}
