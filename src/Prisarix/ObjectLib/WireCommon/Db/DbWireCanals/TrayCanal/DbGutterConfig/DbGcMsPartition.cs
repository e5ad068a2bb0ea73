/*
 * Describes a straight-section partition part kept as a supplement row. The constructor sets a
 * localized label, Count holds the quantity used, and GutterPartitionSeria is picked from a
 * supplement series list. The nested filter limits that list to rows whose kind is PARTITION.
 * Unlike the cover part's filter, it never checks the cover type.
 */
#region

using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

#endregion

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

/// <summary>
/// Straight-section partition stored as a supplement row, with a quantity.
/// </summary>
[ItemSerializable]
public sealed class DbGcMsPartition : DbGcMsPart
{
    /// <summary>
    /// Text is assigned once here rather than overridden, so it can be replaced later.
    /// DbGcStrightPartition differs, because its Text setter drops assigned values.
    /// </summary>
    public DbGcMsPartition()
    {
        Text = LocalizationManager.Localize<WireCommonLocalizationDictionary>(
            WireCommonLocalizationDictionary.Partition);
    }

    /// <summary>
    /// A fractional quantity is allowed, and it defaults to 1.
    /// </summary>
    [DatabaseSerializable]
    [Property(Text = nameof(WireCommonLocalizationDictionary.Кол_во),
        Category = nameof(WireCommonLocalizationDictionary.DirectSection))]
    public double Count { get; set; } = 1;

    public override string Category =>
        LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.DirectSection);

    /// <summary>
    /// The property is saved as a primitive string. Its choices come from the supplement table,
    /// narrowed by GutterPartitionSeriaFilter.
    /// </summary>
    [PropertyOrder(202)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.Partition),
        Category = nameof(WireCommonLocalizationDictionary.DirectSection),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterSupplement, GutterPartitionSeriaFilter>),
        HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string GutterPartitionSeria { get; set; }

    /// <summary>
    /// Only supplements whose kind is PARTITION are listed as partition series.
    /// </summary>
    private sealed class GutterPartitionSeriaFilter : IDbSeriaObjectFilter<DbScsGutterSupplement>
    {
        public bool Filter(DbScsGutterSupplement gutterCoverCanal, object currentObject)
        {
            // Only the supplement kind is compared, so a PARTITION row passes whatever cover type
            // it has.
            return gutterCoverCanal.CanalSupplement == ScsCanalSupplementEnum.PARTITION;
        }
    }
}
