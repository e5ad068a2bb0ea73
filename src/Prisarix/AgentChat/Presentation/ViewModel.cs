using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prisarix.Common;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// View model that implements <see cref="INotifyPropertyChanged"/>.
/// </summary>
internal abstract class ViewModel : Disposable, INotifyPropertyChanged
{
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Sets the value of a property.
    /// </summary>
    /// <typeparam name="T">The type of the property.</typeparam>
    /// <param name="field">A reference to the field that stores the property value.</param>
    /// <param name="value">The new value of the property.</param>
    /// <param name="propertyName">The name of the property.</param>
    /// <returns><see langword="true"/> if the value of the property changed; otherwise, <see langword="false"/>.</returns>
    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
    {
        Guard.ThrowIf.Argument.IsNull(propertyName);

        // EqualityComparer<T>.Default uses IEquatable<T> when T has it, so a reference type that
        // does not override equality only counts as unchanged when it is the same instance.
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        // The field is written before the event is raised, so handlers that read the property
        // already see the new value.
        field = value;
        OnPropertyChanged(propertyName);

        return true;
    }

    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">The name of the changed property.</param>
    protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
    {
        Guard.ThrowIf.Argument.IsNull(propertyName);

        // Copying the delegate through ?. means a handler removed on another thread during the
        // call cannot cause a null dereference.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
