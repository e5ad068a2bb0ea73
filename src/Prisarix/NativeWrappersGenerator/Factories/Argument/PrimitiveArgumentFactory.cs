/*
 * Chooses among three blittable primitive wrappers for a primitive parameter; MarshalTypeFactory
 * sends bool elsewhere first. A by-ref parameter gives out, the Ref attribute on a plain parameter
 * gives ref, and anything else gives an in argument.
 */
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;
using System.Reflection;
using RefAttribute = Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute.RefAttribute;

namespace Prisarix.NativeWrappersGenerator.Factories.Argument
{
    /// <summary>
    /// PrimitiveArgumentFactory
    /// </summary>
    internal static class PrimitiveArgumentFactory
    {
        /// <summary>
        /// Creates the specified parameter information.
        /// </summary>
        /// <param name="parameterInfo">The parameter information.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <returns>Instance of IMarshalArgument</returns>
        /// <exception cref="System.ArgumentNullException">parameterInfo</exception>
        internal static IMarshalArgument Create(ParameterInfo parameterInfo, int argumentIndex)
        {
            Guard.ThrowIf.Argument.IsNull(parameterInfo);

            // Tested first, so a by-ref parameter is out even when it also has the Ref attribute.
            // The wrapper gets the by-ref type, for example int&.
            if (parameterInfo.ParameterType.IsByRef)
            {
                return new OutBlittablePrimitiveArgument(argumentIndex, parameterInfo.ParameterType);
            }
            if (parameterInfo.GetCustomAttribute<RefAttribute>() is not null)
            {
                // Unlike bool and enum parameters, primitives accept the Ref attribute and get a
                // dedicated ref wrapper.
                return new RefBlittablePrimitiveArgument(argumentIndex, parameterInfo.ParameterType);
            }
            return new BlittablePrimitiveArgument(argumentIndex, parameterInfo.ParameterType);
        }
    }
}
