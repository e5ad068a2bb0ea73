/*
 * Lets property views show a DWG byte array as the fixed label DWG instead of its bytes, while any
 * other value is shown through its ToString text.
 */
#region Using

using System;
using System.ComponentModel;
using System.Globalization;

#endregion

namespace Prisarix.Data.DbObjects;

/// <summary>
///     Конвертер Dwg файлов
/// </summary>
public sealed class DwgTypeConverter : TypeConverter
{
    #region Константы

    private const string Dwg = "DWG";

    #endregion

    #region Методы

    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
    {
        if (sourceType == typeof(string))
        {
            return true;
        }

        return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        if (destinationType == typeof(string))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
    {
        if (value == null)
        {
            return null;
        }

        // A value that is not a byte array becomes its ToString text whatever type is requested,
        // and null stays null.
        if (value.GetType() != typeof(byte[]))
        {
            return value.ToString();
        }

        if (destinationType == typeof(string))
        {
            // The byte content is never rendered, so every byte array reads as the same label.
            return Dwg;
        }

        return base.ConvertTo(context, culture, value, destinationType);
    }

    #endregion
}
