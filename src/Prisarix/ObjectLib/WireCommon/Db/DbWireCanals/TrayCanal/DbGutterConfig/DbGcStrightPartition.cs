/*
 * Represents the partition element of the straight section in a gutter configuration and persists
 * its partition series and complect type. Text and Category are fixed localized labels, and the
 * icon switches between filled and empty as IsEnabled changes, which the base setter refreshes.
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
public sealed class DbGcStrightPartition : DbGcMsPart
{
    public override string Category =>
        LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.DirectSection);

    public override string Text
    {
        get =>
            LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.Partition);
        // Assignments are discarded, so the shown name is always the localized partition text.
        set { }
    }

    /// <summary>
    /// Lists series from DbScsGutterPartition records. Its order of 202 places it after the
    /// complect type at 201.
    /// </summary>
    [PropertyOrder(202)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.СерияПерегородки),
        Category = nameof(WireCommonLocalizationDictionary.DirectSection),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterPartition>), HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string GutterPartitionSeria { get; set; }

    /// <summary>
    /// Persisted without a series converter; it is grouped under the utilities category, not the
    /// direct section.
    /// </summary>
    [PropertyOrder(201)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.ТипКомплектации), Category = nameof(CaeModelLocalizationDictionary.Утилиты))]
    [DatabaseSerializable]
    public DbGcStrightSegmentComplectType ComplectType { get; set; }

    /// <summary>
    /// When IsEnabled is false the empty gutter icon is shown; otherwise the filled one.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        new List<Enum> { IsEnabled ? WireCommon.Db.Images.Gutter : WireCommon.Db.Images.GutterEmpty };
}
