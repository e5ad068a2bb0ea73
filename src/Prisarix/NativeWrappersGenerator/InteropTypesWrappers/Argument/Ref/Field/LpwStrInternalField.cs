/*
 * Turns a managed string field of a structure held in a local into a pointer to unmanaged UTF-16
 * memory for the matching native field, and emits the code that frees it later. PutFieldOnStack
 * leaves the pointer on the evaluation stack for the caller to store into the generated field.
 * DeleteFieldIfNeed reads the pointer back from that field and frees it, so its code must come
 * after the store.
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
    /// LpwStr internal field.
    /// </summary>
    internal sealed class LpwStrInternalField : IInternalField
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal LpwStrInternalField(LightFieldInfo fieldInfo)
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

            // The element is loaded by value, and Ldfld reads the string field from that copy.
            ilGenerator.Ldloc(elementLocal);
            ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
            // StringToHGlobalUni allocates unmanaged UTF-16 memory and returns its pointer; a null
            // string yields a zero pointer.
            ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo);
        }

        /// <inheritdoc />
        public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
        {
            ilGenerator.Ldloc(internalStructure);
            ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
            // A zero pointer from a null string makes FreeHGlobal do nothing, so no null check is
            // emitted.
            ilGenerator.Emit(OpCodes.Call, MarshalInfo.FreeHGlobalMethodInfo);
        }
    }
}
