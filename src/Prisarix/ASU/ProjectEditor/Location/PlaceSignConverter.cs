/*
 * Formats the sign property for display and handles only conversion to string: a non-empty
 * identifier is shown as it is, and a null or empty one is shown as the localized word from Нет.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Platform.Localization;
using static Prisarix.PlatformLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Показывает вместо пустого идентификатора значка слово «нет», пока выбора не было.
/// </summary>
public sealed class PlaceSignConverter : TypeConverter
{
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType) =>
        destinationType == typeof(string) || base.CanConvertTo(context, destinationType);

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture,
        object? value, Type? destinationType)
    {
        Guard.ThrowIf.Argument.IsNull(destinationType);

        if (destinationType != typeof(string)) return base.ConvertTo(context, culture, value, destinationType);

        // A null value also fails the string pattern, so both null and "" fall through to the
        // localized fallback.
        return value is string { Length: > 0 } sign ? sign : Нет.GetLocalizedString();
    }
}
