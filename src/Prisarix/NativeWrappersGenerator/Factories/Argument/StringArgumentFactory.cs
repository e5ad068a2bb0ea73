/*
 * Chooses the wrapper for a string parameter from its MarshalAsPrisarixStringAttribute. An
 * ArxString must be passed either by reference, which gives an out argument, or with the Ref
 * attribute, which gives a ref argument, and both of these wrappers receive the string utils. An
 * LpwStr is accepted only as a plain input parameter. A missing attribute, a disallowed passing
 * mode or any other NativeStringType throws NotSupportedException.
 */
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;
using System;
using System.Reflection;
using RefAttribute = Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute.RefAttribute;

namespace Prisarix.NativeWrappersGenerator.Factories.Argument
{
    /// <summary>
    /// StringArgumentFactory
    /// </summary>
    internal static class StringArgumentFactory
    {
        /// <summary>
        /// Creates the specified parameter information.
        /// </summary>
        /// <param name="parameterInfo">The parameter information.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <param name="arxStringUtils">The arx string utils.</param>
        /// <returns>Instance of IMarshalArgument</returns>
        /// <exception cref="System.NotSupportedException">Can't pass ArxString by value
        /// or
        /// Can't pass LpwStr as out parameter
        /// or
        /// Can't pass LpwStr by reference</exception>
        internal static IMarshalArgument Create(
            ParameterInfo parameterInfo,
            int argumentIndex,
            IArxStringUtils arxStringUtils)
        {
            Guard.ThrowIf.Argument.IsNull(parameterInfo);
            Guard.ThrowIf.Argument.IsNull(arxStringUtils);

            // Read before the string attribute is validated, but only consulted once the native
            // string type is known.
            var refAttribute = parameterInfo.GetCustomAttribute<RefAttribute>();
            // Required: without it there is no way to choose between the ArxString and LpwStr
            // forms.
            var stringAttribute = parameterInfo.GetCustomAttribute<MarshalAsPrisarixStringAttribute>();

            if (stringAttribute is null)
            {
                throw
                    new NotSupportedException(
                        $"{nameof(MarshalAsPrisarixStringAttribute)} attribute didn't specified on a string parameter {parameterInfo.Name}");
            }

            if (stringAttribute.NativeStringType == NativeStringType.ArxString)
            {
                // A by-ref string wins over the Ref attribute, as in the other argument factories.
                if (parameterInfo.ParameterType.IsByRef)
                {
                    return new OutArxStringArgument(argumentIndex, arxStringUtils);
                }

                if (refAttribute is not null)
                {
                    return new RefArxStringArgument(argumentIndex, arxStringUtils);
                }

                // A plain ArxString, with neither a by-ref type nor the Ref attribute, is not
                // supported.
                throw new NotSupportedException("Can't pass ArxString by value");
            }

            if (stringAttribute.NativeStringType == NativeStringType.LpwStr)
            {
                // LpwStr is input-only: both the by-ref form and the Ref attribute are rejected.
                // Only a plain parameter reaches LpwStringArgument, which takes no string utils.
                if (parameterInfo.ParameterType.IsByRef)
                {
                    throw new NotSupportedException("Can't pass LpwStr as out parameter");
                }

                if (refAttribute is not null)
                {
                    throw
                        new NotSupportedException(
                            "Can't pass LpwStr by reference");
                }

                return new LpwStringArgument(argumentIndex);
            }

            // Reached for any NativeStringType other than ArxString and LpwStr.
            throw new NotSupportedException(
                $"{nameof(MarshalAsPrisarixStringAttribute)} attribute specified incorrect on a string parameter {parameterInfo.Name}");
        }
    }
}
