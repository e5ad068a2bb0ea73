/*
 * Models one accessory entry of a gutter kit as a tree item with a type, a name, a series and a
 * quantity. It builds its display text from the name, series and count, and offers a delete
 * command that asks for confirmation before removing the item from its parent. The name and series
 * properties fill property-grid drop-downs through the two nested helpers. The series list is
 * narrowed to catalogue units whose name matches this item's current name. Changing the type or
 * name outside database loading clears the series, so a series picked under the old name is
 * dropped.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig {

    [ItemSerializable]
    public sealed class DbGcMsAcceesory : DbKitItem {

        public override string Category {
            get {
                return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.Аксессуары.GetLocalizedString();
            }
        }

        /// <summary>
        /// The display text is the string ToString builds, so any change to name, series or count
        /// is reflected here.
        /// </summary>
        public override string Text {
            get {
                return ToString();
            }
        }

        public override string ToString() {
            // The localized template gets three arguments in order: the effective name (possibly
            // the type's default), the series and the count.
            return string.Format(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary._0____1____2_шт__.GetLocalizedString(), DbOtherName, DbSeria, Count);
        }

        public override IEnumerable<Enum> Images {
            get {
                // A new single-element list is built on every read.
                return new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.Acceesory };
            }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) {
            List<ContextMenuCommandItem> commands = new List<ContextMenuCommandItem>();
            // In read-only mode the returned list is empty, so no delete command appears.
            if (!isReadOnly)
                commands.Add(new ContextMenuCommandItem("_removeItem", PlatformLocalizationDictionary.Удалить, Prisarix.Platform.Images.DELETE) {
                    ClickDelegate = RemoveItemClick
                });
            return commands;
        }

        private void RemoveItemClick(MenuItemClickEventArgs eventArgs) {
            // A detached item has no collection to leave, so the handler returns without asking.
            if (Parent == null)
                return;

            string question = string.Format(Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.УдалитьЭлемент_0__.GetLocalizedString(), Text);
            // The prompt goes through the message box service resolved from the platform. Only a
            // Yes answer removes this item from its parent's children; any other answer leaves the
            // tree unchanged.
            if (CwPlatform.ResolveNotNull<IMessageBox>().Show(question, DataBaseLocalizationDictionary.ПодтверждениеОперации.GetLocalizedString(), MessageBoxButton.YesNo, MessageBoxImage.Question) == DialogResult.Yes)
                Parent.Children.Remove(this);
        }

        /// <summary>
        /// Supplies the drop-down values for DbOtherName, taken from the catalogue accessory units.
        /// </summary>
        private sealed class DbScsGcAccessoryValueListConverter : DbValueListConverter<DbScsGcAccessoryUnit, string> {

            public override string GetValue(DbScsGcAccessoryUnit dataObj) {
                return dataObj.DbOtherName;
            }

            protected override void AddValue(DbScsGcAccessoryUnit dataObj, List<string> list) {
                string accessoryOther = dataObj.DbOtherName;
                // Null or empty names are skipped, and a name already in the list is not added
                // again, so each non-empty name appears at most once.
                if (!string.IsNullOrEmpty(accessoryOther) && !list.Contains(accessoryOther))
                    list.Add(accessoryOther);
            }
        }

        [DatabaseSerializable]
        public DbGcMsAccesoryType AccessoryType {
            get {
                return _accessoryType;
            }
            set {
                _accessoryType = value;
                // The reset is skipped while the kit loads from the database, so restoring the
                // type does not wipe a stored series. With no kit attached, the series is also
                // kept.
                if (Kit != null && !Kit.IsDbSerialization) {
                    DbSeria = string.Empty;
                    OnTextChanged();
                }
            }
        }
        private DbGcMsAccesoryType _accessoryType;

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(100)]
        [Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТипАксессуара, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОбщиеДанные, TypeConverter = typeof(DbScsGcAccessoryValueListConverter), HasResetMenuItem = true)]
        public string DbOtherName {
            get {
                // An empty or null stored name falls back to a localized default chosen by
                // AccessoryType. For example, with no stored name and type SWIVEL_H the getter
                // returns that type's localized string, while a type outside the eight cases
                // returns the stored empty value.
                if (string.IsNullOrEmpty(_dbOtherName)) {
                    DbGcMsAccesoryType accesoryType = AccessoryType;
                    switch (accesoryType) {
                        case DbGcMsAccesoryType.SWIVEL_V:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ШарнирыВертикальные.GetLocalizedString();
                        case DbGcMsAccesoryType.SWIVEL_H:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ШарнирыГоризонтальные.GetLocalizedString();
                        case DbGcMsAccesoryType.BRANCH_U:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОтветвителиУниверсальные.GetLocalizedString();
                        case DbGcMsAccesoryType.PASS_V:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ПереходыУниверсальныеВертикальные.GetLocalizedString();
                        case DbGcMsAccesoryType.PASS_H:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ПереходыУниверсальныеГоризонтальные.GetLocalizedString();
                        case DbGcMsAccesoryType.PLAIN_JOINT:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ПластиныСоединительныеНаБорт.GetLocalizedString();
                        case DbGcMsAccesoryType.PLAIN_RIGED:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ПластиныСоединительныеНаОснование.GetLocalizedString();
                        case DbGcMsAccesoryType.FOOT_ANGLE:
                            return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.УголкиОпорные.GetLocalizedString();
                    }
                }
                return _dbOtherName;
            }
            set {
                // Assigning null or empty brings back the type-based default on the next read.
                _dbOtherName = value;
                // This is the same guard as in AccessoryType: outside database loading, a new name
                // clears the series and refreshes the text.
                if (Kit != null && !Kit.IsDbSerialization) {
                    DbSeria = string.Empty;
                    OnTextChanged();
                }
            }
        }
        private string _dbOtherName = string.Empty;

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(101)]
        [Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СерияАксессуара, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОбщиеДанные, TypeConverter = typeof(DbSeriesValueListConverter<DbScsGcAccessoryUnit, DbSeriaFilter>), HasResetMenuItem = true)]
        public string DbSeria {
            get {
                return _dbSeria;
            }
            set {
                // Unlike the name and type, the series has no guard, so every assignment,
                // including during loading, raises a text change.
                _dbSeria = value;
                OnTextChanged();
            }
        }
        private string _dbSeria = string.Empty;

        [DatabaseSerializable]
        [PropertyOrder(103)]
        [Property(Text = PlatformLocalizationDictionary.Количество, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ОбщиеДанные)]
        public int Count {
            get {
                return _count;
            }
            set {
                // Negative values are ignored silently and the previous count stays. Zero is
                // accepted.
                if (value < 0)
                    return;
                _count = value;
                OnTextChanged();
            }
        }
        /// <summary>
        /// New entries start with a quantity of one.
        /// </summary>
        private int _count = 1;

        /// <summary>
        /// Narrows the series drop-down to catalogue units whose name matches the item being
        /// edited.
        /// </summary>
        private sealed class DbSeriaFilter : IDbSeriaObjectFilter<DbScsGcAccessoryUnit> {

            public bool Filter(DbScsGcAccessoryUnit accessory, object currentObject) {
                DbGcMsAcceesory gutterAccesory = currentObject as DbGcMsAcceesory;
                // The comparison is ordinal and case-sensitive against the effective name. An item
                // with no stored name therefore matches units named with the localized default for
                // its type.
                if (accessory.DbOtherName != gutterAccesory.DbOtherName)
                    return false;
                return true;
            }
        }
    }
}
