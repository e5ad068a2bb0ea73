/*
 * Marks a class with the CAD platforms it needs; CadDependencyFilter compares these against the
 * running platform.
 */
using System;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CadDependencyAttribute : Attribute
    {
        public CadPlatform Platform { get; }

        public CadDependencyAttribute(CadPlatform platform)
        {
            Platform = platform;
        }
    }
}
