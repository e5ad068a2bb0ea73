/*
 * Type filter that keeps unmarked types, and keeps DbeDependencyAttribute-marked types only when
 * CwPlatform.CadPlatform is Unknown. This is the reverse of CadDependencyFilter's rule for marked
 * types.
 */
using System;
using System.Reflection;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    // ReSharper disable once UnusedType.Global
    [TypeFilter]
    internal sealed class DbeDependencyFilter : ITypeFilter
    {
        public bool Filter(Type type)
        {
            var props = type.GetCustomAttribute<DbeDependencyAttribute>(false);
            if (props == null)
            {
                return true;
            }

            return CwPlatform.CadPlatform == CadPlatform.Unknown;
        }
    }
}
