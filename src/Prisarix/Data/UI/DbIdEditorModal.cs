/*
 * Modal editor that lets the user pick a data object for an id property. It has two entry points:
 * the standard UITypeEditor EditValue driven by a descriptor context, and a descriptor-based
 * overload that also passes the owner's filter string. Both resolve the object type, data source
 * and optional selector. They load every selected object from the chosen data object and return
 * its Id. Cancelled or failed edits return the incoming value, and exceptions are logged rather
 * than thrown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Data.Filter;
using Prisarix.Data.Forms;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit;
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.Data.UI;

public class DbIdEditorModal : DbIdEditorBase, IModalEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context) => UITypeEditorEditStyle.Modal;

    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
    {
        try
        {
            var obj = context!.Instance;
            if (obj is ICustomTypeDescriptor typeDescriptor)
                obj = typeDescriptor.GetPropertyOwner(context.PropertyDescriptor);
            var objectList = obj as IList;
            var type = GetObjectType(obj, objectList, context.PropertyDescriptor);
            // The base UITypeEditor.EditValue returns the value unchanged, so each early exit
            // leaves the property as it was.
            if (type is null)
                return base.EditValue(context, provider, value);
            var dataSource = DataSourceProviderHelper.GetDataSource(context, type);
            if (dataSource is null)
                return base.EditValue(context, provider, value);
            var selector = GetSelector(context.Instance as ICustomTypeDescriptor, context.PropertyDescriptor);
            IDataObject? dataObj;
            if (selector is null)
            {
                // A non-negative int preselects that id; negative or non-int values open the
                // dialog with -1.
                if (value is int and >= 0)
                    dataObj = dataSource.UserSelect(type, (int)value);
                else dataObj = dataSource.UserSelect(type, -1);
            }
            else
            {
                dataObj = selector();
            }

            if (dataObj is null)
                return base.EditValue(context, provider, value);
            // Each selected object is loaded from the same data object and keeps its own DbId.
            if (objectList != null)
                foreach (var item in objectList)
                    LoadObject(EditorHelper.GetObject(item)!, dataObj);
            else
                LoadObject(EditorHelper.GetObject(obj)!, dataObj);
            return dataObj.Id;
        }
        catch (Exception e)
        {
            ExceptionLogger.Log(e);
        }
        // Reached only after a logged exception.
        return value;
    }

    /// <summary>
    /// Virtual so DbIdListEditorModal can wrap it; unlike the context overload, this one passes the
    /// owner's filter to UserSelect.
    /// </summary>
    public virtual object? EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object? value)
    {
        try
        {
            var obj = customTypeDescriptor.GetPropertyOwner(propertyDescriptor);
            var objectList = obj as IList;
            var type = GetObjectType(obj, objectList, propertyDescriptor);
            var dbFilter = GetDbFilter(obj);
            if (type is null)
                return value;
            var dataSource = DataSourceProviderHelper.GetDataSource(customTypeDescriptor, propertyDescriptor, type);
            if (dataSource is null)
                return value;
            var selector = GetSelector(customTypeDescriptor, propertyDescriptor);
            IDataObject? dataObj;
            if (selector is null)
            {
                if (value is int and >= 0)
                    dataObj = dataSource.UserSelect(type, dbFilter, (int)value);
                else dataObj = dataSource.UserSelect(type, dbFilter, -1);
            }
            else
            {
                dataObj = selector();
            }

            if (dataObj is null)
                return value;
            if (objectList != null)
                foreach (var item in objectList)
                    LoadObject(EditorHelper.GetObject(item)!, dataObj);
            else
                LoadObject(EditorHelper.GetObject(obj)!, dataObj);
            return dataObj.Id;
        }
        catch (Exception e)
        {
            ExceptionLogger.Log(e);
        }
        return value;
    }

    /// <summary>
    /// Null when the unwrapped owner is not an IDbObjectFilter, so UserSelect then gets a null
    /// filter.
    /// </summary>
    private string? GetDbFilter(object? obj)
    {
        var filterProvider = EditorHelper.GetObject(obj) as IDbObjectFilter;
        string? filter = null;
        if (filterProvider != null)
            filter = filterProvider.GetFilter();
        return filter;
    }
}
