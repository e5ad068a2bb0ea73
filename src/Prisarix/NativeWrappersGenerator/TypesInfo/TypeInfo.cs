/*
 * Caches Type.GetTypeFromHandle, so emitted IL can turn a loaded type token into a Type object.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator.TypesInfo
{
    internal sealed class TypeInfo
    {
        internal static MethodInfo GetTypeFromHandleMethodInfo { get; } = typeof(Type).GetMethods().First(m => m.Name == nameof(Type.GetTypeFromHandle));
    }
}
