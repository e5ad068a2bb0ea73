using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.AutoFit;

/// <summary>
/// Список элементов кабеленесущей системы, подобранных для формирования готовой прямой секции
/// </summary>
public sealed class CableCanalFittings
{
    /// <summary>
    /// Крышка
    /// </summary>
    [PropertyOrder(100)]
    [Property(
        Text = WireCommonLocalizationDictionary.Cover,
        Category = WireCommonLocalizationDictionary.DirectSection,
        ReadOnly = true)]
    [CanBeNull]
    public DbCableCanalCover? DbCover { get; set; }

    /// <summary>
    /// Перегородки
    /// </summary>
    [PropertyOrder(101)]
    [Property(
        Text = WireCommonLocalizationDictionary.Partition,
        Category = WireCommonLocalizationDictionary.DirectSection,
        ReadOnly = true)]
    [CanBeNull]
    public DbCableCanalPartition? DbPartition { get; set; }

    /// <summary>
    /// Вертикальный перегиб
    /// </summary>
    [PropertyOrder(102)]
    [Property(
        Text = WireCommonLocalizationDictionary.Bend,
        Category = WireCommonLocalizationDictionary.ConnectionElements,
        ReadOnly = true)]
    [CanBeNull]
    public DbScsCableFitting? DbBend { get; set; }

    /// <summary>
    /// Внутренний угол
    /// </summary>
    [PropertyOrder(103)]
    [Property(
        Text = WireCommonLocalizationDictionary.InsideAngle,
        Category = WireCommonLocalizationDictionary.ConnectionElements,
        ReadOnly = true)]
    [CanBeNull]
    public DbScsCableFitting? DbInsideAngle { get; set; }

    /// <summary>
    /// Внешний угол
    /// </summary>
    [PropertyOrder(104)]
    [Property(
        Text = WireCommonLocalizationDictionary.OutsideAngle,
        Category = WireCommonLocalizationDictionary.ConnectionElements,
        ReadOnly = true)]
    [CanBeNull]
    public DbScsCableFitting? DbOutsideAngle { get; set; }

    /// <summary>
    /// Заглушка
    /// </summary>
    [PropertyOrder(105)]
    [Property(
        Text = WireCommonLocalizationDictionary.Cork,
        Category = WireCommonLocalizationDictionary.ConnectionElements,
        ReadOnly = true)]
    [CanBeNull]
    public DbScsCableFitting? DbCork { get; set; }

    /// <summary>
    /// Соединитель
    /// </summary>
    [PropertyOrder(105)]
    [Property(
        Text = WireCommonLocalizationDictionary.Joint,
        Category = WireCommonLocalizationDictionary.ConnectionElements,
        ReadOnly = true)]
    [CanBeNull]
    public DbScsCableFitting? DbJoint { get; set; }

    /// <summary>
    /// Тройники
    /// </summary>
    [PropertyOrder(106)]
    [Property(
        Text = WireCommonLocalizationDictionary.Triples,
        Category = WireCommonLocalizationDictionary.ConnectionElements,
        ReadOnly = true)]
    [NotNull]
    public List<DbScsCableFitting> DbTriples { get; } = [];
}
