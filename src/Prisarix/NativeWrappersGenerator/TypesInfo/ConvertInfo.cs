/*
 * Caches the two Convert overloads that emitted IL uses to move between bool and byte, each chosen
 * by its first parameter type. ToBoolean(byte) maps nonzero to true, and ToByte(bool) maps true to
 * 1.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator.TypesInfo
{
    internal static class ConvertInfo
    {
        internal static MethodInfo ToBooleanMethodInfo { get; } = typeof(Convert).GetMethods()
          .Where(m => m.Name == nameof(Convert.ToBoolean)).First(m => m.GetParameters().First().ParameterType == typeof(byte));

        internal static MethodInfo ToByteMethodInfo { get; } = typeof(Convert).GetMethods()
          .Where(m => m.Name == nameof(Convert.ToByte)).First(m => m.GetParameters().First().ParameterType == typeof(bool));
    }
}
