/*
 * Maps an enum member name back to its value for the emitted enum setters. Each enum type's names
 * and boxed values are cached in static dictionaries on first use. Matching compares exactly and
 * case-sensitively against the declared names.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    public sealed class EnumSerializerCache
    {
        private static readonly Dictionary<Type, string[]> Names = new Dictionary<Type, string[]>();

        private static readonly Dictionary<Type, object[]> Values = new Dictionary<Type, object[]>();

        public static bool TryParse<TEnum>(string value, out TEnum result) where TEnum : struct
        {
            result = default;

            // Null or empty input returns false and leaves result at default.
            if (string.IsNullOrEmpty(value))
                return false;

            var type = typeof (TEnum);

            var values = GetValues(type);
            var names  = GetNames(type);

            // Enum.GetNames and Enum.GetValues list members in the same order, so index i pairs a
            // name with its value. For enum {Red, Green}, "Green" matches at i = 1 and returns
            // Green, while "green" returns false.
            for (var i = 0; i < values.Length; i++)
            {
                if (names[i] == value)
                {
                    result = (TEnum)values.GetValue(i);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the Array from Enum.GetValues into an object array of boxed members and stores it
        /// for the type.
        /// </summary>
        private static object[] GetValues(Type enumType)
        {
            if (!Values.TryGetValue(enumType, out var result))
            {
                var values = Enum.GetValues(enumType);

                result = new object[values.Length];

                for (var i = 0; i < values.Length; i++)
                {
                    var val = values.GetValue(i);

                    result[i] = val;
                }

                Values.Add(enumType, result);
            }

            return result;
        }

        private static string[] GetNames(Type enumType)
        {
            if (!Names.TryGetValue(enumType, out var result))
            {
                result = Enum.GetNames(enumType);

                Names.Add(enumType, result);
            }

            return result;
        }
    }
}
