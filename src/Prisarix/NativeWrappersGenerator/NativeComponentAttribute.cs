using System;

namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// Marks an interface as a component of a native application module: an object the module
    /// hands out whose methods are bound to the module's functions named by
    /// <see cref="FunctionAttribute"/>. Member order and signatures must match the native side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class NativeComponentAttribute : Attribute
    {
    }
}
