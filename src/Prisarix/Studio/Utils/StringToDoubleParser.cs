/*
 * Parses a slash-separated list of numbers into doubles, all or nothing.
 */
using Prisarix.Extensions;
using System.Collections.Generic;

namespace Prisarix.Studio.Utils
{
    public class StringToDoubleParser
    {
        /// <summary>
        /// Разбор строки формата x/x/x/..../x, где x-double.
        /// Разделитель, char/.
        /// </summary>
        /// <param name="sourceString">Исходная строка.</param>
        /// <returns>Список double.</returns>
        public static List<double> ConvertStringToDoubleList(string sourceString)
        {
            var resultList = new List<double>();
            var curStr = sourceString;

            if (string.IsNullOrEmpty(curStr))
            {
                return resultList;
            }

            // Only the whole string is trimmed; each piece goes to DoubleParser as it stands.
            curStr = curStr.Trim();

            bool finallyParse = false;

            do
            {
                string convStr;

                if (curStr.Contains("/"))
                    convStr = curStr.Substring(0, curStr.IndexOf("/"));
                else
                {
                    convStr = curStr; finallyParse = true;
                }

                // A single unparsable piece discards everything parsed so far and yields an empty
                // list.
                if (!DoubleParser.TryParse(convStr, out double parseValue))
                {
                    return new List<double>();
                }

                resultList.Add(parseValue);

                // Drops the piece and its slash. A trailing slash leaves an empty rest, which ends
                // the loop, so "1.5/2/" gives [1.5, 2].
                if (!finallyParse)
                    curStr = curStr.Substring(curStr.IndexOf("/") + 1);
            } while (!finallyParse && curStr.Length != 0);

            return resultList;
        }
    }
}
