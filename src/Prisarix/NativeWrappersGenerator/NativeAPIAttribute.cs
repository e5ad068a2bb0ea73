using System;

namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// Marks an interface, structure or enumeration as a contract of the native side, which the
    /// wrapper generator works from; member order and signatures must match the native
    /// declarations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Struct | AttributeTargets.Enum)]
    public sealed class NativeAPIAttribute : Attribute
    {
    }
}
