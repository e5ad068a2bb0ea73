/*
 * Caches the Marshal methods that generated IL calls to copy arrays, structures and strings
 * between managed and native memory.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Prisarix.NativeWrappersGenerator.TypesInfo
{
    internal static class MarshalInfo
    {
        /// <summary>
        /// A non-primitive type throws ArgumentException. Primitives outside the eight listed, such
        /// as bool or uint, throw NotSupportedException. For a listed type, the chosen overload is
        /// the one whose second parameter is an array of that type, which copies from native to
        /// managed memory; for int, that is Copy(IntPtr, int[], int, int).
        /// </summary>
        internal static MethodInfo GetMarshalCopyMethodInfo(Type type)
        {
            if (!type.IsPrimitive)
            {
                throw new ArgumentException(type.ToString());
            }

            if (new[] { typeof(byte), typeof(char), typeof(int), typeof(short), typeof(long), typeof(double), typeof(float), typeof(IntPtr) }.Contains(type))
            {
                return typeof(Marshal).GetMethods().Where(m => m.Name == nameof(Marshal.Copy))
                  .Single(m => m.GetParameters()[1].ParameterType == type.MakeArrayType());                
            }

            throw new NotSupportedException(type.ToString());
        }

        /// <summary>
        /// Generic PtrToStructure&lt;T&gt;(IntPtr), which must be closed with MakeGenericMethod
        /// before it is emitted.
        /// </summary>
        internal static readonly MethodInfo PtrToStructureMethodInfo = typeof(Marshal).GetMethods()
            .Where(m => m.Name == nameof(Marshal.PtrToStructure)).Where(m => m.IsGenericMethod).First(m => m.GetParameters().Length == 1);

        /// <summary>
        /// First generic StructureToPtr overload, which also stays open until it is closed over the
        /// structure type.
        /// </summary>
        internal static MethodInfo StructureToPtrMethodInfo { get; } = typeof(Marshal).GetMethods()
          .Where(m => m.Name == nameof(Marshal.StructureToPtr)).First(m => m.IsGenericMethod);

        internal static MethodInfo PtrToStringUniMethodInfo { get; } = typeof(Marshal).GetMethods()
          .Where(m => m.Name == nameof(Marshal.PtrToStringUni)).First(m => m.GetParameters().Length == 1);

        internal static MethodInfo StringToHGlobalUniMethodInfo { get; } = typeof(Marshal).GetMethods()
          .Where(m => m.Name == nameof(Marshal.StringToHGlobalUni)).First(m => m.GetParameters().Length == 1);

        /// <summary>
        /// SizeOf(Type) rather than the generic form, so the IL passes a Type object.
        /// </summary>
        internal static MethodInfo SizeOfMethodInfo { get; } = typeof(Marshal).GetMethods().Where(m => m.Name == nameof(Marshal.SizeOf))
          .First(m => m.GetParameters().First().ParameterType == typeof(Type));

        internal static MethodInfo AllocHGlobalMethodInfo { get; } = typeof(Marshal).GetMethods().Where(m => m.Name == nameof(Marshal.AllocHGlobal))
          .First(m => m.GetParameters().First().ParameterType == typeof(int));

        internal static MethodInfo FreeHGlobalMethodInfo { get; } = typeof(Marshal).GetMethods().First(m => m.Name == nameof(Marshal.FreeHGlobal));
    }
}
