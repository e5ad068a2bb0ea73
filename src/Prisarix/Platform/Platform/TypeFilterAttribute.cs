/*
 * Marks ITypeFilter classes that TypeFiltratorService instantiates and applies to all types.
 */
using System;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TypeFilterAttribute : Attribute
    {
    }
}
