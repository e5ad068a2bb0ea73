/*
 * Maps a method's parameters and return type to IL marshalling wrappers. It holds the string
 * utils, the internal struct generator, the array-utils registry and the interop assembly
 * generator, and passes the same instances to every per-kind factory. All wrappers produced by one
 * instance therefore share them. CreateArgument classifies a parameter by its type, with any
 * by-ref stripped, and delegates to the matching argument factory. CreateReturnValue does the same
 * for return types, and GetArrayUtilsFields exposes the fields held by the shared registry.
 */
using Prisarix.NativeWrappersGenerator.Factories.Argument;
using Prisarix.NativeWrappersGenerator.Factories.ReturnValue;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.NativeWrappersGenerator.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.Factories
{
    /// <summary>
    /// MarshalTypeFactory
    /// </summary>
    internal sealed class MarshalTypeFactory
    {
        /// <summary>
        /// These collaborators are set once in the constructor and are guarded against null there,
        /// so they are never null afterwards.
        /// </summary>
        private readonly IArxStringUtils _arxStringUtils;
        private readonly InternalStructGenerator _internalStructGenerator;
        private readonly ArxArrayUtilsInfoField _arxArrayUtilsInfoField;

        private readonly InteropAssemblyGenerator _interopAssemblyGenerator;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarshalTypeFactory"/> class.
        /// </summary>
        /// <param name="arxStringUtils">The arx string utils.</param>
        /// <param name="internalStructGenerator">The internal struct generator.</param>
        /// <param name="arxArrayUtilsInfoField">The arx array utils info field.</param>
        /// <param name="interopAssemblyGenerator">The interop assembly generator.</param>
        internal MarshalTypeFactory(
            IArxStringUtils arxStringUtils,
            InternalStructGenerator internalStructGenerator,
            ArxArrayUtilsInfoField arxArrayUtilsInfoField,
            InteropAssemblyGenerator interopAssemblyGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(arxStringUtils);
            Guard.ThrowIf.Argument.IsNull(internalStructGenerator);
            Guard.ThrowIf.Argument.IsNull(arxArrayUtilsInfoField);
            Guard.ThrowIf.Argument.IsNull(interopAssemblyGenerator);
            _arxStringUtils = arxStringUtils;
            _internalStructGenerator = internalStructGenerator;
            _arxArrayUtilsInfoField = arxArrayUtilsInfoField;
            _interopAssemblyGenerator = interopAssemblyGenerator;
        }

        /// <summary>
        /// Creates the argument.
        /// </summary>
        /// <param name="parameterInfo">The parameter information.</param>
        /// <param name="argumentIndex">Index of the argument.</param>
        /// <returns>Argument</returns>
        internal IMarshalArgument CreateArgument(ParameterInfo parameterInfo, int argumentIndex)
        {
            Guard.ThrowIf.Argument.IsNull(parameterInfo);
            // An out parameter has a by-ref type such as int&, so classification uses the element
            // type. The factories still receive the original ParameterInfo and decide the out case
            // themselves.
            var infoParameterType = parameterInfo.ParameterType.IsByRef ? parameterInfo.ParameterType.GetElementType() : parameterInfo.ParameterType;
            Guard.ThrowIf.Variable.IsNull(infoParameterType);

            // Strings come first; they are neither primitive nor value types, so without this
            // branch they would fall through to the final throw.
            if (infoParameterType == typeof(string))
            {
                return StringArgumentFactory.Create(parameterInfo, argumentIndex, _arxStringUtils);
            }

            // Must precede the IsPrimitive test: typeof(bool).IsPrimitive is true, so bool would
            // otherwise get the primitive wrappers instead of its own.
            if (infoParameterType == typeof(bool))
            {
                return BoolArgumentFactory.Create(parameterInfo, argumentIndex);
            }

            if (infoParameterType.IsPrimitive)
            {
                return PrimitiveArgumentFactory.Create(parameterInfo, argumentIndex);
            }

            // Enums are not primitive but are value types, so this test has to come before
            // IsValueType.
            if (infoParameterType.IsEnum)
            {
                return EnumArgumentFactory.Create(parameterInfo, argumentIndex);
            }

            // Any remaining value type, such as a user struct or decimal, goes to the struct
            // factory, which decides blittability itself.
            if (infoParameterType.IsValueType)
            {
                return StructArgumentFactory.Create(parameterInfo, argumentIndex, _arxStringUtils, _arxArrayUtilsInfoField, _internalStructGenerator, _interopAssemblyGenerator);
            }

            // Arrays are reference types, so they never match the IsValueType branch above.
            if (infoParameterType.IsArray)
            {
                return ArrayArgumentFactory.Create(parameterInfo, argumentIndex, _arxArrayUtilsInfoField, _internalStructGenerator, _arxStringUtils, _interopAssemblyGenerator);
            }

            if (infoParameterType.IsInterface)
            {
                // An interface parameter is passed through a native field that the interop
                // assembly generator supplies for that interface type.
                var nativeType = _interopAssemblyGenerator.GetNativeField(infoParameterType);
                return InterfacePtrArgumentFactory.Create(argumentIndex, nativeType);
            }

            // Reached by other reference types, such as classes and delegates. The message shows
            // the original type, including any by-ref marker.
            throw new NotSupportedException($"Not implemented type {parameterInfo.ParameterType}");
        }

        /// <summary>
        /// Creates the type of the return value.
        /// </summary>
        /// <param name="returnType">Type of the return.</param>
        /// <returns>returnValue</returns>
        internal IMarshalReturnValue CreateReturnValue(Type returnType)
        {
            // Return types are classified exactly as given, with no by-ref stripping.
            Guard.ThrowIf.Argument.IsNull(returnType);

            // As in CreateArgument, bool must be handled before the primitive test.
            if (returnType == typeof(bool))
            {
                return BoolReturnValueFactory.Create();
            }

            // void shares the primitive return wrapper with primitives and enums.
            if (returnType.IsPrimitive || returnType.IsEnum || returnType == typeof(void))
            {
                return PrimitiveReturnValueFactory.Create(returnType);
            }

            // Only non-primitive, non-enum value types reach this branch, that is, structs.
            if (returnType.IsValueType)
            {
                return StructReturnValueFactory.Create(returnType, _arxStringUtils, _internalStructGenerator, _interopAssemblyGenerator);
            }

            if (returnType.IsInterface)
            {
                // An interface return value is wrapped around a constructor that the interop
                // assembly generator supplies for that interface.
                return InterfacePtrReturnValueFactory.Create(_interopAssemblyGenerator.GetConstructor(returnType));
            }

            // Strings and arrays have no return-value branch and end here, along with other
            // reference types.
            throw new NotSupportedException($"Not implemented type {returnType}");
        }

        /// <summary>
        /// Gets the array utils fields.
        /// </summary>
        /// <returns>fields</returns>
        internal IReadOnlyDictionary<MarshalAsPrisarixArrayAttribute, FieldBuilder> GetArrayUtilsFields() =>
            _arxArrayUtilsInfoField.GetArrayUtilsFields();
    }
}
