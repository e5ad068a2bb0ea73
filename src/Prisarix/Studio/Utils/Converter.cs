using System;
using System.ComponentModel;
using System.Globalization;
using Prisarix.Extensions;

namespace Prisarix.Studio.Utils
{
    /// <summary>
    /// Turns values into the text that files, tables and settings store, and that text back into
    /// values. Numbers are written with the invariant culture and read with either a dot or a
    /// comma; colours are written as #AARRGGBB; enums by member name.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Text of <paramref name="value"/>; an empty string for null.
        /// </summary>
        public static string ToString(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case string text:
                    return text;
                case CwColor color:
                    return ToString(color);
                case System.Drawing.Color drawingColor:
                    return ToString(new CwColor(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B));
                case double number:
                    return number.ToString("R", CultureInfo.InvariantCulture);
                case float number:
                    return number.ToString("R", CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// Text of a colour, as #AARRGGBB.
        /// </summary>
        public static string ToString(CwColor color)
        {
            return color.ToString();
        }

        /// <summary>
        /// Value of type <paramref name="type"/> read from <paramref name="text"/>. Blank text gives
        /// the default value of the type (null for reference types).
        /// </summary>
        public static object ToObject(string text, Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            var underlying = Nullable.GetUnderlyingType(type);
            if (string.IsNullOrWhiteSpace(text))
            {
                if (type == typeof(string))
                {
                    return text ?? string.Empty;
                }

                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            }

            var target = underlying ?? type;
            if (target == typeof(string))
            {
                return text;
            }

            if (target == typeof(double))
            {
                return ToDouble(text);
            }

            if (target == typeof(float))
            {
                return (float)ToDouble(text);
            }

            if (target == typeof(decimal))
            {
                return (decimal)ToDouble(text);
            }

            if (target == typeof(int))
            {
                return ToInt(text);
            }

            if (target == typeof(bool))
            {
                return text.Trim() == "1" || bool.Parse(text.Trim());
            }

            if (target == typeof(CwColor))
            {
                return ToColor(text);
            }

            if (target == typeof(System.Drawing.Color))
            {
                var color = ToColor(text);
                return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
            }

            if (target.IsEnum)
            {
                return Enum.Parse(target, text.Trim(), true);
            }

            if (target == typeof(Guid))
            {
                return Guid.Parse(text.Trim());
            }

            if (typeof(IConvertible).IsAssignableFrom(target))
            {
                return System.Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }

            return TypeDescriptor.GetConverter(target).ConvertFromInvariantString(text);
        }

        /// <summary>
        /// Colour read from #AARRGGBB, #RRGGBB or a whole ARGB number; <see cref="CwColor.None"/>
        /// for blank or unreadable text.
        /// </summary>
        public static CwColor ToColor(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return CwColor.None;
            }

            text = text.Trim();
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                var hex = text.Substring(1);
                if (int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
                {
                    // Six digits carry no alpha: the colour is opaque.
                    return hex.Length <= 6 ? CwColor.ConvertIntToColor(unchecked((int)0xFF000000) | argb) : CwColor.ConvertIntToColor(argb);
                }

                return CwColor.None;
            }

            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)
                ? CwColor.ConvertIntToColor(number)
                : CwColor.None;
        }

        /// <summary>
        /// Number read from <paramref name="text"/> with a dot or a comma; zero when it is not a
        /// number.
        /// </summary>
        public static double ToDouble(string text)
        {
            return DoubleParser.TryParse(text?.Trim(), out var number) ? number : 0d;
        }

        /// <summary>
        /// Whole number read from <paramref name="text"/>; zero when it is not one.
        /// </summary>
        public static int ToInt(string text)
        {
            return int.TryParse(text?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : 0;
        }

        /// <summary>
        /// Adds the number in <paramref name="text"/> to <paramref name="sum"/>; text that is not a
        /// number adds nothing.
        /// </summary>
        public static void AddStringToDouble(ref double sum, string text)
        {
            if (DoubleParser.TryParse(text?.Trim(), out var number))
            {
                sum += number;
            }
        }
    }
}
