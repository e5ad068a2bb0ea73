/*
 * Describes one connection fitting of a cable canal system as a data record: its type, an optional
 * custom type name, its mass and dimensions, and the series field used for library search.
 * FittingType decides which dimension fields the dynamic property filters show, and which
 * sub-category the Category getter appends. FittingType and DbOtherName are both written through
 * SetCategoryChangedValue, because Category is derived from them. The empty-object reference set
 * through SetEmptyObject is static, so every instance shares it.
 */
using System.ComponentModel;
using JetBrains.Annotations;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.WireCommon.Canals.CableCanal.JointUnits.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;

/// <summary>
/// Соединительный элемент
/// </summary>
[DataType(
    Name = "ScsCableFitting",
    Text = WireCommonLocalizationDictionary.ConnectionElements,
    Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Короба)]
public sealed class DbScsCableFitting : DbAcadDbData, IDbScsCableFitting
{
    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // Stores into a static property, so each call replaces the reference seen by all instances
        // of this type, not only by this one.
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Shared empty-object reference; it stays null until SetEmptyObject has been called on some
    /// instance.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    #region Параметры cтроки поиска в библиотеке

    /// <summary>
    /// Серия
    /// </summary>
    [PropertyOrder(101)]
    [Property(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = PlatformLocalizationDictionary.OtherCategory)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Series,
        Name = "Series",
        Category = PlatformLocalizationDictionary.OtherCategory,
        TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
    [DataOldPrimitiveTableFieldName("PrevDbSeries", "CurrentDbSeries", "DbSeries")]
    public override string DbSeries
    {
        // Forwards to the base property unchanged; the override exists so that the search and data
        // field attributes above apply to the series.
        get => base.DbSeries;
        set => base.DbSeries = value;
    }
    #endregion Параметры cтроки поиска в библиотеке

    /// <summary>
    /// Тип элемента
    /// </summary>
    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента_, Category = PlatformLocalizationDictionary.NameConstant, DefaultValue = ScsCableFittingTypeEnum.INSIDE_ANGLE)]
    public ScsCableFittingTypeEnum FittingType
    {
        get => _fittingType;
        // Uses SetCategoryChangedValue rather than a plain assignment because the Category getter
        // depends on this value.
        set => SetCategoryChangedValue(ref _fittingType, value);
    }

    /// <summary>
    /// The filter type decides when this field is visible; Category uses this text only when
    /// FittingType is OTHER and the text is not null or empty.
    /// </summary>
    [DynamicPropertyFilter(typeof(FittingTypeIsOther))]
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента_, Category = PlatformLocalizationDictionary.NameConstant)]
    public string DbOtherName
    {
        get => _dbOtherName;
        // Same reason as FittingType: a change here alters the OTHER branch of Category.
        set => SetCategoryChangedValue(ref _dbOtherName, value);
    }
    /// <summary>
    /// Kept equal to the DefaultValue given in the FittingType attribute, so that both name the
    /// same starting type.
    /// </summary>
    private ScsCableFittingTypeEnum _fittingType = ScsCableFittingTypeEnum.INSIDE_ANGLE;
    /// <summary>
    /// Starts empty, so an OTHER fitting with no name falls back to the localized user-type label
    /// in Category.
    /// </summary>
    private string _dbOtherName = string.Empty;

    /// <summary>
    /// Масса единицы, кг
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.NameConstant)]
    public override string Mass { get; set; } = string.Empty;

    /// <summary>
    /// Ширина, мм
    /// </summary>
    [DynamicPropertyFilter(typeof(FittingTypeIsAngleOrCorkOrJoint))]
    [PropertyOrder(203)]
    [DataFieldPrimitive(Name = "Height", Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Dimension)]
    public double Width { get; set; }

    /// <summary>
    /// Глубина, мм
    /// </summary>
    [DynamicPropertyFilter(typeof(FittingTypeIsAngleOrCorkOrJoint))]
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.Dimension)]
    public double Depth { get; set; }

    /// <summary>
    /// Ширина основной ветки, мм
    /// </summary>
    [DynamicPropertyFilter(typeof(FittingTypeIsTriple))]
    [PropertyOrder(300)]
    [DataFieldPrimitive(Name = "HeightMainBranch", Text = PlatformLocalizationDictionary.Width, Category = WireCommonLocalizationDictionary.ГабаритыОсновнойВетки)]
    public double WidthMainBranch { get; set; }

    /// <summary>
    /// Глубина основной ветки, мм
    /// </summary>
    [DynamicPropertyFilter(typeof(FittingTypeIsTriple))]
    [PropertyOrder(301)]
    [DataFieldPrimitive(Name = "WidthMainBranch", Text = PlatformLocalizationDictionary.Depth, Category = WireCommonLocalizationDictionary.ГабаритыОсновнойВетки)]
    public double DepthMainBranch { get; set; }

    /// <summary>
    /// Ширина отходящей ветки, мм
    /// </summary>
    [DynamicPropertyFilter(typeof(FittingTypeIsTriple))]
    [PropertyOrder(400)]
    [DataFieldPrimitive(Name = "HeightOutBranch", Text = PlatformLocalizationDictionary.Width, Category = WireCommonLocalizationDictionary.ГабаритыОтходящейВетки)]
    public double WidthOutBranch { get; set; }

    /// <summary>
    /// Глубина отходящей ветки, мм
    /// </summary>
    [DynamicPropertyFilter(typeof(FittingTypeIsTriple))]
    [PropertyOrder(400)]
    [DataFieldPrimitive(Name = "WidthOutBranch", Text = PlatformLocalizationDictionary.Depth, Category = WireCommonLocalizationDictionary.ГабаритыОтходящейВетки)]
    public double DepthOutBranch { get; set; }

    public override string ToString()
    {
        // Display text is the record name alone, without the type or the dimensions.
        return DbName;
    }

    [NotNull]
    public override string Category
    {
        get
        {
            // The backslash separates the base category from a sub-category chosen by FittingType;
            // a value with no case below leaves the result ending in the backslash.
            string category = base.Category + "\\";

            switch (FittingType)
            {
                case ScsCableFittingTypeEnum.INSIDE_ANGLE:
                    category += WireCommonLocalizationDictionary.УголВнутренний.GetLocalizedString();
                    break;

                case ScsCableFittingTypeEnum.OUTSIDE_ANGLE:
                    category += WireCommonLocalizationDictionary.УголВнешний.GetLocalizedString();
                    break;

                case ScsCableFittingTypeEnum.PLAIN_ANGLE:
                    category += WireCommonLocalizationDictionary.УголПлоский.GetLocalizedString();
                    break;

                case ScsCableFittingTypeEnum.TRIPLE:
                    category += WireCommonLocalizationDictionary.Т_переход.GetLocalizedString();
                    break;

                case ScsCableFittingTypeEnum.CORK:
                    category += WireCommonLocalizationDictionary.Cork.Localize();
                    break;

                case ScsCableFittingTypeEnum.OTHER:
                    // A null or empty custom name uses the generic user-type label; otherwise the
                    // text is appended as is, so a base of A and a name of X give A\X.
                    if (string.IsNullOrEmpty(DbOtherName))
                    {
                        category += WireCommonLocalizationDictionary.Пользов_Тип.GetLocalizedString();
                    }
                    else
                    {
                        category += DbOtherName;
                    }
                    break;

                case ScsCableFittingTypeEnum.JOINT:
                    category += WireCommonLocalizationDictionary.Joint.Localize();
                    break;

            }

            return category;
        }
    }
}
