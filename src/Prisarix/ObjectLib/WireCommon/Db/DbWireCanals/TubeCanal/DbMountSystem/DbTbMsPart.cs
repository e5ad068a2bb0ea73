using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Graphic.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.Reflection;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem
{
    /// <summary>
    /// Класс элемента крепления.
    /// </summary>
    [ItemSerializable]
    public class DbTbMsPart : DbKitItem
    {
        /// <summary>
        /// Создает элемент крепления.
        /// </summary>
        public DbTbMsPart()
        {
            // New parts start active so that the typical element counts toward the kit by default.
            IsUse = true;
        }

        /// <summary>
        /// Использовать типовой элемент.
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.ИспользоватьТиповойЭлемент)]
        [DatabaseSerializable]
        public bool IsUse { get; set; }

        /// <summary>
        /// Возвращает пункты контекстного меню, в соответствии с этой строкой.
        /// </summary>
        /// <param name="isReadOnly">Если <b>true</b> - контекстное меню используется в режиме <b>"Только просмотр может быть true"</b>.</param>
        /// <returns>Контекстное меню.</returns>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();

            // Read-only mode gets an empty list, so material items cannot be added from the menu.
            if (!isReadOnly)
            {
                var item = new ContextMenuCommandItem("_addParts", WireCommonLocalizationDictionary.AddParts, Prisarix.Platform.Images.AddReplacement,
                        AddPartsClick);
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Добавляет материал комплектации.
        /// </summary>
        /// <param name="eventArgs">Аргументы.</param>
        private void AddPartsClick(MenuItemClickEventArgs eventArgs)
        {
            List<Type> types = GetUtilityTypes();
            // With no table types there is nothing to pick from, so the selection dialog is
            // skipped.
            if (types.Count == 0)
                return;
            // Returns without changes if the user cancels or the selection fails.
            if (!CwPlatform.Resolve<IDatabaseProxyComponent>().TrySelectDbObjectFromTables(types, UserSelectPredicate, DataSource, out object result))
                return;

            // Anything that is not an IDbObject is ignored, because only database objects can be
            // referenced by id.
            var dbObject = result as IDbObject;
            if (dbObject == null)
                return;

            // The indexer lookup throws if the selected type has no typed source in this
            // DataSource.
            var dataTypedSource = DataSource.DataTypedSources[dbObject.GetType()];

            DbUtilityUnit unit = new DbUtilityUnit();
            // The unit is added to Children before its fields are filled, so the new child already
            // has a parent when they are set.
            Children.Add(unit);
            // The table name and DbId are stored so the reference can be resolved again after
            // reload, and UtilityObject caches the selected object.
            unit.UtilityTypeId = dataTypedSource.Name;
            unit.DbId = dbObject.DbId;
            unit.UtilityObject = dbObject;

            // Kit can be null when the part is not yet attached; in that case no structure-change
            // notification is sent.
            Kit?.OnStructureChanged();
        }

        /// <summary>
        /// Предикат выбора пользователем объектов.
        /// </summary>
        /// <param name="obj">Объект.</param>
        /// <returns>true, если доступен выбор объекта к спецификации.</returns>
        private bool UserSelectPredicate(object obj)
        {
            // Every object offered in the chosen tables can be selected.
            return true;
        }

        /// <summary>
        /// Возвращает типы утилит.
        /// </summary>
        /// <returns>Типы утилит.</returns>
        private List<Type> GetUtilityTypes()
        {
            return new List<Type> { typeof(DbCaeMaterialUtilitySet), typeof(DbCaeMaterialUtility)};
        }

        /// <summary>
        /// Возвращает изображения.
        /// </summary>
        public override IEnumerable<Enum> Images
        {
            get
            {
                return new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.UtilitySet };
            }
        }
    }
}
