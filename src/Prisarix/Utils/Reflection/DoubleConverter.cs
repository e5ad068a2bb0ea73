using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Extensions;

namespace Prisarix.Utils.Reflection
{
    /// <summary>
    /// Converter of double values for property grids and tables: text is read with either a dot
    /// or a comma before the fractional digits, whatever the culture, and blank text is zero.
    /// </summary>
    public class DoubleConverter : System.ComponentModel.DoubleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                text = text.Trim();
                if (text.Length == 0)
                {
                    return 0d;
                }

                if (DoubleParser.TryParse(text, out var number))
                {
                    return number;
                }

                throw new FormatException($"'{text}' is not a number.");
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
