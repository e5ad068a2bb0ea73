using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;

namespace Prisarix.NativeWrappersGenerator.Factories.ReturnValue
{
    /// <summary>
    /// BoolReturnValueFactory
    /// </summary>
    internal static class BoolReturnValueFactory
    {
        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <returns>returnValue</returns>
        internal static IMarshalReturnValue Create() =>
            new BoolReturnValue();
    }
}
