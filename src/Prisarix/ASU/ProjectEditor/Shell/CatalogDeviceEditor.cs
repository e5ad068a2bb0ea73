using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Кнопочный редактор (<see cref="IModalEditor"/>) свойства:
/// <c>PickDevice</c> каталога (<see cref="ICatalogDevicePicker"/>) — новое
/// устройство ячейки, отмена — прежнее.
/// </summary>
public sealed class CatalogDeviceEditor : IModalEditor
{
    /// <see cref="IModalEditor.EditValue"/>: <c>PickDevice</c> — новое устройство ячейки, отмена — прежнее.
    public object EditValue(
        ICustomTypeDescriptor customTypeDescriptor,
        PropertyDescriptor propertyDescriptor,
        object? value)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeDescriptor);
        // If the row properties are not a picker, or the pick is cancelled or returns something
        // that is not an IDbObject, the old value is returned unchanged.
        return ((GridValue.PropertiesOf(customTypeDescriptor, propertyDescriptor) as ICatalogDevicePicker)?.PickDevice()
                as IDbObject) ?? value;
    }
}
