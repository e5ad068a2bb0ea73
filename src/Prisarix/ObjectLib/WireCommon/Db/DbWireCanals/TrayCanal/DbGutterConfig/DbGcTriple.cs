/*
 * Describes a horizontal tee section whose caption depends on TripleType and whose icon depends on
 * IsEnabled. Category and Text are getter-only overrides evaluated on every read, so they follow
 * the current language and the current TripleType. The two series strings, fitting and cover, are
 * stored as primitive values. They are edited through DbSeriesValueListConverter instances whose
 * nested filters accept only TRIPLE fittings and TRIPLE cover units. TripleType is stored as well
 * but has no Property attribute here.
 */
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
    /// Секция Т образная горизонтальная для 2-х и 3-х плиточных лотков
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcTriple : DbGcMsPart
    {
        protected override bool IsSubDbElements => true;

        /// <summary>
        /// Секция Т образная горизонтальная
        /// </summary>
        public override string Category => LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная);

        /// <summary>
        /// Text has no setter in this class, so the caption can only be changed through TripleType,
        /// and it is rebuilt on each read.
        /// </summary>
        public override string Text
        {
            // Only the value 0 selects the caption with a tray width change; every other value
            // selects the one without. For example, TripleType 1 gives the caption without a width
            // change, and an unexpected value such as 2 gives the same caption.
            get => TripleType == 0 ? LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяСоСменойШириныЛотка) : LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяБезСменыШириныЛотка);
        }

        /// <summary>
        /// если 0=при смене ширины лотка,1=без смены ширины лотка
        /// </summary>
        [DatabaseSerializable]
        public int TripleType { get; set; }

        /// <summary>
        /// Секция Т образная горизонтальная
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.СерияЛотка, Category = WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcFitting, TripleSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(600)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string TripleSeria { get; set; }

        /// <summary>
        /// Секция Т образная горизонтальная
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.СерияКрышки, Category = WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcCoverUnit, TripleCoverSeriaFilter>), HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(601)]
        [Prisarix.Kit.Reflection.DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string TripleCoverSeria { get; set; }

        /// <summary>
        /// Enabled entries show the tee icon and disabled ones its empty variant. A new list is built on
        /// each read.
        /// </summary>
        public override IEnumerable<System.Enum> Images => new List<System.Enum> { IsEnabled ? WireCommon.Db.Images.Triple : WireCommon.Db.Images.TripleNone };

        /// <summary>
        /// Supplies the candidates for TripleSeria; a fitting passes only when its FittingType is
        /// TRIPLE, and the edited object is not consulted.
        /// </summary>
        private sealed class TripleSeriaFilter : IDbSeriaObjectFilter<DbScsGcFitting>, IDbObjectFilter<DbScsGcFitting>
        {
            public bool Filter(DbScsGcFitting obj, object currentObject)
            {
                return obj.FittingType == ScsGutterFittingTypeEnum.TRIPLE;
            }
        }

        /// <summary>
        /// Supplies the candidates for TripleCoverSeria from cover units rather than gutter
        /// supplements; only CoverType TRIPLE passes, with no further condition.
        /// </summary>
        private sealed class TripleCoverSeriaFilter : IDbSeriaObjectFilter<DbScsGcCoverUnit>, IDbObjectFilter<DbScsGcCoverUnit>
        {
            public bool Filter(DbScsGcCoverUnit obj, object currentObject)
            {
                return obj.CoverType == ScsGcCoverType.TRIPLE;
            }
        }
    }
}
