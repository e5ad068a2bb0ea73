/*
 * Builds context-menu items for resolving import conflicts on one property. It keeps the item
 * objects of the instance that the importer reports as conflicted on that property. A single
 * object gets accept-new and accept-old items that show its values turned into display names.
 * Several objects get bulk accept-new and accept-old items, or one accept item when none of them
 * has a new value. Each click calls back into the importer, and the branch taken also sets
 * MenuImage, so that image reflects the most recent GetMenuItems call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter.ImportedObjectEditing
{
    /// <summary>
    /// Меню алгоритмов разрешения конфликтов для моделезависимых свойств 
    /// </summary>
    public class AdditionalResolveMenuAttribute : AdvancedMenuItemAttribute
    {
        /// <summary>
        /// Импортер
        /// </summary>
        private readonly AdvancedExcelImporter _excelImporter;

        /// <summary>
        /// Картинка
        /// </summary>
        private Enum _menuImage = Images.UnderCheck;

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        /// <param name="excelImporter">Импортер</param>
        public AdditionalResolveMenuAttribute(AdvancedExcelImporter excelImporter)
        {
            _excelImporter = excelImporter;
        }

        /// <inheritdoc />
        public override Enum MenuImage => _menuImage;

        /// <inheritdoc />
        public override IEnumerable<ContextMenuCommandItem> GetMenuItems(PropertyDescriptor property, object instance)
        {
            List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();

            // Only objects for which the importer reports a conflict on property.Name are kept.
            List<IItemObject> dataObjectsList = new List<IItemObject>(AdvancedExcelImporter.CreateItemObjectsList(instance).Where(item => _excelImporter.IsPropertyConflicted(item.Object, property.Name)).ToList());

            // With no conflicts an empty list is returned and _menuImage keeps whatever value the
            // previous call left.
            if (!dataObjectsList.Any())
                return list;

            if (dataObjectsList.Count == 1)
            {
                var obj = dataObjectsList[0];
                list.AddRange(GetOneObjectMenuItems(property, obj));
            }
            else
            {
                list.AddRange(GetSomeObjectsMenuItems(property, dataObjectsList));
            }

            return list;
        }

        /// <summary>
        /// Получить пункты Меню для набора объектов
        /// </summary>
        /// <param name="property">Свойство</param>
        /// <param name="dataObjectsList"></param>
        /// <returns>Элементы меню</returns>
        private IEnumerable<ContextMenuCommandItem> GetSomeObjectsMenuItems(PropertyDescriptor property, IEnumerable<IItemObject> dataObjectsList)
        {
            List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();

            IList<IItemObject> objectsList = dataObjectsList as IList<IItemObject> ?? dataObjectsList.ToList();
            
            // True when at least one conflicted field has a non-empty NewValue; for example, new
            // values "", null and "5" give true.
            var hasNewValues = objectsList.Select(obj => _excelImporter.FindConflictedFieldInfo(obj.Object, property.Name)).FirstOrDefault(field => !string.IsNullOrEmpty(field.NewValue)) != null;

            if (hasNewValues)
            {
                // The false argument keeps the old values for every object in objectsList; both
                // lambdas capture objectsList and property.
                var acceptOldValuesMenu = new ContextMenuCommandItem("_acceptOldValues", DataBaseLocalizationDictionary.ПринятьСтарыеЗначения.GetLocalizedString(), null);
                acceptOldValuesMenu.ClickDelegate += args =>
                {
                    _excelImporter.ResolveConflictedFieldForMultipleObject(objectsList, property, false);
                };
            
                var acceptNewValuesMenu = new ContextMenuCommandItem("_acceptNewValues", DataBaseLocalizationDictionary.ПринятьНовыеЗначения.GetLocalizedString(), null);
                acceptNewValuesMenu.ClickDelegate += args =>
                {
                    _excelImporter.ResolveConflictedFieldForMultipleObject(objectsList, property, true);
                };
            
                // The accept-new item is listed before the accept-old item.
                list.Add(acceptNewValuesMenu); 
                list.Add(acceptOldValuesMenu);

                _menuImage = Images.UnderCheck;
            }
            else 
            {
                // No object has a new value, so a single item only removes the conflict markers
                // for this property and keeps the current values.
                var acceptValuesMenu = new ContextMenuCommandItem("_acceptValues", DataBaseLocalizationDictionary.ПринятьЗначения.GetLocalizedString(), null);
                acceptValuesMenu.ClickDelegate += args => { _excelImporter.RemoveConflictedFields(objectsList, property.Name); };
                list.Add(acceptValuesMenu);

                _menuImage = Images.UpdaterNew;
            }

            return list;
        }

        /// <summary>
        /// Получить пункты Меню для одного объекта
        /// </summary>
        /// <param name="property">Свойство</param>
        /// <param name="obj">Объект</param>
        /// <returns>Элементы меню</returns>
        private IEnumerable<ContextMenuCommandItem> GetOneObjectMenuItems(PropertyDescriptor property, IItemObject obj)
        {
            List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();

            var fieldInfo = _excelImporter.FindConflictedFieldInfo(obj.Object, property.Name);
            // The item property is matched by the conflicted field's DbFieldName, not by the
            // descriptor's name.
            var itemProperty = obj.ItemType.ItemPropertes.FirstOrDefault(p => p.Name == fieldInfo.DbFieldName);
            // List-valued properties store their values as semicolon-separated Ids, so each entry
            // is converted on its own using the list's generic element type.
            if (typeof(IList).IsAssignableFrom(property.PropertyType))
            {
                var itemType = property.PropertyType.GetGenericArguments().FirstOrDefault(); 
                // A non-generic list type yields no items, and this path also leaves _menuImage
                // unchanged.
                if (itemType == null)
                    return list;

                // A null value counts as empty, and RemoveEmptyEntries drops blank entries, so
                // "3;;7" gives two entries.
                var oldVal = (fieldInfo.OldValue ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                var newVal = (fieldInfo.NewValue ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                // Each entry's display name is appended with a trailing ";", so entries 3 and 7
                // become "name3;name7;" (or the raw "3;7;" if not found).
                var oldValue = oldVal.Aggregate(string.Empty, (current, value) => current + GetConvertedName(itemType, obj, value) + ";");
                var newValue = newVal.Aggregate(string.Empty, (current, value) => current + GetConvertedName(itemType, obj, value) + ";");

                CreateMenuItems(itemProperty, obj, oldValue, newValue, list);
            }
            else
            {
                list.AddRange(GetFieldMenuItems(itemProperty, obj, fieldInfo));
            }

            _menuImage = Images.UnderCheck;

            return list;
        }

        /// <summary>
        /// Получить пункты Меню для свойства
        /// </summary>
        /// <param name="property">Свойство</param>
        /// <param name="obj">Объект</param>
        /// <param name="fieldInfo"></param>
        /// <returns>Пункты меню</returns>
        private IEnumerable<ContextMenuCommandItem> GetFieldMenuItems(IItemProperty property, IItemObject obj, ImportConflictField fieldInfo)
        {
            List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();

            string oldValue = fieldInfo.OldValue;
            string newValue = fieldInfo.NewValue;

            CreateMenuItems(property, obj, oldValue, newValue, list);

            return list;
        }

        /// <summary>
        /// Создать пункты меню для свойства у конкретного объекта
        /// </summary>
        /// <param name="property">Свойство</param>
        /// <param name="obj">Объект</param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="list">Список элементов меню</param>
        private void CreateMenuItems(IItemProperty property, IItemObject obj, string oldValue, string newValue, List<ContextMenuCommandItem> list)
        {
            // Both captions embed the value as converted by GetConvertedName, so Id-based values
            // show the referenced object's Text.
            string oldValueMessageText = string.Format(DataBaseLocalizationDictionary.ПринятьСтароеЗначение__0_.GetLocalizedString(), GetConvertedName(property.PropertyType, obj, oldValue));
            string newValueMessageText = string.Format(DataBaseLocalizationDictionary.ПринятьНовоеЗначение__0_.GetLocalizedString(), GetConvertedName(property.PropertyType, obj, newValue));

            var resolveOldValueMenuItem = new ContextMenuCommandItem("resolveOldValueMenuItem", oldValueMessageText, null);
            resolveOldValueMenuItem.ClickDelegate += args =>
            {
                _excelImporter.ResolveConflictedField(obj, property, false);
            };
            var resolveNewValueMenuItem = new ContextMenuCommandItem("resolveNewValueMenuItem", newValueMessageText, null);
            resolveNewValueMenuItem.ClickDelegate += args =>
            {
                _excelImporter.ResolveConflictedField(obj, property, true);
            };

            list.Add(resolveNewValueMenuItem);
            list.Add(resolveOldValueMenuItem);
        }

        /// <summary>
        /// Получить отображаемое имя объекта из таблицы
        /// </summary>
        /// <param name="type">Тип объекта </param>
        /// <param name="obj">Объект</param>
        /// <param name="value">Текущее значение</param>
        /// <returns>Отображаемое значение</returns>
        private string GetConvertedName(Type type, IItemObject obj, string value)
        {
            // Only types that are IDbIdProvider or IDataObject are looked up; for any other type
            // the raw value, with null turned into empty, is returned.
            string result = value ?? string.Empty;
            if (typeof(IDbIdProvider).IsAssignableFrom(type) || typeof(IDataObject).IsAssignableFrom(type))
            {
                // Only a DataObject carries the DataSource needed for the lookup; any other item
                // object gets the raw value.
                if (!(obj is DataObject dataObject))
                    return result;

                var dataSource = dataObject.DataSource;
                // Guard throws when a DataObject has no DataSource.
                Guard.ThrowIf.Variable.IsNull(dataSource, nameof(dataSource));

                IDataTypedSource source = dataSource.DataTypedSources[type];
                if (source == null)
                    return result;

                // A failed parse leaves intValue at 0, so "abc" looks up Id 0; "12" looks up
                // object 12 and returns its Text when it exists.
                int.TryParse(value, out int intValue);
                IDataObject sourceValue = source.GetDataObject(intValue);
                if (sourceValue != null)
                    return sourceValue.Text;

                return result;
            }

            return result;
        }
    }
}
