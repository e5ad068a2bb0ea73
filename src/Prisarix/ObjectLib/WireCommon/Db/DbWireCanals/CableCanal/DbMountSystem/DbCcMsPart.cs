/*
 * Base part of a mount set: a kit item that is marked for use from construction and lets the user
 * attach catalog utilities through its context menu. The add command asks the database proxy to
 * pick one object from the DbCaeMaterialUtilitySet or DbCaeMaterialUtility tables. It wraps that
 * object in a new DbUtilityUnit child, which records the table name, the id and the object itself.
 * It then notifies the owning kit, if there is one, that its structure changed.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem
{
    /// <summary>
    /// Элемент кабельной системы.
    /// </summary>
    [ItemSerializable]
    public class DbCcMsPart : DbKitItem
    {
        /// <summary>
        /// Создает элемент.
        /// </summary>
        public DbCcMsPart()
        {
            // Every new part, including each derived type, starts marked for use.
            IsUse = true;
        }

        #region Properties

        /// <summary>
        /// Использовать типовой элемент.
        /// </summary>
        [DatabaseSerializable]
        [PropertyAttribute(
           Text = WireCommonLocalizationDictionary.ИспользоватьТиповойЭлемент)]
        public bool IsUse { get; set; }

        /// <inheritdoc />
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // Base menu items are not added here, so the list holds either the single add command
            // or nothing.
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();

            // Read-only mode returns an empty list.
            if (!isReadOnly)
            {
                ContextMenuCommandItem addPartsItem = new ContextMenuCommandItem("_addParts",
                                WireCommonLocalizationDictionary.AddParts,
                                Platform.Images.Add,
                                AddPartsClick);
                items.Add(addPartsItem);
            }

            return items;
        }

        /// <summary>
        /// Обработчик добавления новых элементов к подключенным элементам
        /// </summary>
        private void AddPartsClick(MenuItemClickEventArgs eventArgs)
        {
            List<Type> utilityTypes = GetUtilityTypes();

            // With no table types there is nothing to pick, and no dialog opens.
            if (utilityTypes.Count == 0) return;

            object result;
            // Returns without changes when the selection does not succeed. UserSelectPredicate
            // accepts every candidate.
            if (!CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().TrySelectDbObjectFromTables(utilityTypes,
                UserSelectPredicate,
                DataSource,
                out result))
                return;

            // A selected result that is not an IDbObject is ignored, and no child is added.
            IDbObject tmp = result as IDbObject;

            if (ReferenceEquals(tmp, null))
                return;

            // Finds the data source table by the picked object's runtime type. Its Name becomes
            // the unit's UtilityTypeId.
            IDataTypedSource source = DataSource.DataTypedSources[tmp.GetType()];

            DbUtilityUnit child = new DbUtilityUnit();
            // The unit goes into Children first and then receives the table name, DbId and object
            // reference.
            Children.Add(child);
            child.UtilityTypeId = source.Name;
            child.DbId = tmp.DbId;
            child.UtilityObject = tmp;

            // The null-conditional call means a part with no Kit still gains the child but raises
            // no structure change.
            Kit?.OnStructureChanged();
        }

        private bool UserSelectPredicate(object obj)
        {
            // Accepts every candidate, so only the table types limit the choice.
            return true;
        }

        /// <summary>
        /// Возвращает типы объектов, которые могут быть подключены.
        /// </summary>
        /// <returns>Список поддерживаемых типов</returns>
        private List<Type> GetUtilityTypes()
        {
            // Only these two table types are offered in the add dialog.
            List<Type> res = new List<Type>();
            res.Add(typeof(DbCaeMaterialUtilitySet));
            res.Add(typeof(DbCaeMaterialUtility));

            return res;
        }

        #endregion

        #region Отображение по две картинки на элементе дерева

        /// <inheritdoc />
        public override IEnumerable<Enum> Images
        {
            get
            {
                List<Enum> images = new List<Enum>();
                // Uses the enum member directly, unlike the parsed names in DbCcMsMount and
                // DbCcMountSystem.
                images.Add(Prisarix.ObjectLib.WireCommon.Db.Images.UtilitySet);
                return images;
            }
        }

        #endregion
    }
}
