/*
 * Picks the IL marshalling wrapper for an array parameter. The choice rests on the parameter's
 * MarshalAsPrisarixArrayAttribute, on how it is passed and, for ArxArray, on whether the element
 * type is blittable. The attribute is required. It is also the key used to fetch the array-utils
 * field from the shared ArxArrayUtilsInfoField, before any branching. A parameter declared by
 * reference always takes the out path, even when it also carries the Ref attribute, and the Ref
 * attribute on a plain array gives the ref path. Passing by value, or any other native array type,
 * ends in NotSupportedException.
 */
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;
using System;
using System.Reflection;
using System.Reflection.Emit;
using RefAttribute = Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute.RefAttribute;

namespace Prisarix.NativeWrappersGenerator.Factories.Argument
{
    /// <summary>
    /// ArrayArgumentFactory
    /// </summary>
    internal static class ArrayArgumentFactory
    {
        /// <summary>
        /// Creates the specified parameter information.
        /// </summary>
        /// <param name="parameterInfo">The parameter information.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <param name="arxArrayUtilsInfoField">The arx array utils information field.</param>
        /// <param name="internalStructGenerator">The internal struct generator.</param>
        /// <param name="arxStringUtils">The arx string utils.</param>
        /// <param name="interopAssemblyGenerator">The interop assembly generator.</param>
        /// <returns>Instance of IMarshalArgument</returns>
        internal static IMarshalArgument Create(
            ParameterInfo parameterInfo,
            int argumentIndex,
            ArxArrayUtilsInfoField arxArrayUtilsInfoField,
            InternalStructGenerator internalStructGenerator,
            IArxStringUtils arxStringUtils,
            InteropAssemblyGenerator interopAssemblyGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(parameterInfo);
            Guard.ThrowIf.Argument.IsNull(arxArrayUtilsInfoField);
            Guard.ThrowIf.Argument.IsNull(internalStructGenerator);
            Guard.ThrowIf.Argument.IsNull(arxStringUtils);

            // Without this attribute the native layout of the array cannot be chosen, so the
            // parameter is rejected.
            var marshalAtsAttribute = parameterInfo.GetCustomAttribute<MarshalAsPrisarixArrayAttribute>();
            if (marshalAtsAttribute is null)
            {
                throw
                    new NotSupportedException(
                        $"{nameof(MarshalAsPrisarixArrayAttribute)} attribute didn't specified on an array parameter {parameterInfo.Name}");
            }
            var infoParameterType = parameterInfo.ParameterType;
            // Fetched once, before any branching; every wrapper created below, for string arrays
            // and others alike, receives this same field.
            var arrayUtilsField = arxArrayUtilsInfoField.GetArxArrayUtilsField(marshalAtsAttribute);

            if (marshalAtsAttribute.NativeArrayType == NativeArrayType.ArxArray)
            {
                if (infoParameterType.IsByRef)
                {
                    // An out array parameter has a by-ref type such as int[]&, so it takes two
                    // GetElementType calls to reach the element type: the first yields int[], the
                    // second int. The null check catches a by-ref type whose target is not an
                    // array.
                    var elementType = infoParameterType.GetElementType()?.GetElementType();
                    Guard.ThrowIf.Variable.IsNull(elementType);

                    // Non-blittable elements get the wrapper that also takes the internal struct
                    // generator; blittable ones need only the array-utils field.
                    if (!BlittableHelper.IsBlittable(elementType))
                    {
                        return new OutNotBlittableArxArrayArgument(argumentIndex, infoParameterType,
                            internalStructGenerator, arrayUtilsField);
                    }

                    // The wrapper receives the full by-ref type, not the element type.
                    return new OutBlittableArxArrayArgument(argumentIndex, infoParameterType, arrayUtilsField);
                }

                if (parameterInfo.GetCustomAttribute<RefAttribute>() is not null)
                {
                    // Here the parameter is a plain array such as Foo[], so a single
                    // GetElementType call reaches the element.
                    var elementType = infoParameterType.GetElementType();
                    Guard.ThrowIf.Variable.IsNull(elementType);

                    if (!BlittableHelper.IsBlittable(elementType))
                    {
                        // The ref non-blittable wrapper receives every collaborator, including the
                        // string utils and the interop assembly generator, which neither the out
                        // nor the blittable array wrappers take.
                        return new RefNotBlittableArxArrayArgument(argumentIndex, infoParameterType, arrayUtilsField,
                            internalStructGenerator, arxStringUtils, arxArrayUtilsInfoField, interopAssemblyGenerator);
                    }

                    return new RefBlittableArxArrayArgument(argumentIndex, infoParameterType, arrayUtilsField);
                }

                throw new NotSupportedException(
                    $"Can't pas ArxArray parameter {parameterInfo.Name} ba value");
            }

            if (marshalAtsAttribute.NativeArrayType == NativeArrayType.StringArxArray)
            {
                if (infoParameterType.IsByRef)
                {
                    // For an out string array, one GetElementType call on string[]& yields
                    // string[]. That array type, not the by-ref type, is checked and passed on.
                    var elementType = infoParameterType.GetElementType();
                    Guard.ThrowIf.Variable.IsNull(elementType);
                    ThrowIfIsNotStringArray(elementType);
                    return new OutStringArxArrayArgument(argumentIndex, elementType, arrayUtilsField);
                }

                if (parameterInfo.GetCustomAttribute<RefAttribute>() is not null)
                {
                    // In the ref case the parameter type itself must be exactly string[].
                    ThrowIfIsNotStringArray(infoParameterType);
                    return new RefStringArxArrayArgument(argumentIndex, arrayUtilsField, arxStringUtils);
                }

                throw new NotSupportedException(
                    "Can't pass string by value");
            }

            // Reached for any NativeArrayType other than ArxArray and StringArxArray.
            throw new NotSupportedException(
                $"{nameof(MarshalAsPrisarixArrayAttribute)} attribute specified incorrect on an array parameter {parameterInfo.Name}");
        }

        /// <summary>
        /// Throws if is not string array.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <exception cref="System.NotSupportedException">Type {type} isn't ArxArray of ArxString</exception>
        private static void ThrowIfIsNotStringArray(Type type)
        {
            // MakeArrayType() with no rank builds the single-dimensional, zero-based string[].
            // Jagged string[][] and multidimensional string[,] therefore fail this equality and
            // throw.
            if (type != typeof(string).MakeArrayType())
            {
                throw new NotSupportedException(
                    $"Type {type} isn't ArxArray of ArxString");
            }
        }
    }
}
