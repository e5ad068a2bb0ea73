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
        /// The format string with its placeholders filled (<see cref="string.Format(string, object[])"/>),
        /// e.g. "Длина: {0}".Fmt(1200) gives "Длина: 1200".
        /// </summary>
        public static string Fmt(this string format, params object[] args) => string.Format(format, args);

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
        /// The strings that are not empty, joined by <paramref name="separator"/>.
        /// </summary>
        public static string CombineStringsWithSeparator(this IEnumerable<string> strings, string separator) =>
            StringUtils.CombineStringsWithSeparator(strings, separator);
    }
}
