/*
 * Gives access to the fitting composition of one system gutter. For each fitting kind (horizontal
 * and vertical bends, tees, crosses, passages, the joint and the end cap) it holds settable
 * fitting, cover and accessory slots, plus a read-only list of utility units. Other code fills the
 * fitting, cover and accessory slots, which are plain storage. Each units list is instead computed
 * on every read from the wrapped gutter's Configuration: the read passes through IsGutterConfig,
 * which needs both Gutter and Configuration to be set, and then through GetUnits, which turns the
 * matching configuration part into its DbUtilityUnit children. If the gutter lacks a gutter or a
 * configuration, every units getter returns one static empty list shared by all instances; if only
 * the part is missing, it returns a fresh empty list.
 */
using System.Collections.Generic;
using Prisarix.CAE.Db;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.CAE.Db.DbMaterialSet;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem
{
    /// <summary>
    /// Класс, представляющий доступ к составу системного лотка
    /// </summary>
    public sealed class SystemGutterFittings
    {
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public SystemGutterFittings(DbGcSystemGutter gutter)
        {
            // The gutter is kept as given and is never replaced, because the property has no
            // setter. Every units getter reads its Configuration at the moment of access, so the
            // lists always match whatever configuration the gutter holds then, not what it held at
            // construction. The fitting, cover and accessory properties start at their initializer
            // values and are not derived from the gutter here.
            SystemGutter = gutter;
        }

        #region Протитипы

        /// <summary>
        /// Лоток
        /// </summary>
        private DbGcSystemGutter SystemGutter { get; }

        /// <summary>
        /// True only when the wrapped gutter has both a Gutter and a Configuration. Every units
        /// getter consults it first, so a configuration slot is read only when Configuration is
        /// known to be non-null. It is recomputed on each access, so a gutter that gains a
        /// configuration after this object is built starts returning real units on the next read,
        /// without rebuilding this object.
        /// </summary>
        private bool IsGutterConfig
        {
            // The two checks run in a fixed order, Gutter first and then Configuration; either one
            // missing gives false, and only both present gives true.
            get
            {
                // A gutter with no Gutter counts as unconfigured even if a Configuration is set.
                // For example, with Gutter null and Configuration present the result is false, and
                // each units getter returns EmptyList without looking at the configuration at all.
                if (SystemGutter.Gutter is null)
                {
                    // Short-circuits before Configuration is examined; the result is the same as
                    // if both were missing.
                    return false;
                }

                // Reaching this check means Gutter is present, so a false result here means the
                // gutter exists but has no configuration assigned.
                if (SystemGutter.Configuration is null)
                {
                    // A gutter without a configuration has no parts to take units from, so the
                    // units getters must not read any slot of it.
                    return false;
                }

                // Both are present, so units getters may now read Configuration slots. Any single
                // slot, such as HBend90 or Cork, may still be null, and GetUnits handles that case
                // on its own.
                return true;
            }
        }

        /// <summary>
        /// Крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(201)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.DirectSection
          )]
        public DbScsGutterCover DbCover { get; set; }

        /// <summary>
        /// Перегородка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(202)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Partition,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.DirectSection
          )]
        public DbScsGutterPartition DbGutterPartition { get; set; }
        
        /// <summary>
        /// Угловая леталь горизонтальная на 90 градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(203)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа90Градусов
         )]
        public DbScsGcFitting DbBend { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 90 градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(204)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа90Градусов
         )]
        public DbScsGcCoverUnit DbBendCover { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 90 градусов, аксессуары
        /// </summary>

        [Prisarix.Reflection.PropertyOrderAttribute(205)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа90Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbBendAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь горизонтальная на 90 градусов, единицы измерения
        /// </summary>

        [Prisarix.Reflection.PropertyOrderAttribute(206)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа90Градусов
         )]
        public List<DbUtilityUnit> DbBendUnits
        {
            
            // This list comes from Configuration.HBend90, not from the DbBend property above.
            // Assigning or clearing DbBend does not change this list, and a set DbBend does not
            // make it non-empty.
            get
            {

                // This guard comes before Configuration is touched. Without it, a gutter that
                // lacks a configuration would fail when HBend90 is read.
                if (IsGutterConfig is false)
                {
                    // Returns the static EmptyList. It is the same instance for every unconfigured
                    // read across all SystemGutterFittings objects, so anything added to it by one
                    // caller would show up in every other empty result; treat it as read-only.
                    return EmptyList;
                }

                // Each read queries the configuration again and nothing is cached, so a replaced
                // HBend90 part shows up on the next access. If HBend90 is null, the result is a
                // new empty list from GetUnits rather than EmptyList.
                return GetUnits(SystemGutter.Configuration.HBend90);


            }
        }

        /// <summary>
        /// Turns one configuration part into its DbUtilityUnit children; this is the shared step
        /// behind every units getter in the class. The two empty cases differ in identity: an
        /// unconfigured gutter gives the shared static EmptyList (decided by the caller), while a
        /// configured gutter that lacks the part gives a fresh list from here.
        /// </summary>
        private List<DbUtilityUnit> GetUnits(DbGcMsPart part)
        {
            // A null part means the configuration has no entry for this fitting kind, for example
            // a configuration with no HBend45 part.
            if (part is null)
            {
                // A new list is allocated on every such call, so the caller owns it and may change
                // it without affecting other reads; this differs from the shared EmptyList
                // returned one level up.
                return new List<DbUtilityUnit>();
            }

            // Delegates to the part's GetChildren<DbUtilityUnit>() and returns its result as-is,
            // with no filtering, sorting or copying here. Whether that list is fresh or shared
            // depends on the part's own implementation.
            return part.GetChildren<DbUtilityUnit>();
        }

        /// <summary>
        /// Угловая леталь горизонтальная на 45 градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(205)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа45Градусов
         )]
        public DbScsGcFitting DbBendAngle45 { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 45 градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(206)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Крышка,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа45Градусов
         )]
        public DbScsGcCoverUnit DbBendCoverAngle45 { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 45 градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(207)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа45Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbBendAngle45Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь горизонтальная на 45 градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(208)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа45Градусов
         )]
        public List<DbUtilityUnit> DbBend45Units 
        {
            // Same pattern as DbBendUnits, but the source slot is HBend45. The list is independent
            // of DbBendAngle45 and of DbBendCoverAngle45.
            get
            {

                // An unconfigured gutter short-circuits here, so HBend45 is never read when
                // Configuration could be null.
                if (IsGutterConfig is false)
                {
                    // This is the shared static instance, not a new list, so identity comparisons
                    // between two empty results from different fittings objects will match.
                    return EmptyList;
                }

                // If HBend45 exists but has no DbUtilityUnit children, the result is whatever
                // empty collection the part's GetChildren returns, not EmptyList.
                return GetUnits(SystemGutter.Configuration.HBend45);
                
            }
        }

        /// <summary>
		/// Угловая леталь горизонтальная на 0°-90°, с переменным углом изгиба
		/// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(207)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_90Градусов
         )]
        public DbScsGcFitting DbBendOptional { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 0°-90°, с переменным углом изгиба, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(208)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Крышка,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_90Градусов
         )]
        public DbScsGcCoverUnit DbBendCoverOptional { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 0°-90°, с переменным углом изгиба, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(209)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_90Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbBendOptionalAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь горизонтальная на 0°-90°, с переменным углом изгиба, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(208)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_90Градусов
         )]
        public List<DbUtilityUnit> DbBendOpttionalUnits
        {
            // Reads HBend0To90, the variable-angle horizontal part for 0 to 90 degrees. The getter
            // name is spelled DbBendOpttionalUnits, so search by that spelling when tracing
            // callers.
            get
            {

                // A false result occurs in two cases, Gutter missing or Configuration missing; the
                // getter cannot tell them apart and returns the same result for both.
                if (IsGutterConfig is false)
                {
                    // Callers that need to tell "no configuration" from "part without units"
                    // cannot do so from the contents, which are empty in both cases. Only the
                    // instance identity differs.
                    return EmptyList;
                }

                // The part is looked up on each read, so a configuration whose HBend0To90 slot is
                // filled later yields units on the next access, without recreating this object.
                return GetUnits(SystemGutter.Configuration.HBend0To90);

            }
        }

        /// <summary>
        /// Угловая леталь горизонтальная на 0°-45°, с переменным углом изгиба
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(209)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_45Градусов
         )]
        public DbScsGcFitting DbBendOptional45 { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 0°-45°, с переменным углом изгиба, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(210)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_45Градусов
         )]
        public DbScsGcCoverUnit DbBendCoverOptional45 { get; set; }

        /// <summary>
        /// Угловая леталь горизонтальная на 0°-45°, с переменным углом изгиба, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(211)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_45Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbBendOptional45Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь горизонтальная на 0°-45°, с переменным углом изгиба, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(212)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальнаяНа0_45Градусов
         )]
        public List<DbUtilityUnit> DbBendOpttional45Units 
        {
            // Reads HBend0To45, the variable-angle horizontal part for 0 to 45 degrees. The getter
            // name carries the same doubled "tt" spelling as the 0 to 90 variant.
            get
            {

                // Same guard as every other units getter; moving the slot read above it would
                // expose the getter to a null Configuration.
                if (IsGutterConfig is false)
                {
                    // The empty result is the static list, so no allocation happens for an
                    // unconfigured gutter.
                    return EmptyList;
                }

                // A null HBend0To45 goes to GetUnits, which returns a fresh empty list; a non-null
                // one returns its DbUtilityUnit children.
                return GetUnits(SystemGutter.Configuration.HBend0To45);

            }
        }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 90 градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(211)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа90Градусов
         )]
        public DbScsGcFitting DbVBendInnerAngle90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 90 градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(212)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа90Градусов
         )]
        public DbScsGcCoverUnit DbVBendInnerCoverAngle90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 90 градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(213)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа90Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbVBendInnerAngle90Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 90 градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(214)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа90Градусов
         )]
        public List<DbUtilityUnit> DbVBendInnerAngle90Units
        {
            // Reads VBendInner90, the inner vertical 90 degree part. It is the first of the
            // vertical-bend units lists; each vertical kind maps one-to-one to a Configuration
            // slot with a matching name.
            get
            {
                // The guard uses the live state of the gutter, so the same fittings object can
                // return EmptyList at one moment and real units at the next.
                if (IsGutterConfig is false)
                {
                    // Returned whenever Gutter or Configuration is null, whatever VBendInner90
                    // holds.
                    return EmptyList;
                }

                // The result does not depend on DbVBendInnerAngle90 or DbVBendInnerCoverAngle90;
                // those slots are storage only and are never read by this class.
                return GetUnits(SystemGutter.Configuration.VBendInner90);
            }
        }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 45 градусов градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(212)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа45Градусов
         )]
        public DbScsGcFitting DbVBendInnerAngle45 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 45 градусов градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(213)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа45Градусов
         )]
        public DbScsGcCoverUnit DbVBendInnerCoverAngle45 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 45 градусов градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(214)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа45Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbVBendInnerAngle45Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 45 градусов градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(215)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа45Градусов
         )]
        public List<DbUtilityUnit> DbVBendInnerAngle45Units 
        {
            // Reads VBendInner45 for the inner vertical 45 degree section.
            get
            {
                // Same two-condition check as the other units getters; there is no per-fitting
                // variation in the guard.
                if (IsGutterConfig is false)
                {
                    // Shared instance; see the note on DbBendUnits about treating it as read-only.
                    return EmptyList;
                }

                // For example, with Gutter and Configuration set and VBendInner45 null, the result
                // is a new empty list; with VBendInner45 set, it is that part's unit children.
                return GetUnits(SystemGutter.Configuration.VBendInner45);
            }
        }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 0°-90° градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(214)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа0_90Градусов
         )]
        public DbScsGcFitting DbVBendInnerAngle0To90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 0°-90° градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(215)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа0_90Градусов
         )]
        public DbScsGcCoverUnit DbVBendInnerCoverAngle0To90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 0°-90° градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(216)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа0_90Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbVBendInnerAngle0To90Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь вертикальная внутренняя на 0°-90° градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(217)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняяНа0_90Градусов
         )]
        public List<DbUtilityUnit> DbVBendInnerAngle0To90Units
        {
            // Reads VBendInner0To90, the variable-angle inner vertical part.
            get
            {

                // If the gutter has no configuration, this short-circuits before the slot is read.
                if (IsGutterConfig is false)
                {
                    // The empty result here is the same object as the empty result of every other
                    // units getter on an unconfigured gutter.
                    return EmptyList;
                }

                // Nothing is cached between calls, so reading the property twice calls GetChildren
                // twice and may return two different list instances.
                return GetUnits(SystemGutter.Configuration.VBendInner0To90);
            }
        }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 90 градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(216)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа90Градусов
         )]
        public DbScsGcFitting DbVBendOuterAngle90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 90 градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(217)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа90Градусов
         )]
        public DbScsGcCoverUnit DbVBendOuterCoverAngle90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 90 градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(218)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа90Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbVBendOuterAngle90Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 90 градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(219)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа90Градусов
         )]
        public List<DbUtilityUnit> DbVBendOuterAngle90Units 
        { 
            // Reads VBendOuter90, the outer vertical 90 degree part. The display category comes
            // from a key without the word vertical, but the configuration slot is still the
            // vertical outer one.
            get
            {
                // Same guard; both Gutter and Configuration must be non-null.
                if (IsGutterConfig is false)
                {
                    // No allocation: the static list is returned.
                    return EmptyList;
                }

                // A null VBendOuter90 gives a fresh empty list from GetUnits, not an exception.
                return GetUnits(SystemGutter.Configuration.VBendOuter90);
            }
        }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 45 градусов градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(218)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа45Градусов
         )]
        public DbScsGcFitting DbVBendOuterAngle45 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 45 градусов градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(219)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа45Градусов
         )]
        public DbScsGcCoverUnit DbVBendOuterCoverAngle45 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 45 градусов градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(220)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа45Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbVBendOuterAngle45Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 45 градусов градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(221)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа45Градусов
         )]
        public List<DbUtilityUnit> DbVBendOuterAngle45Units 
        { 
            // Reads VBendOuter45 for the outer vertical 45 degree section.
            get
            {
                // The guard is evaluated on every read, not once in the constructor.
                if (IsGutterConfig is false)
                {
                    // Shared static empty list, identical to the one returned by the other
                    // getters.
                    return EmptyList;
                }

                // The returned units belong to the VBendOuter45 part of the configuration; this
                // class neither adds units to nor removes units from them.
                return GetUnits(SystemGutter.Configuration.VBendOuter45);
            }
        }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 0°-90° градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(220)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа0_90Градусов
         )]
        public DbScsGcFitting DbVBendOuterAngle0To90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 0°-90° градусов, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(221)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа0_90Градусов
         )]
        public DbScsGcCoverUnit DbVBendOuterCoverAngle0To90 { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 0°-90° градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(222)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа0_90Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbVBendOuterAngle0To90Acessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь вертикальная внешняя на 0°-90° градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(223)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВнешняяНа0_90Градусов
         )]
        public List<DbUtilityUnit> DbVBendOuterAngle0To90Units 
        { 
            // Reads VBendOuter0To90, the variable-angle outer vertical part.
            get
            {
                // Protects the read of Configuration.VBendOuter0To90 from a missing configuration.
                if (IsGutterConfig is false)
                {
                    // Same instance as all other unconfigured results.
                    return EmptyList;
                }

                // If the part is present, its DbUtilityUnit children are returned without any
                // filtering or sorting.
                return GetUnits(SystemGutter.Configuration.VBendOuter0To90);
            }
        }

        /// <summary>
        /// Угловая леталь вертикальная универсальная 90 градусов
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(222)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Угол,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяУниверсальная___90Градусов
         )]
        public DbScsGcFitting DbVBendUniversal { get; set; }

        /// <summary>
        /// Угловая леталь вертикальная универсальная 90 градусов, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(223)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяУниверсальная___90Градусов
         )]
        public List<DbGcMsAccesoryWrp> DbVBendUniversalAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Угловая леталь вертикальная универсальная 90 градусов, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(224)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяУниверсальная___90Градусов
         )]
        public List<DbUtilityUnit> DbVBendUniversalUnits 
        { 
            // Reads VBendUniversal. This fitting kind has no cover slot in this class, only
            // fitting, accessories and units, but its units come from the configuration in the
            // same way.
            get
            {
                // Same guard as everywhere else; the missing cover slot does not change the units
                // logic.
                if (IsGutterConfig is false)
                {
                    // Returned when the gutter is unconfigured.
                    return EmptyList;
                }

                // A null VBendUniversal part gives a fresh empty list; otherwise its unit children
                // are returned.
                return GetUnits(SystemGutter.Configuration.VBendUniversal);
            }
        }

        /// <summary>
        /// Т-образная леталь горизонтальная со сменой  ширины лотка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(223)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Лотки,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbScsGcFitting> DbTriplesU { get; } = new List<DbScsGcFitting>();

        /// <summary>
        /// Т-образная леталь горизонтальная со сменой  ширины лотка, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(224)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Крышки,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbScsGcCoverUnit> DbTripleUCovers { get; } = new List<DbScsGcCoverUnit>();

        /// <summary>
        /// Т-образная леталь горизонтальная со сменой  ширины лотка, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(225)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbGcMsAccesoryWrp> DbTripleUAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Т-образная леталь горизонтальная со сменой  ширины лотка, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(226)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbUtilityUnit> DbTripleUUnits 
        {
            // Reads TripleU. The tee fittings and covers for this kind are lists (DbTriplesU,
            // DbTripleUCovers), yet the units come from a single configuration part, so there is
            // one units list however many tee entries are stored.
            get
            {

                // Checked before TripleU is read; the fitting and cover lists do not take part in
                // this decision.
                if (IsGutterConfig is false)
                {
                    // The shared empty list is returned even if DbTriplesU holds entries, because
                    // the units never look at that list.
                    return EmptyList;
                }

                // Each call returns the current unit children of the TripleU part.
                return GetUnits(SystemGutter.Configuration.TripleU);
            }

        }

        /// <summary>
        /// Т-образная леталь горизонтальная без смены ширины лотка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(225)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Лоток,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public DbScsGcFitting DbTripleY { get; set; }

        /// <summary>
        /// Т-образная леталь горизонтальная без смены ширины лотка, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(226)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public DbScsGcCoverUnit DbTripleYCover { get; set; }

        /// <summary>
        /// Т-образная леталь горизонтальная без смены ширины лотка, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(227)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public List<DbGcMsAccesoryWrp> DbTripleYAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Т-образная леталь горизонтальная без смены ширины лотка, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(228)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public List<DbUtilityUnit> DbTripleYUnits 
        { 
            // Reads TripleY, the tee part that keeps the tray width. Unlike TripleU, its fitting
            // and cover are single settable slots, but the units logic is identical.
            get
            {

                // A false result means Gutter or Configuration is absent.
                if (IsGutterConfig is false)
                {
                    // Static shared list; no new allocation.
                    return EmptyList;
                }

                // A null TripleY part gives a fresh empty list through GetUnits.
                return GetUnits(SystemGutter.Configuration.TripleY);
            }
        }

        /// <summary>
        /// X-образная леталь горизонтальная со сменой ширины лотка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(227)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Лотки,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbScsGcFitting> DbCrossesU { get; } = new List<DbScsGcFitting>();

        /// <summary>
        /// X-образная леталь горизонтальная со сменой ширины лотка, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(228)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Крышки,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbScsGcCoverUnit> DbCrossUCovers { get; } = new List<DbScsGcCoverUnit>();

        /// <summary>
        /// X-образная леталь горизонтальная со сменой  ширины лотка, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(229)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbGcMsAccesoryWrp> DbCrossUAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// X-образная леталь горизонтальная со сменой  ширины лотка, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(230)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяСоСменойШириныЛотка
         )]
        public List<DbUtilityUnit> DbCrossUUnits 
        { 
            // Reads CrossU. As with TripleU, several cross fittings and covers may be stored in
            // DbCrossesU and DbCrossUCovers, but there is one units list drawn from one
            // configuration part.
            get
            {
                // The guard runs before any access to CrossU.
                if (IsGutterConfig is false)
                {
                    // Returned for an unconfigured gutter, whatever the stored crosses are.
                    return EmptyList;
                }

                // The unit children of the CrossU part are returned directly.
                return GetUnits(SystemGutter.Configuration.CrossU);

            }

        }

        /// <summary>
        /// X-образная леталь горизонтальная без  смены ширины лотка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(229)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Лоток,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public DbScsGcFitting DbCrosseY { get; set; }

        /// <summary>
        /// X-образная леталь горизонтальная без смены ширины лотка, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(230)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cover,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public DbScsGcCoverUnit DbCrossYCover { get; set; }

        /// <summary>
        /// X-образная леталь горизонтальная без смены ширины лотка, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(231)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public List<DbGcMsAccesoryWrp> DbCrossYAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// X-образная леталь горизонтальная без смены ширины лотка, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(232)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальнаяБезСменыШириныЛотка
         )]
        public List<DbUtilityUnit> DbCrossYUnits 
        { 
            // Reads CrossY, the cross part that keeps the tray width. Its fitting slot is named
            // DbCrosseY with an extra "e"; the units getter is DbCrossYUnits.
            get
            {
                // The same two-condition guard as the other getters.
                if (IsGutterConfig is false)
                {
                    // The shared static empty list.
                    return EmptyList;
                }

                // For example, with a configuration whose CrossY is null the result is a fresh
                // empty list; with CrossY set, it is its unit children.
                return GetUnits(SystemGutter.Configuration.CrossY);
            }
        }

        /// <summary>
        /// Соединительная переходная горизонтальная
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(231)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Соединители,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяГоризонтальная
         )]
        public List<DbScsGcFitting> DbHPassages { get; } = new List<DbScsGcFitting>();

        /// <summary>
        /// Соединительная переходная горизонтальная, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(232)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Крышки,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяГоризонтальная
         )]
        public List<DbScsGcCoverUnit> DbHPassageCovers { get; } = new List<DbScsGcCoverUnit>();

        /// <summary>
        /// Соединительная переходная горизонтальная, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(233)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяГоризонтальная
         )]
        public List<DbGcMsAccesoryWrp> DbHPassageAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Соединительная переходная горизонтальная, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(234)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяГоризонтальная
         )]
        public List<DbUtilityUnit> DbHPassageUnits 
        {
            // Reads HPassage, the horizontal transition joint part. The stored DbHPassages and
            // DbHPassageCovers lists are not consulted.
            get
            {

                // This guard runs before Configuration.HPassage is read.
                if (IsGutterConfig is false)
                {
                    // Shared instance for the unconfigured case.
                    return EmptyList;
                }

                // Whether the configuration holds an HPassage part decides between its units and a
                // fresh empty list.
                return GetUnits(SystemGutter.Configuration.HPassage);
            }

        }

        /// <summary>
        /// Соединительная переходная вертикальная
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(233)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Соединители,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяВертикальная
         )]
        public List<DbScsGcFitting> DbVPassages { get; } = new List<DbScsGcFitting>();

        /// <summary>
        /// Соединительная переходная вертикальная, крышка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(234)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Крышки,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяВертикальная
         )]
        public List<DbScsGcCoverUnit> DbVPassageCovers { get; } = new List<DbScsGcCoverUnit>();

        /// <summary>
        /// Соединительная переходная вертикальная, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(235)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяВертикальная
         )]
        public List<DbGcMsAccesoryWrp> DbVPassageAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Соединительная переходная вертикальная, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(236)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СекцияСоединительнаяПереходнаяВертикальная
         )]
        public List<DbUtilityUnit> DbVPassageUnits 
        {
            // Reads VPassage, the vertical transition joint part, following the same pattern as
            // HPassage.
            get
            {

                // Same guard; an unconfigured gutter never reaches the slot read.
                if (IsGutterConfig is false)
                {
                    // Shared static list.
                    return EmptyList;
                }

                // Re-queried on each access; no result is cached.
                return GetUnits(SystemGutter.Configuration.VPassage);
            }

        }

        /// <summary>
        /// Соединительный на стык
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(235)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык
         )]
        public DbScsGcFitting DbJoint { get; set; }

        /// <summary>
        /// Соединительный на стык, аксессуары
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(236)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык
         )]
        public List<DbGcMsAccesoryWrp> DbJointAcessories { get; set; } = new List<DbGcMsAccesoryWrp>();

        /// <summary>
        /// Соединительный на стык, единицы измерения
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(237)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык
         )]
        public List<DbUtilityUnit> DbJointUnits 
        { get
            {

                // The units for the butt joint come from Configuration.Joint. This kind has no
                // cover slot, and the get keyword sits on the property's opening line, but the
                // logic matches the other getters.
                if (IsGutterConfig is false)
                {
                    // Shared empty list when Gutter or Configuration is absent.
                    return EmptyList;
                }

                // A null Joint part gives a fresh empty list; otherwise its unit children are
                // returned.
                return GetUnits(SystemGutter.Configuration.Joint);
            }
        }

        /// <summary>
        /// Торцевая заглушка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(236)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Cork,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТорцеваяЗаглушка
         )]
        public DbScsGcFitting DbCork { get; set; }

        /// <summary>
        /// Торцевая заглушка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(237)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = PlatformLocalizationDictionary.ЕдиницыИзмерений,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТорцеваяЗаглушка
         )]
        public List<DbUtilityUnit> DbCorkUnits 
        {
            // The units for the end cap come from Configuration.Cork and are independent of the
            // DbCork fitting slot.
            get
            {
                // This guard runs before Configuration.Cork is read.
                if (IsGutterConfig is false)
                {
                    // Same static instance as every other unconfigured units result.
                    return EmptyList;
                }

                // Returns the unit children of the Cork part, or a new empty list when that part
                // is null.
                return GetUnits(SystemGutter.Configuration.Cork);
            }
        }

        /// <summary>
        /// Торцевая заглушка
        /// </summary>
        [Prisarix.Reflection.PropertyOrderAttribute(238)]
        [Prisarix.Reflection.PropertyAttribute(
            Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары,
            Category =Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТорцеваяЗаглушка
         )]
        public List<DbGcMsAccesoryWrp> DbCorkAcessories { get; set; }

        /// <summary>
        /// A single static list that every units getter returns when the gutter is unconfigured,
        /// shared across all instances of this class for the life of the process. Because it is a
        /// mutable List, anything added to it would appear in every later unconfigured result, so
        /// callers must leave it unchanged. Static initialization finishes before any instance
        /// member runs, so it is set before the first getter uses it.
        /// </summary>
        private static readonly List<DbUtilityUnit> EmptyList = new List<DbUtilityUnit>();
        #endregion
    }
}
