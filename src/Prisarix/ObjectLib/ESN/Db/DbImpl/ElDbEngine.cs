/*
 * Holds one catalog record for an electric motor: naming, manufacturer and document data,
 * electrical ratings, protection and climate characteristics, and overall dimensions. Each of
 * these is a property that DataFieldPrimitive or DataFieldParent attributes describe for editing,
 * placed by its PropertyOrder number, and many are also tied to a property setter type by
 * EvosProperty. Several members are aliases over one stored value: DbName and DbTitle go through
 * Name, Width, Height and Depth read DbWidth, DbHeight and DbDepth, and Category reads Siries. The
 * Efficiency and PowerCoef setters keep their stored values within 0 to 1, and series changes pass
 * through CategoryUtils together with this instance. The empty-object reference set by
 * SetEmptyObject is static, so a call on any instance replaces it for every instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using Prisarix.Data;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.Data.UI;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using static Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;
using PltLoc = Prisarix.PlatformLocalizationDictionary;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// The class is sealed and registered under the data type name "ElDbEngine". The EvosProduct
    /// attribute names DbGraphicProviderEvosProductPublisher closed over this same type. The class
    /// also implements IDbGraphicProvider, and Db3dView exposes the DbGraphicRef object as an
    /// IDbGraphic.
    /// </summary>
    [DataType(Name = "ElDbEngine", Text = АсинхронныеДвигатели, Category = Электроприемники)]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<ElDbEngine>))]
    public sealed class ElDbEngine : CategoryUtilsProviderBase, IPropertyGridImageProvider,
                    IDbObject, ICategoryProvider, INotifyPropertyChanged, IDbIdProvider, IUrlProvider,
                    IDbGraphicProvider, IObjectWithDimensions, BrineRiaExplosionSafeProvider
    {
        /// <summary>
        /// Значение серии
        /// </summary>
        private string _siries;

        /// <summary>
        /// Значение КПД
        /// </summary>
        private double _efficiency;

        /// <summary>
        /// Значение коэффициента мощности
        /// </summary>
        private double _powerCoef;

        /// <summary>
        ///     Метод устанавливающий пустой объект.
        /// </summary>
        public void
                SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

        /// <summary>
        ///     Свойство возвращающее пустой объект.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// Имя выводящееся в системе компоновки.
        /// </summary>
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
        public string DbName
        {
            // DbName has no field of its own. Reading it returns Name, so DbName, DbTitle and Name
            // always hold the same string.
            get => Name;
            // Writing DbName overwrites Name. A null written here therefore makes Name and DbTitle
            // null as well.
            set => Name = value;
        }

        /// <summary>
        /// Свойство показывающее заголовок БО
        /// </summary>
        public string DbTitle => DbName;

        /// <summary>
        /// Признак сериализации в хранилище данных (БД).
        /// </summary>
        public bool IsDbSerialization { get; set; }

        /// <summary>
        /// Объект данных.
        /// </summary>
        public IDataObject DataObject { get; set; }

        /// <summary>
        /// Название продукта
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Main = true, Text = PltLoc.Name, Category = PltLoc.Commons)]
        public string Name { get; set; }

        /// <summary>
        /// Серия
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PltLoc.Series, Category = PltLoc.Commons)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter))]
        public string Siries
        {
            // This field is also the source of Category, whose getter returns Siries. Whatever is
            // stored here is the category that any ICategoryProvider caller sees.
            get => _siries;
            // The setter does not assign the field itself. It passes the field by reference, the
            // new value and this instance to CategoryUtils.SetCategoryChangedValue, so _siries
            // changes only when that helper writes through the reference.
            set => SetCategoryChangedValue(ref _siries, value);
        }

        /// <summary>
        /// Описание серии
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = PltLoc.SeriesDescription, Category = PltLoc.Commons, MaxLength = 4096, EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor))]
        public string Description { get; set; }

        /// <summary>
        /// Краткое описание
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Name = "SpecDescription", Text = PltLoc.ShortDescription, Category = PltLoc.Commons)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary>
        /// Документ
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Name = "DbDocument", Text = PltLoc.NormativeDocument, Category = PltLoc.Commons)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter))]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary>
        /// Артикул производителя на продукт.
        /// </summary>
        [PropertyOrder(105)]
        [DataFieldPrimitive(Text = PltLoc.ManufacturerPartNumber, Category = PltLoc.Commons)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string Code { get; set; }

        /// <summary>
        /// Код для ЭТМ
        /// </summary>
        [PropertyOrder(107)]
        [DataFieldPrimitive(Application = new[] { ApplicationTypeEnum.Electrica }, CadPlatform = Utils.CadPlatform.EvviVel, Text = PltLoc.EtmCode, Category = PltLoc.Commons)]
        public string EtmCode { get; set; }

        /// <summary>
        /// Изготовитель.
        /// </summary>
        [PropertyOrder(108)]
        [DataFieldPrimitive(Text = PltLoc.ManufacturerName, Category = PltLoc.Commons)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Ссылка на производителя
        /// </summary>
        [PropertyOrder(109)]
        [DataFieldPrimitive(Name = "Url", Text = PltLoc.Url, Category = PltLoc.Commons, Description = PltLoc.UrlDescription, EditorType = typeof(Controls.UI.PropertyPage.Editors.UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }

        /// <summary>
        /// Ссылка на объект 3D-графики.
        /// </summary>
        [PropertyOrder(110)]
        [DataFieldParent(Text = PltLoc.Component, Category = PltLoc.Commons, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Ссылка на объект 3D-графики.
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// Ширина.
        /// </summary>
        public double Width => DbWidth;

        /// <summary>
        /// Высота.
        /// </summary>
        public double Height => DbHeight;

        /// <summary>
        /// Длина.
        /// </summary>
        public double Depth => DbDepth;

        /// <summary>
        /// Ссылка на объект с растровыми изображениями.
        /// </summary>
        [DataOldImageFieldName("DbImage")]
        [PropertyOrder(120)]
        [DataFieldParent(Text = PltLoc.HiResImages, Category = PltLoc.Commons, MainImage = true, HasResetMenuItem = true)]
        public DbImages DbImageRef { get; set; }

        #region Тех характеристики

        /// <summary>
        /// Напряжение.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = Напряжение, Category = PltLoc.TechnicalCharacteristics)]
        public double Voltage { get; set; } = 220;

        /// <summary>
        /// Количество фаз.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = ЧислоФаз, DefaultValue = DbFider.PhaseCountEnum.THREE, Category = PltLoc.TechnicalCharacteristics)]
        public DbFider.PhaseCountEnum PhaseCount { get; set; } = DbFider.PhaseCountEnum.Two;

        /// <summary>
        /// Номинальная активная мощность.
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = НоминальнаяАктивнаяМощность, DefaultValue = 0, Category = PltLoc.TechnicalCharacteristics)]
        public double NominalPower { get; set; } = 0;

        /// <summary>
        /// Отношение пускового тока к номинальному.
        /// </summary>
        [PropertyOrder(206)]
        [DataFieldPrimitive(Text = ОтношениеПусковогоТокаКНоминальному_О_е_, DefaultValue = 0, Category = PltLoc.TechnicalCharacteristics)]
        public double StarterAndNominalCurrentRatio { get; set; } = 0;

        /// <summary>
        /// КПД.
        /// </summary>
        [PropertyOrder(207)]
        [DataFieldPrimitive(Text = КПД_О_е_, DefaultValue = 0, Category = PltLoc.TechnicalCharacteristics)]
        public double Efficiency
        {
            // Returns the stored fraction. It is 0 until the property is first set, because the
            // backing field has no initializer.
            get => _efficiency;
            // The setter accepts a fraction between 0 and 1, inclusive at both ends. Any other
            // input is replaced rather than rejected, and no exception is thrown.
            set
            {
                // Both bounds are inclusive, so exactly 0 and exactly 1 are kept as given. NaN
                // fails both comparisons and falls through to the else branch, where it is stored
                // unchanged.
                if (value > 1 || value < 0)
                {
                    // Out-of-range input becomes 1, not the nearer bound. For example, 1.5 gives
                    // 1, and -0.2 also gives 1 rather than 0. A value typed as a percentage, such
                    // as 92, is likewise stored as 1.
                    _efficiency = 1;
                }
                else
                {
                    // Values inside the range are stored exactly as given; for example, 0.87 reads
                    // back as 0.87.
                    _efficiency = value;
                }
            }
        }

        /// <summary>
        /// Коэффициент мощности.
        /// </summary>
        [PropertyOrder(208)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Cosф, DefaultValue = 0, Category = PltLoc.TechnicalCharacteristics)]
        public double PowerCoef
        {
            // Like Efficiency, the backing field starts at 0 because it has no initializer, even
            // though 0 passes the range check below.
            get => _powerCoef;
            // The setter follows the same rule as Efficiency: it keeps a fraction from 0 to 1
            // inclusive and replaces anything else.
            set
            {
                // Both ends are inclusive, so a power factor of exactly 1 or exactly 0 is kept.
                // NaN passes through both comparisons and reaches the else branch.
                if (value > 1 || value < 0)
                {
                    // Out-of-range values on either side collapse to 1. For example, -0.8 and 1.2
                    // are both stored as 1, so a negative input does not become 0.
                    _powerCoef = 1;
                }
                else
                {
                    // Values from 0 to 1 are stored unchanged; for example, 0.85 reads back as
                    // 0.85.
                    _powerCoef = value;
                }
            }
        }

        /// <summary>
        /// Количество полюсов
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = PoleCount, DefaultValue = 3, Category = PltLoc.TechnicalCharacteristics)]
        public string DbPoleCountStr { get; set; } = string.Empty;

        /// <summary>
        /// Количество оборотов
        /// </summary>
        [PropertyOrder(205)]
        [DataFieldPrimitive(Text = НоминальнаяЧастотаВращения_Об_мин, DefaultValue = 0, Category = PltLoc.TechnicalCharacteristics)]
        public string NominalRotationFrequencyStr { get; set; } = string.Empty;

        /// <summary>
        /// Свойство определяющее степени защиты продукта от попадания влаги и посторонних предметов.
        /// </summary>
        [PropertyOrder(299)]
        [DataFieldParent(Text = DegreeOfProtection, Category = PltLoc.Characteristic, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter))]
        public SafeDegree SafeDegree { get; set; }

        /// <summary>
        /// Свойство определяющее степень эксплуатации продукта в различных климатических условиях.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = SafeDegreeIkName, Category = PltLoc.Characteristic, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter))]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// Свойство типа Enum (Да | Нет), определяющее взрывозащищенный ли продукт или нет.
        /// </summary>
        [PropertyOrder(301)]
        [DataFieldPrimitive(Name = "IsExplSafe", Text = WireCommonLocalizationDictionary.IsExplosionSafe, Category = PltLoc.Characteristic, DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [EvosProperty(typeof(EvosIsExplodeSafeLevelPropertySetter))]
        public EnvExplSafeBoolEnum IsExplosionSafe { get; set; }

        /// <summary>
        /// Свойство определяющее уровень взрывозащиты указанный в паспорте продукта (Ex).
        /// </summary>
        [PropertyOrder(302)]
        [DynamicPropertyFilter(typeof(WireCommon.CaeFider.Cases.PropertyVisible.PropertyVisible.IsExplosionSafe))]
        [DataFieldParent(Text = ExplosionProtectionLevel, Category = PltLoc.Characteristic, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosExplodeSafeLevelPropertySetter))]
        public ExplodeSafeLevel ExplodeLevel { get; set; }

        /// <summary>
        /// Свойство определяющее ссылку на климатическое исполнение продукта.
        /// </summary>
        [PropertyOrder(303)]
        [DataFieldParent(Text = ClimateMaking, Category = PltLoc.Characteristic, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter))]
        public ClimateTable Climate { get; set; }

        /// <summary>
        /// Максимальное сечение подключаемого проводника.
        /// </summary>
        [PropertyOrder(304)]
        [DataFieldPrimitive(Text = МаксимальноеСечениеПодключаемогоПроводника_Мм_2, Category = PltLoc.Characteristic)]
        [EvosProperty(typeof(EvosMaxCordSPropertySetter))]
        public double MaxSectionConductor { get; set; }

        /// <summary>
        /// Масса.
        /// </summary>
        [PropertyOrder(305)]
        [DataFieldPrimitive(Text = PltLoc.Mass, Category = PltLoc.Characteristic)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
        public string Mass { get; set; }

        #endregion Тех характеристики

        #region Массогабаритные характеристики

        /// <summary>
        /// Высота.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PltLoc.Height, Category = PltLoc.OverallDimensions)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
        public double DbHeight { get; set; }

        /// <summary>
        /// Ширина.
        /// </summary>
        [PropertyOrder(501)]
        [DataFieldPrimitive(Text = PltLoc.Width, Category = PltLoc.OverallDimensions)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
        public double DbWidth { get; set; }

        /// <summary>
        /// Длина или глубина.
        /// </summary>
        [PropertyOrder(502)]
        [DataFieldPrimitive(Text = PltLoc.LengthOrDepth, Category = PltLoc.OverallDimensions)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
        public double DbDepth { get; set; }

        /// <summary>
        /// Категория.
        /// </summary>
        string ICategoryProvider.Category
        {
            // This explicit interface implementation forwards to the public Category property.
            // Callers that use ICategoryProvider therefore get the current Siries value.
            get => Category;
            // The public Category setter has an empty body, so assigning through this interface is
            // accepted but leaves the object unchanged. Changing the category means setting
            // Siries.
            set => Category = value;
        }

        /// <summary>
        /// This private generic helper binds CategoryUtils.SetCategoryChangedValue to this
        /// instance, so a property setter only supplies its field reference and the new value. The
        /// Siries setter is the only caller shown.
        /// </summary>
        void SetCategoryChangedValue<T>(ref T valRef, T newValue) => CategoryUtils.SetCategoryChangedValue(
                        ref valRef,
                        newValue,
                        this);

        /// <summary>
        /// Категория.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter), false)]
        public override string Category
        {
            // Category is derived rather than stored: it always equals Siries. That includes
            // returning null while no series has been set, since _siries has no initializer.
            get => Siries;
            // The empty body discards any value assigned here, whichever caller assigns it.
            // Category changes only when Siries is changed through its own setter.
            set
            {
            }
        }

        #endregion Массогабаритные характеристики

        #region PropertyGrid

        /// <inheritdoc />
        Kit.ImageContainer.IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

        /// <inheritdoc />
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        ///     Вызов события <see cref="PropertyGridImageChanged" />
        /// </summary>
        private void InvokePropertyGridImageChanged()
        {
            // The null-conditional call raises the event only when at least one handler is
            // attached, so there is no NullReferenceException when there are none. The sender is
            // this object, and EventArgs.Empty carries no data, so handlers must read
            // PropertyGridImage themselves.
            PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Свойство определяющее код в классификаторе ГСЭСН.
        /// </summary>
        [PropertyOrder(500)]
        [DataFieldPrimitive(Text = PltLoc.ClassificatorGessn, Category = PltLoc.OtherInformation)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        #endregion PropertyGrid

        #region ИД

        /// <summary>
        /// Свойство определяющее id базы данных БО.
        /// </summary>
        [PropPageButton(Text = PltLoc.Db, Icon = Images.DbEditorSquareGrayImage, HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyAttribute(Text = PltLoc.Db, ReadOnly = false, Category = PltLoc.Commons, HasResetMenuItem = true)]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter))]
        public int DbId { get; set; }

        #endregion ИД
    }
}
