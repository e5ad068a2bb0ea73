/*
 * Chooses the wrapper for a struct parameter along two axes: how it is passed and whether it is
 * blittable. By reference means out, the Ref attribute means ref, and anything else means in.
 * Blittable structs reuse the same wrappers as primitives. Non-blittable ones get struct wrappers
 * that take the internal struct generator and, in the out and ref forms, also the string and array
 * utils.
 */
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;
using System.Reflection;
using System.Reflection.Emit;
using RefAttribute = Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute.RefAttribute;

namespace Prisarix.NativeWrappersGenerator.Factories.Argument
{
    /// <summary>
    /// StructArgumentFactory
    /// </summary>
    internal static class StructArgumentFactory
    {
        /// <summary>
        /// Creates the specified parameter information.
        /// </summary>
        /// <param name="parameterInfo">The parameter information.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <param name="arxStringUtils">The arx string utils.</param>
        /// <param name="arxArrayUtilsInfoField">The arx array utils information field.</param>
        /// <param name="internalStructGenerator">The internal struct generator.</param>
        /// <param name="interopAssemblyGenerator">The interop assembly generator.</param>
        /// <returns>Instance of IMarshalArgument</returns>
        internal static IMarshalArgument Create(
            ParameterInfo parameterInfo,
            int argumentIndex,
            IArxStringUtils arxStringUtils,
            ArxArrayUtilsInfoField arxArrayUtilsInfoField,
            InternalStructGenerator internalStructGenerator,
            InteropAssemblyGenerator interopAssemblyGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(arxStringUtils);
            Guard.ThrowIf.Argument.IsNull(parameterInfo);
            Guard.ThrowIf.Argument.IsNull(arxArrayUtilsInfoField);
            Guard.ThrowIf.Argument.IsNull(internalStructGenerator);

            if (parameterInfo.ParameterType.IsByRef)
            {
                // Blittability is tested on the element type, for example MyStruct for MyStruct&,
                // while the wrapper still receives the full by-ref type.
                var elementType = parameterInfo.ParameterType.GetElementType();
                Guard.ThrowIf.Variable.IsNull(elementType);

                // The non-blittable out wrapper does not take the interop assembly generator,
                // unlike the ref form below.
                return BlittableHelper.IsBlittable(elementType)
                    ? new OutBlittablePrimitiveArgument(argumentIndex, parameterInfo.ParameterType)
                    : new OutNotBlittableStructArgument(argumentIndex, parameterInfo.ParameterType,
                        internalStructGenerator, arxStringUtils, arxArrayUtilsInfoField);
            }
            // For a plain parameter the type is the struct itself, so no element unwrapping is
            // needed before the blittability test.
            if (parameterInfo.GetCustomAttribute<RefAttribute>() is not null)
            {
                return BlittableHelper.IsBlittable(parameterInfo.ParameterType)
                    ? new RefBlittablePrimitiveArgument(argumentIndex, parameterInfo.ParameterType)
                    : new RefNotBlittableStructArgument(argumentIndex, parameterInfo.ParameterType,
                        internalStructGenerator, arxStringUtils, arxArrayUtilsInfoField, interopAssemblyGenerator);
            }

            // Non-blittable structs passed as plain input get only the internal struct generator;
            // neither the string nor the array utils are handed to that wrapper.
            return BlittableHelper.IsBlittable(parameterInfo.ParameterType)
                ? new BlittablePrimitiveArgument(argumentIndex, parameterInfo.ParameterType)
                : new NotBlittableStructArgument(argumentIndex, parameterInfo.ParameterType, internalStructGenerator);
        }
    }
}
