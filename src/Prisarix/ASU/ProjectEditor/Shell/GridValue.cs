using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio.WPF;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>Достаёт из значений ячеек сетки стоящие за ними объекты.</summary>
internal static class GridValue
{
    /// <summary>Запись базы за значением: само значение или объект его описателя.</summary>
    public static IDbObject? RecordOf(object value)
    {
        var record = value as IObjectTypeDescriptor;
        // Values that are neither records nor descriptors of records give null.
        return (record is not null ? record.Object : value) as IDbObject;
    }

    /// <summary>Владелец свойства в описателе; у обёртки объекта — сам объект.</summary>
    public static object? PropertiesOf(
        ICustomTypeDescriptor descriptor,
        PropertyDescriptor property)
    {
        Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));

        var owner = descriptor.GetPropertyOwner(property);
        // Owners wrapped as items are unwrapped so callers receive the object itself.
        return owner is IItemObject item ? item.Object : owner;
    }
}
