using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Reflection;
using DoubleConverter = Prisarix.Utils.Reflection.DoubleConverter;

namespace Prisarix.CAE.Module;

/// <summary>
///Базовый конвертер для всех NullableDoubleConvert, позволяющего отображать в настроечных панелях выбранное из комбо значение вместо нулевого.
/// </summary>
public abstract class NullToStringBaseConverter : TypeConverter
{
    /// <summary>
    /// Строковое представление комбо значения.
    /// </summary>
    public abstract string StringValue { get; }

    /// <inheritdoc />
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
    {
        if (sourceType == typeof(string))
        {
            return true;
        }

        return base.CanConvertFrom(context, sourceType);
    }

    /// <inheritdoc />
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
        if (destinationType == typeof(double))
        {
            return true;
        }

        return base.CanConvertTo(context, destinationType);
    }

    /// <inheritdoc />
    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
        // When the property allows showing empty values, null stays null instead of being shown as
        // the combo text.
        if (context?.PropertyDescriptor is IAllowedShowEmptyPropertyDescriptor { ShowEmpty: true } && value == null)
        {
            return null;
        }

        // Null is displayed as StringValue so the panel shows the chosen combo option rather than
        // a zero.
        return value != null
            ? new DoubleConverter().ConvertTo(value, destinationType)
            : StringValue;
    }

    /// <inheritdoc />
    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
    {
        if (value == null)
        {
            // The base converter is left to decide what happens with null input.
            return base.ConvertFrom(context, culture, null);
        }

        // An empty string or a non-string value that is not StringValue is parsed as a double
        // below; only an empty string clears the value.
        if (string.IsNullOrEmpty(value as string))
        {
            return null;
        }

        //Проверяем значение, что оно не строковое представление комбо.
        //Это нужно так как при вводе значения вручную, свойство было проинициализировано в TextEditor значением null из-за чего ничего не смогло сделать и записало 0.
        if (!value.Equals(StringValue))
        {
            return new DoubleConverter().ConvertFrom(value);
        }

        // Selecting the combo text maps back to null, the reverse of ConvertTo.
        return null;
    }
}
