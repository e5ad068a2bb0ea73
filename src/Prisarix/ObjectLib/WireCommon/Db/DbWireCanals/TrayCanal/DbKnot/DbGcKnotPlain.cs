/*
 * Models a carrier element inside a knot tier. The level type of the owning DbScsGutterUtilitySet
 * drives its behaviour. It decides whether the series or the profile is shown, through
 * IsSeriaVisible and IsProfileVisible. It decides which of the two the caption uses. It also
 * decides which bolting series KnotPlainSeriaFilter offers. Two context-menu commands copy this
 * element's accessories and settings onto every element of its own tier, or onto every element of
 * every tier of its stand. After copying, each command asks the kit to report a structure change
 * once. The Number, Seria and Profile setters raise text-change notifications so the tree caption
 * follows edits.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.Kit.ContextMenu;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot
{
    [ItemSerializable]
    public sealed class DbGcKnotPlain : DbGcMsPart, IDbGcKnotPlainProvider
    {
        #region Text

        /// <summary>
        /// Заголовок элемента
        /// </summary>
        public override string Text
        {
            // Both branches use the same localized format with Number first. Only the second
            // argument differs: the series when series is visible, otherwise the profile's
            // database name. Null values are replaced by empty strings.
            get
            {
                if (IsSeriaVisible)
                {
                    return string.Format(WireCommonLocalizationDictionary.НесущийЭлемент_0___1_.GetLocalizedString(), Number ?? string.Empty, Seria ?? string.Empty);
                }

                return string.Format(WireCommonLocalizationDictionary.НесущийЭлемент_0___1_.GetLocalizedString(), Number ?? string.Empty, Profile?.DbName ?? string.Empty);
            }
        }

        #endregion

        #region Init

        /// <summary>
        /// Builds the base items, then, when editable, appends a separator and the two
        /// structure-copy commands. Those commands copy from this element to others.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var list = new List<ContextMenuCommandItem>();
            // The base items follow isReadOnly, which also decides whether the copy commands are
            // appended after them.
            list.AddRange(base.GetMenuItems(isReadOnly));
            if (isReadOnly) return list;

            list.Add(new ContextMenuSeparator());

            var copyPlainStructureOnKnot = new ContextMenuCommandItem("_copyPlainStructureOnKnot", null)
            {
                Text = WireCommonLocalizationDictionary.КопироватьСтруктуруВнутриЯруса.GetLocalizedString(),
                Image = Prisarix.ObjectLib.WireCommon.Db.Images.CopyPlainStructureKnot,
                ClickDelegate = CopyPlainStructureOnKnot
            };
            list.Add(copyPlainStructureOnKnot);

            var copyPlainStructureOnAll = new ContextMenuCommandItem("_copyPlainStructureOnAll", null)
            {
                Text = WireCommonLocalizationDictionary.КопироватьСтруктуруДляВсехЯрусов.GetLocalizedString(),
                Image = Prisarix.ObjectLib.WireCommon.Db.Images.CopyPlainStructureAll,
                ClickDelegate = CopyPlainStructureOnAll
            };
            list.Add(copyPlainStructureOnAll);

            return list;
        }

        /// <summary>
        /// Replaces the destination's contents with copies of the source's DbKitItem children, then
        /// copies Seria, IsEnabled and IsUse. Children that are not DbKitItem are removed by the
        /// Clear but not copied back.
        /// </summary>
        private void CopyPlainStructure(DbGcKnotPlain source, DbGcKnotPlain destination)
        {
            // Copying onto itself would clear the source's own children before they could be read,
            // so this case is skipped. The case does arise, because the callers iterate over lists
            // that include this element.
            if (source == destination) return;

            destination.Children.Clear();

            foreach (var accessory in source.GetChildren<DbKitItem>())
            {
                destination.Children.Add(accessory.CreateCopy());
            }

            destination.Seria = source.Seria;
            destination.IsEnabled = source.IsEnabled;
            destination.IsUse = source.IsUse;

            // Profile and ProfileCount are copied only when the destination itself shows a
            // profile, which depends on the level type of the destination's kit.
            if (destination.IsProfileVisible)
            {
                destination.Profile = source.Profile;
                destination.ProfileCount = source.ProfileCount;
            }
        }

        /// <summary>
        /// Copies onto every sibling plain in the same tier and does nothing when the parent is not
        /// a DbGcKnotLevel.
        /// </summary>
        private void CopyPlainStructureOnKnot(MenuItemClickEventArgs eventArgs)
        {
            var knotLevel = Parent as DbGcKnotLevel;
            if (knotLevel == null)
            {
                return;
            }

            var plains = knotLevel.GetChildren<DbGcKnotPlain>();
            foreach (var plain in plains)
            {
                CopyPlainStructure(this, plain);
            }

            // The kit is notified once after all copies rather than once per element. Nothing is
            // notified when Kit is null.
            Kit?.OnStructureChanged();
        }

        /// <summary>
        /// Walks up two parents, from plain to tier to stand. The walk stops silently if either
        /// step does not have the expected type.
        /// </summary>
        private void CopyPlainStructureOnAll(MenuItemClickEventArgs eventArgs)
        {
            var knotStand = (Parent as DbGcKnotLevel)?.Parent as DbGcKnotStand;
            if (knotStand == null)
            {
                return;
            }

            var levels = knotStand.GetChildren<DbGcKnotLevel>();
            foreach (var level in levels)
            {
                var plains = level.GetChildren<DbGcKnotPlain>();
                foreach (var plain in plains)
                {
                    CopyPlainStructure(this, plain);
                }
            }

            Kit?.OnStructureChanged();
        }

        #endregion

        #region Number

        /// <summary>
        /// Kept as a string. DbGcKnotLevel.RenumberPlains fills it with "1", "2" and so on.
        /// </summary>
        private string _number;

        /// <summary>
        /// Номер несущего элемента
        /// </summary>
        [DatabaseSerializable]
        public string Number
        {
            get => _number;
            set
            {
                _number = value;
                OnTextChanged();
            }
        }

        #endregion

        #region Seria

        /// <summary>
        /// Starts empty rather than null, although Text still guards against null in case a null is
        /// assigned later.
        /// </summary>
        private string _seria = string.Empty;

        /// <summary>
        /// Серия
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = WireCommonLocalizationDictionary.СерияНесущегоЭлемента, Category = PlatformLocalizationDictionary.Main,
            TypeConverter = typeof(DbSeriesValueListConverter<DbScsGutterBolting, KnotPlainSeriaFilter>))]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbGcKnotPlainSeria))]
        public string Seria
        {
            get => _seria;
            set
            {
                _seria = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Offers a bolting series only when it matches the kit's level type. A CONSOLE on a POST,
        /// UNIVERSAL or WALL mount matches CRONSH. A CONSOLE on a CELL mount matches C_BRACKET, and
        /// one on an L_WALL mount matches L_BRACKET. CROSSBAR matches CROSSBAR and CRAMP matches
        /// CRAMP. Every other combination is rejected.
        /// </summary>
        private sealed class KnotPlainSeriaFilter : IDbSeriaObjectFilter<DbScsGutterBolting>
        {
            #region IDbObjectFilter<DbScsGutterBolting> Members

            public bool Filter(DbScsGutterBolting obj, object currentObject)
            {
                // Expects currentObject to be a DbGcKnotPlain, because plain.Kit is read without a
                // null check.
                var plain = currentObject as DbGcKnotPlain;
                // When the kit is not a DbScsGutterUtilitySet, the level type stays NO. NO matches
                // none of the cases below, so such a kit gets no series.
                var knotLevelType = DbGcKnotLevelType.NO;
                var utilitySet = plain.Kit as DbScsGutterUtilitySet;
                if (utilitySet != null)
                {
                    knotLevelType = utilitySet.LevelType;
                }

                switch (obj.СanalBoltingType)
                {
                    case ScsGutterBoltingTypeEnum.CONSOLE:
                    {
                        switch (obj.ConsoleMountType)
                        {
                            case ScsGcConsoleMountType.POST:
                            case ScsGcConsoleMountType.UNIVERSAL:
                            case ScsGcConsoleMountType.WALL:
                            {
                                if (knotLevelType == DbGcKnotLevelType.CRONSH)
                                {
                                    return true;
                                }

                                break;
                            }
                            case ScsGcConsoleMountType.CELL:
                            {
                                if (knotLevelType == DbGcKnotLevelType.C_BRACKET) return true;
                                break;
                            }
                            case ScsGcConsoleMountType.L_WALL:
                            {
                                if (knotLevelType == DbGcKnotLevelType.L_BRACKET) return true;
                                break;
                            }
                            default:
                                // A console whose mount type is none of the five listed values
                                // throws here instead of being rejected. This happens regardless
                                // of the kit's level type.
                                throw new ArgumentOutOfRangeException();
                        }

                        break;
                    }
                    case ScsGutterBoltingTypeEnum.CROSSBAR:
                    {
                        if (knotLevelType == DbGcKnotLevelType.CROSSBAR) return true;
                        break;
                    }
                    case ScsGutterBoltingTypeEnum.CRAMP:
                    {
                        if (knotLevelType == DbGcKnotLevelType.CRAMP) return true;
                        break;
                    }
                }

                return false;
            }
            #endregion
        }

        #endregion
        #region Profile

        /// <summary>
        /// Starts as a new empty bolting object rather than null, so Profile is non-null until
        /// something else is assigned.
        /// </summary>
        private DbScsGutterBolting _profile = new DbScsGutterBolting();

        /// <summary>
        /// Профиль несущего элемента
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = PlatformLocalizationDictionary.IdInDb, Category = PlatformLocalizationDictionary.Main, HasResetMenuItem = true,
            EditorType = typeof(DbEditorExistObjectFiltred<ProfileFilterSelector>))]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbGcKnotPlainProfile))]
        public DbScsGutterBolting Profile
        {
            get => _profile;
            set
            {
                _profile = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Accepts only bolting objects of type PROFILE. Consoles, crossbars and the other types
        /// are rejected.
        /// </summary>
        public bool ProfileFilter(DbScsGutterBolting obj)
        {
            if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE) return true;

            return false;
        }

        #endregion
        #region ProfileCount

        /// <summary>
        /// Defaults to one running metre of profile.
        /// </summary>
        private double _profileCount = 1.0;

        /// <summary>
        /// Количество профилей (метров) несущего элемента
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = PlatformLocalizationDictionary.ПогонныйМетр, Category = PlatformLocalizationDictionary.Main)]
        [DatabaseSerializable]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsDbGcKnotPlainProfile))]
        public double ProfileCount
        {
            get => _profileCount;
            set
            {
                // Negative values are ignored and the previous value is kept, so assigning -1
                // leaves 1.0. Zero is accepted. No text change is raised because Text does not use
                // this value.
                if (value < 0.0) return;

                _profileCount = value;
            }
        }

        #endregion

        #region Level

        /// <summary>
        /// Получить ярус несущего элемента
        /// </summary>
        private DbGcKnotLevel Level => Parent as DbGcKnotLevel;

        #endregion

        #region IsSeriaVisible

        /// <summary>
        /// True only for CRAMP, CRONSH, CROSSBAR, C_BRACKET and L_BRACKET, the level types
        /// KnotPlainSeriaFilter can match. False when the element is not under a tier or the kit is
        /// not a DbScsGutterUtilitySet.
        /// </summary>
        [Property(Text = "IsSeriaVisible", Visible = false)]
        public bool IsSeriaVisible
        {
            get
            {
                if (Level == null) return false;

                var kit = Kit as DbScsGutterUtilitySet;
                if (kit == null) return false;

                var type = kit.LevelType;
                if (type == DbGcKnotLevelType.CRAMP
                    || type == DbGcKnotLevelType.CRONSH
                    || type == DbGcKnotLevelType.CROSSBAR
                    || type == DbGcKnotLevelType.C_BRACKET
                    || type == DbGcKnotLevelType.L_BRACKET
                    )
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region IsProfileVisible

        /// <summary>
        /// True only for the PROFILE level type, so it is never true together with IsSeriaVisible.
        /// For other level types, such as NO, both are false and Text falls back to the profile
        /// branch.
        /// </summary>
        [Property(Text = "IsProfileVisible", Visible = false)]
        public bool IsProfileVisible
        {
            get
            {
                if (Level == null) return false;

                var kit = Kit as DbScsGutterUtilitySet;
                if (kit == null) return false;

                var type = kit.LevelType;
                if (type == DbGcKnotLevelType.PROFILE)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region Info

        #region Item Members

        public override string ToString()
        {
            return Text;
        }

        #region Images

        public override System.Collections.Generic.IEnumerable<System.Enum> Images => new System.Collections.Generic.List<Enum>
        {
            Prisarix.ObjectLib.WireCommon.Db.Images.GcKnotPlain
        };

        #endregion

        #region GetUtilityTypes

        /// <summary>
        /// Получить типы поставщиков утилит
        /// </summary>
        protected override List<Type> GetUtilityTypes() => new List<Type>
        {
            typeof(DbCaeMaterialUtilitySet),
            typeof(DbCaeMaterialUtility),

            typeof(DbScsGcAccessoryUnit),
            typeof(DbScsGcBoltingAccessoryUnits)
        };

        #endregion

        #endregion

        #endregion

    }
}
