/*
 * Base class for a database object that holds a table of rows of type T, persisted as a single
 * hidden SaveData string. List and Rows both expose the same observable collection. SaveData
 * converts the whole table to and from text through TableFile.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JetBrains.Annotations;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;

#endregion

namespace Prisarix.Data.DbTableItem
{
    /// <summary>
    ///     Абстрактный класс для таблицы
    /// </summary>
    public abstract class DbTableItem<T> : DbObject, IDbTableItem, ICategoryProvider, ICiTable
    {
        #region Поля

        private readonly ObservableCollection<T> _rows = new ObservableCollection<T>();

        #endregion

        #region Свойства

        public IList List
        {
            get { return _rows; }
        }

        public IList<T> Rows
        {
            get { return _rows; }
        }

        public Type ItemType
        {
            get { return typeof(T); }
        }

        [PropertyOrder(100)]
        [PropertyAttribute(Text = PlatformLocalizationDictionary.DbName, Category = PlatformLocalizationDictionary.DataBase)]
        [DataFieldPrimitive(Main = true, Text = PlatformLocalizationDictionary.DbName, Category = PlatformLocalizationDictionary.DataBase)]
        [UsedImplicitly]
        public override string DbName { get; set; }

        #endregion

        #region Реализация ICiTable

        [DataFieldPrimitive(Name = "SaveData", Visible = false)]
        [UsedImplicitly]
        public string SaveData
        {
            get { return TableFile.SerializeToString(this); }
            set
            {
                // Clears the rows first so that the table afterwards holds only what
                // DeserializeFromString loads from the string.
                List.Clear();
                TableFile.DeserializeFromString(this, value);
            }
        }

        #endregion

        #region Методы

        public void OnCreateInDb()
        {
            // A newly created table starts with one default row. Activator.CreateInstance<T>
            // throws MissingMethodException if T has no public parameterless constructor.
            List.Add(Activator.CreateInstance<T>());
        }

        #endregion
    }
}
