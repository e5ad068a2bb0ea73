/*
 * Defines two catalog records for tube canals: the tube itself and the fittings that join tubes.
 * Both are data types whose properties are laid out in the property grid by PropertyOrder and
 * DataFieldPrimitive attributes. Each class keeps its own static empty-object reference, which
 * SetEmptyObject fills and all instances of that class share. The tube works out a size marking
 * from its type and outer diameter. The fitting works out its Category path from its fitting type,
 * so the FittingType and DbOtherName setters go through SetCategoryChangedValue rather than a
 * plain field assignment.
 */
using System;
using System.ComponentModel;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Platform;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings
{
    /// <summary>
    /// Catalog record for one tube. Through IDbUnitOfMeasureProvider it also reports a unit of
    /// measure, which catalog code can read from MeasureUnits.
    /// </summary>
    [DataType(Name = "ScsPipe", Text = WireCommonLocalizationDictionary.Трубы, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Трубы, Icon = Images.connector)]
    public sealed class DbScsTubeCanal : DbScsCanal, IDbUnitOfMeasureProvider
	{

        #region Overrides of DbObjectType

        /// <summary>
        /// Uses the database name as the display text.
        /// </summary>
        public override string ToString()
        {
            return DbName;
        }

        #endregion

        #region Overrides of DbDataObject

        /// <summary>
        /// The reference goes into a static property, so it is shared by every DbScsTubeCanal
        /// instance and a later call replaces it for all of them.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        #endregion

        #region Implementation of IDbUnitOfMeasureProvider
        /// <summary>
        /// The unit text is one fixed localized string, the same for every tube, and it is looked
        /// up in the current language on each read.
        /// </summary>
        [EvosProperty(typeof(EvosProductMeasurementUnitPropertySetter))]
        public string MeasureUnits => DataBaseLocalizationDictionary.DB_TYPE_WORK.GetLocalizedString();

        #endregion

        /// <summary>
        /// Besides being a plain field, TubeType decides whether CanalSizeMarking is empty.
        /// </summary>
        [PropertyOrder(201)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипТрубы, Category = PlatformLocalizationDictionary.ClassParameters)]
        public TbTypeEnum TubeType { get; set; }


        [PropertyOrder(402)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВнутреннийДиаметр_Мм, Category = PlatformLocalizationDictionary.Sizes)]
        public double InternalDiameter { get; set; }

        [PropertyOrder(403)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВнешнийДиаметр_Мм, Category = PlatformLocalizationDictionary.Sizes)]
        public double ExternalDiameter { get; set; }
        /// <summary>
        /// The size marking shown for the canal is built only from TubeType and ExternalDiameter;
        /// InternalDiameter plays no part in it.
        /// </summary>
        [SpecField(Text = WireCommonLocalizationDictionary.ГабаритыКанала, Category = PlatformLocalizationDictionary.Dimensions)]
        public override string CanalSizeMarking
        {
            get
            {
                // Naked and Web tubes get an empty marking, so no size appears for them. Every
                // other type shows its outer diameter.
                if (TubeType == TbTypeEnum.Naked || TubeType == TbTypeEnum.Web) return "";
                // Interpolation formats the double with the current culture. For example, 25.4
                // becomes "25.4" or "25,4", and 20.0 becomes "20".
                return $"{ExternalDiameter}";
            }
        }

        /// <summary>
        /// Mass is kept as text and starts empty rather than null.
        /// </summary>
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Масса_Кг_м, Category = PlatformLocalizationDictionary.Weight)]
        public override string Mass { get; set; } = string.Empty;
    }

    /// <summary>
    /// Catalog record for one tube fitting. Which diameter fields it shows depends on FittingType,
    /// and its Category path starts with the fitting kind.
    /// </summary>
    [DataType(Name = "ScsTubeFitting", Text = WireCommonLocalizationDictionary.ConnectionElements, Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Трубы)]
    public sealed class DbScsTubeFitting : DbAcadDbData, IDbScsTubeFitting
    {

        /// <summary>
        /// The static reference is separate from the one in DbScsTubeCanal, and it is shared by all
        /// fittings.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }


        public override string ToString()
        {
            return DbName;
        }

        /// <summary>
        /// Each diameter field carries a visibility filter named for one fitting type: Diameter for
        /// an angle, the main and outgoing branch for a triple, and the first and second branch for
        /// a cross.
        /// </summary>
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbScsTubeFittingTypeIsAngle))]
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Диаметр_Мм, Category = PlatformLocalizationDictionary.Sizes)]
        public double Diameter { get; set; }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbScsTubeFittingTypeIsTriple))]
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрОсновнойВетки_Мм, Category = PlatformLocalizationDictionary.Sizes)]
        public double DiameterMainBranch { get; set; }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbScsTubeFittingTypeIsTriple))]
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрОтходящейВетки_Мм, Category = PlatformLocalizationDictionary.Sizes)]
        public double DiameterOutBranch { get; set; }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbScsTubeFittingTypeIsCross))]
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрПервойВетки_Мм, Category = PlatformLocalizationDictionary.Sizes)]
        public double Diameter1Branch { get; set; }

        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbScsTubeFittingTypeIsCross))]
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДиаметрВторойВетки_Мм, Category = PlatformLocalizationDictionary.Sizes)]
        public double Diameter2Branch { get; set; }

        /// <summary>
        /// Starts as ANGLE, the same value the DefaultValue on FittingType declares.
        /// </summary>
        private ScsTubeFittingTypeEnum _fittingType = ScsTubeFittingTypeEnum.ANGLE;

        /// <summary>
        /// Starts empty so that Category falls back to the localized default name for OTHER
        /// fittings.
        /// </summary>
        private string _dbOtherName = string.Empty;

        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента_, Category = PlatformLocalizationDictionary.ClassParameters, DefaultValue= ScsTubeFittingTypeEnum.ANGLE)]
        public ScsTubeFittingTypeEnum FittingType
        {
            get => _fittingType;
            // Category is derived from this value, so the setter goes through
            // SetCategoryChangedValue instead of assigning the field directly.
            set => SetCategoryChangedValue(ref _fittingType, value);

        }

        /// <summary>
        /// Shown only for OTHER fittings. There it supplies the user-typed kind name used at the
        /// front of Category.
        /// </summary>
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.DbScsTubeFittingTypeIsOther))]
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента_, Category = PlatformLocalizationDictionary.ClassParameters)]
        public string DbOtherName
        {
            get => _dbOtherName;
            set => SetCategoryChangedValue(ref _dbOtherName, value);
        }

        /// <summary>
        /// Prefixes the base category with the localized fitting kind. For example, an OTHER
        /// fitting with DbOtherName "Sleeve" and a base category "Tubes" yields "Sleeve\Tubes".
        /// </summary>
        public override string Category
        {
            get
            {
                string type;
                switch (FittingType)
                {
                    case ScsTubeFittingTypeEnum.ANGLE:
                        type = WireCommonLocalizationDictionary.Угол.GetLocalizedString();
                        break;
                    case ScsTubeFittingTypeEnum.TRIPLE:
                        type = WireCommonLocalizationDictionary.Т_переход.GetLocalizedString();
                        break;
                    case ScsTubeFittingTypeEnum.CROSS:
                        type = WireCommonLocalizationDictionary.X_переход.GetLocalizedString();
                        break;
                    case ScsTubeFittingTypeEnum.OTHER:
                        // For OTHER, a null or empty DbOtherName falls back to a localized default
                        // name. Otherwise the user text is used exactly as typed.
                        type = string.IsNullOrEmpty(DbOtherName) ? WireCommonLocalizationDictionary.Пользов_Тип.GetLocalizedString() : DbOtherName;
                        break;
                    default:
                        // Any enum value outside the four handled kinds throws
                        // NotImplementedException when Category is read.
                        throw new NotImplementedException();
                }

                // The escaped "\\" is a single backslash placed between the kind and the base
                // category.
                return type + "\\" + base.Category;
            }
        }

        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Metalware_EX_Weight, Category = PlatformLocalizationDictionary.ClassParameters)]
        public override string Mass { get; set; } = string.Empty;
    }
}
