/*
 * Builds the column model and data access for a grid report. Initialize<T> resets state, sets the
 * item type and data list, then reflects over that type for visible T attributes, recording each
 * column's property type by attribute name. CreateColumn turns an attribute into a ReportColumn,
 * but it does not add it to ColumnList. Properties caches, per runtime item type, a map from
 * attribute name to PropertyInfo, filled lazily as objects arrive, so rows of different subclasses
 * can be read. Values are formatted by column kind: enum title, localized yes/no, or ToString.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    sealed class Report
    {
        public List<ReportColumn> ColumnList { get; set; } = new List<ReportColumn>();

        /// <summary>
        /// Maps attribute Name to the property type. Clear does not empty it, so entries from an
        /// earlier Initialize remain until a matching name overwrites them.
        /// </summary>
        private readonly Dictionary<string, Type> _columnTypes = new Dictionary<string, Type>();

        public PropertiesDictionary Properties { get; } = new PropertiesDictionary();

        public List<ItemViewableAttribute> ItemViewableAttributeList { get; } = new List<ItemViewableAttribute>();

        public Dictionary<string, ItemViewableAttribute> ItemViewableByPrps { get; } = new Dictionary<string, ItemViewableAttribute>();

        public Type TypeOfItems { get; set; }

        public IList DataList { get; set; }


        public void Clear()
        {
            ItemViewableAttributeList.Clear();
            Properties.Clear();
            ColumnList.Clear();
        }

        private Type GetColumnType(ItemViewableAttribute colinfo)
        {
            // Throws KeyNotFoundException when the attribute's name was not recorded by
            // RetriveAttributes.
            return _columnTypes[colinfo.Name];
        }

        public void AddObject(object obj)
        {
            // A null item is still added to the list, but only a non-null item registers its
            // runtime type.
            DataList.Add(obj);

            if (obj is null)
            {
                return;
            }

            if (!Properties.ContainsKey(obj.GetType()))
            {
                AddNewTypeToPropertyList(obj.GetType());
            }
        }

        public void Initialize<T>(Type typeOfItems, IList list)
            where T : ItemViewableAttribute
        {
            // Clear must run first because RetriveAttributes registers TypeOfItems in Properties
            // with Add, which throws on a second registration of the same key.
            Clear();

            TypeOfItems = typeOfItems;
            DataList = list;

            RetriveAttributes<T>();
        }

        private void AddNewTypeToPropertyList(Type objectType)
        {
            Dictionary<string, PropertyInfo> dictionary = new Dictionary<string, PropertyInfo>();
            Properties.Add(objectType, dictionary);

            foreach (PropertyInfo oPrp in objectType.GetProperties())
            {
                // Only the first ItemViewableAttribute on a property is used, and a null name is
                // stored under the empty string. Two properties with the same name make Add throw
                // ArgumentException.
                object[] colInfoArray = oPrp.GetCustomAttributes(typeof(ItemViewableAttribute), true);
                if (colInfoArray.Length != 0)
                {
                    ItemViewableAttribute colInfo = (ItemViewableAttribute)colInfoArray[0];
                    string prpName = string.Empty;
                    if (colInfo.Name != null)
                    {
                        prpName = colInfo.Name;
                    }

                    dictionary.Add(prpName, oPrp);
                }
            }
        }

        private void RetriveAttributes<T>()
             where T : ItemViewableAttribute
        {
            foreach (PropertyInfo oPrp in TypeOfItems.GetProperties())
            {
                // Hidden attributes are skipped. For a repeated Name, the later property's type
                // replaces the earlier one in _columnTypes, while both attributes are kept in the
                // list.
                T[] colInfoArray = (T[])oPrp.GetCustomAttributes(typeof(T), true);
                if (colInfoArray.Length != 0)
                {
                    T colInfo = colInfoArray[0];
                    if (colInfo.Visible)
                    {
                        _columnTypes[colInfo.Name] = oPrp.PropertyType;
                        ItemViewableAttributeList.Add(colInfo);
                        ItemViewableByPrps[oPrp.Name] = colInfo;
                    }
                }
            }

            // Sorting happens only when T implements IComparable, which is checked by interface
            // name on the attribute type.
            if (typeof(T).GetInterface("IComparable") != null)
            {
                CollectionUtills.InsertionSort(ItemViewableAttributeList);
            }

            Dictionary<string, PropertyInfo> dictionary = new Dictionary<string, PropertyInfo>();
            // TypeOfItems is registered here with an empty map, so later ContainsKey checks in
            // AddObject and GetObjectData do not rescan that exact type.
            Properties.Add(TypeOfItems, dictionary);
        }

        public ReportColumn CreateColumn(ItemViewableAttribute itemViewable)
        {
            ReportColumn reportColumn = new ReportColumn();
            // A null attribute yields a column with no attribute and all flags false.
            if (itemViewable is null)
            {
                return reportColumn;
            }

            reportColumn.ItemViewableAttribute = itemViewable;

            Type prpType = GetColumnType(itemViewable);
            // The flags are tested in order enum, bool, CwColor, so at most one of them is set.
            if (prpType.IsEnum == true)
            {
                reportColumn.IsEnum = true;
            }
            else if (prpType == typeof(bool))
            {
                reportColumn.IsBool = true;
            }
            else if (prpType == typeof(CwColor))
            {
                reportColumn.IsColor = true;
            }
            return reportColumn;
        }

        public void SwapItems(int row1, int row2)
        {
            // The smaller index is taken, and that item moves down one place. For example, with
            // rows 3 and 2, row1 becomes 2; the item at 2 is removed and reinserted at 3, so rows
            // 2 and 3 trade places.
            if (row1 > row2)
            {
                row1 = row2;
            }
            object item = DataList[row1];
            DataList.Remove(item);
            DataList.Insert(row1 + 1, item);
        }

        public string[] GetObjectData(object obj)
        {
            // The object's runtime type is registered on first sight. A null object throws here.
            if (!Properties.ContainsKey(obj.GetType()))
            {
                AddNewTypeToPropertyList(obj.GetType());
            }

            // One string is produced per ColumnList entry, in column order.
            string[] data = new string[ColumnList.Count];

            for (int i = 0; i < ColumnList.Count; i++)
            {
                data[i] = GetObjectProperty(i, obj);
            }

            return data;
        }

        public string GetObjectProperty(int columnId, object obj)
        {
            object objVal = GetObjectPropertyValue(columnId, obj);
            if (objVal is null)
            {
                // A null object, a missing property and a null value all show as empty text.
                return string.Empty;
            }

            ReportColumn column = ColumnList[columnId];

            if (column.IsEnum == true)
            {
                // Enum text comes from EnumManager, using the property type recorded for this
                // column's attribute name.
                return EnumManager.GetStringValue(GetColumnType(column.ItemViewableAttribute), objVal);
            }

            if (column.IsBool == true)
            {
                // The localized words are fetched again on every call through the Yes and No
                // properties.
                return ((bool)objVal == false) ? No : Yes;
            }


            // Color columns and all other kinds fall through to ToString.
            return objVal.ToString();
        }

        public object GetObjectPropertyValue(int columnId, object obj)
        {
            if (obj is null)
            {
                return null;
            }

            ReportColumn column = ColumnList[columnId];
            return Properties.GetProperty(obj, column)?.GetValue(obj, null);
        }

        public object GetObjectPropertyValue(int columnId, int objId)
        {
            // objId is an index into DataList.
            return GetObjectPropertyValue(columnId, DataList[objId]);
        }

        public class PropertiesDictionary : Dictionary<Type, Dictionary<string, PropertyInfo>>
        {
            /// <summary>
            /// Throws when owner is null, and throws KeyNotFoundException when owner's type is not
            /// yet in the dictionary. Returns null when the column has no attribute, the attribute
            /// has no name, or the name is not mapped for that type.
            /// </summary>
            public PropertyInfo GetProperty(object owner, ReportColumn column)
            {
                Guard.ThrowIf.Variable.IsNull(owner, nameof(owner));

                if (column.ItemViewableAttribute is null)
                {
                    return null;
                }

                string prpName;
                if (column.ItemViewableAttribute.Name != null)
                {
                    prpName = column.ItemViewableAttribute.Name;
                }
                else
                {
                    return null;
                }

                if (!this[owner.GetType()].ContainsKey(prpName))
                {
                    return null;
                }

                return this[owner.GetType()][prpName];
            }
        }

        private string Yes => LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Yes);

        private string No => LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.No);
    }
}
