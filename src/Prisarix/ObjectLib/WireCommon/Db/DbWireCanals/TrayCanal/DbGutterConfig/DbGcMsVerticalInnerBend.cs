/*
 * Holds the series choices for an inner vertical corner section: one string for the bend fitting
 * and one for its cover, both stored as primitive values. Each is edited through a
 * DbSeriesValueListConverter that takes its candidates from database objects accepted by a nested
 * filter class. The fitting filter accepts only VERTICAL_BEND_INNER fittings, and the cover filter
 * accepts only VERTICAL_BEND_INNER cover units. Neither filter looks at the instance being edited,
 * so every instance gets the same lists.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Секция угловая вертикальная внутренняя
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcMsVerticalInnerBend : DbGcMsPart
    {
        /// <summary>
        /// Text is assigned here rather than computed on each read, so the caption reflects the
        /// language active when the object was created.
        /// </summary>
        public DbGcMsVerticalInnerBend()
        {
            Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняя);
        }

        /// <summary>
        /// Секция угловая вертикальная внутренняя
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.СерияУгла, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, BendInnerSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(300)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendInnerSeria { get; set; }

        /// <summary>
        /// Секция угловая вертикальная внутренняя
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.СерияКрышки, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcCoverUnit, BendInnerCoverSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(301)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendInnerCoverSeria { get; set; }

        /// <summary>
        /// Supplies the candidates for BendInnerSeria; only fittings whose FittingType is
        /// VERTICAL_BEND_INNER pass, whatever currentObject is.
        /// </summary>
        private sealed class BendInnerSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>, IDbObjectFilter<DbScsGcFitting>
        {
            public bool Filter(DbScsGcFitting obj, object currentObject)
            {
                return obj.FittingType == ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER;
            }
        }

        /// <summary>
        /// Supplies the candidates for BendInnerCoverSeria; only cover units whose CoverType is
        /// VERTICAL_BEND_INNER pass, with no check of bend angle or of currentObject.
        /// </summary>
        private sealed class BendInnerCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGcCoverUnit>, IDbObjectFilter<DbScsGcCoverUnit>
        {
            public bool Filter(DbScsGcCoverUnit obj, object currentObject)
            {
                return obj.CoverType == ScsGcCoverType.VERTICAL_BEND_INNER;
            }
        }
    }
}
