/*
 * Chooses the wrapper for a bool parameter. A by-ref bool becomes an out argument and a plain bool
 * an in argument, while a plain bool marked with the Ref attribute is rejected with
 * NotSupportedException.
 */
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;
using System;
using System.Reflection;
using RefAttribute = Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute.RefAttribute;

namespace Prisarix.NativeWrappersGenerator.Factories.Argument
{
    /// <summary>
    /// BoolArgumentFactory
    /// </summary>
    internal static class BoolArgumentFactory
    {
        /// <summary>
        /// Creates the specified parameter information.
        /// </summary>
        /// <param name="parameterInfo">The parameter information.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <returns>Instance of IMarshalArgument</returns>
        /// <exception cref="System.ArgumentNullException">parameterInfo</exception>
        /// <exception cref="System.NotSupportedException">Can't pass bool by reference</exception>
        internal static IMarshalArgument Create(ParameterInfo parameterInfo, int argumentIndex)
        {
            Guard.ThrowIf.Argument.IsNull(parameterInfo);

            // Tested before the Ref attribute, so a by-ref bool is treated as out whether or not
            // it also carries that attribute.
            if (parameterInfo.ParameterType.IsByRef)
            {
                return new OutBoolArgument(argumentIndex);
            }
            // No ref wrapper exists for bool in this factory, so the attribute on a plain bool is
            // an error rather than being ignored.
            if (parameterInfo.GetCustomAttribute<RefAttribute>() is not null)
            {
                throw new NotSupportedException(
                    "Can't pass bool by reference");
            }

            // Only plain bool parameters without the Ref attribute reach this point.
            return new BoolArgument(argumentIndex);
        }
    }
}
