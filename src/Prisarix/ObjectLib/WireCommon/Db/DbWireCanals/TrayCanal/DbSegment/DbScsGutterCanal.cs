/*
 * Describes a cable gutter (tray) catalog item: packaging, type, cover, dimensions and a
 * permissible-load graph. Several numeric properties clamp on read or write, so non-positive input
 * falls back to 1 or to the full dimension. The load graph is stored as XML text in
 * GraphLoadingPrp and rebuilt as a new GraphItem on every read of MaxLoadingFunc. Category is
 * derived from GutterType and DbSeries.
 */
using System;
using System.Xml;

using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.GraphEditor;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.Localization;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.MeasureUnit;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.GraphEditor;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;

[DataType(
    Name = "ScsGutterCanal", 
    Text = WireCommonLocalizationDictionary.Лотки,
    Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки_СекцииПрямые)]
public sealed class DbScsGutterCanal : DbScsCanal, IBoxMeasureUnit, IDbUnitOfMeasureProvider
{
    #region Fields
    
    /// <summary>
    /// Starts at 1 so an unset count behaves like a single unit per box.
    /// </summary>
    private double _countPerBox = 1;
    
    #endregion
    
    #region Interface Implementations
    
    #region IBoxMeasureUnit
    
    public string MeasureUnits => DataBaseLocalizationDictionary.ShtPackPartererednyasRulon.GetLocalizedString<DataBaseLocalizationDictionary>();

    [EvosProperty(typeof(EvosProductMeasurementUnitPropertySetter), false)]
    public string EvosMeasurementUnit => DataBaseLocalizationDictionary.EvosShtPackPartererednyasRulon.GetLocalizedString<DataBaseLocalizationDictionary>();

    [PropertyOrder(109)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияВУпаковке, Category = PlatformLocalizationDictionary.Специфичные_после_упаковки, DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
    public ScsBoxMeasureUnit BoxMeasureUnit { get; set; }

    [PropertyOrder(110)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_М, Category = PlatformLocalizationDictionary.Специфичные_после_упаковки, DefaultValue = 1d)]
    [DynamicPropertyText(typeof(PropertyBuilder.CountPerBoxText))]
    public double CountPerBox
    {
        // Zero, negative and NaN input are all stored as 1, and the getter also maps any
        // non-positive stored value to 1; for example, setting -3 reads back as 1.
        get => _countPerBox is <= 0 ? 1 : _countPerBox;
        set => _countPerBox = value is > 0 ? value : 1;
    }
    
    /// <summary>
    /// In segments, the count is multiplied by the segment length: 4 segments of 3 m give 12 m. Any
    /// enum value other than these two throws.
    /// </summary>
    public double LengthInBox => BoxMeasureUnit switch
    {
        ScsBoxMeasureUnit.IN_METERS => CountPerBox,
        ScsBoxMeasureUnit.IN_SEGMENTS  => CountPerBox * SegLength,
        _ => throw new ArgumentOutOfRangeException()
    };

    #endregion
    
    #endregion

    #region Overrides

    #region Object

    public override string ToString() => DbName;

    #endregion

    #region DbObjectBase

    /// <summary>
    /// The reference is stored in a static property, so it is shared by every instance and the last
    /// call wins.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    public static IDbObject? EmptyObjRef { get; private set; }

    #endregion

    #endregion

