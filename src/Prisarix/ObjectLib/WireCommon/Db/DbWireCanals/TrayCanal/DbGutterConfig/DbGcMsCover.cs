/*
 * Describes a straight-section cover part. The constructor sets a localized label, and
 * GutterCoverSeria is edited through a series list drawn from the supplement table. The nested
 * filter narrows that list to rows that pass both of its checks, so only series from those rows
 * can be picked.
 */
#region

using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

#endregion

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

/// <summary>
/// Straight-section cover chosen from the supplement table.
/// </summary>
[ItemSerializable]
public sealed class DbGcMsCover : DbGcMsPart
{
    /// <summary>
    /// This part assigns Text once instead of overriding it, so a later assignment replaces the
    /// label.
    /// </summary>
    public DbGcMsCover()
    {
        Text = LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Cover);
    }

    public override string Category =>
        LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.DirectSection);

    /// <summary>
    /// The property is saved as a primitive string. Its choices come from the supplement table,
    /// narrowed by GutterCoverSeriaFilter.
    /// </summary>
    [PropertyOrder(201)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.СерияКрышки_СекцияПрямая_),
        Category = nameof(WireCommonLocalizationDictionary.DirectSection),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterSupplement, GutterCoverSeriaFilter>),
        HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string GutterCoverSeria { get; set; }

    private sealed class GutterCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGutterSupplement>
    {
        public bool Filter(DbScsGutterSupplement obj, object currentObject)
        {
            // Only supplements whose CanalSupplement is 0 qualify, and of those only straight
            // covers. Any non-zero kind is rejected before CoverType is checked.
            if (obj.CanalSupplement != 0)
            {
                return false;
            }

            // For example, a row with CanalSupplement 0 and CoverType STRIGHT passes, while a row
            // with CanalSupplement 0 and any other cover type is rejected.
            return obj.CoverType == ScsGcCoverType.STRIGHT;
        }
    }
}
