using System;

namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// Names the native module function that a method of a native component interface is bound
    /// to, and how that function is declared on the native side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FunctionAttribute : Attribute
    {
        /// <summary>
        /// Exact name of the function in the native module, e.g. "_CopyDataBase".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// How the function is declared natively; left unset (0) for a function declared without
        /// <see cref="FunctionType.MANAGED"/>, which is bound differently.
        /// </summary>
        public FunctionType Type { get; set; }
    }
}
