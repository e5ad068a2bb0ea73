/*
 * Describes an obsolete, hidden data type for the old-format control cable mark. It holds the mark
 * name, comments, voltage, allowed temperature range, conductor and insulation materials, shell
 * type and armour type. Category is not stored: it is built on each read from the conductor
 * material name and the insulation material name, with a localized "not specified" text for a
 * missing material, and the setter drops any input. Both material setters go through
 * CategoryUtils.SetCategoryChangedValue. MarkNameMain is a read-only mirror of MarkName; it is the
 * main displayed field and the key the converter in this document uses to match marks.
 */
using System;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWiresControl;

/// <summary>
/// Контрольная марка кабеля
/// </summary>
[DataType(Text = WireCommonLocalizationDictionary.МаркиКонтрольныхКабелейИПроводов,
Name = "ElControlWireMark",
Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция,
Visible = false)]
[Obsolete]
sealed class ElControlWireMark : CategoryUtilsProviderBase, IDbIdProvider, ICategoryProvider, INotifyPropertyChanged, INotSpecExtraEquipment
{
    /// <summary>
    /// This explicit interface implementation forwards to the public Category, so setting through
    /// the interface is also ignored.
    /// </summary>
    string ICategoryProvider.Category
    {
        get { return Category; }
        set { Category = value; }
    }

    /// <summary>
    /// Both material setters share this helper, so each material change follows the same
    /// category-change path.
    /// </summary>
    void SetCategoryChangedValue<T>(ref T valRef, T newValue)
    {
        // Passes the field by reference together with this instance, so CategoryUtils both stores
        // the new value and knows which object's category changed; the false flag is passed
        // through unchanged.
        CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this, false);
    }

    /// <inheritdoc />
    public override string Category
    {
        // Example: conductor material "Cu" with no insulation material gives CombineCategory("Cu",
        // localized "not specified"). The value is recomputed on every read, so it always matches
        // the current materials.
        get => StringUtils.CombineCategory(Material != null ? Material.CondMatName : WireCommonLocalizationDictionary.НеУказан.GetLocalizedString(),
                                           IsolationMaterial != null ? IsolationMaterial.MaterialName : WireCommonLocalizationDictionary.НеУказан.GetLocalizedString());
        // Assigned values are dropped, so the category can only change through the two material
        // properties.
        set { }
    }


    /// <summary>
    /// Имя марки
    /// </summary>
    [PropertyOrder(99)]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.ИмяМарки,
        Main = true, Category = PlatformLocalizationDictionary.Обозначение, ReadOnly = true)]
    public string MarkNameMain
    {
        // Mirrors MarkName. The empty setter discards edits to this main field, so renaming must
        // go through MarkName.
        get => MarkName;
        set { }
    }


    /// <summary>
    /// Максимально ипустимая температура среды
    /// </summary>
    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ВысшаяДопуст_Темп_ОкружающейСреды__С,
                        Description = WireCommonLocalizationDictionary.ВысшаяДопустимаяТемператураОкружающейСреды__С,
                        Name = "higherPermTemp",
                        Category = PlatformLocalizationDictionary.Тепловые)]
    public double HigherPermTemp { get; set; }


    /// <summary>
    /// Минимально ипустимая температура среды
    /// </summary>
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.НизшаяДопуст_Темп_ОкружающейСреды__С,
                        Description = WireCommonLocalizationDictionary.НизшаяДопустимаяТемператураОкружающейСреды__С,
                        Name = "lowerPermTemp",
                        Category = PlatformLocalizationDictionary.Тепловые)]
    public double LowerPermTemp { get; set; }


    /// <summary>
    /// Материал изоляции
    /// </summary>
    [PropertyOrder(300)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.МатериалИзоляции,
        Name = "isolationMaterialId",
        Category = PlatformLocalizationDictionary.Конструкция)]
    public ElWireIsolationMaterial IsolationMaterial
    {
        get => _isolationMaterial;
        // Uses the helper instead of a plain assignment so that changing the insulation material
        // runs the category-change path.
        set => SetCategoryChangedValue(ref _isolationMaterial, value);
    }
    /// <summary>
    /// Null here makes Category use the "not specified" text for the insulation part.
    /// </summary>
    private ElWireIsolationMaterial _isolationMaterial;


    /// <summary>
    /// Материал проводника
    /// </summary>
    [PropertyOrder(301)]
    [DataFieldParent(Text = WireCommonLocalizationDictionary.МатериалЖил,
        Category = PlatformLocalizationDictionary.Конструкция,
        Name = "materialId")]
    public ElWireConductMaterial Material
    {
        get => _material;
        // Same path as the insulation material; a null conductor material gives "not specified" in
        // the first part of Category.
        set => SetCategoryChangedValue(ref _material, value);
    }
    private ElWireConductMaterial _material;


    /// <summary>
    /// Тип оболочки
    /// </summary>
    [PropertyOrder(302)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипОболочки,
        Category = PlatformLocalizationDictionary.Конструкция,
        Name = "WireShellFire",
        DefaultValue = ElWireShellFireEnum.FIRE_SAFE_BUNCH)]
    public ElWireShellFireEnum WireShellFire { get; set; }


    /// <summary>
    /// Код
    /// </summary>
    [PropertyOrder(306)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.КодМатериала,
        Category = PlatformLocalizationDictionary.Конструкция)]
    public string Code { get; set; }


    public override string ToString()
    {
        // MarkName starts as an empty string, so this returns an empty string unless MarkName is
        // set to null.
        return MarkNameMain;
    }

    /// <summary>
    /// Plain storage for IDbIdProvider, 0 until assigned.
    /// </summary>
    public int DbId { get; set; }

    #region old properties

    /// <summary>
    /// Имя
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbName,
                        Name = "markName",
                        Category = PlatformLocalizationDictionary.Обозначение)]
    public string MarkName { get; set; } = string.Empty;


    /// <summary>
    /// Описание
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание,
        Name = "сomment",
        Category = PlatformLocalizationDictionary.Обозначение,
        EditorType = typeof(MultilineEditor),
                        MaxLength = 4096)]
    public string Сomment { get; set; } = string.Empty;


    /// <summary>
    /// Описание в спецификации
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ОписаниеВСпец_,
                        Name = "SpecСomment",
                        Category = PlatformLocalizationDictionary.Обозначение,
        MaxLength = 4096)]
    public string SpecСomment { get; set; } = string.Empty;


    /// <summary>
    /// Нормативный документ
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDocument,
                        Name = "DbDocument",
                        Category = PlatformLocalizationDictionary.Тепловые)]
    public string DbDocument { get; set; } = string.Empty;


    /// <summary>
    /// Напряжение
    /// </summary>
    [PropertyOrder(200)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.RatedVoltage_kV,
                        Name = "voltage",
                        Category = PlatformLocalizationDictionary.Тепловые)]
    public double Voltage { get; set; } = 380;


    /// <summary>
    /// Тип брони
    /// </summary>
    [PropertyOrder(305)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Защита,
        Name = "WireArmor",
        Category = PlatformLocalizationDictionary.Конструкция,
        DefaultValue = ElWireArmorEnum.ARMOR)]
    public ElWireArmorEnum WireArmor { get; set; } = ElWireArmorEnum.ARMOR;

    #endregion
}
