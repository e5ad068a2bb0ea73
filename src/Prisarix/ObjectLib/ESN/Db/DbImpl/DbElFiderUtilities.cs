/*
 * Holds a catalog data record whose fields are declared through DataField attributes and laid out
 * on a property page by PropertyOrder and the class-level CategoryOrders. Three identification
 * values, Purpose, FiderUtilityType and OtherType, live in backing fields and are written through
 * SetCategoryChangedValue. Category reads those same three values back to build its text, using
 * OtherType in place of the enum's string value when the type is UTIL_OTHER. The environment,
 * mounting and dimension values are plain auto-properties, many of them tagged with
 * DynamicPropertyFilter classes. SetEmptyObject stores one static reference that all instances
 * share.
 */
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;
using System.ComponentModel;
using Prisarix.Kit.Localization;
using static Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using Prisarix.ObjectLib.ESN.Db.Attributes;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// DataType registers the record under the name "ElFiderUtilities", and CategoryOrders pairs
    /// each group key with its rank, 1 through 4, for the property page.
    /// </summary>
    [DataType(Name = "ElFiderUtilities", Text = ElsLocalizationDictionary.Доп_ОборудованиеКА, Category = ElsLocalizationDictionary.КоммутационныеАппараты)]
    [CategoryOrders(CommonLocalizationDictionary.Идентификация, 1, CommonLocalizationDictionary.Электротехнические_параметры, 2, CommonLocalizationDictionary.Окружающая_среда, 3, KitLocalizationDictionary.ObjectСonstructionProperties, 4)]
    [Component]
    public sealed class DbElFiderUtilities : DbAcadDbData, IDbElFiderUtilities
    {
        #region Поля.
        /// <summary>
        /// Starts as an empty string rather than null, and the Purpose getter still maps a null
        /// value to empty.
        /// </summary>
        private string _purpose = string.Empty;
        /// <summary>
        /// Has no initializer, so a new instance holds the enum's zero value until the setter
        /// assigns one. The DefaultValue in the FiderUtilityType attribute is separate metadata.
        /// </summary>
        private ElFiderUtilityTypeEnum _fiderUtilityType;
        /// <summary>
        /// Category reads this text only while FiderUtilityType is UTIL_OTHER. In every other case
        /// the stored value is kept but ignored there.
        /// </summary>
        private string _otherType = string.Empty;
        #endregion

        #region Свойсва.

        /// <summary>
        /// Writes to a static property, so one reference is shared by every DbElFiderUtilities
        /// instance, and the last call replaces any earlier one.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Stays null until SetEmptyObject runs. The private setter means that, within this class,
        /// only SetEmptyObject writes it.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        /// <summary>
        /// "Категория". Категория и назначение. Например: "Защита асинхронных электродвигателей" или "Приводное"
        /// </summary>
        [DataFieldPrimitive(
            Text = CommonLocalizationDictionary.Категория,
            Category = CommonLocalizationDictionary.Идентификация,
            TypeConverter = typeof(DbCurrentFieldValueListConverter<string>),
            Description = ElsLocalizationDictionary.Категория_Назначение_Серия_КоличествоПолюсов_Раздел)]
        [PropertyOrder(101)]
        public string Purpose
        {
            get
            {
                // If the field holds null, readers get "" instead. Category and any other caller
                // of Purpose therefore never receive null from here.
                if (_purpose == null)
                {
                    return string.Empty;
                }
                return _purpose;
            }
            set
            {
                // The value is passed by ref to SetCategoryChangedValue rather than assigned
                // directly. FiderUtilityType and OtherType use the same helper, and these three
                // values are exactly the ones Category is built from.
                SetCategoryChangedValue(ref _purpose, value);
            }
        }
        /// <summary>
        /// Shares PropertyOrder 101 with Purpose. Its DefaultValue is declared in the attribute
        /// only, while the backing field itself has no initializer.
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = CommonLocalizationDictionary.ТипУстройства, Category = CommonLocalizationDictionary.Идентификация, DefaultValue = ElFiderUtilityTypeEnum.UTIL_HELP_CONTACT)]
        public ElFiderUtilityTypeEnum FiderUtilityType
        {
            get { return _fiderUtilityType; }
            set { SetCategoryChangedValue(ref _fiderUtilityType, value); }
        }
        /// <summary>
        /// Its value matters to Category only when FiderUtilityType equals UTIL_OTHER. For example,
        /// with type UTIL_OTHER and OtherType "X", Category combines Purpose with "X".
        /// </summary>
        [PropertyOrder(102)]
        [DynamicPropertyFilter(typeof(FiderUtiltyTypeOther))]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Польз_ТипУстройства, Category = CommonLocalizationDictionary.Идентификация)]
        public string OtherType
        {
            get { return _otherType; }
            set { SetCategoryChangedValue(ref _otherType, value); }
        }

        /// <summary>
        /// "Взрывозащищенность".
        /// </summary>
        [DataFieldParent(
            Text = DbEnvironmentLocalizationDictionary.Взрывозащищенность,
            Category = CommonLocalizationDictionary.Окружающая_среда,
            HasResetMenuItem = true)]
        [PropertyOrder(299)]
        public SafeDegree DbSafeDegree { get; set; }

        /// <summary>
        /// "Маркировка взрывозащиты".
        /// </summary>
        [DataFieldPrimitive(
            Text = DbEnvironmentLocalizationDictionary.Маркировка,
            Category = CommonLocalizationDictionary.Окружающая_среда,
            DefaultValue = "-",
            TypeConverter = typeof(SafeDegreeIkTypeValueListConverter),
            AllowFilter = true)]
        [PropertyOrder(300)]
        public string SafeDegreeIk { get; set; }

        /// <summary>
        /// "Взрывозащищенное оборудование".
        /// </summary>
        [DataFieldPrimitive(
            Text = DbEnvironmentLocalizationDictionary.ВзрывозащищенноеОборудование,
            Category = CommonLocalizationDictionary.Окружающая_среда,
            DefaultValue = EnvExplSafeBoolEnum.EXPL_SAFE_NO)]
        [PropertyOrder(301)]
        public EnvExplSafeBoolEnum IsExplSafe { get; set; }


        /// <summary>
        /// "Климатические подверсий". Климатическое исолнение по...(Например: УХЛ3.2).
        /// </summary>
        [DataFieldParent(
            Text = DbEnvironmentLocalizationDictionary.КлиматическоеИсполнение,
            Category = CommonLocalizationDictionary.Окружающая_среда,
            HasResetMenuItem = true)]
        [PropertyOrder(302)]
        public ClimateTable DbClimate { get; set; }

        /// <summary>
        /// "Масса".
        /// </summary>
        [DataFieldPrimitive(
            Text = DbEnvironmentLocalizationDictionary.Масса,
            Category = CommonLocalizationDictionary.Окружающая_среда)]
        [PropertyOrder(303)]
        public override string Mass { get; set; } = string.Empty;

        #region Монтаж.

        /// <summary>
        /// For InstallationType, MountType, RailMountTypeFlagged and DimensionType, the C#
        /// initializer equals the DefaultValue given in the attribute. A newly constructed object
        /// and the declared default therefore agree.
        /// </summary>
        [DataFieldPrimitive(Text = DrawableLocalizationDictionary.Монтаж,
            Category = KitLocalizationDictionary.ObjectСonstructionProperties, DefaultValue = ElInstallationType.InsideShell)]
        [PropertyOrder(400)]
        public ElInstallationType InstallationType { get; set; } = ElInstallationType.InsideShell;
        /// <summary>
        /// MountType is declared in the same construction group as InstallationType. It carries its
        /// own DynamicPropertyFilter class, which DbIsModule, DimensionType and Depth reuse.
        /// </summary>
        [DataFieldPrimitive(Text = DbEnvironmentLocalizationDictionary.ТипМонтажа, Category = KitLocalizationDictionary.ObjectСonstructionProperties, DefaultValue = ElControlRegisterDeviceMountType.MOUNT_RAIL)]
        [PropertyOrder(500)]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        public ElControlRegisterDeviceMountType MountType { get; set; } = ElControlRegisterDeviceMountType.MOUNT_RAIL;
        /// <summary>
        /// DataOldMountRailField carries the name "RailMountType" alongside this property's own
        /// name. The Editor attribute assigns FlagedEnumEditor, a WPF FrameworkElement editor, for
        /// this enum value.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ТипМонтажнойРейки, Category = KitLocalizationDictionary.ObjectСonstructionProperties, DefaultValue = ElMountRailType.SIZE_27X15)]
        [DataOldMountRailField("RailMountType")]
        [PropertyOrder(501)]
        [DynamicPropertyFilter(typeof(MountTypeIsRailInstalledInsideShell))]
        [Editor(typeof(FlagedEnumEditor), typeof(System.Windows.FrameworkElement))]
        public ElMountRailType RailMountTypeFlagged { get; set; } = ElMountRailType.SIZE_27X15;
        /// <summary>
        /// DbIsModule and DbModuleCount sit in the Габариты group at orders 200–201, ahead of the
        /// dimension blocks. They use different filter classes.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.Модульный, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(200)]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        public bool DbIsModule { get; set; }
        /// <summary>
        /// Declared as double, so fractional counts are stored as given. Nothing in the shown code
        /// rounds them or checks their range.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.КоличествоМодулей18мм_Шт, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(201)]
        [DynamicPropertyFilter(typeof(DbIsModuleAndInstallationTypeInsideShell))]
        public double DbModuleCount { set; get; }
        /// <summary>
        /// This is the first of three dimension blocks: body, facade and inner. Each block opens
        /// with an ElDimensionType selector that defaults to Parallelepiped, then holds
        /// height/width, diameter and depth values. In every block, depth uses the same filter
        /// class as its selector, while height/width and diameter each use a different one.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГабаритныйТип, Category = CommonLocalizationDictionary.Габариты, DefaultValue = ElDimensionType.Parallelepiped)]
        [PropertyOrder(502)]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        public ElDimensionType DimensionType { get; set; } = ElDimensionType.Parallelepiped;
        /// <summary>
        /// Name = nameof(Height) ties the stored field name to the property name. Renaming the
        /// property therefore also renames the stored field, and the same holds for every dimension
        /// property that sets Name this way.
        /// </summary>
        [DataFieldPrimitive(Name = nameof(Height), Text = CommonLocalizationDictionary.Высота, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(503)]
        [DynamicPropertyFilter(typeof(DimensionTypeParallepipedInsideShell))]
        public double Height { get; set; }
        [DataFieldPrimitive(Name = nameof(Width), Text = CommonLocalizationDictionary.Ширина, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(504)]
        [DynamicPropertyFilter(typeof(DimensionTypeParallepipedInsideShell))]
        public double Width { get; set; }
        /// <summary>
        /// Diameter uses its own filter class, separate from the one shared by Height and Width. It
        /// sits at order 505, between the width and depth entries.
        /// </summary>
        [DataFieldPrimitive(Name = nameof(Diameter), Text = CommonDiameter, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(505)]
        [DynamicPropertyFilter(typeof(DimensionTypeCylinderInsideShell))]
        public double Diameter { get; set; }
        [DataFieldPrimitive(Name = nameof(Depth), Text = CommonLocalizationDictionary.Глубина, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(506)]
        [DynamicPropertyFilter(typeof(InstallationTypeInsideShell))]
        public double Depth { get; set; }

        /// <summary>
        /// The facade block uses orders 507–511. Its selector and FacadeDepth share one filter
        /// class, while the height/width pair and the diameter each use a different one.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГабаритныйТипФасаднойЧасти, Category = CommonLocalizationDictionary.Габариты, DefaultValue = ElDimensionType.Parallelepiped)]
        [PropertyOrder(507)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        public ElDimensionType FacadeDimensionType { get; set; } = ElDimensionType.Parallelepiped;
        [DataFieldPrimitive(Name = nameof(FacadeHeight), Text = ElsLocalizationDictionary.ВысотаФасаднойЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(508)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacadeDimensionTypeParallepiped))]
        public double FacadeHeight { get; set; }
        [DataFieldPrimitive(Name = nameof(FacadeWidth), Text = ElsLocalizationDictionary.ШиринаФасаднойЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(509)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacadeDimensionTypeParallepiped))]
        public double FacadeWidth { get; set; }
        [DataFieldPrimitive(Name = nameof(FacadeDiameter), Text = ElsLocalizationDictionary.ДиаметрФасаднойЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(510)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacadeDimensionTypeCylinder))]
        public double FacadeDiameter { get; set; }
        [DataFieldPrimitive(Name = nameof(FacadeDepth), Text = ElsLocalizationDictionary.ГлубинаФасаднойЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(511)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        public double FacadeDepth { get; set; }

        /// <summary>
        /// The inner block uses orders 512–516. Its selector and InnerDepth use the same filter
        /// class as the facade selector and FacadeDepth.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ГабаритныйТипВнутреннейЧасти, Category = CommonLocalizationDictionary.Габариты, DefaultValue = ElDimensionType.Parallelepiped)]
        [PropertyOrder(512)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        public ElDimensionType InnerDimensionType { get; set; } = ElDimensionType.Parallelepiped;
        [DataFieldPrimitive(Name = nameof(InnerHeight), Text = ElsLocalizationDictionary.ВысотаВнутреннейЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(513)]
        [DynamicPropertyFilter(typeof(InnerDimensionTypeParallepipedInstalledToFacade))]
        public double InnerHeight { get; set; }
        [DataFieldPrimitive(Name = nameof(InnerWidth), Text = ElsLocalizationDictionary.ШиринаВнутреннейЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(514)]
        [DynamicPropertyFilter(typeof(InnerDimensionTypeParallepipedInstalledToFacade))]
        public double InnerWidth { get; set; }
        [DataFieldPrimitive(Name = nameof(InnerDiameter), Text = ElsLocalizationDictionary.ДиаметрВнутреннейЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(515)]
        [DynamicPropertyFilter(typeof(InnerDimensionTypeCylinderInstalledToFacade))]
        public double InnerDiameter { get; set; }
        [DataFieldPrimitive(Name = nameof(InnerDepth), Text = ElsLocalizationDictionary.ГлубинаВнутреннейЧасти_Мм, Category = CommonLocalizationDictionary.Габариты)]
        [PropertyOrder(516)]
        [DynamicPropertyFilter(typeof(InstallationTypeToFacade))]
        public double InnerDepth { get; set; }
        #endregion
        #region Переопределенные методы.
        /// <summary>
        /// Category is recomputed on every read and nothing is cached. It passes three parts to
        /// CombineCategory: Purpose, the type text and base.Category. The type text is OtherType
        /// when FiderUtilityType is UTIL_OTHER, and otherwise the string from
        /// EnumManager.GetStringValue for the enum value. For example, with type UTIL_OTHER and
        /// OtherType "X" the parts are (Purpose, "X", base.Category). With any other type,
        /// OtherType is ignored even if it is filled in.
        /// </summary>
        public override string Category => StringUtils.CombineCategory(Purpose, FiderUtilityType == ElFiderUtilityTypeEnum.UTIL_OTHER ? OtherType : EnumManager.GetStringValue(typeof(ElFiderUtilityTypeEnum), FiderUtilityType), base.Category);

        #endregion
        #endregion
    }
}
