using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Platform.Localization;

namespace Prisarix.Design
{
    /// <summary>
    /// Converter of yes/no values: they are shown as the localized "yes" and "no", and read from
    /// those words as well as from "true"/"false" and 1/0.
    /// </summary>
    public class BoolConverter : BooleanConverter
    {
        private static string Yes => LocalizationManager.Localize(PlatformLocalizationDictionary.Yes);

        private static string No => LocalizationManager.Localize(PlatformLocalizationDictionary.No);

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool flag)
            {
                return flag ? Yes : No;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                text = text.Trim();
                if (string.Equals(text, Yes, StringComparison.CurrentCultureIgnoreCase) || text == "1")
                {
                    return true;
                }

                if (string.Equals(text, No, StringComparison.CurrentCultureIgnoreCase) || text == "0")
                {
                    return false;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new object[] { true, false });
        }
    }
}
