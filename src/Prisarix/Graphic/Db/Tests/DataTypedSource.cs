/*
 * Wraps a fixed list of IDataObject in a DataObjectsCollection and exposes it as an
 * IDataTypedSource, in the Tests namespace. The objects are fixed at construction: every method
 * that adds, removes, loads, saves, imports or looks up objects by id throws
 * NotImplementedException. Callers therefore reach the objects only through DataObjects.
 * AcceptChanges is the only method that returns without throwing. DataType and DataSource are
 * plain settable properties, so a test wires them up after construction.
 * DataTypedSourceCollection's lookups read DataType.Type on each table they scan, so DataType must
 * be set before a table is placed in one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Kit;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db.Tests
{
    public class DataTypedSource : IDataTypedSource
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so DataObjects always returns this
        /// same instance.
        /// </summary>
        private readonly DataObjectsCollection _objectsCollection;
        /// <summary>
        /// Hands the list to DataObjectsCollection. What happens when the list is null or empty
        /// depends on that constructor, not on this class.
        /// </summary>
        public DataTypedSource(List<IDataObject> objects)
        {
            _objectsCollection = new DataObjectsCollection(objects);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Category { get; set; }
        public event EventHandler CategoryChanged;
        public string Name { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }

        public IEnumerable<Enum> Images { get; }
        public CwColor TextColor { get; set; }
        public string Tab { get; set; }
        public ApplicationTypeEnum[] Application { get; set; }
        public ApplicationTypeEnum[] ExceptApplication { get; set; }
        public bool IsVisible { get; set; }
        public int Version { get; }
        public IItemComposite Parent { get; set; }
        public IItem Copy()
        {
            throw new NotImplementedException();
        }

        public List<T> GetChildren<T>() where T : class
        {
            throw new NotImplementedException();
        }

        public List<T> GetChildrenRecursively<T>() where T : class, IItem
        {
            throw new NotImplementedException();
        }

        public void OnFree()
        {
            throw new NotImplementedException();
        }

        public bool IsCheckable { get; }
        public bool IsCategoryCheckable { get; }
        public bool? IsChecked { get; set; }
        public event EventHandler CheckedChanged;
        public IItemComposite MainParent { get; }
        public List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            throw new NotImplementedException();
        }

        public string FullPathText { get; }
        public bool IsApplicationVisible { get; }
        public CadPlatform CadPlatform { get; set; }
        public IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
        {
            throw new NotImplementedException();
        }

        public event EventHandler ItemChanged;
        public IItemCollection<IItem> Children { get; }
        public bool IsCategorized { get; set; }
        public event EventHandler IsCategorizedChanged;
        public bool IsSorted { get; set; }
        public IItemComposite Copy(bool copyChildren)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// DataSource starts as null and is never set internally; assign it if code under test
        /// walks from the table up to its source.
        /// </summary>
        public IDataSource DataSource { get; set; }
        /// <summary>
        /// Explicit implementation that always returns false, so code asking through
        /// IDataSourceProvider treats this object as a table, not a whole data source. It is
        /// visible only through an IDataSourceProvider reference.
        /// </summary>
        bool IDataSourceProvider.IsDataSource => false;
        /// <summary>
        /// DataType starts as null. DataTypedSourceCollection's indexer by Type evaluates
        /// x.DataType.Type, so a null DataType here raises NullReferenceException when that indexer
        /// reaches this table.
        /// </summary>
        public IDataType DataType { get; set; }
        public int GetExportableObjectsCount()
        {
            throw new NotImplementedException();
        }

        public IDataObject[] GetExportableDataObjects()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// GetDataObject(int) throws, so lookups by id must search DataObjects instead.
        /// </summary>
        public IDataObject GetDataObject(int id)
        {
            throw new NotImplementedException();
        }

        public IDataObjectCollection DataObjects => this._objectsCollection;
        public IDataAssembly DataAssembly { get; }
        /// <summary>
        /// LastSelectedDataObject is a plain auto-property. Nothing in this class sets or reads it.
        /// </summary>
        public IDataObject LastSelectedDataObject { get; set; }
        public void SaveObject(object objectToSave, int id, bool saveDependentObjects = true)
        {
            throw new NotImplementedException();
        }

        public IDataObject CloneDataObject(IDataObject dataObjectForClone)
        {
            throw new NotImplementedException();
        }

        public void LoadObject(object objectToLoad, int id, bool isDbCash)
        {
            throw new NotImplementedException();
        }

        public void LoadTypedSource(System.Collections.IList collectionToLoad)
        {
            throw new NotImplementedException();
        }

        public object[] LoadTypedSource()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// AcceptChanges does nothing. Code under test can commit edits here without throwing, but
        /// no change is recorded.
        /// </summary>
        public void AcceptChanges()
        {
        }

        public IDataObject[] Select(string filter, string sort)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// DataTableChanged is declared but never raised, so handlers attached by code under test
        /// will not run.
        /// </summary>
        public event EventHandler DataTableChanged;

        public void ImportFromExcelSimple()
        {
            throw new NotImplementedException();
        }

        public List<IRow> GetExcelRows()
        {
            throw new NotImplementedException();
        }

        public IImportExportLog ImportFromExcelSimple(List<IRow> rows)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both AddNewDataObject overloads throw, so the set of objects cannot grow after
        /// construction.
        /// </summary>
        public IDataObject AddNewDataObject()
        {
            throw new NotImplementedException();
        }

        public IDataObject AddNewDataObject(int id)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public void ClearWithConfirmation()
        {
            throw new NotImplementedException();
        }

        public bool RemoveDataObjectWithConfirmation(IDataObject dataObject)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// RemoveDataObject and its confirmation variants throw, so the object set cannot shrink
        /// either.
        /// </summary>
        public bool RemoveDataObject(IDataObject dataObject)
        {
            throw new NotImplementedException();
        }

        public void RemoveSqlColumn(string oldName)
        {
            throw new NotImplementedException();
        }

        public void RemoveDataObjectsWithConfirmation(List<IDataObject> itemsToRemove)
        {
            throw new NotImplementedException();
        }
    }
}
