using System;

namespace Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute
{
    /// <summary>
    /// Passes the parameter to native code by reference. The argument factories of the wrapper
    /// generator check for it on string, array, bool, enum, struct and primitive parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class RefAttribute : Attribute
    {
    }
}
