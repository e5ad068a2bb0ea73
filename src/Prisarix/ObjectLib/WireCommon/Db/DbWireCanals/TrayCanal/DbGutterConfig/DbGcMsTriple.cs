/*
 * Holds the series choices for a horizontal tee section as two strings, one for the fitting and
 * one for its cover, both stored as primitive values. Each property is edited through a
 * DbSeriesValueListConverter whose second type argument is a nested filter class that decides
 * which database objects qualify. The fitting filter accepts only TRIPLE fittings. The cover
 * filter accepts only TRIPLE gutter supplements with no CanalSupplement set. Both properties share
 * the same DynamicPropertyFilter for visibility.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Секция Т образная горизонтальная для 2-х и 3-х плиточных лотков
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcMsTriple : DbGcMsPart
    {
        /// <summary>
        /// The caption is looked up once, when the constructor runs, and stored in Text; later
        /// changes of language do not update an existing instance.
        /// </summary>
        public DbGcMsTriple()
        {
            Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная);
        }

        /// <summary>
        /// Секция Т образная горизонтальная
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная, Category = WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, TripleSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(600)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string TripleSeria { get; set; }

        /// <summary>
        /// Секция Т образная горизонтальная
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияТ_образнаяГоризонтальная_, Category = WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterSupplement, TripleCoverSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(601)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string TripleCoverSeria { get; set; }

        /// <summary>
        /// Supplies the candidates for TripleSeria: a fitting qualifies only when its FittingType
        /// is TRIPLE; currentObject is ignored, so the list is the same for every instance.
        /// </summary>
        private sealed class TripleSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>, IDbObjectFilter<DbScsGcFitting>
        {
            public bool Filter(DbScsGcFitting obj, object currentObject)
            {
                return obj.FittingType == ScsGutterFittingTypeEnum.TRIPLE;
            }
        }

        /// <summary>
        /// Supplies the candidates for TripleCoverSeria and works on DbScsGutterSupplement objects
        /// rather than cover units, using two tests in sequence.
        /// </summary>
        private sealed class TripleCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGutterSupplement>, IDbObjectFilter<DbScsGutterSupplement>
        {
            public bool Filter(DbScsGutterSupplement obj, object currentObject)
            {
                // Any supplement whose CanalSupplement differs from its default value is rejected
                // before the cover type is checked, so such a supplement is left out even when its
                // CoverType is TRIPLE.
                if (obj.CanalSupplement != default)
                    return false;
                return obj.CoverType == ScsGcCoverType.TRIPLE;
            }
        }
    }
}
