/*
 * Describes a catalog port object with text fields, manufacturer data, a 3D image, port count and
 * type, and dimensions, most of them tagged for the property grid and mapped through EvosProperty
 * setters. Derived texts are computed on every read: the spec text falls back from spec
 * description to description to name, and Category returns the series. For 3D display, Db3dView
 * returns the stored graphic when it holds entities. Otherwise it asks a default-graphic builder
 * for a shape sized from Width, Height and Depth. PropertyGridImageChanged is raised only when
 * OnPropertyGridImageChanged is called.
 */
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using Prisarix.Wpf.PropertyGrid;
using Prisarix.Wpf.PropertyGrid.Editors;
using Microsoft.VisualBasic;
using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.ObjectLib.SCS.Db.DbPorts
{
    /// <summary>Класс с логикой и свойствами для объекта БД порта СКС(порта оборудования, информационной розетки, соединительного шнура, педшнура, патч-корда).</summary>
    public class DbScsPortObject : DbObject, IPropertyGridImageProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions
    {
        /// <summary>
        /// Defaults to empty rather than null, so for a new object the fallback chain in
        /// DbSpecDescriptionOrDbDescriptionOrDbName ends in an empty string.
        /// </summary>
        [PropertyOrder(100), DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Наименование, Main = true, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), previewProperty: false)]
        public override string DbName { get; set; } = string.Empty;//Не изменять наименование! Есть функции перечисляющие свойство по этому имени

        /// <summary>
        /// This value is returned as Category, so it decides where the object is placed in the
        /// catalog tree and is the base that DbScsUtpSocket prefixes.
        /// </summary>
        [PropertyOrder(101), DataFieldPrimitive(Name = "Series", Text = PlatformLocalizationDictionary.Серия, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter), previewProperty: false)]
        public string DbSeries
        {
            get { return _dbSeries; }
            set { SetCategoryChangedValue(ref _dbSeries, value); }
        }
        private string _dbSeries = string.Empty;

        [PropertyOrder(102), DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.Описание, EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        public string DbDescription { get; set; } = string.Empty;

        [PropertyOrder(103), DataFieldPrimitive(Name = "SpecDescription", Text = PlatformLocalizationDictionary.СпецификационноеОписание, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), previewProperty: false)]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Has no backing field; nothing is stored and the value is recomputed on every read.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.СпецификационноеОписаниеОписаниеИлиНаименование, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        public string DbSpecDescriptionOrDbDescriptionOrDbName
        {
            get
            {
                // Null and empty count the same at each step. Example: an empty spec description
                // and a description of "RJ45 jack" give "RJ45 jack". If both are empty, the name
                // is returned, and it may itself be empty.
                if (!string.IsNullOrEmpty(DbSpecDescription))
                    return DbSpecDescription;
                if (!string.IsNullOrEmpty(DbDescription))
                    return DbDescription;
                return DbName;
            }
        }

        [PropertyOrder(500), DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодКлассификатора, Category = PlatformLocalizationDictionary.КодыИЛокализация)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        [PropertyOrder(104), DataFieldPrimitive(Name = nameof(DbDocument), Text = PlatformLocalizationDictionary.НормативныйДокумент, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), previewProperty: false)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Unlike most text fields here, EtmCode and Url have no initializer, so they start as null
        /// rather than empty.
        /// </summary>
        [PropertyOrder(107), DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодДляАвтоматическойСпецификации, Category = PlatformLocalizationDictionary.ОбщиеСвойства, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        [PropertyOrder(106), DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодЗавода, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), previewProperty: true)]
        public string Code { get; set; } = string.Empty;

        [PropertyOrder(108), DataFieldPrimitive(Text = PlatformLocalizationDictionary.ПроизводительПоставщик, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), previewProperty: true)]
        public string Manufacturer { get; set; } = string.Empty;

        [PropertyOrder(109), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ссылка, Name = nameof(Url), Description = PlatformLocalizationDictionary.ПодробныйОпыт_Ссылка, EditorType = typeof(UrlEditor), Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), previewProperty: false)]
        public string Url { get; set; }

        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120), DataFieldParent(Text = PlatformLocalizationDictionary.Образ3D, HasResetMenuItem = true, MainImage = true, Category = PlatformLocalizationDictionary.ОбщиеСвойства)]
        public virtual DbImages DbImageRef { get; set; }

        /// <summary>
        /// Virtual and starting at 0. DbScsUtpSocket overrides it to ignore writes while its socket
        /// type is module, and it sets the count itself when that type changes.
        /// </summary>
        [PropertyOrder(206), DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Кол_воПортов_роз_Частей, Category = PlatformLocalizationDictionary.Общие)]
        public virtual int PortCount { get; set; } = 0;

        /// <summary>
        /// No instance is assigned here, so the value starts as null until one is set.
        /// </summary>
        [PropertyOrder(205), DataFieldParent(Text = ObjectLibScsLocalizationDictionary.ТипыПортов, Category = PlatformLocalizationDictionary.Общие, HasResetMenuItem = true)]
        public virtual ScsPortType PortType { get; set; }

        /// <summary>
        /// Категория нужная для создания дерева в каталоге (в наследниках вернуть проперти с категорией
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category => DbSeries;

        #region Implement IPropertyGridImageProvider
        /// <summary>
        /// Explicit interface implementation, reachable only through IPropertyGridImageProvider. It
        /// yields null when DbImageRef is not set.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;
        /// <summary>
        /// Nothing in this class raises the event by itself. It fires only when
        /// OnPropertyGridImageChanged is called.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        /// <summary>Вызывать только из PropertyGridImage при необходимости обновить изображение в MultiView</summary>
        /// <param name="e">Обычно совпадает с e из последнего PropertyGridImageChanged.</param>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // The null-conditional call makes this do nothing when no handler is attached.
            PropertyGridImageChanged?.Invoke(this, e);
        }
        #endregion

        #region Parameters

        /// <summary>Ширина</summary>
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), previewProperty: false)]
        public double Width { get; set; }

        /// <summary>Высота</summary>
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), previewProperty: false)]
        public double Height { get; set; }

        /// <summary>Глубина</summary>
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина, Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), previewProperty: false)]
        public double Depth { get; set; }

        /// <summary>Масса</summary>
        [PropertyOrder(280), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.Общие)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter), previewProperty: false)]
        public string Mass { get; set; } = string.Empty;

        /// <summary>
        /// Initialized to a new DbGraphic, so it is not null on a fresh object. Db3dView still
        /// treats it as absent until its GraphicView exists and contains entities.
        /// </summary>
        [DataFieldParent(Text = PlatformLocalizationDictionary.Граф3ДВид, Category = PlatformLocalizationDictionary.ОбщиеСвойства, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; } = new DbGraphic();

        /// <summary>Графический объект (3D схема), если создана — возвращает его, иначе задает по умолчанию - простую 3Д фигуру из реестра и возвращает</summary>
        public IDbGraphic Db3dView
        {
            get
            {
                // Example: on a fresh object, a DbGraphicRef with no GraphicView or with zero
                // entities falls through to the default shape.
                if (HasGraphic(DbGraphicRef))
                {
                    // The stored graphic is returned as is, and the dimension properties do not
                    // affect it.
                    return DbGraphicRef;
                }
                //-> Return default
                return _defaultGraphic.Get(Width, Height, Depth);
            }
        }

        /// <summary>Не равен <see langword="null" />, и в обьекте есть примитивы</summary>
        /// <param name="graphic">Графика для проверки</param>
        private static bool HasGraphic(IDbGraphic graphic)
        {
            //Есть графика свойства и в ней есть примитивы => вернуть свойство
            return graphic?.GraphicView != null && graphic.GraphicView.Entities.Count > 0;
        }

        
        /// <summary>
        /// Each read of Db3dView without a usable graphic calls Get again with the current
        /// dimensions, so changed sizes are passed on at the next read.
        /// </summary>
        private readonly DbPortModuleDefaultGraphic _defaultGraphic = new DbPortModuleDefaultGraphic();

        #endregion
    }
}
