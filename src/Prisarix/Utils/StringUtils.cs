/*
 * String helpers for case-insensitive equality and for joining parts into a backslash-separated
 * category path or with a given separator. Every join skips null and empty parts, so no leading or
 * doubled separators appear.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Prisarix.Utils
{
	public static class StringUtils
	{
		public static bool IsEqualNoCase(string str1, string str2)
		{
			// The ignoreCase overload of String.Compare uses the current culture, so results can
			// vary with culture settings; two nulls compare equal.
			return(String.Compare(str1,str2,true)==0);
		}
		public static string CombineCategory(string first)
		{
			if (!String.IsNullOrEmpty(first))
			{
				return first;
			}
			return String.Empty;
		}

        public static string CombineCategory(string first, string second)
		{
			// A StringBuilder built from a null first is empty, so a null or empty first yields
			// just second.
			return CombineCategory(new StringBuilder(first), second).ToString();
		}

        public static string CombineCategory(string first, string second, string third)
		{
			return CombineCategory(CombineCategory(new StringBuilder(first), second),
			                       third).ToString();
		}

        public static string CombineCategory(string first, string second, string third, string fourth)
		{
			return CombineCategory(CombineCategory(CombineCategory(new StringBuilder(first), second),
			                                       third),
			                       fourth).ToString();
		}

        /// <summary>
        /// For example, ("A", null, "", "B") gives "A\B", and input with only empty parts gives an
        /// empty string.
        /// </summary>
        public static string CombineCategory(params string[] strings)
        {
            StringBuilder sb = new StringBuilder();
            bool empty = true;
            foreach (string item in strings)
            {
                if (!String.IsNullOrEmpty(item))
                {
                    if (!empty)
                    {
                        sb.Append('\\');
                    }
                    else
                    {
                        empty = false;
                    }
                    sb.Append(item);
                }
            }
            return sb.ToString();
        }
		/// <summary>
		/// Mutates and returns the same builder, which lets the fixed-arity overloads chain it; the
		/// separator is added only when the builder already holds text.
		/// </summary>
		private static StringBuilder CombineCategory(StringBuilder first, string second)
		{
			if (String.IsNullOrEmpty(second))
			{
				return first;
			}
			if (first.Length > 0)
			{
				first.Append('\\');
			}
			first.Append(second);
			return first;
		}
		/// <summary>
		/// The separator goes only between kept items; for example, ["a", "", "b"] with ", " gives
		/// "a, b".
		/// </summary>
		public static string CombineStringsWithSeparator(IEnumerable<string> strings,
                                                         string separator)
		{
			Guard.ThrowIf.Argument.IsNull(separator, "separator");
			Guard.ThrowIf.Argument.IsNull(strings, "strings");

			var result = String.Empty;

			foreach (var item in strings)
			{
				if (!String.IsNullOrEmpty(item))
				{
					// This holds only before the first kept item, because every kept item is
					// non-empty.
					if (result == String.Empty)
					{
						result = item;
					}
					else
					{
						result += (separator + item);
					}

				}
			}

			return result;
		}
	}
}