    #region Properties

private ScsGutterType _gutterType;

[PropertyOrder(202)]
[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЛотка, Category = PlatformLocalizationDictionary.Тип, DefaultValue = ScsGutterType.UNKNOWN)]
[EvosProperty(typeof(EvosGutterTypePropertySetter), false)]
    public ScsGutterType GutterType
    {
        get => _gutterType;
        // The value goes through SetCategoryChangedValue rather than a plain assignment; Category
        // below is built from this value.
        set => SetCategoryChangedValue(ref _gutterType, value);
    }
    
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПоставляетсяСКрышкой, Category = PlatformLocalizationDictionary.Тип)]
    public bool IsCovered { get; set; }

    /// <summary>
    /// Builds a default load graph with localized axis names, a title formatted with DbName, and
    /// fixed colours, sizes and steps; interpolation is on and both axes start at zero.
    /// </summary>
    private GraphItem CreateNewLoadGraph()
    {
        var graphItem = new GraphItem
        {
            NameX = WireCommonLocalizationDictionary.L_М.GetLocalizedString<WireCommonLocalizationDictionary>(), 
            NameY = WireCommonLocalizationDictionary.Q_Кг_м.GetLocalizedString<WireCommonLocalizationDictionary>()
        };
        graphItem.Name = string.Format(WireCommonLocalizationDictionary.ГрафикДопустимыхНагрузок_0_.GetLocalizedString<WireCommonLocalizationDictionary>(), DbName);
        graphItem.ColorX = CwColors.Black;
        graphItem.ColorY = CwColors.Black;
        graphItem.GraphColor = CwColors.Blue;
        graphItem.PointColor = CwColors.Blue;
        graphItem.GridColor = CwColors.Black;
        graphItem.TextSizeAxis = 50;
        graphItem.StepX = 1;
        graphItem.StepY = 10;
        graphItem.TextSizeName = 60;
        graphItem.GraphLineThickness = 7;
        graphItem.PointThickness = 2;
        graphItem.ThicknessGrid = 1;
        graphItem.ThicknessX = 3;
        graphItem.ThicknessY = 3;
        graphItem.IsInterpolate = true;
        graphItem.FieldX = 10;
        graphItem.FieldY = 10;
        graphItem.XInZero = true;
        graphItem.YInZero = true;
        return graphItem;
    }

    /// <summary>
    /// Each read returns a new GraphItem, so changes made to the returned object do not reach
    /// GraphLoadingPrp unless the caller writes the XML back.
    /// </summary>
    public GraphItem MaxLoadingFunc
    {
        get
        {
            // An empty or null string means no graph has been saved, so the default graph is
            // returned.
            if (string.IsNullOrEmpty(GraphLoadingPrp))
            {
                return CreateNewLoadGraph();
            }

            // Any exception from parsing the XML or loading it into the graph is swallowed, and
            // the default graph is returned instead.
            try
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(GraphLoadingPrp);
                var serializer = new ItemSerializer();
                var graph = new GraphItem();
                serializer.Load(xmlDocument, graph);
                return graph;
            }
            catch (Exception)
            {
                return CreateNewLoadGraph();
            }
        }
    }

    [PropertyOrder(299)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ГрафикДопустимыхНагрузок, 
        EditorType = typeof(SelectObjectEditor<GraphPrpSelector<DbScsGutterCanal, DbFireSprinklerPropertyGraphIntensityProvider>>), 
        Category = PlatformLocalizationDictionary.Расширенные_настройки,
        TypeConverter = typeof(GraphPropertyConverter<DbGutterCanalGraphLoadingNameProvider>))]
    public string GraphLoadingPrp { get; set; } = string.Empty;

    [PropertyOrder(300)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Масса_Кг_м, Category = PlatformLocalizationDictionary.Расширенные_настройки)]
    public override string Mass { get; set; } = string.Empty;

    [PropertyOrder(401)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаЛотка_М, Category = PlatformLocalizationDictionary.Габаритно_весовые_параметры)]
    public override double SegLength
    {
        // Clamps the same way as CountPerBox: zero, negative or NaN becomes 1 m. This keeps
        // LengthInBox positive in segment mode.
        get => base.SegLength is <= 0 ? 1 : base.SegLength;
        set => base.SegLength = value > 0 ? value : 1;
    }

    [PropertyOrder(402)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысотаБорта_Мм, Category = PlatformLocalizationDictionary.Габаритно_весовые_параметры)]
    public double GutterHeight { get; set; }

    [PropertyOrder(403)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаЛотка_Мм, Category = PlatformLocalizationDictionary.Габаритно_весовые_параметры)]
    public double GutterDepth { get; set; }
    
    /// <summary>
    /// Width comes before height and is formatted with the current culture: a depth of 200 and a
    /// height of 50 give "200x50".
    /// </summary>
    [SpecField(Text = WireCommonLocalizationDictionary.ГабаритыКанала, Category = PlatformLocalizationDictionary.Специфичные_после_упаковки)]
    public override string? CanalSizeMarking=> $"{GutterDepth}x{GutterHeight}";

    private double _gutterUsefullHeight;
    
    [PropertyOrder(404)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПолезнаяВысота_Мм, Category = PlatformLocalizationDictionary.Габаритно_весовые_параметры)]
    public double GutterUsefullHeight
    {
        // The clamp is applied when the value is read, against the current GutterHeight, because
        // the setter stores the raw value. With a height of 50, a stored 40 reads 40, while a
        // stored 0 or 60 reads 50.
        get => _gutterUsefullHeight <= 0 || _gutterUsefullHeight >= GutterHeight
            ? GutterHeight
            : _gutterUsefullHeight;

        set => _gutterUsefullHeight = value;
    }
    
    private double _gutterUsefullDepth;
    
    [PropertyOrder(405)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ПолезнаяШирина_Мм, Category = PlatformLocalizationDictionary.Габаритно_весовые_параметры)]
    public double GutterUsefullDepth
    {
        // Same rule against GutterDepth: a stored value that is non-positive, or not less than the
        // width, reads as the full width.
        get => _gutterUsefullDepth <= 0 || _gutterUsefullDepth >= GutterDepth
            ? GutterDepth
            : _gutterUsefullDepth;

        set => _gutterUsefullDepth = value;
    }

    public override string Category
    {
        get
        {
            // The string value of the GutterType enum member is used; if it is empty, the
            // localized Общие text is used instead.
            var category = EnumManager.GetStringValue(typeof(ScsGutterType), GutterType);
            
            if (string.IsNullOrEmpty(category))
            {
                category = LocalizationManager.Localize(PlatformLocalizationDictionary.Общие);
            }
            
            // A backslash joins the type text and the series, so a type text "T" and series "S"
            // give "T\S".
            return category + "\\" + DbSeries;
        }
    }
    
    #endregion
}
