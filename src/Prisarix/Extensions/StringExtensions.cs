using System;
using System.Collections.Generic;
using Prisarix.Utils;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Checks of strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Whether the strings are equal when case is ignored; two nulls are equal.
        /// </summary>
        public static bool IsEqualNoCase(this string value, string other) =>
            string.Equals(value, other, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Whether the string is null or has no characters.
        /// </summary>
        public static bool IsEmpty(this string value) => string.IsNullOrEmpty(value);

        /// <summary>
        /// The format string filled with <paramref name="args"/> (<see cref="string.Format(string, object[])"/>).
        /// </summary>
        public static string Fmt(this string format, params object[] args) => string.Format(format, args);

        /// <summary>
        /// The strings that are not empty, joined by <paramref name="separator"/>.
        /// </summary>
        public static string CombineStringsWithSeparator(this IEnumerable<string> strings, string separator) =>
            StringUtils.CombineStringsWithSeparator(strings, separator);

        /// <summary>
        /// The path of <paramref name="name"/> inside the folder <paramref name="path"/>, joined by the
        /// current system's path combiner.
        /// </summary>
        public static string Combine(this string path, string name) => OS.PathCombiner.Combine(path, name);

        /// <summary>
        /// Reads a double typed with a dot or a comma (<see cref="DoubleParser.TryParse"/>).
        /// </summary>
        public static bool TryParse(this string text, out double value) => DoubleParser.TryParse(text, out value);
    }
}
