/*
 * Wraps an interface return value in an InterfacePtrReturnValue bound to the constructor that
 * MarshalTypeFactory obtained from the interop assembly generator. A null constructor is rejected
 * by the guard before the wrapper is built.
 */
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator.Factories.ReturnValue
{
    /// <summary>
    /// InterfacePtrReturnValueFactory
    /// </summary>
    internal static class InterfacePtrReturnValueFactory
    {
        /// <summary>
        /// Creates the specified constructor information.
        /// </summary>
        /// <param name="constructorInfo">The constructor information.</param>
        /// <returns>Instance of IMarshalReturnValue</returns>
        internal static IMarshalReturnValue Create(
            ConstructorInfo constructorInfo)
        {
            Guard.ThrowIf.Argument.IsNull(constructorInfo);

            return new InterfacePtrReturnValue(constructorInfo);
        }
    }
}
