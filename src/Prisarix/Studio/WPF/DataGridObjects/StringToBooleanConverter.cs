/*
 * Converts a bool into the localized Yes or No text. ConvertBack returns true only for text equal
 * to the Yes string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Prisarix.Platform.Localization;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    [ValueConversion(typeof(string), typeof(bool))]
    public sealed class StringToBooleanConverter : IValueConverter
    {
        #region Constants
        /// <summary>
        /// These are resolved once, when the type is first used, so a later change of language is
        /// not reflected.
        /// </summary>
        private static readonly string Yes = LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Yes);
        private static readonly string No = LocalizationManagerExtension.GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.No);
        #endregion

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or false gives No. A non-null value that is not a bool throws
            // InvalidCastException at the cast.
            if (value is null || (bool)value == false)
            {
                return No;
            }
            return Yes;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, No, or any other text converts back to false.
            return value?.ToString() == Yes;
        }
    }
}
