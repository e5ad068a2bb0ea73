/*
 * Emits IL that passes a bool field of a structure element to native code as a byte. The
 * conversion uses the Convert.ToByte call, which yields 1 for true and 0 for false. No native
 * memory is allocated for the field, so DeleteFieldIfNeed emits nothing.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
{
    /// <summary>
    /// Bool internal field.
    /// </summary>
    internal sealed class BoolInternalField : IInternalField
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal BoolInternalField(LightFieldInfo fieldInfo)
        {
            Guard.ThrowIf.Argument.IsNull(fieldInfo);
            
            FieldInfo = fieldInfo;
        }

        /// <summary>
        /// Original field info.
        /// </summary>
        public LightFieldInfo FieldInfo { get; }

        /// <inheritdoc />
        public void PutFieldOnStack(ILGenerator ilGenerator, LocalBuilder elementLocal, FieldInfo originalFieldInfo)
        {
            Guard.ThrowIf.Argument.IsNull(ilGenerator);
            Guard.ThrowIf.Argument.IsNull(elementLocal);
            Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

            // Reads the bool from the element local and leaves the converted byte on the
            // evaluation stack as the field's native value.
            ilGenerator.Ldloc(elementLocal);
            ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
            ilGenerator.Emit(OpCodes.Call, ConvertInfo.ToByteMethodInfo);
        }

        /// <inheritdoc />
        public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
        {
        }
    }
}
