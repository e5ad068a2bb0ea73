using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers
{
    /// <summary>
    /// Contains the info about an internal structure which will be used for
    /// marshaling a custom structure to unmanaged code and back.
    /// </summary>
    internal sealed class InternalStructure
    {
        /// <summary>
        /// Generates a blittable mirror struct of a managed structure, which is then used to
        /// marshal it field by field.
        /// </summary>
        internal InternalStructure(InternalStructGenerator structGenerator, Type originalType,
            IReadOnlyList<FieldInfo> originalFields, IReadOnlyList<LightFieldInfo> fieldInfos)
        {
            Guard.ThrowIf.Argument.IsNull(structGenerator, nameof(structGenerator));
            Guard.ThrowIf.Argument.IsNull(originalType, nameof(originalType));
            Guard.ThrowIf.Argument.IsNull(originalFields, nameof(originalFields));
            Guard.ThrowIf.Argument.IsNull(fieldInfos, nameof(fieldInfos));
            OriginalType = originalType;
            OriginalFields = originalFields;
            // The suffix keeps the generated name distinct from the original type's full name.
            var fullStructName = originalType.FullName + ".__InternalStruct";
            GeneratedType = structGenerator.GenerateInternalStruct(fullStructName, fieldInfos);
            // GeneratedFields is read back from the generated type, so its order follows GetFields
            // rather than fieldInfos.
            GeneratedFields = GeneratedType.GetFields();
        }

        /// <summary>
        /// Gets the original type of the structure property.
        /// </summary>
        internal Type OriginalType { get; }

        /// <summary>
        /// The original fields of the structure property.
        /// </summary>
        internal IReadOnlyList<FieldInfo> OriginalFields { get; }

        /// <summary>
        /// The generated type.
        /// </summary>
        internal Type GeneratedType { get; }

        /// <summary>
        /// The generated fields.
        /// </summary>
        internal IReadOnlyList<FieldInfo> GeneratedFields { get; }
    }
}
