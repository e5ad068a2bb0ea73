using System;

namespace Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute
{
    /// <summary>
    /// Marks a parameter that the native side takes by reference (a pointer to the value) although
    /// the managed signature passes it by value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RefAttribute : Attribute
    {
    }
}
