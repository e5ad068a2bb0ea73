/*
 * Defines a gutter-configuration part that holds a tray series string, picked from the series of
 * DbScsGutterCanal records and shown under the direct-section category. It gets the IsEnabled and
 * IsUse flags and the add-parts context menu from DbGcMsPart. Unlike its sibling parts, it assigns
 * Text once in the constructor instead of overriding the Text getter.
 */
#region

using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

#endregion

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

[ItemSerializable]
public sealed class DbGcGutterSeria : DbGcMsPart
{
    public DbGcGutterSeria()
    {
        // The localized label is resolved here, once per instance. Category, by contrast, is
        // localized again on every read.
        Text = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(
            WireCommonLocalizationDictionary.Лоток);
    }

    public override string Category =>
        LocalizationManager.Localize<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.DirectSection);

    /// <summary>
    /// The series is persisted as a primitive string. The converter offers the series values of
    /// DbScsGutterCanal records, and HasResetMenuItem adds a reset entry for this property.
    /// </summary>
    [PropertyOrder(200)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.СерияЛотка),
        Category = nameof(WireCommonLocalizationDictionary.DirectSection),
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterCanal>), HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string GutterSeria { get; set; }

    /// <summary>
    /// This part always shows the utility-set icon whatever IsEnabled is, so the image refresh from
    /// the base setter changes nothing here.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        new List<Enum> { WireCommon.Db.Images.UtilitySet };
}
