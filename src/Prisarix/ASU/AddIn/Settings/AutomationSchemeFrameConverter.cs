/*
 * Turns an automation scheme frame into its display text for the property grid: the selected frame
 * name, followed by a comma and the main stamp name when the frame has a main stamp.
 */
using Prisarix.Acad.Frame;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Prisarix.ASU.AddIn.Settings;

public sealed class AutomationSchemeFrameConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
        destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    public override object? ConvertTo(
        ITypeDescriptorContext? context,
        CultureInfo? culture,
        object? value,
        Type? destinationType)
    {
        Guard.ThrowIf.Argument.IsNull(destinationType);

        // Targets other than string, and values that are not frames, fall back to the base
        // TypeConverter.
        if (destinationType != typeof(string) || FrameOf(value) is not { } frame)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }
        var settings = frame.SettingsOf(1);
        return frame.HasMainStamp
            ? $"{settings.SelectedFrame}, {settings.NameOfSelectedMainStamp}"
            : settings.SelectedFrame;
    }

    /// <summary>
    /// A value wrapped in an IObjectTypeDescriptor is unwrapped to its Object first; anything that
    /// is not then an AutomationSchemeFrame yields null.
    /// </summary>
    private static AutomationSchemeFrame? FrameOf(object? value) =>
        (value is IObjectTypeDescriptor { Object: var frame } ? frame : value) as AutomationSchemeFrame;
}
