/*
 * Modal editor for the cable cell: it finds the properties object behind the edited property, lets
 * it pick a wire and returns that wire, or the value it was given when the object is not a picker
 * or the pick returns null.
 */
using System.ComponentModel;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ASU.ProjectEditor.Cables;

public sealed class CatalogCableEditor : IModalEditor
{
    public object EditValue(
        ICustomTypeDescriptor customTypeDescriptor,
        PropertyDescriptor? propertyDescriptor,
        object? value)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeDescriptor);

        return GridValue.PropertiesOf(customTypeDescriptor, propertyDescriptor) is ICableLinePicker picker
            && picker.PickCable() is { } wire
                ? wire
                : value;
    }
}
