/*
 * Describes the universal vertical bend section of a gutter seria configuration, fixed at 90
 * degrees, with one stored series name for its fitting. Category and Text are computed from
 * localized strings on every read, and the icon follows IsEnabled. The series editor lists only
 * fittings that pass a two-step type and angle check.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using static Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible;
using DbImages = Prisarix.ObjectLib.WireCommon.Db.Images;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

[ItemSerializable]
public sealed class DbGcVBendUniversal : DbGcMsPart
{
    protected override bool IsSubDbElements => true;

    public override string Category => WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяУниверсальная.GetLocalizedString();

    public override string Text => WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяУниверсальная___90Градусов.GetLocalizedString();

    [PropertyOrder(500)]
    [DynamicPropertyFilter(typeof(IsDbGcMsPartsEnabledAndUse))]
    [Property(Text = WireCommonLocalizationDictionary.СерияУгла,
        Category = WireCommonLocalizationDictionary.СекцияУгловая,
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, BendSeriaFilter>),
        HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string BendSeria { get; set; }

    /// <summary>
    /// A new one-item list is built on every read. The disabled variant of the image is chosen when
    /// IsEnabled is false.
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum> { IsEnabled ? DbImages.GutterVBend90Universal : DbImages.GutterVBend90UniversalDisable };

    /// <summary>
    /// Both checks must pass. A universal vertical bend fitting with any other universal bend type
    /// is excluded, and so is any non-universal fitting, whatever its angle.
    /// </summary>
    private class BendSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>
    {
        public bool Filter(DbScsGcFitting obj, object currentObject)
        {
            if (obj.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE) return false;
            return obj.VerticalUniversalBendType == ScsVerticalUniversalBendTypeEnum.ANGLE_90;
        }
    }
}
