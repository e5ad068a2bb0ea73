/*
 * Type filter that keeps unmarked types. A type marked with CadDependencyAttribute is kept only
 * when the current CwPlatform.CadPlatform is known and included in its flags.
 */
using System;
using System.Reflection;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    // ReSharper disable once UnusedType.Global
    [TypeFilter]
        // ReSharper disable once UnusedType.Global
    internal sealed class CadDependencyFilter : ITypeFilter
    {
        public bool Filter(Type type)
        {
            CadDependencyAttribute cadDependencyAttribute = type.GetCustomAttribute<CadDependencyAttribute>(false);
            if (cadDependencyAttribute == null)
            {
                return true;
            }

            // HasFlag requires every bit of the current platform to be present in the declared
            // flags. An Unknown current platform rejects all marked types.
            return cadDependencyAttribute.Platform.HasFlag(CwPlatform.CadPlatform) && CwPlatform.CadPlatform != CadPlatform.Unknown;
        }
    }
}
