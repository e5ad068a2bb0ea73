/*
 * Plain data object implementing IDataObject whose state is held in auto-properties. Settable
 * properties such as Name, Text, Category, Tab, IsVisible, OrderNumber and ProductCode keep
 * whatever the caller assigns. Get-only properties are never assigned here, so they keep their
 * type defaults: null for references, 0 for numbers and false for flags.
 */
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Prisarix.Graphic.Db.Tests;

public sealed class DataObject : IDataObject
{
    #region IItem Members



    #region ICategoryProvider Members

    public string Category { get; set; }

    public event EventHandler CategoryChanged;

    #endregion

    public event PropertyChangedEventHandler PropertyChanged;

    public string Name { get; set; }

    public string Text { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Never set in this class, so it stays null.
    /// </summary>
    public IEnumerable<Enum> Images { get; }

    public CwColor TextColor { get; set; }

    public string Tab { get; set; }

    public ApplicationTypeEnum[] Application { get; set; }

    public ApplicationTypeEnum[] ExceptApplication { get; set; }

    public bool IsVisible { get; set; }

    /// <summary>
    /// Never set, so it stays 0.
    /// </summary>
    public int Version { get; }

    public IItemComposite Parent { get; set; }

    public IItem Copy() => throw new NotImplementedException();

    public void OnFree() => throw new NotImplementedException();

    public bool IsCheckable { get; }

    public bool IsCategoryCheckable { get; }

    /// <summary>
    /// Nullable, so a caller can leave the checked state unset as well as true or false.
    /// </summary>
    public bool? IsChecked { get; set; }

    public event EventHandler CheckedChanged;

    /// <summary>
    /// Never set, unlike the settable Parent, so it stays null whatever Parent holds.
    /// </summary>
    public IItemComposite MainParent { get; }

    public List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly) => throw new NotImplementedException();

    public string FullPathText { get; }

    public bool IsApplicationVisible { get; }

    public CadPlatform CadPlatform { get; set; }

    public IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects) => throw new NotImplementedException();

    public event EventHandler ItemChanged;

    #endregion

    #region IItemObject Members

    public IItemType ItemType { get; }

    public void SaveObject(object objectToSave) => throw new NotImplementedException();

    public object Object { get; }

    public void StopUpdate()
    {
        throw new NotImplementedException();
    }

    public void BeginUpdate()
    {
        throw new NotImplementedException();
    }

    #endregion

    #region IDataObject Members

    public IDataSource DataSource { get; }

    /// <summary>
    /// Explicit implementation, visible only through IDataSourceProvider, with a fixed value of
    /// false.
    /// </summary>
    bool IDataSourceProvider.IsDataSource => false;

    public IDataType DataType { get; }

    public int GetExportableObjectsCount() => throw new NotImplementedException();

    public IDataObject[] GetExportableDataObjects() => throw new NotImplementedException();

    /// <summary>
    /// No code here assigns the image, so it stays null.
    /// </summary>
    public IImageSource PropertyGridImage { get; }
    public event EventHandler PropertyGridImageChanged;
    public IDataTypedSource DataTypedSource { get; }
    /// <summary>
    /// Get-only and unassigned, so every instance has Id 0.
    /// </summary>
    public int Id { get; }
    public void SaveObject(object objectToSave, bool saveDependentObjects) => throw new NotImplementedException();

    public void LoadObject(object objectToLoad, bool isDbCash) => throw new NotImplementedException();

    public object LoadValue(bool isNewInstance)
    {
        throw new NotImplementedException();
    }

    public T LoadObject<T>(bool isNewInstance) where T : class
    {
        throw new NotImplementedException();
    }

    public object GetFieldValue(string fieldName)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Settable; the default is 0 until a caller assigns a value.
    /// </summary>
    public int OrderNumber { get; set; }

    public int ProductCode { get; set; }

    #endregion

    #region Export members

    /// <summary>
    /// Plain settable flag with no logic attached; it starts as false.
    /// </summary>
    public bool InImport { get; set; }
    public void ExportToExcel() => throw new NotImplementedException();

    public IRow GetExcelRow() => throw new NotImplementedException();

    public void SetSqlValue(string fieldName, object val) => throw new NotImplementedException();

    public object GetSqlValue(string value) => throw new NotImplementedException();

    public void Refresh() => throw new NotImplementedException();
    #endregion
}
