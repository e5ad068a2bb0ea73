/*
 * Describes the outer vertical bend section of a gutter seria configuration as two stored series
 * names, one for the bend fitting and one for its cover. Each name is edited through a list
 * converter, and a nested filter narrows the offered database objects to outer vertical bend
 * kinds. Both properties are shown only when the IsDbGcMsPartsEnabledAndUse filter allows.
 */
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using static Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

[ItemSerializable]
public sealed class DbGcMsVerticalOuterBend : DbGcMsPart
{
    /// <summary>
    /// The display text is assigned once, from the localized section name, when the object is built
    /// rather than computed on each read.
    /// </summary>
    public DbGcMsVerticalOuterBend()
    {
        Text = WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнешняя.GetLocalizedString();
    }

    /// <summary>
    /// Stored as a plain string. The converter supplies candidate values, but nothing in this class
    /// checks that the stored name matches a listed fitting.
    /// </summary>
    [PropertyOrder(500)]
    [Property(Text = WireCommonLocalizationDictionary.СерияУгла,
        Category = WireCommonLocalizationDictionary.СекцияУгловая,
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, BendOuterSeriaFilter>),
        HasResetMenuItem = true)]
    [DynamicPropertyFilter(typeof(IsDbGcMsPartsEnabledAndUse))]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string BendOuterSeria { get; set; }

    [PropertyOrder(501)]
    [DynamicPropertyFilter(typeof(IsDbGcMsPartsEnabledAndUse))]
    [Property(Text = WireCommonLocalizationDictionary.СекцияКрышки,
        Category = WireCommonLocalizationDictionary.СекцияУгловая,
        TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcCoverUnit, BendOuterCoverSeriaFilter>),
        HasResetMenuItem = true)]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
    public string BendOuterCoverSeria { get; set; }

    /// <summary>
    /// Keeps only fittings whose type is the outer vertical bend. The currentObject argument is not
    /// consulted, so the offered list is the same for every owner.
    /// </summary>
    private class BendOuterSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>
    {
        public bool Filter(DbScsGcFitting obj, object currentObject)
        {
            return obj.FittingType == ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER;
        }
    }

    /// <summary>
    /// Cover counterpart of the fitting filter: it accepts only cover units of the outer vertical
    /// bend type and also ignores currentObject.
    /// </summary>
    private class BendOuterCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGcCoverUnit>
    {
        public bool Filter(DbScsGcCoverUnit obj, object currentObject)
        {
            return obj.CoverType == ScsGcCoverType.VERTICAL_BEND_OUTER;
        }
    }
}
