/*
 * Holds the stand of a tray bolting knot as a child part of its configuration kit, and takes most
 * of its behaviour from that kit's stand type. The kit is read through DbScsGutterUtilitySet on
 * each access, so Text, the two table flags, the filters, LengthIsReadOnly and Length all follow
 * the kit's current StandType, LevelType and LevelCount. The stand type decides whether a bolting
 * or a running-metre material is the stand's table, and each assignment raises OnTextChanged so
 * the shown name follows it. The stand also owns the DbGcKnotLevel children, which the kit resizes
 * through SetLevelCount and retypes through SetLevelType, and their numbers are kept consecutive
 * from 1.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot.PropertyReadOnly;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Data;
using Prisarix.Data.Database_kits;
using Prisarix.Data.Forms.Design;
using Prisarix.Data.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.Kit;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    /// <summary>
    /// Стойка узла крепления лотка
    /// </summary>
    [Prisarix.Studio.Reflection.ItemSerializable]
    public sealed class DbGcKnotStand : DbGcMsPart, IDbGcKnotStand
    {
        /// <summary>
        /// Table choice for the stand types that use boltings (POST, STUD, SUPPORT, PROFILE);
        /// _material plays the same role only for PERFOTAPE.
        /// </summary>
        private  DbScsGutterBolting _bolting;
        private  DbCaeMaterialUtility _material;
        /// <summary>
        /// Stored length in millimetres; Length returns it only for the stand types whose length is
        /// not derived from the bolting or the level count.
        /// </summary>
        private  double _length;

        /// <summary>
        /// Текст
        /// </summary>
        public override string Text
        {
            get
            {
                // The flag is checked before the value, so a bolting left over from an earlier
                // stand type is not shown once the type is PERFOTAPE or NO; both tables use the
                // same format string with the selected item's DbName as its argument.
                if (IsBoltingTable && Bolting != null)
                {
                    return string.Format(WireCommonLocalizationDictionary.КреплениеЯрусов__0_.GetLocalizedString(), Bolting.DbName);
                }
                if (IsMaterialTable && Material != null)
                {
                    return string.Format(WireCommonLocalizationDictionary.КреплениеЯрусов__0_.GetLocalizedString(), Material.DbName);
                }
                // With no table item selected, or with NO as stand type, the plain caption is
                // returned.
                return WireCommonLocalizationDictionary.КреплениеЯрусов.GetLocalizedString();
            }
        }

        /// <summary>
        /// Крепление
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        [PropertyOrder(101)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Таблица, Category = PlatformLocalizationDictionary.Основное_, HasResetMenuItem = true,
            EditorType = typeof(DbEditorExistObjectFiltred<BoltingFilterSelector>))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbGcKnotStandBoltingTableAndLinkToDbIsVisible))]
        public DbScsGutterBolting Bolting
        {
            get { return _bolting; }
            set
            {
                _bolting = value;
                // Text is built from Bolting, so the label is refreshed on every assignment,
                // including a reset to null.
                OnTextChanged();
            }
        }

        /// <summary>
        /// Фильтр крепления
        /// </summary>
        /// <param name="obj">обьект</param>
        /// <returns>true - подходит</returns>
        public bool BoltingFilter(DbScsGutterBolting obj
        )
        {
            // Accepts a bolting only when its bolting type matches the kit's stand type, e.g. with
            // StandType STUD only STUD boltings pass; NO and PERFOTAPE accept none, since they
            // have no bolting table.
            switch (DbScsGutterUtilitySet.StandType)
            {
                case DbGcKnotStandType.POST:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.POST;
                case DbGcKnotStandType.STUD:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.STUD;
                case DbGcKnotStandType.SUPPORT:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.SUPPORT;
                case DbGcKnotStandType.PROFILE:
                    return obj.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE;
                case DbGcKnotStandType.NO:
                case DbGcKnotStandType.PERFOTAPE:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Материал
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        [PropertyOrder(101)]
        [Reflection.Property(Text = PlatformLocalizationDictionary.Таблица, Category = PlatformLocalizationDictionary.Основное_, HasResetMenuItem = true,
            EditorType = typeof(DbEditorExistObjectFiltred<MaterialFilterSelector>))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbGcKnotStandMaterialTableAndLinkToDbIsVisible))]
        public DbCaeMaterialUtility Material
        {
            get { return _material; }
            set
            {
                _material = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Фильтр материала
        /// </summary>
        /// <param name="obj">обьект</param>
        /// <returns>true - подходит</returns>
        public bool MaterialFilter(DbCaeMaterialUtility obj)
        {
            // Only materials whose measure unit is exactly the localized running-metre text pass,
            // so the match depends on the current localization string.
            if (obj.MeasureUnits == DataBaseLocalizationDictionary.ПогонныеМетры.GetLocalizedString()) return true;
            return false;
        }

        /// <summary>
        /// Набор данных конструкции
        /// </summary>
        public IDbScsGutterUtilitySet DbScsGutterUtilitySet => this.Kit as IDbScsGutterUtilitySet;

        /// <summary>
        /// Таблица (невидимо)
        /// </summary>
        [Reflection.Property(Text = "IsBoltingTable", Visible = false, ReadOnly = true)]
        public bool IsBoltingTable
        {
            get
            {
                // True for POST, STUD, SUPPORT and PROFILE; PERFOTAPE uses the material table
                // instead and NO uses neither.
                if (this.DbScsGutterUtilitySet.StandType == DbGcKnotStandType.PERFOTAPE) return false;
                if (this.DbScsGutterUtilitySet.StandType == DbGcKnotStandType.NO) return false;
                return true;
            }
        }

        /// <summary>
        /// Таблица (невидимо)
        /// </summary>
        [Reflection.Property(Text = "IsMaterialTable", Visible = false, ReadOnly = true)]
        public bool IsMaterialTable
        {
            // True only for PERFOTAPE, where IsBoltingTable is false, so the two flags are never
            // true together and at most one table property is shown.
            get { return this.DbScsGutterUtilitySet.StandType == DbGcKnotStandType.PERFOTAPE; }
        }

        /// <summary>
        /// Длина крепления ярусов только для чтения
        /// </summary>
        [Reflection.Property(Visible = false)]
        public bool LengthIsReadOnly
        {
            get
            {
                // Mirrors the cases in which Length computes its value instead of returning
                // _length, so the user can edit the length only where the stored value is the one
                // returned.
                switch (this.DbScsGutterUtilitySet.StandType)
                {
                    case DbGcKnotStandType.POST:
                        return true;
                    case DbGcKnotStandType.SUPPORT:
                        return true;
                    case DbGcKnotStandType.PERFOTAPE:
                        return false;
                    case DbGcKnotStandType.NO:
                        var levelType = this.DbScsGutterUtilitySet.LevelType;
                        if (levelType == DbGcKnotLevelType.CONSOLE || levelType == DbGcKnotLevelType.GIRDER_BEAM_HANGING || levelType == DbGcKnotLevelType.GIRDER_BEAM_STANDING)
                            return true;
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Длина крепления ярусов, мм
        /// </summary>
        [DatabaseSerializable]
        [PropertyOrder(103)]
        [Reflection.Property(Text = WireCommonLocalizationDictionary.ДлинаКрепленияЯрусов_Мм, Category = PlatformLocalizationDictionary.Основное_)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.LengthIsReadOnly))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbGcKnotStandLinkToDbFieldsVisible))]
        public double Length
        {
            get
            {
                // POST and SUPPORT take the chosen bolting's height, or 0 when none is chosen;
                // PERFOTAPE, STUD, PROFILE and the other NO cases return the stored value.
                switch (this.DbScsGutterUtilitySet.StandType)
                {
                    case DbGcKnotStandType.POST:
                    case DbGcKnotStandType.SUPPORT:
                        if (Bolting != null)
                        {
                            return Bolting.Heigth;
                        }
                        else return default(double);
                    case DbGcKnotStandType.PERFOTAPE:
                        return _length;
                    case DbGcKnotStandType.NO:
                        var levelType = this.DbScsGutterUtilitySet.LevelType;
                        // A NO stand on console or girder beam levels gets 200 mm per level, e.g.
                        // LevelCount 3 gives 600.
                        if (levelType == DbGcKnotLevelType.CONSOLE || levelType == DbGcKnotLevelType.GIRDER_BEAM_HANGING || levelType == DbGcKnotLevelType.GIRDER_BEAM_STANDING)
                            return 200 * this.DbScsGutterUtilitySet.LevelCount;
                        break;

                }

                return _length;
            }
            // The setter always stores the value, even for types whose getter ignores it, so it is
            // returned again if the stand type changes to one that reads _length.
            set { _length = value; }
        }

        /// <summary>
        /// Ярусы
        /// </summary>
        public List<DbGcKnotLevel> Levels
        {
            // Read from the children on each access; this order is the order RenumberLevels
            // numbers them in.
            get { return GetChildren<DbGcKnotLevel>(); }
        }

        /// <summary>
        /// Устанавливает количество ярусов
        /// </summary>
        /// <param name="levelCount">количество ярусов</param>
        public void SetLevelCount(int levelCount)
        {
            List<DbGcKnotLevel> levels = this.Levels;
            // When the count already matches, nothing is added, removed or renumbered.
            if (levelCount == levels.Count) return;

            try
            {
                if (levels.Count < levelCount)
                {
                    // Adds new DbGcKnotLevel children for the missing levels; they receive their
                    // numbers in the finally block.
                    for (int i = 0; i < (levelCount - levels.Count); ++i)
                    {
                        DbGcKnotLevel  level = new DbGcKnotLevel();
                        this.Children.Add(level);
                    }
                }
                else if (levels.Count > levelCount)
                {
                    // Removes the levels from index levelCount onwards, so the first levelCount
                    // levels keep their position and number.
                    for (int i = levelCount; i < levels.Count; ++i)
                    {
                        this.Children.Remove(levels[i]);
                    }
                }
            }
            finally
            {
                // Runs even if adding or removing throws, so the levels that remain are numbered
                // 1..n without gaps; the kit's GetPlain finds levels by this number.
                RenumberLevels();
            }
        }

        private void RenumberLevels()
        {
            int levelNumber = 1;

            // E.g. three levels get Numbers 1, 2 and 3 in child order.
            foreach (DbGcKnotLevel level in this.Levels)
            {
                level.Number = levelNumber;
                levelNumber++;
            }
        }
        /// <summary>
        /// Passes the kit's one- or two-sided knot type to every current level; the kit calls this
        /// after resizing so that new levels receive it too.
        /// </summary>
        internal void SetLevelType(ScsGcStandType knotType)
        {
            foreach (DbGcKnotLevel level in this.Levels)
            {
                level.SetLevelType(knotType);
            }
        }

        /// <summary>
        /// Строка для комбобоксов и других отображений
        /// </summary>
        public override string ToString()
        {
            // Same string as Text, so combo boxes show the bolting or material name.
            return Text;
        }

        /// <summary>
        /// Наборы иконок достуаных для идентификации обьекта дерева данных
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            // A new list with the single stand icon is built on each read.
            get { return new List<Enum>() { Db.Images.GcKnotStand, }; }
        }

        protected override List<Type> GetUtilityTypes() => new List<Type> {
            typeof(DbCaeMaterialUtilitySet),
            typeof(DbCaeMaterialUtility),
            typeof(DbScsGcAccessoryUnit),
            typeof(DbScsGcBoltingAccessoryUnits),
        };

        /// <summary>
        /// Получить число креплений
        /// </summary>
        public double GetBoltingCount()
        {
            // Bolting count from the kit's structure type: ONE gives 1, TWO and BACK_TO_BACK give
            // 2, and any other value falls back to 1, returned as double.
            switch (this.DbScsGutterUtilitySet.StructureType)
            {
                case DbGcKnotStandStructureType.ONE:
                    return 1;
                case DbGcKnotStandStructureType.TWO:
                return 2;
                case DbGcKnotStandStructureType.BACK_TO_BACK:
                return 2;
            }
            return 1;
        }
    }
}
