namespace Prisarix.NativeWrappersGenerator
{
    /// <summary>
    /// Kind of an exported function named by <see cref="FunctionAttribute"/>.
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// A plain native export; the kind a method gets when its attribute sets no type.
        /// </summary>
        NATIVE = 0,

        /// <summary>
        /// An export of the host's managed-facing module.
        /// </summary>
        MANAGED = 1
    }
}
