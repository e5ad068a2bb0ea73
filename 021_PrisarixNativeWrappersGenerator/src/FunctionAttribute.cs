using System;

namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// Names the exported native function that a method of a native component binds to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAttribute : Attribute
    {
        /// <summary>
        /// Name of the exported function.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Kind of the exported function; <see cref="FunctionType.NATIVE"/> unless set.
        /// </summary>
        public FunctionType Type { get; set; }
    }
}
