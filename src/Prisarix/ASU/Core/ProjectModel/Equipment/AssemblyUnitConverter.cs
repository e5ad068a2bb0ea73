using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Data;

namespace Prisarix.ASU.Core.ProjectModel.Equipment;

/// <summary>
/// Shows an assembly unit of a device (its embedded part or its mounting kit) in the property grid by the name of its
/// record; no record shows as empty text.
/// </summary>
public sealed class AssemblyUnitConverter : TypeConverter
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
        return value is IDbObject record ? record.DbName ?? string.Empty : string.Empty;
    }
}
