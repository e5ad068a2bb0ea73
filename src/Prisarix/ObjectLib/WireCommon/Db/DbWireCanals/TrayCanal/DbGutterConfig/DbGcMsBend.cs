/*
 * Describes the horizontal bend section of a gutter kit configuration. It sets its caption and
 * category to the same localized text and holds two series choices, one for the bend fitting and
 * one for its cover. Each choice is offered through a series drop-down whose catalogue rows are
 * narrowed by a nested filter. Both fields are shown only when the dynamic property filter named
 * in their attributes allows it.
 */
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig {

    [ItemSerializable]
    public sealed class DbGcMsBend : DbGcMsPart {

        public DbGcMsBend() : base() {
            // The caption is set once at construction, from the same key that Category returns.
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальная.GetLocalizedString();
        }

        public override string Category {
            get {
                return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальная.GetLocalizedString();
            }
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(300)]
        [Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.УголГоризонтальный, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting, BendSeriaFilter>), HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendSeria {
            // Plain auto-property: unlike the accessory item's properties, assigning a series
            // raises no text-change notification.
            get;
            set;
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(301)]
        [Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Крышка_СекцияУгловая_, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterSupplement, BendCoverSeriaFilter>), HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendCoverSeria {
            get;
            set;
        }

        private sealed class BendSeriaFilter : IDbSeriaObjectFilter<Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting> {

            public bool Filter(Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting gutterFitting, object currentObject) {
                // Keeps only fittings whose type is BEND. The edited object is ignored, so every
                // bend item gets the same list.
                return gutterFitting.FittingType == Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.ScsGutterFittingTypeEnum.BEND;
            }
        }

        private sealed class BendCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGutterSupplement> {

            public bool Filter(DbScsGutterSupplement gutterCoverCanal, object currentObject) {
                // Supplements that are not covers are rejected before their cover type is read; of
                // the covers, only bend covers pass.
                if (gutterCoverCanal.CanalSupplement != ScsCanalSupplementEnum.COVER)
                    return false;
                return gutterCoverCanal.CoverType == Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover.ScsGcCoverType.BEND;
            }
        }
    }
}
