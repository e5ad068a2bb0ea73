namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    using System;
    using Prisarix.Utils;
    using Prisarix.Data;
    using Prisarix.Reflection;
    using Prisarix.Studio;
    using Prisarix.Kit.ImageContainer;
    using Prisarix.Wpf.PropertyGrid.Editors;
    using Prisarix.Kit.PropertyPage;
    using Prisarix.Kit.Reflection;
    using Prisarix.Data.UI;
    using System.Drawing.Design;
    using System.ComponentModel;
    using Prisarix.Studio.Tree;
    using Prisarix.ObjectLib.WireCommon.Db.DbFider;
    using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
    using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
    using Prisarix.Controls.UI.PropertyPage.Editors;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;
    using Prisarix.Graphic.Db;
    using Prisarix.Graphic.Interfaces;
    using Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible;
    using Prisarix.Kit;
    using Prisarix.Platform;
    using Prisarix.Platform.PlatformIfaces;
    using Prisarix.ObjectLib.ESN.Db.ElsEnums;
    using Prisarix.CAE.Db.Evos.Attributes;
    using Prisarix.ObjectLib.ESN.Db.Localization;
    using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
    using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
    using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
    using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
    using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
    using Prisarix.CAE.Db.Evos.EvosPropertySetters;
    using Images = Prisarix.ObjectLib.ESN.Db.Images;

    /// <summary>
    /// Комплекс электрических приемников.
    /// </summary>
    [DataType(Name = "ElDbComplex", Text = ElsLocalizationDictionary.КомплексныеЭП, Category = ElsLocalizationDictionary.Электроприемники)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<ElDbComplex>))]
    public sealed class ElDbComplex : CategoryUtilsProviderBase, IPropertyGridImageProvider, IDbObject, ICategoryProvider,
                                      IDbIdProvider, IUrlProvider, IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider
    {
        //-----Поля-----
        private string _complexConsumerType;
        /// <summary>
        /// The spelling "Siries" is kept as it stands because the property name is also the stored
        /// field name.
        /// </summary>
        private string _siries;
        /// <summary>
        /// This starts at 1, although the grid attribute on PowerCoef declares a default of 0. An
        /// object that never has its coefficient set therefore reports 1.
        /// </summary>
        private double _powerCoef = 1;

        /// <summary>
        /// Устанавливает указатель на пустой объект.
        /// </summary>
        /// <param name="emptyObject"></param>
        public void SetEmptyObject(IDbObject emptyObject)
        {
            // The target is a static property, so calling this on any instance replaces the single
            // empty-object reference shared by every ElDbComplex. The last call wins.
            EmptyObjRef = emptyObject;
        }

        #region Реализация контрактов

        #region Implementation of IDbObject

        /// <summary>
        /// Возвращает указатель на пустой объект.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Возвращает или задает имя объекта БД.
        /// </summary>
        public string DbName
        {
            // DbName is only another name for Name; both read and write the same value.
            get => Name;
            // Assigning DbName also renames the object shown in the property grid, since Name is
            // the same storage.
            set => Name = value;
        }

        /// <summary>
        /// Возвращает название объекта БД.
        /// </summary>
        public string DbTitle => DbName;

        /// <summary>
        /// Возвращает или задает индикатор того, что объект БД сериализован.
        /// Если свойство возвращает <see langword="true"/>, то объект БД сериализован, иначе false.
        /// </summary>
        public bool IsDbSerialization { get; set; }

        /// <summary>
        /// Возвращает данные БД, на основании которых будет построен объект.
        /// </summary>
        public IDataObject DataObject { get; set; }

        #endregion

        #endregion

        #region Параметры объекта

        /// <summary>
        /// Возвращает или устанавливает имя примитива.
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Свойства,
                            Main = true)]
        public string Name { get; set; }

        /// <summary>
        /// Возвращает или устанавливает тип потребителя. Реализует отдельные императивы по работе с <see cref="Category" />/
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Тип, Category = PlatformLocalizationDictionary.Свойства,
                            Name = "OtherType",
                            TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldEnumFieldName("ComplexConsumerType", typeof(ElDbComplexTypeEnumConverter))]
        public string ComplexConsumerUserType
        {
            // The value is stored as free text under the field name "OtherType". Records saved
            // earlier under "ComplexConsumerType" hold codes from ElDbComplexTypeEnum, and
            // ElDbComplexTypeEnumConverter maps those codes to the display strings that end up
            // here.
            get => _complexConsumerType;
            // The type is one half of the derived Category. A change here alters Category, so it
            // goes through the category-change helper.
            set => SetCategoryChangedValue(ref _complexConsumerType, value);
        }

        /// <summary>
        /// Возвращает или устанавливает серию изделия.
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter))]
        public string Siries
        {
            get => _siries;
            // The series is the second half of the derived Category and follows the same rule as
            // the type.
            set => SetCategoryChangedValue(ref _siries, value);
        }

        /// <summary>
        /// Возвращает или устанавливает описание.
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Category = PlatformLocalizationDictionary.Свойства,
                            EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string Description { get; set; }

        /// <summary>
        /// Возвращает или устанавливает описание комплекта.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеИзделия, Name = "SpecDescription",
                            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Возвращает или задает нормативный документ изделия.
        /// </summary>
        [PropertyOrder(106)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.НормативныйДокумент, Name = "DbDocument",
                            Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Возвращает или задает код.
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Код, Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string Code { get; set; }

        /// <summary>
        /// Возвращает или задает код модели.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодЭМ, Category = PlatformLocalizationDictionary.Свойства,
                            Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        /// <summary>
        /// Возвращает или задает клссификационный код в международном или локальном классификаторе.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодКлассификатора,
                            Category = PlatformLocalizationDictionary.Общее)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary>
        /// Возвращает или задает завод изготовитель.
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Category = PlatformLocalizationDictionary.Свойства)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Возвращает или задает веб-ссылку.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ссылка, Name = nameof(Url),
                            Category = PlatformLocalizationDictionary.Свойства,
                            Description = PlatformLocalizationDictionary.ЦвзОписаниеСвойстваПараметрыВеб_Ссылка_iEvosWebLink_ДляОписанияВеб_Ссылки,
                            EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
        public string Url { get; set; }

        /// <summary>
        /// Возвращает или задает графическое представление.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PlatformLocalizationDictionary._3D_представление, Category = PlatformLocalizationDictionary.Свойства,
                         HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Возвращает или устанавливает 3D вид объекта БД.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// Возвращает ширину объекта.
        /// </summary>
        public double Width => DbWidth;

        /// <summary>
        /// Возвращает высоту объекта.
        /// </summary>
        public double Height => DbHeight;

        /// <summary>
        /// Возвращает глубину объекта.
        /// </summary>
        public double Depth => DbDepth;

        /// <summary>
        /// Возвращает или задает миниатюру объекта.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PlatformLocalizationDictionary.Миниатюра, Category = PlatformLocalizationDictionary.Свойства,
                         MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        /// <summary>
        /// Возвращает или задает напряжение.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Напряжение_В,
                            Category = PlatformLocalizationDictionary.РасчетныеПараметры)]
        public double Voltage { get; set; } = 220;

        /// <summary>
        /// Возвращает или задает количество фаз.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоличествоФаз, DefaultValue = PhaseCountEnum.THREE,
                            Category = PlatformLocalizationDictionary.РасчетныеПараметры)]
        public PhaseCountEnum PhaseCount { get; set; } = PhaseCountEnum.THREE;

        /// <summary>
        /// Возвращает или задает номинальную мощность.
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.НоминальнаяМощность_кВт, DefaultValue = 0,
                            Category = PlatformLocalizationDictionary.РасчетныеПараметры)]
        public double NominalPower { get; set; }

        /// <summary>
        /// Возвращает или задает коэффициент использования мощности.
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.КоэффициентИспользованияМощности, DefaultValue = 0,
                            Category = PlatformLocalizationDictionary.РасчетныеПараметры)]
        public double PowerCoef
        {
            get => _powerCoef;

            set
            {
                // Out-of-range input is not rejected or clamped to the nearest bound; anything
                // outside [0, 1] resets the coefficient to 1. For example, 1.2 becomes 1 and -0.3
                // also becomes 1, while 0 and 1 themselves are kept. NaN fails both comparisons
                // and is stored as is.
                if (value > 1 || value < 0)
                {
                    // Falling back to 1 means a bad value counts as full use of the nominal power,
                    // not as zero power.
                    _powerCoef = 1;
                }
                else
                {
                    // Values inside [0, 1], both ends included, are stored unchanged.
                    _powerCoef = value;
                }
            }
        }

        /// <summary>
        /// Возвращает или задает отношение пускового тока к номинальному [о.е].
        /// </summary>
        [PropertyOrder(206)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ОтношениеПусковогоТокаКНоминальному_О_е_, DefaultValue = 0,
                            Category = PlatformLocalizationDictionary.РасчетныеПараметры)]
        public double StarterAndNominalCurrentRatio { get; set; }

        /// <summary>
        /// Возвращает или задает степень защиты по ГОСТ 14254-2015.
        /// </summary>
        [PropertyOrder(299)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.СтепеньЗащитыIp, Category = PlatformLocalizationDictionary.Доп,
                         HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter))]
        public SafeDegree SafeDegree { get; set; }

        /// <summary>
        /// Возвращает или задает степень защиты от механических воздействий.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.СтепеньЗащитыIk, AllowFilter = true,
                            Category = PlatformLocalizationDictionary.Доп, DefaultValue = "-",
                            TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter))]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// Возвращает или задает степень взрывозащиты по документным данным изделия.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.Взрывозащита,
                            DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO, Category = PlatformLocalizationDictionary.Доп)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter))]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        /// <summary>
        /// Возвращает или задает уровень взрывозащищенности объекта.
        /// </summary>
        [PropertyOrder(302)]
        [DynamicPropertyFilter(typeof(PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.УровеньВзрывозащитыПо_ППБГОВ_, Category = PlatformLocalizationDictionary.Доп,
                         HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter))]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        /// <summary>
        /// Возвращает или задает группу конструктивного исполнения изделия.
        /// </summary>
        [PropertyOrder(303)]
        [DataFieldParent(Text = WireCommonLocalizationDictionary.КлиматическоеИсполнение, Category = PlatformLocalizationDictionary.Доп,
                         HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter))]
        public ClimateTable Climate { get; set; }

        /// <summary>
        /// Возвращает или задает максимальное сечение подключаемого проводника, мм².
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.МаксимальноеСечениеПодключаемогоПроводника_Мм2,
                            Category = PlatformLocalizationDictionary.Доп)]
        [EvosProperty(typeof(EvosMaxCordSPropertySetter))]
        public double MaxSectionConductor { get; set; }

        /// <summary>
        /// Возвращает или задает вес изделия.
        /// </summary>
        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Вес, Category = PlatformLocalizationDictionary.Доп)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
        public string Mass { get; set; }

        /// <summary>
        /// Возвращает или задает высоту.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Высота, Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
        public double DbHeight { get; set; }

        /// <summary>
        /// Возвращает или задает ширину.
        /// </summary>
        [PropertyOrder(501)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина, Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
        public double DbWidth { get; set; }

        /// <summary>
        /// Возвращает или задает глубину.
        /// </summary>
        [PropertyOrder(502)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Глубина, Category = PlatformLocalizationDictionary.Габариты)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
        public double DbDepth { get; set; }

        //Идентификатор
        /// <summary>
        /// Возвращает или задает индефикатор объекта БД, на основании которых объект был построен.
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.___, ReadOnly = false, Category = PlatformLocalizationDictionary.Свойства,
                  HasResetMenuItem = true)]
        [PropPageButton(Text = PlatformLocalizationDictionary.___, Icon = Images.Settings, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter))]
        public int DbId { get; set; } = 0;

        /// <summary>
        /// Возвращает или устанавливает категорию объекта.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter))]
        public override string Category
        {
            // Category is never stored. It is always rebuilt from the type and the series, so
            // those two values are the only way to change it. That is why their setters go through
            // SetCategoryChangedValue rather than plain assignment.
            get => StringUtils.CombineCategory(ComplexConsumerUserType, Siries);
            // The setter does nothing on purpose. Whatever the editor or the catalog setter writes
            // is dropped, and the next read rebuilds the value from ComplexConsumerUserType and
            // Siries.
            set
            { }
        }

        #endregion

        /// <summary>
        /// Отображаемое в грид-контроле изображение объекта.
        /// Имеет приоритетный приоритет при отображении в <see cref="SelectingDialog" />
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <summary>
        ///  Событие возникает при изменении пользотвательского изображения объекта.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Уведомляет об изменении пользовательского изображении объекта.
        /// </summary>
        private void InvokePropertyGridImageChanged()
        {
            // Copying through ?. means the event is not raised when nobody has subscribed.
            // Handlers receive this object as sender and empty event arguments.
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The explicit interface property forwards to the public Category, so callers holding an
        /// ICategoryProvider see the same derived value. Writes through the interface are also
        /// dropped.
        /// </summary>
        string ICategoryProvider.Category
        {
            get => Category;
            // Matches the public setter: the category cannot be assigned directly.
            set
            { }
        }

        /// <summary>
        /// Every field that feeds Category has to be assigned through this helper. A plain
        /// assignment would change the category without the category-change handling that
        /// CategoryUtils performs for this object.
        /// </summary>
        private void SetCategoryChangedValue<T>(ref T valRef, T newValue)
        {
            // The false flag is passed unchanged to CategoryUtils for both type and series; its
            // effect is decided there.
            CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this, false);
        }
    }

    /// <summary>
    /// Конвертер преобразования значений свойства типа комплекса в выпадающий список значений.
    /// </summary>
    public sealed class ElDbComplexTypeEnumConverter : IDataOldFieldEnumConverter
    {
        /// <summary>
        /// Возвращает пары из значений и соответсвтенных им выводимых строк.
        /// </summary>
        public object[] Values
        {
            // Внимание! Нумерация записей обязана строго соответствовать нумерации
            // в перечислении ElDbComplexTypeEnum!
            get { return new object[] { ElDbComplexTypeEnum.CONDITION, "Кондиционер", ElDbComplexTypeEnum.REFRIGERATOR, "Холодильник", ElDbComplexTypeEnum.PLATE, "Электрическая плита" }; }
        }
    }
}
