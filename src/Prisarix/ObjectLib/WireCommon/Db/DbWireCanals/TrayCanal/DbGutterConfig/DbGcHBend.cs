using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Horizontal bend section of a tray series configuration, one entry per bend angle
    /// (BendType); the tray series offered are the bend fittings of that angle.
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcHBend : DbGcMsPart
    {
        protected override bool IsSubDbElements => true;

        public override string Category => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальная);

        /// <summary>
        /// The name carries the angle: DIRECT is 90 degrees, OPTIONAL 0 to 90 and OPTIONAL_0_45 0 to
        /// 45; any other type shows the plain section name.
        /// </summary>
        public override string Text
            => BendType switch
            {
                ScsBendTypeEnum.DIRECT => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа90Градусов),
                ScsBendTypeEnum.ANGLE_45 => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа45Градусов),
                ScsBendTypeEnum.OPTIONAL => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_90Градусов),
                ScsBendTypeEnum.OPTIONAL_0_45 => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_45Градусов),
                _ => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальная)
            };

        /// <summary>
        /// Тип секции угла
        /// </summary>
        [DatabaseSerializable]
        public ScsBendTypeEnum BendType { get; set; }

        [Property(Text = WireCommonLocalizationDictionary.СерияУгла, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, BendSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(300)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendSeria { get; set; }

        [Property(Text = WireCommonLocalizationDictionary.СерияКрышки, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcCoverUnit, BendCoverSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(301)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendCoverSeria { get; set; }

        /// <summary>
        /// Enabled entries show the bend icon and disabled ones its empty variant.
        /// </summary>
        public override IEnumerable<System.Enum> Images => new List<System.Enum> { IsEnabled ? WireCommon.Db.Images.AnglePlain : WireCommon.Db.Images.AnglePlainNone };

        /// <summary>
        /// A fitting must be BEND and match the bend type of the entry being edited.
        /// </summary>
        private sealed class BendSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>, IDbObjectFilter<DbScsGcFitting>
        {
            public bool Filter(DbScsGcFitting obj, object currentObject)
            {
                var bend = currentObject as DbGcHBend;
                if (obj.FittingType != ScsGutterFittingTypeEnum.BEND)
                    return false;
                return bend == null || obj.BendType == bend.BendType;
            }
        }

        /// <summary>
        /// Every BEND cover is listed whatever BendType is set.
        /// </summary>
        private sealed class BendCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGcCoverUnit>, IDbObjectFilter<DbScsGcCoverUnit>
        {
            public bool Filter(DbScsGcCoverUnit obj, object currentObject)
            {
                return obj.CoverType == ScsGcCoverType.BEND;
            }
        }
    }
}
