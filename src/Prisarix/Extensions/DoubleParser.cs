using System;
using System.Globalization;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Reads doubles from text typed with either a dot or a comma before the fractional digits, and writes them.
    /// </summary>
    public static class DoubleParser
    {
        /// <summary>
        /// Reads a double; a comma is read as the decimal separator as well as a dot.
        /// </summary>
        /// <exception cref="FormatException">The text is not a number.</exception>
        public static double Parse(string text)
        {
            if (TryParse(text, out var value))
                return value;
            throw new FormatException($"'{text}' is not a number.");
        }

        /// <summary>
        /// Reads a double; a comma is read as the decimal separator as well as a dot.
        /// </summary>
        /// <returns>Whether the text is a number; when not, <paramref name="value"/> is 0.</returns>
        public static bool TryParse(string text, out double value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            var normalized = text.Trim().Replace(',', '.');
            return double.TryParse(normalized, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Writes a double with the current culture, in <paramref name="format"/> when one is given.
        /// </summary>
        public static string ToString(double value, string format = null) =>
            value.ToString(format, CultureInfo.CurrentCulture);
    }
}
