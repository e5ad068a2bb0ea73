/*
 * Describes a power transformer as a database object that carries catalog designations, links to a
 * graphic and an image, rated electrical parameters, calculated resistances, operating conditions
 * and overall dimensions. Attributes on each property set its order, category, caption and
 * read-only state in the property grid, and the EvosProperty attributes tie properties to setters
 * used when the product is published. DbFullName, R1, X1 and Category are recomputed from other
 * properties on every read, and their setters ignore the value given. R0, X0 and Zr are stored as
 * entered and rounded when read. The Width, Height and Depth members of IObjectWithDimensions read
 * the stored dimensions, and ToString returns the full name.
 */
using System;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Descr = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Registers the class under the type name "ElTransformer" and names ElTransformerMenuProvider
    /// as the source of extra menu items.
    /// </summary>
    [DataType(Name = "ElTransformer",                                                             // имя типа объекта
              Text = ElsLocalizationDictionary.ТрансформаторыСиловые,                                  // текст
              Category = ElsLocalizationDictionary.Трансформаторы_РеакторыИУКРМ,
              MenuProvider = typeof(ElTransformerMenuProvider)                                    // класс, возвращающий список пунктов меню для дополнительных действий
              )]
    [EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<DbElTransformer>), null)]
    public sealed class DbElTransformer : DbObject,
                                          IPropertyGridImageProvider,
                                          IUrlProvider,
                                          IDbGraphicProvider,
                                          IObjectWithDimensions
    {
        /// <summary>
        /// Holds the value behind DbName, and DbFullName also tests it: while it is null or empty,
        /// the full name is empty.
        /// </summary>
        private string _dbName = string.Empty;  // новое обозначение имени (которое будет автоапдейтится в поле name)
        /// <summary>
        /// Holds the value behind DbSeries, which the Category property also returns.
        /// </summary>
        private string _dbSeries = string.Empty;    //  Серия трансформатора 

        /// <summary>
        /// Установить объект пустышку
        /// </summary>
        /// <param name="emptyObject"> Объект пустышка</param>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The reference is kept in a static property, so every instance of this type shares
            // it, and each call replaces the previous value.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Shared by all transformer objects and assigned only through SetEmptyObject.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }   // Объект пустышка

        #region Свойства

        [PropertyOrder(99), DataFieldPrimitive(Text = PlatformLocalizationDictionary.ПолноеНаименованиеТекст, Name = "NameFull", Main = true, Category = PlatformLocalizationDictionary.Обозначения, ReadOnly = true)]
        public string DbFullName
        {
            get
            {
                // With no name the result is empty, not a bare scheme in parentheses such as "
                // (…)".
                if (string.IsNullOrEmpty(_dbName))
                    return string.Empty;
                // Appends the text that EnumManager gives for the winding connection scheme in
                // parentheses, so a name "N" becomes "N (scheme text)".
                return $"{_dbName} ({EnumManager.GetStringValue(typeof(WendingConnectingScheme), ConnectingScheme)})";
            }
            // Assignments are discarded, because the full name always comes from the name and the
            // connection scheme.
            set { }
        }
        /// <summary> Наименование </summary>
        [PropertyOrder(100), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование, Name = "Name", Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
        public override string DbName
        {
            get
            {
                return _dbName;
            }
            set
            {
                // A plain field write, whereas DbSeries goes through SetCategoryChangedValue.
                _dbName = value;
            }
        }

        /// <summary> Описание </summary>
        [PropertyOrder(103), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание, Name = "Description", Category = PlatformLocalizationDictionary.Обозначения, EditorType = typeof(MultilineEditor), MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;

        /// <summary> Серия  </summary>
        [PropertyOrder(102), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Серия, Name = "Series", Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosProductSeriesPropertySetter))]
        public string DbSeries
        {
            get
            {
                return _dbSeries;
            }
            set
            {
                // The series is also returned as Category, so it is assigned through
                // SetCategoryChangedValue rather than by a direct field write.
                SetCategoryChangedValue(ref _dbSeries, value);
            }
        }

        /// <summary> Описание спецификации </summary>
        [PropertyOrder(104), DataFieldPrimitive(Text = PlatformLocalizationDictionary.ОписаниеСпецификации, Name = "SpecDescription", Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter))]
        public string DbSpecDescription { get; set; } = string.Empty;

        /// <summary> Код классификатора </summary>
        [PropertyOrder(500), DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодКлассификатора, Category = PlatformLocalizationDictionary.КодыКлассификаторов)]
        public string DbClassificatorCode { get; set; } = string.Empty;

        /// <summary> Кода (артикул) </summary>
        [PropertyOrder(106), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Код, Name = "Code", Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string DbCode { get; set; }
        
        /// <summary> Код ЕТМ </summary>
        [PropertyOrder(107), DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодETM, Category = PlatformLocalizationDictionary.Обозначения, Application = new [] { ApplicationTypeEnum.Electrica }, CadPlatform = CadPlatform.EvviVel)]
        public string EtmCode { get; set; }

        /// <summary> Производитель </summary>
        [PropertyOrder(108), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Производитель, Name = "Manufacturer", Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer { get; set; }

        /// <summary> Документ </summary>
        [PropertyOrder(105), DataFieldPrimitive(Text = PlatformLocalizationDictionary.НормативныйДокумент, Name = "DbDocument", Category = PlatformLocalizationDictionary.Обозначения)]
        [EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
        public string DbDocument { get; set; } = string.Empty;

        /// <summary> Url </summary>
        [PropertyOrder(109), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Url, Name = "Url", Category = PlatformLocalizationDictionary.Обозначения, Description = PlatformLocalizationDictionary.ДругоеОбозначениеПоспецификации, EditorType = typeof(UrlEditor))]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
        public string Url { get; set; }

        /// <summary>
        /// Связь с графическим представлением
        /// </summary>
        [PropertyOrder(110), DataFieldParent(Text = PlatformLocalizationDictionary.g_DbGraphicRef_Text, Category = PlatformLocalizationDictionary.Обозначения, HasResetMenuItem = true)]
        public DbGraphic DbGraphicRef { get; set; }

        /// <summary>
        /// Трехмерное графическое представление
        /// </summary>
        public IDbGraphic Db3dView => DbGraphicRef;

        /// <summary>
        /// Exposes DbWidth unchanged for IObjectWithDimensions.
        /// </summary>
        public double Width => DbWidth;

        /// <summary>
        /// Exposes DbHeight unchanged for IObjectWithDimensions.
        /// </summary>
        public double Height => DbHeight;

        /// <summary>
        /// Depth maps to DbDepth, which the grid shows with the Length caption.
        /// </summary>
        public double Depth => DbDepth;

        /// <summary> Рисунок </summary>
        [PropertyOrder(120), DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.Обозначения, MainImage = true, HasResetMenuItem = true), DataOldImageFieldName("DbImage")]
        public DbImages DbImageRef { get; set; }

        /// <summary>
        /// Номинальная мощность [кВ*А]
        /// </summary>
        [PropertyOrder(200), DataFieldPrimitive(Text = ElsLocalizationDictionary.НоминальнаяМощность_КВА, Category = PlatformLocalizationDictionary.Параметры)]
        public double DbPower { get; set; }

        /// <summary>
        /// Номинальное напряжение обмотки ВН [кВ]
        /// </summary>
        [PropertyOrder(201), DataFieldPrimitive(Text = ElsLocalizationDictionary.RatedVoltageOfHVWinding_kV, Category = PlatformLocalizationDictionary.Параметры)]
        public double DbHighVoltage { get; set; }

        /// <summary>
        /// Номинальное напряжение обмотки НН [кВ]
        /// </summary>
        [PropertyOrder(202), DataFieldPrimitive(Text = ElsLocalizationDictionary.RatedVoltageOfLVWinding_kV, Category = PlatformLocalizationDictionary.Параметры)]
        public double DbLowVoltage { get; set; }

        /// <summary>
        /// Схема соединения обмоток
        /// </summary>
        [PropertyOrder(203), DataFieldPrimitive(Text = ElsLocalizationDictionary.СхемаСоединенияОбмоток, Category = PlatformLocalizationDictionary.Параметры, DefaultValue = WendingConnectingScheme.DELTA)]
        public WendingConnectingScheme ConnectingScheme { get; set; }

        /// <summary>
        /// Потери холостого хода [кВт]
        /// </summary>
        [PropertyOrder(204), DataFieldPrimitive(Text = ElsLocalizationDictionary.ПотериХолостогоХода_КВт, Category = PlatformLocalizationDictionary.Параметры)]
        public double NoLoadLoss { get; set; }

        /// <summary>
        /// Потерии короткого замыкания [кВт]
        /// </summary>
        [PropertyOrder(205), DataFieldPrimitive(Text = ElsLocalizationDictionary.ПотериКороткогоЗамыкания_КВт, Category = PlatformLocalizationDictionary.Параметры)]
        public double KzLoss { get; set; }

        /// <summary>
        /// Напряжение короткого замыкания [%]
        /// </summary>
        [PropertyOrder(206), DataFieldPrimitive(Text = ElsLocalizationDictionary.НапряжениеКороткогоЗамыкания__, Category = PlatformLocalizationDictionary.Параметры)]
        public double KzPower { get; set; }

        /// <summary>
        /// Ток холостого хода [% from Rated current]
        /// </summary>
        [PropertyOrder(207), DataFieldPrimitive(Text = ElsLocalizationDictionary.ТокХолостогоХода__, Category = PlatformLocalizationDictionary.Параметры)]
        public double NoLoadCurrent { get; set; }

        /// <summary>
        /// Активное сопротивление прямой последовательности [МОм]
        /// </summary>
        [PropertyOrder(300), DataFieldPrimitive(Text = ElsLocalizationDictionary.R1_МОм, Name = "ActiveResistanceDirectSequence", Category = PlatformLocalizationDictionary.Расчетныепараметры, ReadOnly = true)]
        public double R1
        {
            get
            {
                // Numerator is short-circuit loss times the square of the low-voltage winding
                // voltage, scaled by 10^6. Example: KzLoss 12.2, DbLowVoltage 0.4 gives 12.2 ×
                // 0.16 × 10^6 = 1,952,000.
                double pk = KzLoss * DbLowVoltage * DbLowVoltage * Math.Pow(10, 6);                 // мкОм
                // Denominator is the square of rated power. Example: DbPower 1000 gives 1,000,000.
                double sn = DbPower * DbPower;                                                      // Ом

                // Zero power would divide by zero, so the result is 0. double.Epsilon is the
                // smallest positive double, so only an exact zero square takes this branch. A
                // negative power still passes, because its square is positive.
                if (Math.Abs(sn) < double.Epsilon)
                {
                    return 0;
                }

                // Continuing the example, 1,952,000 / 1,000,000 = 1.952, which rounds to 1.95.
                // Math.Round with a digit count rounds exact midpoints to the even digit.
                return Math.Round(pk / sn, 2);
            }
            // The value is always calculated, so assignments are ignored.
            set { }
        }
        /// <summary>
        /// Реактивное сопротивление прямой последовательности [мкОм]
        /// </summary>
        [PropertyOrder(301), DataFieldPrimitive(Text = ElsLocalizationDictionary.X1_МОм, Name = "ReactiveResistanceDirectSequence", Category = PlatformLocalizationDictionary.Расчетныепараметры, ReadOnly = true)]
        public double X1
        {
            get
            {
                // DbPower is a divisor in both lines below, so zero power returns 0. A negative
                // power is not caught here.
                if (Math.Abs(DbPower) < double.Epsilon)
                {
                    return 0;
                }

                // Takes the reactive part of the short-circuit voltage: 100 × KzLoss / DbPower is
                // the active part in percent. Example: KzPower 5.5, KzLoss 12.2, DbPower 1000
                // gives sqrt(30.25 − 1.22²) ≈ 5.363. If the active part is larger than KzPower,
                // the root of a negative number is NaN, and X1 becomes NaN.
                double z = Math.Sqrt(Math.Pow(KzPower, 2) - Math.Pow(100 * KzLoss / DbPower, 2));
                // Scale factor from the low-voltage winding voltage and rated power. Example: 0.4²
                // × 10^4 / 1000 = 1.6.
                double vk = Math.Pow(DbLowVoltage, 2) * Math.Pow(10, 4) / DbPower;
                // Continuing the example, 5.363 × 1.6 ≈ 8.58 after rounding to two decimals.
                return Math.Round(z * vk, 2);
            }
            // X1 is recomputed on every read, so an assigned value is dropped.
            set { }
        }

        /// <summary>
        /// Stores the entered value unrounded, so repeated reads and writes do not add rounding
        /// error; only the getter rounds.
        /// </summary>
        private double _r0;

        /// <summary>
        /// Активное сопротивления нулевой последовательности [мкОм]
        /// </summary>
        [PropertyOrder(302), DataFieldPrimitive(Text = ElsLocalizationDictionary.R0_МОм, Name = "ActiveResistanceNullSequence", Category = PlatformLocalizationDictionary.Расчетныепараметры)]
        public double R0
        {
            get
            {
                // Rounds to two decimals on read. Example: a stored 3.14159 is shown as 3.14.
                return Math.Round(_r0, 2);
            }
            set
            {
                _r0 = value;
            }
        }

        /// <summary>
        /// Stores the entered value unrounded; the getter rounds it to two decimals.
        /// </summary>
        private double _x0;

        /// <summary>
        /// Реактивное сопротивления нулевой последлвательности [мкОм]
        /// </summary>
        [PropertyOrder(303), DataFieldPrimitive(Text = ElsLocalizationDictionary.X0_МОм, Name = "ReactiveResistanceNullSequence", Category = PlatformLocalizationDictionary.Расчетныепараметры)]
        public double X0
        {
            get
            {
                return Math.Round(_x0, 2);
            }
            set
            {
                _x0 = value;
            }
        }

        /// <summary>
        /// Stores the entered value unrounded; the getter rounds it to two decimals, like R0 and
        /// X0.
        /// </summary>
        private double _zr;

        /// <summary>
        /// Полное сопротивление фазо-нулевой петли [мкОм]
        /// </summary>
        [PropertyOrder(304), DataFieldPrimitive(Text = ElsLocalizationDictionary.Z_3ПетлиФаза_ноль_МОм,
                                                Name = "FullResistance",
                                                Category = PlatformLocalizationDictionary.Расчетныепараметры,
                                                Description = ElsLocalizationDictionary._1_3CопротивленияПетлиФаза_ноль_МОм)]
        public double Zr
        {
            get
            {
                return Math.Round(_zr, 2);
            }
            set
            {
                _zr = value;
            }
        }

        /// <summary>
        /// Степень защиты IP 
        /// </summary>
        [PropertyOrder(399), DataFieldParent(Text = Descr.SafeDegree, Category = PlatformLocalizationDictionary.Условияэксплуатации, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosSafeDegreeIpPropertySetter))]
        public SafeDegree DbSafeDegree { get; set; }

        /// <summary>
        /// Степень защиты IK 
        /// </summary>
        [PropertyOrder(400), DataFieldPrimitive(Text = Descr.SafeDegreeIk, Category = PlatformLocalizationDictionary.Условияэксплуатации, AllowFilter = true, DefaultValue = "-", TypeConverter = typeof(SafeDegreeIkTypeValueListConverter))]
        [EvosProperty(typeof(EvosSafeDegreeIkPropertySetter))]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// Климатическое исполнение 
        /// </summary>
        [PropertyOrder(401), DataFieldParent(Text = Descr.ClimateTable, Category = PlatformLocalizationDictionary.Условияэксплуатации, HasResetMenuItem = true)]
        [EvosProperty(typeof(EvosClimateMakingPropertySetter))]
        public ClimateTable DbClimate { get; set; }

        /// <summary>
        /// Масса, кг
        /// </summary>
        [PropertyOrder(402), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Name = "Mass", Category = PlatformLocalizationDictionary.Условияэксплуатации)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
        public string Mass { get; set; }

        /// <summary>
        /// Высота, мм
        /// </summary>
        [PropertyOrder(500), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Габаритныеразмеры)]
        [EvosProperty(typeof(EvosDimensionsHeightPropertySetter))]
        public double DbHeight { get; set; }

        /// <summary>
        /// Ширина, мм
        /// </summary>
        [PropertyOrder(501), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Габаритныеразмеры)]
        [EvosProperty(typeof(EvosDimensionsWidthPropertySetter))]
        public double DbWidth { get; set; }

        /// <summary>
        /// Длина, мм
        /// </summary>
        [PropertyOrder(502), DataFieldPrimitive(Text = PlatformLocalizationDictionary.Length, Category = PlatformLocalizationDictionary.Габаритныеразмеры)]
        [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter))]
        public double DbDepth { get; set; }

        #endregion

        /// <summary>
        /// Implemented explicitly, so the image is reached only through the interface. It returns
        /// null when no image reference is set.
        /// </summary>
        IImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                return DbImageRef?.Image;
            }
        }

        /// <summary>
        /// Raised only through OnPropertyGridImageChanged; no member of this class calls that
        /// method itself.
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        public void OnPropertyGridImageChanged(EventArgs e)
        {
            // The null-conditional call makes raising the event with no subscribers do nothing.
            PropertyGridImageChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Returns the full name, so an object without a name prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return DbFullName;
        }

        /// <summary>
        /// Category mirrors DbSeries, and its setter discards input, so the category changes only
        /// when DbSeries is set.
        /// </summary>
        [EvosProperty(typeof(EvosCategoryPropertySetter))]
        public override string Category
        {
            get
            {
                return DbSeries;
            }
            set { }
        }
    }
}
