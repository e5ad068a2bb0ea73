/*
 * Catalog record for a tray cover: it holds pack data, width and length, and reports metres as its
 * unit in the specification. CountPerBox and CoverLength both read as 1 when non-positive.
 * LengthInBox multiplies them in segment mode, so it stays positive whatever was stored.
 * BoxMeasureUnit picks which of the two formulas LengthInBox uses. The empty-object reference is
 * static, so setting it through any one instance changes it for every cover record.
 */
using System;

using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.DbObjects;
using Prisarix.Data.Localization;
using Prisarix.ObjectLib.WireCommon.Canals.PropertyBuilder;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.MeasureUnit;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;

/// <summary>
/// Catalog record for a tray cover. It is counted in metres in the specification.
/// </summary>
[DataType(
    Text = WireCommonLocalizationDictionary.Крышки, 
    Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки_СекцииПрямые)]
public sealed class DbScsGutterCover : DbAcadDbData, ISpecEquipCountProvider, IBoxMeasureUnit, IDbUnitOfMeasureProvider
{
    #region Fields
    
    /// <summary>
    /// Starts at 1, so a new record has a positive pack quantity before the setter has ever run.
    /// </summary>
    private double _countPerBox = 1;
    
    #endregion
    
    #region Interface Implementations
    
    #region IBoxMeasureUnit
    
    /// <summary>
    /// The same localized metre text is also returned as CountType, so the pack unit and the
    /// specification count unit always match.
    /// </summary>
    [EvosProperty(typeof(EvosProductMeasurementUnitPropertySetter), false)]
    public string MeasureUnits => WireCommonLocalizationDictionary.М_.GetLocalizedString<WireCommonLocalizationDictionary>();
    
    /// <summary>
    /// Chooses the LengthInBox branch: IN_METERS makes CountPerBox itself the metres per pack.
    /// </summary>
    [PropertyOrder(109)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ЕдиницаИзмеренияВУпаковке, Category = PlatformLocalizationDictionary.Специфичные_после_упаковки, DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
    public ScsBoxMeasureUnit BoxMeasureUnit { get; set; }

    /// <summary>
    /// The DynamicPropertyText attribute lets the shown label depend on the record rather than
    /// being fixed.
    /// </summary>
    [PropertyOrder(110)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Кол_воВУпаковке_М, Category = PlatformLocalizationDictionary.Специфичные_после_упаковки, DefaultValue = 1d)]
    [DynamicPropertyText(typeof(PropertyBuilder.CountPerBoxText))]
    public double CountPerBox
    {
        // Non-positive values read as 1, just as for trays.
        get => _countPerBox is <= 0 ? 1 : _countPerBox;
        // For example 0 is stored as 1, while the getter check still guards the initial field
        // value.
        set => _countPerBox = value is > 0 ? value : 1;
    }
    
    /// <summary>
    /// Metres per pack. For segments, 5 covers of 2 m give 10 m. Any other unit value throws.
    /// </summary>
    public double LengthInBox => BoxMeasureUnit switch
    {
        ScsBoxMeasureUnit.IN_METERS => CountPerBox,
        ScsBoxMeasureUnit.IN_SEGMENTS  => CountPerBox * CoverLength,
        _ => throw new ArgumentOutOfRangeException()
    };

    #endregion

    #region ISpecEquipCountProvider

    /// <summary>
    /// Explicit implementation, so CountType is reachable only through the ISpecEquipCountProvider
    /// interface.
    /// </summary>
    string? ISpecEquipCountProvider.CountType => WireCommonLocalizationDictionary.М_.GetLocalizedString<WireCommonLocalizationDictionary>();

    #endregion

    #endregion
    
    #region Overrides
    
    #region Object

    public override string ToString() => DbName;

    #endregion
    
    #region DbObjectBase

    /// <summary>
    /// Writes the static EmptyObjRef, so the last call on any instance wins for all covers.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject) => EmptyObjRef = emptyObject;

    /// <summary>
    /// Shared by all cover records; set through SetEmptyObject.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    #endregion

    #endregion

    #region Properties

    /// <summary>
    /// Stored as a free-form string without parsing, empty rather than null by default.
    /// </summary>
    [PropertyOrder(300)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Масса_Кг_м, Category = PlatformLocalizationDictionary.Расширенные_настройки)]
    public override string Mass { get; set; } = string.Empty;

    /// <summary>
    /// Ширина.
    /// </summary>
    [PropertyOrder(401)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ШиринаКрышки_Мм, Category = PlatformLocalizationDictionary.Габаритно_весовые_параметры)]
    public double CoverWidth { get; set; }
    
    /// <summary>
    /// Starts at 1, so a new cover counts as 1 m in LengthInBox.
    /// </summary>
    private double _coverLength = 1;
    
    [PropertyOrder(402)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаКрышки_М, Category = PlatformLocalizationDictionary.Габаритно_весовые_параметры)]
    public double CoverLength
    {
        // Unlike CountPerBox, the setter stores any value, so a non-positive length is kept but
        // read back as 1 m.
        get => _coverLength <= 0
            ? 1
            : _coverLength;

        // For example -2 is stored as is, and then 5 per box in segments gives a LengthInBox of 5.
        set => _coverLength = value;
    }

    #endregion
}
