using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.ASU.Core.ProjectModel.Signals;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>
/// Shows the functional features of a signal in the property grid as their labels, joined by commas.
/// </summary>
public sealed class SignalActionsConverter : TypeConverter
{
    /// <inheritdoc />
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
        destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    /// <inheritdoc />
    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
        Guard.ThrowIf.Argument.IsNull(destinationType);
        if (destinationType != typeof(string))
            return base.ConvertTo(context, culture, value, destinationType);
        return value is SignalActionChain { Actions.IsDefault: false } chain
            ? SignalActionsText.Of(chain.Actions)
            : string.Empty;
    }
}
