/*
 * Wraps an interface-typed parameter in an InterfacePtrArgument bound to a native field.
 * MarshalTypeFactory looks that field up for the interface through the interop assembly generator.
 */
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using System.Reflection;

namespace Prisarix.NativeWrappersGenerator.Factories.Argument
{
    /// <summary>
    /// InterfacePtrArgumentFactory
    /// </summary>
    internal static class InterfacePtrArgumentFactory
    {
        /// <summary>
        /// Creates the specified argument index.
        /// </summary>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <param name="fieldInfo">The native field information.</param>
        /// <returns>Instance of IMarshalArgument</returns>
        internal static IMarshalArgument Create(int argumentIndex, FieldInfo fieldInfo)
        {
            // Only the field is checked; the argument index is passed through unchanged.
            Guard.ThrowIf.Argument.IsNull(fieldInfo);

            return new InterfacePtrArgument(argumentIndex, fieldInfo);
        }
    }
}
