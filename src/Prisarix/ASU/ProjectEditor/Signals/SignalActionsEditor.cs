using System.ComponentModel;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// A modal editor of the functional features of a signal, through the picker the edited properties supply.
/// </summary>
public sealed class SignalActionsEditor : IModalEditor
{
    /// <summary>
    /// The features chosen in the picker's dialog; the value unchanged when the properties offer no picker or the
    /// dialog is cancelled.
    /// </summary>
    public object? EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor? propertyDescriptor, object? value)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeDescriptor);
        return GridValue.PropertiesOf(customTypeDescriptor, propertyDescriptor) is ISignalActionsPicker picker
               && picker.PickActions() is { } actions
            ? new SignalActionChain(actions)
            : value;
    }
}
