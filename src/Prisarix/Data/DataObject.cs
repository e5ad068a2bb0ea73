/*
 * Represents one database record as a tree item whose values live in a DataRow, and moves data
 * between that row and a plain domain object. SaveObject copies an object's fields into the row.
 * For parent, child and list relations it finds or creates the matching records in the related
 * typed sources, and can save those dependents recursively. LoadObject runs the other way and
 * fills an object, and its related objects, from the row. The IsSaved and IsLoaded flags are held
 * only during a pass, so a cycle of references stops at a record that is already in progress. The
 * class also builds context menus and Excel rows, and reads or writes single columns straight
 * through SQL, caching lazy values per field name. The row is attached when a CustomDataRow is
 * built for this object. DataSource.IsUpdatable is switched off around bulk work and switched back
 * on afterwards.
 */
using Guard;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Kit.ContextMenu;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Prisarix.Data.Localization;
using Prisarix.Studio.Utils;

namespace Prisarix.Data;

/// <summary>
/// The item's parent is expected to be its DataTypedSource. Members that touch DataRow check it for
/// null, because the row is attached only after construction, through CustomDataRow.
/// </summary>
internal class DataObject : Item, IDataObject
{
    /// <summary>
    /// Caches the row's "id" column. Zero means it has not been read yet, so the Id getter keeps
    /// reading the row while the value is 0.
    /// </summary>
    private int _id;

    /// <summary>
    /// Taken from AddIn when the object is created. If it is null, ExportToExcel returns without
    /// writing anything.
    /// </summary>
    private readonly IExcelGenerator _excelGenerator;

    protected DataObject(DataType dataType)
    {
        // ReSharper disable once NotResolvedInText
        ThrowIf.Argument.IsNull(dataType, "dataType");
        DataType = dataType;
        // DataRow is still null here, so UpdateText leaves the text unchanged. The text is filled
        // when SetDataRow attaches the row.
        UpdateText();
        _excelGenerator = AddIn.ExcelGenerator;
    }

    public override IEnumerable<Enum> Images
    {
        get { return new List<Enum> { Platform.Images.Bag }; }
    }

    public DataRow DataRow { get; private set; }

    /// <summary>
    /// Reading gives false when there is no row or the column holds DBNull. The value goes through
    /// ToString before ToBoolean, so the stored text must parse as a boolean.
    /// </summary>
    public bool InImport
    {
        get
        {
            var val = false;
            if (DataRow != null && DataRow["InImport"] != DBNull.Value)
            {
                val = Convert.ToBoolean(DataRow["InImport"].ToString());
            }

            return val;
        }
        set
        {
            if (DataRow != null)
            {
                var dataTypedSource = DataTypedSource;
                // ReSharper disable once NotResolvedInText
                ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
                // AcceptChanges right after the write commits the flag into the table's current
                // version. OnItemChanged below fires even when there is no row.
                DataRow["InImport"] = value;
                dataTypedSource.AcceptChanges();
            }

            OnItemChanged();
        }
    }

    public bool IsNew { get; set; }

    /// <summary>
    /// This is null when the item has no DataTypedSource parent. IsAlive is based on that.
    /// </summary>
    public DataTypedSource DataTypedSource => Parent as DataTypedSource;

    public DataSource DataSource => DataTypedSource?.DataSource;

    public DataType DataType { get; }

    /// <summary>
    /// True only while SaveObject is filling relations, so a recursive save that reaches this
    /// record again does not save it a second time.
    /// </summary>
    public bool IsSaved { get; private set; }

    /// <summary>
    /// True only while LoadObject is filling relations, for the same recursion reason as IsSaved.
    /// </summary>
    public bool IsLoaded { get; private set; }

