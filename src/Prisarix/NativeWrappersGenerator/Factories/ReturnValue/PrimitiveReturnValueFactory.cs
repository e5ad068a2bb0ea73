/*
 * Wraps a primitive, enum or void return type in a PrimitiveTypeReturnValue, as routed by
 * MarshalTypeFactory. bool is sent to its own factory before this one is reached.
 */
using System;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;

namespace Prisarix.NativeWrappersGenerator.Factories.ReturnValue
{
    /// <summary>
    /// PrimitiveReturnValueFactory
    /// </summary>
    internal static class PrimitiveReturnValueFactory
    {
        /// <summary>
        /// Creates the specified return type.
        /// </summary>
        /// <param name="returnType">Type of the return.</param>
        /// <returns>Instance of IMarshalReturnValue</returns>
        internal static IMarshalReturnValue Create(Type returnType)
        {
            Guard.ThrowIf.Argument.IsNull(returnType);

            return new PrimitiveTypeReturnValue(returnType);
        }
    }
}
