/*
 * Chooses the return-value wrapper for a struct. A blittable struct gets
 * PrimitiveStructReturnValue, which needs only the type. A non-blittable one gets
 * NotBlittableStructReturnValue together with the internal struct generator, string utils and
 * interop assembly generator. All four inputs are guarded even though the blittable branch uses
 * only the return type.
 */
using System;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.Factories.ReturnValue
{
    /// <summary>
    /// StructReturnValueFactory
    /// </summary>
    internal static class StructReturnValueFactory
    {
        /// <summary>
        /// Creates the specified return type.
        /// </summary>
        /// <param name="returnType">Type of the return.</param>
        /// <param name="arxStringUtils">The arx string utils.</param>
        /// <param name="internalStructGenerator">The internal struct generator.</param>
        /// <param name="interopAssemblyGenerator">The interop assembly generator.</param>
        /// <returns>Instance of IMarshalReturnValue</returns>
        internal static IMarshalReturnValue Create(
            Type returnType,
            IArxStringUtils arxStringUtils,
            InternalStructGenerator internalStructGenerator,
            InteropAssemblyGenerator interopAssemblyGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(returnType);
            Guard.ThrowIf.Argument.IsNull(arxStringUtils);
            Guard.ThrowIf.Argument.IsNull(internalStructGenerator);
            Guard.ThrowIf.Argument.IsNull(interopAssemblyGenerator);

            // Blittability alone decides the branch. The generators and string utils are handed on
            // only in the non-blittable case, in a different argument order from this method's own
            // parameters.
            return BlittableHelper.IsBlittable(returnType)
                ? new PrimitiveStructReturnValue(returnType)
                : new NotBlittableStructReturnValue(returnType, internalStructGenerator, arxStringUtils,
                    interopAssemblyGenerator);
        }
    }
}
