/*
 * Another cross-shaped gutter part, with the same two series properties as a primitive
 * database-serialized pair. Text is assigned once in the constructor instead of being computed on
 * each read. The cover series list is drawn from DbScsGutterSupplement records, filtered in two
 * steps to cross covers. The fitting series list is narrowed to CROSS fittings.
 */
using System;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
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
    [ItemSerializable]
    public class DbGcMsCross : DbGcMsPart
    {
        public DbGcMsCross()
        {
            // The localized string is fetched once here. Text keeps whatever the localization
            // manager returned at construction time.
            Text = LocalizationManagerExtension.GetLocalizedString<WireCommonLocalizationDictionary>(WireCommonLocalizationDictionary.СекцияХ_образнаяГоризонтальная);
        }

        /// <summary>
        /// This property carries no DynamicPropertyFilter attribute, unlike CrossCoverSeria below.
        /// Its choices come from DbScsGcFitting rows accepted by CrossSeriaFilter.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [Property(Text = WireCommonLocalizationDictionary.СекцияХ_образнаяГоризонтальная,
            Category = WireCommonLocalizationDictionary.СекцияХ_образнаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, CrossSeriaFilter>), HasResetMenuItem = true)]
        [PropertyOrder(700)]
        public string CrossSeria { get; set; }

        /// <summary>
        /// Cover choices come from DbScsGutterSupplement, not from cover units, so
        /// CrossCoverSeriaFilter must first separate covers from other supplements.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [Property(Text = WireCommonLocalizationDictionary.Крышка_СекцияХ_образнаяГоризонтальная_,
            Category = WireCommonLocalizationDictionary.СекцияХ_образнаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterSupplement, CrossCoverSeriaFilter>), HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        [PropertyOrder(701)]
        public string CrossCoverSeria { get; set; }

        #region Nested type: CrossSeriaFilter

        private class CrossSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>
        {
            #region IDbSeriaObjectFilter Members

            public bool Filter(DbScsGcFitting gutterFitting, Object currentObject)
            {
                // Same rule as the fitting filter of the other cross part: only CROSS fittings
                // pass.
                return gutterFitting.FittingType == ScsGutterFittingTypeEnum.CROSS;
            }

            #endregion
        }

        #endregion

        #region Nested type: CrossCoverSeriaFilter

        private sealed class CrossCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGutterSupplement>
        {
            #region IDbSeriaObjectFilter<DbScsGutterSupplement> Members

            public bool Filter(DbScsGutterSupplement gutterCoverCanal, Object currentObject)
            {
                // The supplement kind is checked before the cover type. A supplement that is not a
                // COVER is rejected even if its CoverType field happens to be CROSS.
                if (gutterCoverCanal.CanalSupplement != ScsCanalSupplementEnum.COVER)
                    return false;

                return gutterCoverCanal.CoverType == ScsGcCoverType.CROSS;
            }

            #endregion
        }

        #endregion
    }
}
