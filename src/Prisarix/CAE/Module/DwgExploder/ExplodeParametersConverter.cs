/*
 * Turns an ExplodeObjects value into its localized display text for WPF bindings, and supports
 * conversion in that direction only. The GetText extension does the mapping, so code outside
 * bindings can get the same text.
 */
using System;
using System.Windows.Data;
using System.Windows;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.DwgExploder;

public sealed class ExplodeParametersConverter : IValueConverter
{
    /// <summary>
    /// Shared instance, so bindings can reference one converter instead of creating their own.
    /// </summary>
    public static IValueConverter Instance = new ExplodeParametersConverter();
    
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Any value that is not an ExplodeObjects, null included, is shown with the text for All.
        return (value is ExplodeObjects objectsExplode ? objectsExplode : ExplodeObjects.All).GetText();
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

internal static class ExplodeParametersExtensions
{
    public static string GetText(this ExplodeObjects explodeObjects)
    {
        switch (explodeObjects)
        {
            case ExplodeObjects.All:
                return CaeProjectLocalizationDictionary.ВсеОбъекты.GetLocalizedString();
            case ExplodeObjects.ModelAndDecoration:
                return CaeProjectLocalizationDictionary.ОбъектыCетиИОформления.GetLocalizedString();
            // Every value other than All and ModelAndDecoration, Model included, falls through to
            // the third localized text.
            default:
                return CaeProjectLocalizationDictionary.ТолькоОбъектыСети.GetLocalizedString();
        }
    }
}
