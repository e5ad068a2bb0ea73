/*
 * Renders a Type as C#-style source text. Built-in types become keywords, nullable types become
 * "T?", generics become "Name<Args>" with recursive argument names, and arrays become "element[]".
 * Any other type gives its short Name without namespace. A null type gives an empty string.
 */
namespace Prisarix.CAE.Evos.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    internal static class TypeNameExtensions
    {
        /// <summary>
        /// Only these 16 types are written as keywords, and every other type falls through to the
        /// structural checks below.
        /// </summary>
        private static readonly Dictionary<Type, string> TypeToKeywordMap = new Dictionary<Type, string>
        {
            { typeof(bool), "bool" },
            { typeof(byte), "byte" },
            { typeof(sbyte), "sbyte" },
            { typeof(char), "char" },
            { typeof(decimal), "decimal" },
            { typeof(double), "double" },
            { typeof(float), "float" },
            { typeof(int), "int" },
            { typeof(uint), "uint" },
            { typeof(long), "long" },
            { typeof(ulong), "ulong" },
            { typeof(object), "object" },
            { typeof(short), "short" },
            { typeof(ushort), "ushort" },
            { typeof(string), "string" },
            { typeof(void), "void" }
        };

        public static string GetCSharpTypeName(this Type type)
        {
            if (type == null)
            {
                return "";
            }

            if (TypeToKeywordMap.TryGetValue(type, out string csharpTypeName))
            {
                return csharpTypeName;
            }

            // This check runs before the generic branch, so int? renders as "int?" and not
            // "Nullable<int>".
            if (Nullable.GetUnderlyingType(type) is Type underlyingType)
            {
                return underlyingType.GetCSharpTypeName() + "?";
            }

            if (type.IsGenericType)
            {
                var result = new StringBuilder();

                // Cuts the arity suffix from the name, so Dictionary`2 with string and int
                // arguments becomes "Dictionary<string, int>". Open generic definitions show their
                // parameter names, as in "List<T>".
                var nameWithoutSuffix = type.Name.Substring(0, type.Name.IndexOf('`', StringComparison.InvariantCulture));
                result.Append(nameWithoutSuffix);

                // Добавляем типы-параметры обобщения.
                result.Append("<");

                var genericArgumentTypeNames = type.GetGenericArguments()
                    .Select(GetCSharpTypeName);

                result.Append(string.Join(", ", genericArgumentTypeNames));

                result.Append(">");
                return result.ToString();
            }

            if (type.IsArray)
            {
                // Recurses on the element type, so int[][] becomes "int[][]".
                return type.GetElementType().GetCSharpTypeName() + "[]";
            }
            return type.Name;
        }
    }
}
