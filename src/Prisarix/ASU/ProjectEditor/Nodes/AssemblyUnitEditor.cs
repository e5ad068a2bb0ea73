/*
 * Modal grid editor that replaces a property value with an assembly unit picked by the object that
 * owns the property.
 */
using System.ComponentModel;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.ASU.ProjectEditor.Nodes
{
    public sealed class AssemblyUnitEditor : IModalEditor
    {
        public System.Object? EditValue(
            ICustomTypeDescriptor customTypeDescriptor,
            PropertyDescriptor? propertyDescriptor,
            System.Object? value)
        {
            Guard.ThrowIf.Argument.IsNull(customTypeDescriptor);

            // Falls back to the incoming value when the owner is not an IAssemblyUnitPicker or the
            // picker returns null, so the grid keeps its old value.
            return GridValue
                .PropertiesOf(customTypeDescriptor, propertyDescriptor)
                is IAssemblyUnitPicker { } picker
                && picker.PickAssemblyUnit(GridValue.RecordOf(value)) is { } result
                ? result
                : value;
        }
    }
}
