/*
 * Describes an outer vertical corner section whose caption and available fitting series depend on
 * the stored BendType. Text is computed on each read by mapping BendType to a localized caption.
 * Images picks the normal or empty icon from IsEnabled. The fitting filter reads BendType from the
 * edited object, so changing BendType changes which fittings the BendOuterSeria list offers. It
 * does not clear a series already chosen. The cover filter ignores BendType and offers every outer
 * bend cover unit.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig
{
    /// <summary>
    /// Секция угловая внешняя
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcVBendOuter : DbGcMsPart
    {
        protected override bool IsSubDbElements => true;

        /// <summary>
        /// Секция угловая вертикальная внешняя
        /// </summary>
        public override string Category => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнешняя);

        /// <summary>
        /// Maps each named bend type to its caption; OTHER reuses the 90-degree caption. Any value
        /// outside the four named members, such as an integer cast to the enum, makes reading Text
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public override string Text
            => BendType switch
            {
                ScsVerticalBendTypeEnum.ANGLE_90 => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа90Градусов),
                ScsVerticalBendTypeEnum.ANGLE_45 => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа45Градусов),
                ScsVerticalBendTypeEnum.ANGLE_0_90 => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа0_90Градусов),
                ScsVerticalBendTypeEnum.OTHER => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа90Градусов),
                _ => throw new ArgumentOutOfRangeException()
            };

        /// <summary>
        /// Тип секции угла
        /// </summary>
        [DatabaseSerializable]
        public ScsVerticalBendTypeEnum BendType { get; set; }

        /// <summary>
        /// Секция угловая
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.СерияУгла, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, BendOuterSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(500)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendOuterSeria { get; set; }

        /// <summary>
        /// Секция угловая
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.СерияКрышки, Category = WireCommonLocalizationDictionary.СекцияУгловая, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcCoverUnit, BendOuterCoverSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(501)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string BendOuterCoverSeria { get; set; }

        /// <summary>
        /// Enabled entries show the bend icon and disabled ones its empty variant.
        /// </summary>
        public override IEnumerable<System.Enum> Images => new List<System.Enum> { IsEnabled ? WireCommon.Db.Images.AngleOutSide : WireCommon.Db.Images.AngleOutSideNone };

        /// <summary>
        /// Unlike the other filters, this one depends on the edited instance: it passes a fitting
        /// only when the fitting is an outer vertical bend and its VerticalBendType equals that
        /// instance's BendType.
        /// </summary>
        private sealed class BendOuterSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>, IDbObjectFilter<DbScsGcFitting>
        {
            public bool Filter(DbScsGcFitting obj, object currentObject)
            {
                // currentObject must be the DbGcVBendOuter being edited; if it is something else,
                // bend is null.
                var bend = currentObject as DbGcVBendOuter;
                // The type test comes first, so fittings of other types are rejected without
                // reading bend.
                if (obj.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER)
                    return false;
                // For example, with BendType ANGLE_45, an outer bend fitting of type ANGLE_45 is
                // kept and an ANGLE_90 one is dropped; an OTHER section matches only fittings
                // whose VerticalBendType is OTHER, even though its caption is the 90-degree one.
                return obj.VerticalBendType == bend.BendType;
            }
        }

        /// <summary>
        /// Supplies the candidates for BendOuterCoverSeria; only CoverType VERTICAL_BEND_OUTER is
        /// checked, so the cover list is the same for every BendType.
        /// </summary>
        private sealed class BendOuterCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGcCoverUnit>, IDbObjectFilter<DbScsGcCoverUnit>
        {
            public bool Filter(DbScsGcCoverUnit obj, object currentObject)
            {
                return obj.CoverType == ScsGcCoverType.VERTICAL_BEND_OUTER;
            }
        }
    }
}