    /// <summary>
    /// This menu is for a multi-selection. While the parent's last import is unfinished, only the
    /// continue-import command is offered. The commands act on eventArgs.Items. The selectedObjects
    /// list is used only to ask the DataType's own menu for its items.
    /// </summary>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        var dataTypedSource = DataTypedSource;
        // ReSharper disable once NotResolvedInText
        ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
        if (dataTypedSource.LastImportWasNotFinished)
        {
            return dataTypedSource.ContinueImportCommand();
        }
        var list = new List<ContextMenuCommandItem>();
        // Tables listed in AddIn.ReadOnlyTables are always treated as read-only, whatever the
        // caller passed.
        isReadOnly = isReadOnly || AddIn.ReadOnlyTables.Contains(dataTypedSource.Name);
        var dataSource = DataSource;
        // ReSharper disable once NotResolvedInText
        ThrowIf.Variable.IsNull(dataSource, "dataSource");
        if (!isReadOnly)
        {
            var cmVAddCopies = new ContextMenuCommandItem("_addCopies", Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ДобавитьКопииДляВсехОбъектовВКатегории), null, null)
                {
                    ToolTip = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ДобавитьКопииДляВсехОбъектовВКатегории)
                };
            // The cloning loop runs inside BeginUpdate/EndUpdate on the collection, with
            // IsUpdatable off, so the source is not refreshed once per clone. Example: for 3
            // selected items, ProgressMaximum is 3 and each clone raises ProgressValue by one.
            cmVAddCopies.ClickDelegate += eventArgs =>
            {
                var progressBar = Platform.UI.ProgressBar.ProgressShowerCreator.CreateSynchronousInstance(new ProgressBarOptions
                {
                    HeaderText = Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.Копирование),
                    ProgressMaximum = eventArgs.Items.Count
                });
                dataTypedSource.DataObjects.BeginUpdate();
                progressBar.Start(state =>
                {
                    dataSource.IsUpdatable = false;
                    eventArgs.Items.OfType<IDataObject>().ToList().ForEach(dObj =>
                    {
                        state.ProgressText = dObj.Text;
                        dataTypedSource.CloneDataObject(dObj);
                        state.ProgressValue++;
                    });
                    dataSource.IsUpdatable = true;
                });
                dataTypedSource.DataObjects.EndUpdate();
            };
            cmVAddCopies.Image = Platform.Images.CopyPlus;
            list.Add(cmVAddCopies);
        }

        var cmVExportToExcel = new ContextMenuCommandItem("_exportToExcel", Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ЭкспортироватьВXLSX), null, null);
        cmVExportToExcel.ClickDelegate += eventArgs => dataTypedSource.ExportToExcel(eventArgs.Items.OfType<IDataObject>().ToList());
        cmVExportToExcel.Image = Platform.Images.FileExcel;
        list.Add(cmVExportToExcel);
        if (!isReadOnly)
        {
            var cmVRemoveAll = new ContextMenuCommandItem("_removeAll", Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.УдалитьВсе), null, null);
            cmVRemoveAll.ClickDelegate += eventArgs => dataTypedSource.RemoveDataObjectsWithConfirmation(eventArgs.Items.OfType<IDataObject>().ToList());
            cmVRemoveAll.Image = Platform.Images.MinusBox;
            list.Add(cmVRemoveAll);
        }

        var dataType = DataType;
        if (dataType.ContextMenu != null)
        {
            var dataObjects = selectedObjects.OfType<IDataObject>().ToList();
            var contextItems = dataType.ContextMenu.GetItems(dataObjects);
            if (contextItems.Count > 0)
            {
                list.Add(new ContextMenuSeparator());
                foreach (var menuItem in contextItems)
                {
                    var dtmItem = new ContextMenuCommandItem(menuItem.AutomationId, menuItem.Text, menuItem.Image, null)
                    {
                        Enabled = menuItem.Enabled
                    };
                    // Updates are switched off for the click and switched back on in finally, so
                    // they are restored even if the handler throws.
                    dtmItem.ClickDelegate += eventArgs =>
                    {
                        dataSource.IsUpdatable = false;
                        try
                        {
                            menuItem.Click(eventArgs.Items.OfType<IDataObject>().ToList());
                        }
                        finally
                        {
                            dataSource.IsUpdatable = true;
                        }
                    };
                    list.Add(dtmItem);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// This menu is for a single item and starts from the base item's commands. The read-only and
    /// unfinished-import rules are the same as in the multi-select overload.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        var dataTypedSource = DataTypedSource;
        // ReSharper disable once NotResolvedInText
        ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
        if (dataTypedSource.LastImportWasNotFinished)
        {
            return dataTypedSource.ContinueImportCommand();
        }
        var list = base.GetMenuItems(isReadOnly);
        isReadOnly = isReadOnly || AddIn.ReadOnlyTables.Contains(dataTypedSource.Name);
        if (!isReadOnly)
        {
            // After a duplicate is made, it is selected in the tree when a tree control comes with
            // the event.
            var item = new ContextMenuCommandItem("_addCopy", PlatformLocalizationDictionary.Дублировать, null, null)
            {
                ClickDelegate = eventArgs =>
                {
                    var dataObject = dataTypedSource.CloneDataObject(this);
                    if (eventArgs.TreeControl != null)
                    {
                        eventArgs.TreeControl.SelectedItem = dataObject;
                    }
                },
                Image = Platform.Images.CopyPlus
            };
            list.Add(item);
        }

        var item1 = new ContextMenuCommandItem("_exportToExcel", Platform.Localization.LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ЭкспортироватьВXLSX), null, null)
        {
            ClickDelegate = items => ExportToExcel(),
            Image = Platform.Images.FileExcel
        };
        list.Add(item1);
        if (!isReadOnly)
        {
            var item = new ContextMenuCommandItem("_removeElement", Platform.Localization.LocalizationManagerExtension.GetLocalizedString<StudioKitLocalizationDictionary>(StudioKitLocalizationDictionary.Удалить), null, null)
            {
                ClickDelegate = items => Delete(),
                Image = Platform.Images.MinusBox
            };
            list.Add(item);
        }

        if (DataType.ContextMenu != null)
        {
            // The DataType menu gets a list that holds only this object. Each click runs against
            // that same list.
            var dataObjects = new List<IDataObject> { this };
            List<DataTypeContextMenuItem> contextItems = DataType.ContextMenu.GetItems(dataObjects);
            if (contextItems.Count != 0)
            {
                list.Add(new ContextMenuSeparator());
                foreach (var menuItem in contextItems)
                {
                    var dtmItem = new ContextMenuCommandItem(menuItem.AutomationId, menuItem.Text, menuItem.Image, null)
                    {
                        Enabled = menuItem.Enabled,
                        ClickDelegate = items =>
                        {
                            // Any exception from the custom click is discarded. AcceptChanges on
                            // the source runs either way.
                            try
                            {
                                menuItem.Click(dataObjects);
                            }
                            catch
                            {
                                // ignored
                            }

                            dataTypedSource.AcceptChanges();
                        }
                    };
                    list.Add(dtmItem);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// When a row exists, the new text is written into the DataType's main field through
    /// reflection. If there is no main field, the setter returns before touching the base text.
    /// </summary>
    public override string Text
    {
        set
        {
            if (DataRow != null)
            {
                var dt = ReflectionHelper.GetMainField(DataType);
                if (dt == null)
                {
                    return;
                }

                dt.SetValue(this, value);
            }

            base.Text = Text;
        }
    }

    /// <summary>
    /// Stored in the "CwPCode" column. Reading gives 0 with no row or DBNull, and writing without a
    /// row does nothing. IsVisible compares this value with AddIn.ProductCode.
    /// </summary>
    public int ProductCode
    {
        get
        {
            var val = 0;
            if (DataRow != null && DataRow["CwPCode"] != DBNull.Value)
            {
                val = Convert.ToInt32(DataRow["CwPCode"].ToString());
            }

            return val;
        }
        set
        {
            if (DataRow != null)
            {
                DataRow["CwPCode"] = value;
            }
        }
    }

    /// <summary>
    /// A stored value of 0 or DBNull counts as "no order". The getter then falls back to the item's
    /// 1-based position in the parent collection, or to Id when there is no parent. Example: with
    /// no stored value and collection index 4, it returns 5.
    /// </summary>
    public int OrderNumber
    {
        get
        {
            var val = 0;
            if (DataRow != null)
            {
                var obj = DataRow["OrderNumber"];
                if (obj != DBNull.Value)
                {
                    val = Convert.ToInt32(obj);
                }
            }

            if (val == 0)
            {
                if (DataTypedSource != null)
                {
                    val = DataTypedSource.DataObjects.IndexOf(this) + 1;
                }
                else
                {
                    val = Id;
                }
            }

            return val;
        }
        set
        {
            if (DataRow != null)
            {
                DataRow["OrderNumber"] = value;
            }
        }
    }

    /// <summary>
    /// Raises PropertyChanged for "IsFiltered" so that anything bound to the filter state
    /// re-evaluates it.
    /// </summary>
    public void Refresh()
    {
        InvokePropertyChanged("IsFiltered");
    }

    IDataTypedSource IDataObject.DataTypedSource => Parent as IDataTypedSource;

    /// <summary>
    /// Unlike the public DataSource property, which returns null, this throws when the item is
    /// detached. Callers can test IDataSourceProvider.IsDataSource first.
    /// </summary>
    IDataSource IDataSourceProvider.DataSource
    {
        get
        {
            var dataSource = DataTypedSource?.DataSource;
            if (dataSource == null)
            {
                throw new NullReferenceException();
            }

            return dataSource;
        }
    }

    bool IDataSourceProvider.IsDataSource => DataTypedSource?.DataSource != null;

    IDataType IExportable.DataType => DataType;

    /// <summary>
    /// Read lazily from the "id" column with a direct int cast, so the column must hold a boxed
    /// int. Once the value is nonzero it stays cached.
    /// </summary>
    public int Id
    {
        get
        {
            if (DataRow != null && _id == 0)
            {
                _id = (int)DataRow["id"];
            }

            return _id;
        }
    }

    /// <summary>
    /// Saves with dependent objects included.
    /// </summary>
    public void SaveObject(object objectToSave)
    {
        SaveObject(objectToSave, true);
    }

    /// <summary>
    /// Copies objectToSave into this record. A null object, or one the DataType cannot accept, is
    /// ignored.
    /// </summary>
    public void SaveObject(object objectToSave, bool saveDependentObjects)
    {
        if (objectToSave == null)
        {
            return;
        }
        var updA = false;
        var dataSource = DataSource;
        ThrowIf.Variable.IsNull(dataSource, "dataSource");
        // Updates are switched off only if they were on, and updA records that. A nested save
        // therefore leaves the flag alone, and only the outermost call switches updates back on in
        // finally.
        if (dataSource.IsUpdatable)
        {
            dataSource.IsUpdatable = false;
            updA = true;
        }

        try
        {
            if (!DataType.IsTypeAssignableFrom(objectToSave.GetType()))
            {
                return;
            }

            foreach (var item in DataType.DataFieldsPrimitive)
            {
                // Read-only, lazily loaded and dependent primitive fields are not written.
                // File-reference fields below are copied without those checks.
                if (item.IsReadOnly || item.IsLazyLoad || item.IsDependent)
                {
                    continue;
                }

                var value = item.GetPropertyValue(objectToSave);
                item.SetValue(this, value);
            }

            foreach (var item in DataType.DataFieldsFileReference)
            {
                var value = item.GetPropertyValue(objectToSave);
                item.SetValue(this, value);
            }

            // IsSaved is set before the relation loops, so a dependent save that cycles back here
            // sees it and stops.
            IsSaved = true;
            // For each non-virtual parent relation, the related record is found by reference
            // equality on its Object, since both sides are typed object. If none matches, a new
            // record is added. A null property value clears the link.
            foreach (var p in DataType.DataFieldsParent.Cast<DataFieldParent>())
            {
                if (p.IsVirtualParent)
                {
                    continue;
                }

                var value = p.GetPropertyValue(objectToSave);
                if (value == null)
                {
                    p.SetParentData(this, null);
                    continue;
                }

                DataObject childDataObject = null;
                var dts = (DataTypedSource)(object)dataSource.GetDataTypedSource(p.RelationType);
                foreach (DataObject dataObject in dts.DataObjects)
                {
                    if (dataObject.Object != value)
                    {
                        continue;
                    }
                    childDataObject = dataObject;
                    break;
                }

                // With no match, a new record of the parent type is created for the object.
                if (childDataObject == null)
                {
                    childDataObject = dts.AddNewDataObject();
                }

                // The dependent is saved only when it is not already being saved and
                // saveDependentObjects is true. Its own save then uses the one-argument overload,
                // which includes dependents again.
                if (!childDataObject.IsSaved & saveDependentObjects)
                {
                    childDataObject.SaveObject(value);
                }

                p.SetParentData(this, childDataObject);
            }

            // Child collections are rebuilt in the object's list order, with each element matched
            // or created like a parent. A property value that is not an IList leaves the relation
            // untouched.
            foreach (var item in DataType.DataFieldsChildren.OfType<DataFieldChild>())
            {
                if (item.IsVirtualChildren)
                {
                    continue;
                }

                if (item.GetPropertyValue(objectToSave) is not IList list)
                {
                    continue;
                }

                var data = new List<IDataObject>();
                var dts = (DataTypedSource)(object)dataSource.GetDataTypedSource(item.RelationType);
                foreach (var obj in list)
                {
                    DataObject child = null;
                    foreach (DataObject dataObject in dts.DataObjects)
                    {
                        if (dataObject.Object != obj)
                        {
                            continue;
                        }
                        child = dataObject;
                        break;
                    }

                    if (child == null)
                    {
                        child = dts.AddNewDataObject();
                    }

                    if (!child.IsSaved & saveDependentObjects)
                    {
                        child.SaveObject(obj);
                    }

                    data.Add(child);
                }

                item.SetData(this, data);
            }

            // List relations follow the same match-or-create pattern. SetData replaces the stored
            // list with the records collected here.
            foreach (var item in DataType.DataFieldsList.Cast<DataFieldList>())
            {
                if (item.IsVirtualList)
                {
                    continue;
                }

                if (item.GetPropertyValue(objectToSave) is not IList list)
                {
                    continue;
                }

                var data = new List<IDataObject>();
                var dts = (DataTypedSource)(object)dataSource.GetDataTypedSource(item.RelationType);
                foreach (var obj in list)
                {
                    DataObject child = null;
                    foreach (DataObject dataObject in dts.DataObjects)
                    {
                        if (dataObject.Object != obj)
                        {
                            continue;
                        }
                        child = dataObject;
                        break;
                    }

                    if (child == null)
                    {
                        child = dts.AddNewDataObject();
                    }

                    if (!child.IsSaved & saveDependentObjects)
                    {
                        child.SaveObject(obj);
                    }

                    data.Add(child);
                }

                item.SetData(this, data);
            }

            // Clears the flag on normal completion. The finally block clears it again, so an
            // exception does not leave the record marked as saving.
            IsSaved = false;
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            IsSaved = false;
            if (updA)
            {
                dataSource.IsUpdatable = true;
            }
        }
    }

    /// <summary>
    /// With isNewInstance, a fresh object is built and filled. Otherwise the cached Object is
    /// returned, which is null in this class. The as-cast gives null when the type does not match
    /// T.
    /// </summary>
    public T LoadObject<T>(bool isNewInstance)
        where T : class
    {
        if (isNewInstance)
        {
            return LoadValue(true) as T;
        }

        return Object as T;
    }

    /// <summary>
    /// A new instance from the DataType is filled in non-cached mode, so related objects are also
    /// created as new instances.
    /// </summary>
    public object LoadValue(bool isNewInstance)
    {
        if (isNewInstance)
        {
            var objectToLoad = DataType.CreateInstance();
            LoadObject(objectToLoad, false);
            return objectToLoad;
        }

        return Object;
    }

    public object GetFieldValue(string fieldName)
    {
        var field = DataType.DataFields[fieldName];
        return field.GetValue(this);
    }

    /// <summary>
    /// Fills objectToLoad from this record. An IDbObject is flagged as being in database
    /// serialization and linked back to this record for the whole call, and finally clears the flag
    /// even if loading fails.
    /// </summary>
    public virtual void LoadObject(object objectToLoad, bool isDbCash)
    {
        var dbObject = objectToLoad as IDbObject;
        if (dbObject != null)
        {
            dbObject.IsDbSerialization = true;
            dbObject.DataObject = this;
        }

        try
        {
            var ii = objectToLoad as DbKitItem;
            if (ii != null)
            {
                // A DbKitItem needs the data source. A detached record throws here before any
                // field is loaded.
                ii.DataSource = DataSource ?? throw new NullReferenceException();
            }

            if (objectToLoad == null)
            {
                throw new ArgumentNullException("objectToLoad");
            }

            var dbIdProvider = objectToLoad as IDbIdProvider;
            if (dbIdProvider != null)
            {
                // DbId is set before the type check, so even an object the DataType rejects
                // receives the record's id.
                dbIdProvider.DbId = Id;
            }

            if (!DataType.IsTypeAssignableFrom(objectToLoad.GetType()))
            {
                return;
            }

            // Static lazy-load properties are bound to this record before the fields are copied.
            InitLazyLoadProperties(objectToLoad);
            // Primitive fields are copied, skipping lazy, read-only and dependent ones, as
            // SaveObject does. File references are always copied.
            foreach (var item in DataType.DataFieldsPrimitive)
            {
                if (item.IsLazyLoad || item.IsReadOnly || item.IsDependent)
                {
                    continue;
                }

                SetPrimitiveFields(objectToLoad, item);
            }

            foreach (var item in DataType.DataFieldsFileReference)
            {
                SetPrimitiveFields(objectToLoad, item);
            }

            // Set before relations are loaded, so a related record that leads back here does not
            // reload this one.
            IsLoaded = true;
            foreach (var p in DataType.DataFieldsParent.Cast<DataFieldParent>())
            {
                if (p.IsVirtualParent)
                {
                    continue;
                }

                var childData = (DataObject)p.GetParentData(this);
                if (childData == null)
                {
                    continue;
                }

                // In cached mode, the related record's existing Object is assigned as-is.
                // Otherwise the property's current instance is reused, or created when it is null,
                // and is filled only if that record is not already loading.
                if (isDbCash)
                {
                    p.SetPropertyValue(objectToLoad, childData.Object);
                }
                else
                {
                    var localObjectToLoad = p.GetPropertyValue(objectToLoad);
                    if (localObjectToLoad == null)
                    {
                        localObjectToLoad = p.CreateInstance();
                        p.SetPropertyValue(objectToLoad, localObjectToLoad);
                    }

                    if (localObjectToLoad != null && !childData.IsLoaded)
                    {
                        childData.LoadObject(localObjectToLoad, false);
                    }
                }
            }

            LoadChildren(objectToLoad, isDbCash);
            LoadList(objectToLoad, isDbCash);
            foreach (var item in DataType.DataFieldsList.Cast<DataFieldList>())
            {
                if (item.IsVirtualList)
                {
                    continue;
                }

                var val = item.GetPropertyValue(objectToLoad) as IList;
                val.Clear();
                var children = item.GetData(this);
                foreach (var child in children)
                {
                    if (isDbCash)
                    {
                        val.Add(child.Object);
                        continue;
                    }

                    var co = child.DataType.CreateInstance();
                    if (!((DataObject)child).IsLoaded)
                    {
                        child.LoadObject(co, false);
                    }
                    val.Add(co);
                }
            }

            IsLoaded = false;
        }
        finally
        {
            if (dbObject != null)
            {
                dbObject.IsDbSerialization = false;
            }
        }
    }

    /// <summary>
    /// Builds one export row. ExportToExcel writes it under the rows from DataType.GetExcelHeader.
    /// </summary>
    public IRow GetExcelRow()
    {
        var row = new Row();
        foreach (var item in DataType.DataFieldsPrimitive)
        {
            if (!item.ExportToExcel)
            {
                continue;
            }

            var str = item.GetStringValue(this);
            // int and double fields pass true as the second Cell argument. Every other cell in the
            // row passes false.
            if (item.PropertyType == typeof(int) || item.PropertyType == typeof(double))
            {
                row.Cells.Add(new Cell(str, true));
                continue;
            }

            row.Cells.Add(new Cell(str, false));
        }

        foreach (var item in DataType.DataFieldsFileReference)
        {
            if (item.IsReadOnly || !item.Visible)
            {
                continue;
            }

            var value = item.GetValue(this);
            row.Cells.Add(new Cell(Converter.ToString(value), false));
        }

        foreach (var dataFieldParent in DataType.DataFieldsParent.Cast<DataFieldParent>())
        {
            if (dataFieldParent.IsReadOnly || !dataFieldParent.Visible || dataFieldParent.IsPrivateRef)
            {
                continue;
            }

            var parentData = dataFieldParent.GetParentData(this);
            // A missing parent still adds an empty cell, so the columns that follow stay in place.
            if (parentData == null)
            {
                row.Cells.Add(new Cell(string.Empty, false));
                continue;
            }

            row.Cells.Add(new Cell(parentData.Text, false));
        }

        foreach (var item in DataType.DataFieldsList)
        {
            if (item.IsReadOnly || !item.Visible)
            {
                continue;
            }

            var data = item.GetData(this);
            if (data == null)
            {
                row.Cells.Add(new Cell(string.Empty, false));
                continue;
            }

            // The texts of the related records are joined, each followed by a newline. Example:
            // records "A" and "B" give "A", newline, "B", newline.
            var text = data.Aggregate(string.Empty, (current, dataObject) => current + dataObject.Text + Environment.NewLine);
            row.Cells.Add(new Cell(text, false));
        }

        return row;
    }

    /// <summary>
    /// Writes a sheet with the DataType header rows followed by this single record's row.
    /// </summary>
    public void ExportToExcel()
    {
        if (_excelGenerator == null)
        {
            return;
        }

        var rows = new List<IRow>();
        rows.AddRange(DataType.GetExcelHeader());
        rows.Add(GetExcelRow());
        _excelGenerator.Write(rows, null);
    }

    /// <summary>
    /// Reads one column of this record straight from the database, using the typed source's name as
    /// the table and Id as the key. It throws when the record is detached.
    /// </summary>
    public object GetSqlValue(string fieldName)
    {
        var dataSource = DataSource;
        ThrowIf.Variable.IsNull(dataSource, "dataSource");
        var dataTypedSource = DataTypedSource;
        ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
        return dataSource.GetSqlValue(fieldName, dataTypedSource.Name, Id);
    }

    #region =====================IDataObject
    int IExportable.GetExportableObjectsCount()
    {
        return 1;
    }

    IDataObject[] IExportable.GetExportableDataObjects()
    {
        IDataObject[] dataObjects = { this };
        return dataObjects;
    }
    #endregion

    #region =====================IPropertyGridImageProvider
    /// <summary>
    /// The first primitive field marked MainImage wins, even when its value is not an IImageSource,
    /// in which case the result is null. If there is none, the first MainImage parent that provides
    /// an image is used. Last, the cached Object is tried.
    /// </summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage
    {
        get
        {
            foreach (var item in DataType.DataFieldsPrimitive.Where(dataFieldPrimitive =>
                     dataFieldPrimitive.MainImage))
            {
                return item.GetValue(this) as IImageSource;
            }

            foreach (var dataFieldParent in DataType.DataFieldsParent.Cast<DataFieldParent>())
            {
                if (!dataFieldParent.MainImage)
                {
                    continue;
                }

                if (dataFieldParent.GetValue(this) is IPropertyGridImageProvider parentData)
                {
                    return parentData.PropertyGridImage;
                }
            }

            IImageSource image = null;
            if (Object is IPropertyGridImageProvider pgip)
            {
                image = pgip.PropertyGridImage;
            }

            return image;
        }
    }

    public event EventHandler PropertyGridImageChanged;

    public void OnPropertyGridImageChanged()
    {
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
    }
        #endregion

    /// <summary>
    /// Switches updates off on the data source. BeginUpdate below switches them back on. Both do
    /// nothing when the record is detached.
    /// </summary>
    public void StopUpdate()
    {
        if (DataSource != null)
        {
            DataSource.IsUpdatable = false;
        }
    }

    public void BeginUpdate()
    {
        if (DataSource != null)
        {
            DataSource.IsUpdatable = true;
        }
    }

    public void SetSqlValue(string fieldName, object val)
    {
        // Null becomes DBNull so that the parameter is sent as a database null.
        if (val == null)
        {
            val = DBNull.Value;
        }

        var dataSource = DataSource;
        ThrowIf.Variable.IsNull(dataSource, "dataSource");
        var dataTypedSource = DataTypedSource;
        ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
        // If the table has no such column, the call returns without error.
        if (!dataSource.ContainsSqlColumn(fieldName, dataTypedSource.Name))
        {
            return;
        }

        try
        {
            // The table and column names are bracketed in the command text, and the value travels
            // as the @value parameter.
            var cmdText = $"UPDATE [{dataTypedSource.Name}] SET [{fieldName}]=@value Where [Id] = '{Id}'";
            var dbCommand = dataSource.DbConnection.CreateDbCommand(cmdText);
            var parameter = dataSource.DbConnection.CreateDbParameter("@value", val);
            dbCommand.Parameters.Add(parameter);
            dataTypedSource.ExecuteNonQuerySqlCmd(dbCommand);
        }
        catch (Exception)
        {
            throw;
        }
    }

    public Reflection.IItemType ItemType => DataType;

    /// <summary>
    /// Null in this class. Reference matching in SaveObject, cached loading and the image and
    /// filter lookups all depend on a subclass supplying it.
    /// </summary>
    public virtual object Object => null;

    public virtual void ResetObject()
    {
    }

    /// <summary>
    /// Removal goes through the parent source's confirmation step.
    /// </summary>
    private void Delete()
    {
        var dataTypedSource = DataTypedSource;
        ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
        dataTypedSource.RemoveDataObjectWithConfirmation(this);
    }

    /// <summary>
    /// Per-record cache of lazily read column values, keyed by field name. Null and DBNull results
    /// are cached like any other value.
    /// </summary>
    private readonly Dictionary<string, object> _lazyVals = new();

    /// <summary>
    /// The display text comes from the DataType's main field, with a null value shown as an empty
    /// string. With no row or no main field, the text is left unchanged.
    /// </summary>
    public void UpdateText()
    {
        if (DataRow != null)
        {
            var dt = ReflectionHelper.GetMainField(DataType);
            if (dt == null)
            {
                return;
            }

            var val = dt.GetValue(this);
            var text = val != null ? val.ToString() : string.Empty;
            base.Text = text;
        }
    }

    /// <summary>
    /// Re-attaching the same row is ignored, so the text is not read again.
    /// </summary>
    private void SetDataRow(DataRow dataRow)
    {
        if (DataRow == dataRow)
        {
            return;
        }

        DataRow = dataRow;
        UpdateText();
    }

    /// <summary>
    /// Scans the public static properties of the object's runtime type. Each one that holds an
    /// IDbLazyLoadProperty is told to bind objectToLoad to this record.
    /// </summary>
    private void InitLazyLoadProperties(object objectToLoad)
    {
        var oTLType = objectToLoad.GetType();
        var propertyInfoArray = oTLType.GetProperties(BindingFlags.Static | BindingFlags.Public);
        foreach (var propertyInfo in propertyInfoArray)
        {
            (propertyInfo.GetValue(null, null) as IDbLazyLoadProperty)?.SetDataObject(objectToLoad, this);
        }
    }

    /// <summary>
    /// Fills non-virtual child collections. When the property is not an IList, a new collection is
    /// created from the field and assigned first. The collection is cleared and refilled in the
    /// relation's order.
    /// </summary>
    internal void LoadChildren(object objectToLoad, bool isDbCash)
    {
        foreach (var item in DataType.DataFieldsChildren.Cast<DataFieldChild>())
        {
            if (item.IsVirtualChildren)
            {
                continue;
            }

            if (item.GetPropertyValue(objectToLoad) is not IList val)
            {
                val = item.CreateInstance() as IList;
                item.SetPropertyValue(objectToLoad, val);
            }

            val.Clear();
            foreach (DataObject child in item.GetData(this))
            {
                if (isDbCash)
                {
                    val.Add(child.Object);
                    continue;
                }

                // In non-cached mode every child gets a fresh instance. A child record that is
                // already loading is not filled again, but its new instance is still added.
                var co = child.DataType.CreateInstance();
                if (!child.IsLoaded)
                {
                    child.LoadObject(co, false);
                }

                if (co == null)
                {
                    continue;
                }

                val.Add(co);
            }
        }
    }

    /// <summary>
    /// Same pattern as LoadChildren, for list relations.
    /// </summary>
    internal void LoadList(object objectToLoad, bool isDbCash)
    {
        foreach (var item in DataType.DataFieldsList.Cast<DataFieldList>())
        {
            if (item.IsVirtualList)
            {
                continue;
            }

            if (item.GetPropertyValue(objectToLoad) is not IList val)
            {
                val = item.CreateInstance() as IList;
                item.SetPropertyValue(objectToLoad, val);
            }

            val.Clear();
            var children = item.GetData(this);
            foreach (var child in children)
            {
                if (isDbCash)
                {
                    val.Add(child.Object);
                    continue;
                }

                var co = child.DataType.CreateInstance();
                if (!((DataObject)child).IsLoaded)
                {
                    child.LoadObject(co, false);
                }

                val.Add(co);
            }
        }
    }

    /// <summary>
    /// Converts the value when its runtime type differs from the property type, except for Image
    /// and enum targets. Example: a decimal 3 headed for an int property becomes int 3 through
    /// Convert.ChangeType.
    /// </summary>
    private void SetPrimitiveFields(object objectToLoad, IItemProperty field)
    {
        var val = field.GetValue(this);
        if (val != null && field.GetPropertyType() != typeof(Image) && val.GetType() != field.GetPropertyType() &&
            !field.GetPropertyType().IsEnum)
        {
            val = Convert.ChangeType(val, field.GetPropertyType());
        }

        field.SetPropertyValue(objectToLoad, val);
    }

    /// <summary>
    /// Only the first read of a field reaches the database. Later reads return the cached value,
    /// even if the column has changed since.
    /// </summary>
    public object GetLazyValue(string fieldName)
    {
        if (!_lazyVals.TryGetValue(fieldName, out var val))
        {
            val = GetSqlValue(fieldName);
            _lazyVals.Add(fieldName, val);
        }

        return val;
    }

    /// <summary>
    /// The cache keeps the value exactly as given, including null. SetSqlValue then writes it,
    /// turning null into DBNull, and does nothing when the column is missing.
    /// </summary>
    public void SetLazyValue(string fieldName, object value)
    {
        if (_lazyVals.ContainsKey(fieldName))
        {
            _lazyVals[fieldName] = value;
        }
        else
        {
            _lazyVals.Add(fieldName, value);
        }

        SetSqlValue(fieldName, value);
    }

    /// <summary>
    /// A record counts as alive while it still has a DataTypedSource parent.
    /// </summary>
    public bool IsAlive => DataTypedSource != null;

    /// <summary>
    /// The record is hidden when its table is listed in AddIn.FiltredTables and its ProductCode
    /// differs from AddIn.ProductCode. Otherwise the DataType's PreFilter, applied to Object, must
    /// also pass. The setter only affects the base flag.
    /// </summary>
    public override bool IsVisible
    {
        get
        {
            var dataTypedSource = DataTypedSource;
            ThrowIf.Variable.IsNull(dataTypedSource, "dataTypedSource");
            if (AddIn.FiltredTables.Contains(dataTypedSource.Name) && ProductCode != AddIn.ProductCode)
            {
                return false;
            }

            if (DataType.PreFilter != null)
            {
                return DataType.PreFilter.DataTypeFilter(Object) && base.IsVisible;
            }

            return base.IsVisible;
        }
        set
        {
            base.IsVisible = value;
        }
    }

    /// <summary>
    /// An Object that implements IDbConstructObject gets its creation hook and is then saved into
    /// the row with its dependents. After that, listeners are notified and the record stops
    /// counting as new.
    /// </summary>
    public void Initialize()
    {
        if (Object is IDbConstructObject co)
        {
            co.OnCreateInDb();
            SaveObject(co);
        }

        OnItemChanged();
        IsNew = false;
    }

    /// <summary>
    /// A DataRow subclass that carries its DataObject. Its constructor attaches the row through
    /// SetDataRow, which sets DataRow and refreshes the text.
    /// </summary>
    public class CustomDataRow : DataRow
    {
        internal DataObject _dataObject;

        public CustomDataRow(DataObject dataObject, DataRowBuilder builder)
            : base(builder)
        {
            this._dataObject = dataObject;
            _dataObject.SetDataRow(this);
        }

        public DataObject DataObject => _dataObject;
    }
}
