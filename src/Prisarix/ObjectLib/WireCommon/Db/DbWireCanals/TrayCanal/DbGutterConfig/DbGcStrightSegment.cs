/*
 * Describes the straight section of a gutter configuration: the tray series, the cover series and
 * a complect type, each persisted and edited in the property grid. Text and Category both resolve
 * to the direct-section label on every read. The icon follows IsEnabled through the image refresh
 * that the base setter raises.
 */
#region

using System;
using System.Collections.Generic;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using static Prisarix.ObjectLib.WireCommon.Db.Images;

#endregion

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

[ItemSerializable]
public sealed class DbGcStrightSegment : DbGcMsPart
{
    public override string Category =>
        LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.DirectSection);

    public override string Text
    {
        get =>
            LocalizationManager.Localize<WireCommonLocalizationDictionary>(
                WireCommonLocalizationDictionary.DirectSection);
        // Assignments are discarded, so the name always equals the localized direct-section text.
        set { }
    }

    /// <summary>
    /// Draws from the same DbScsGutterCanal series list as DbGcGutterSeria.GutterSeria.
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.СерияЛотка),
        Category = nameof(WireCommonLocalizationDictionary.DirectSection),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterCanal>), HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string GutterSeria { get; set; }

    /// <summary>
    /// Cover series come from DbScsGutterCover records with no extra filter, unlike the passage
    /// covers, which are filtered by direction.
    /// </summary>
    [PropertyOrder(201)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.СерияКрышки),
        Category = nameof(WireCommonLocalizationDictionary.DirectSection),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterCover>), HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string GutterCoverSeria { get; set; }

    /// <summary>
    /// Shares order 201 with GutterCoverSeria but sits in a different category, the utilities
    /// group.
    /// </summary>
    [PropertyOrder(201)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.ТипКомплектации), Category = nameof(CaeModelLocalizationDictionary.Утилиты))]
    [DatabaseSerializable]
    public DbGcStrightSegmentComplectType ComplectType { get; set; }

    /// <summary>
    /// Uses the same filled and empty gutter icon pair as the partition part, chosen by IsEnabled.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        new List<Enum> { IsEnabled ? WireCommon.Db.Images.Gutter : WireCommon.Db.Images.GutterEmpty };
}
