namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// How a native module function named by <see cref="FunctionAttribute"/> is declared; the
    /// default value 0 stands for a function without a type mark.
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// The function is declared by the native module as callable from managed code.
        /// </summary>
        MANAGED = 1,
    }
}
