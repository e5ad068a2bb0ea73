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
    /// Vertical inner bend section of a tray series configuration, one entry per bend angle
    /// (BendType); the tray series offered are the inner bend fittings of that angle.
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcVBendInner : DbGcMsPart
    {
        protected override bool IsSubDbElements => true;

        public override string Category => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняя);

        /// <summary>
        /// The name carries the angle; OTHER reads as the 90-degree bend, like the outer bend.
        /// </summary>
        public override string Text
            => BendType switch
            {
                ScsVerticalBendTypeEnum.ANGLE_45 => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа45Градусов),
                ScsVerticalBendTypeEnum.ANGLE_0_90 => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа0_90Градусов),
                _ => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа90Градусов)
            };

        /// <summary>
        /// Тип секции угла
        /// </summary>
        [DatabaseSerializable]
        public ScsVerticalBendTypeEnum BendType { get; set; }

        [Property(Text = WireCommonLocalizationDictionary.СерияУгла, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, BendInnerSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(300)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendInnerSeria { get; set; }

        [Property(Text = WireCommonLocalizationDictionary.СерияКрышки, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcCoverUnit, BendInnerCoverSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(301)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendInnerCoverSeria { get; set; }

        /// <summary>
        /// Enabled entries show the bend icon and disabled ones its empty variant.
        /// </summary>
        public override IEnumerable<System.Enum> Images => new List<System.Enum> { IsEnabled ? WireCommon.Db.Images.AngleInside : WireCommon.Db.Images.AngleInsideNone };

        /// <summary>
        /// A fitting must be VERTICAL_BEND_INNER and match the bend angle of the entry being edited.
        /// </summary>
        private sealed class BendInnerSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>, IDbObjectFilter<DbScsGcFitting>
        {
            public bool Filter(DbScsGcFitting obj, object currentObject)
            {
                var bend = currentObject as DbGcVBendInner;
                if (obj.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER)
                    return false;
                return bend == null || obj.VerticalBendType == bend.BendType;
            }
        }

        /// <summary>
        /// Every VERTICAL_BEND_INNER cover is listed whatever BendType is set.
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
