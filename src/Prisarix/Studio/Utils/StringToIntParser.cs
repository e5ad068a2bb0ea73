using Prisarix.Extensions;
using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Utils
{
    public class StringToIntParser
    {
        /// <summary>
        /// Разбор строки формата x/x/x/..../x, где x-int.
        /// Разделитель, char/.
        /// </summary>
        /// <param name="sourceString">Исходная строка.</param>
        /// <returns>Список int; пустой, если строка пуста или хотя бы одна часть не целое число.</returns>
        public static List<int> ConvertStringToIntList(string sourceString)
        {
            var resultList = new List<int>();

            // The ids are written as numbers through DoubleParser ("3/7/12"), so each part is
            // read the same way and must be a whole number.
            foreach (var value in StringToDoubleParser.ConvertStringToDoubleList(sourceString))
            {
                if (value != Math.Floor(value) || value < int.MinValue || value > int.MaxValue)
                {
                    return new List<int>();
                }

                resultList.Add((int)value);
            }

            return resultList;
        }
    }
}
