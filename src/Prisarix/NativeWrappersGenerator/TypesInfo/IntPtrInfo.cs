/*
 * Caches IntPtr operator methods that emitted IL calls.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator.TypesInfo
{
    internal static class IntPtrInfo
    {
        /// <summary>
        /// The explicit conversion that returns void*, used to turn a stored IntPtr into a raw
        /// pointer inside generated code.
        /// </summary>
        internal static unsafe MethodInfo OpExplicitMethodInfo { get; } = typeof(IntPtr).GetMethods()
            .Where(m => m.Name == "op_Explicit").First(m => m.ReturnType == typeof(void*));

        internal static MethodInfo OpAdditionMethodInfo { get; } = typeof(IntPtr).GetMethods()
          .First(m => m.Name == "op_Addition");
    }
}
