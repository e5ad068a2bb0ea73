/*
 * Converts between integer database ids and the display text of the matching data object in the
 * property grid. ConvertTo looks up an int id in the data source for the object type and returns
 * its Text. ConvertFrom scans that source for a matching Text and returns its Id. The object type
 * comes from unwrapping the edited instance, or is fixed to T in the generic subclass. Missing
 * sources and unknown values map to -1 or an empty string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Data.Forms;
using Prisarix.Data.Forms.Design;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data.UI;

public sealed class DbIdConverter<T> : DbIdConverter where T : class
{
    /// <summary>
    /// Ignores the context and always uses T, so no instance unwrapping happens.
    /// </summary>
    protected override Type GetObjectType(ITypeDescriptorContext? context) => typeof (T);
}

public class DbIdConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
    {
        if(sourceType == typeof (string))
            return true;
        return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        if(destinationType == typeof (string))
            return true;
        return base.CanConvertTo(context, destinationType);
    }

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
    {
        // Null converts to -1, the same result as a string with no matching object.
        if(value is null)
            return -1;
        if (value is not string text)
            return base.ConvertFrom(context, culture, value);
        var type = GetObjectType(context);
        var dataSource = DataSourceProviderHelper.GetDataSource(context, type);
        if (dataSource is null)
            return -1;
        // Linear scan with exact, case-sensitive string equality; when several objects share a
        // text, the earliest one's id wins.
        foreach (var dataObject in dataSource.GetDataTypedSource(type).DataObjects)
        {
            if(dataObject.Text == text)
                return dataObject.Id;

        }
        return -1;
    }

    /// <summary>
    /// Unwraps in a fixed order: descriptor owner, first element of a non-empty list (so a
    /// multi-selection uses only its first item), that item's descriptor owner, then the object
    /// wrapped by IItemObject. A null context or null final object throws here.
    /// </summary>
    protected virtual Type? GetObjectType(ITypeDescriptorContext? context)
    {
        var obj = context!.Instance;
        if (obj is ICustomTypeDescriptor typeDescriptor)
            obj = typeDescriptor.GetPropertyOwner(context.PropertyDescriptor);
        if (obj is IList { Count: > 0 } list)
            obj = list[0];
        if (obj is ICustomTypeDescriptor itemDescriptor)
            obj = itemDescriptor.GetPropertyOwner(context.PropertyDescriptor);
        if (obj is IItemObject itemObject)
            obj = itemObject.Object;
        return obj!.GetType();
    }

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
        if(value is null)
            return null;
        // Only boxed int values are translated; any other value is returned unchanged whatever the
        // destination type.
        if (value.GetType() != typeof (int))
            return value;
        if (destinationType != typeof (string))
            return base.ConvertTo(context, culture, value, destinationType);
        var type = GetObjectType(context);
        if(type == null)
            return string.Empty;
        var dataSource = DataSourceProviderHelper.GetDataSource(context, type);
        if (dataSource is null)
            return string.Empty;
        var dataObj = dataSource.GetDataTypedSource(type).GetDataObject((int)value);
        // An id with no data object gives an empty string, not null.
        return dataObj is null ? string.Empty : dataObj.Text;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context) => true;
}
