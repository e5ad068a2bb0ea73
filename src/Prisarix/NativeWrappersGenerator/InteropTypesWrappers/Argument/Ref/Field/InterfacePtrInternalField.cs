/*
 * Emits IL that passes a field holding a wrapper object to native code as an ObjectPtr, whose Ptr
 * is taken from the native field of that wrapper. PutFieldOnStack builds a zero-initialised
 * ObjectPtr local, fills in Ptr and leaves the value on the evaluation stack. Nothing is
 * allocated, so DeleteFieldIfNeed emits nothing.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
{
    /// <summary>
    /// ObjectPtr internal field.
    /// </summary>
    internal sealed class InterfacePtrInternalField : IInternalField
    {
        /// <summary>
        /// This field is read on the object stored in the original field, and its value becomes
        /// ObjectPtr.Ptr.
        /// </summary>
        private readonly FieldInfo _nativeField;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <param name="nativeField"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal InterfacePtrInternalField(LightFieldInfo fieldInfo, FieldInfo nativeField)
        {
            Guard.ThrowIf.Argument.IsNull(fieldInfo);
            Guard.ThrowIf.Argument.IsNull(nativeField);
            
            _nativeField = nativeField;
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

            var objectPtrLocal = ilGenerator.DeclareLocal(typeof(ObjectPtr));
            // Initobj zeroes every field of the local before Ptr is set, so no other field keeps
            // leftover data.
            ilGenerator.Emit(OpCodes.Ldloca_S, objectPtrLocal);
            ilGenerator.Emit(OpCodes.Initobj, typeof(ObjectPtr));

            ilGenerator.Emit(OpCodes.Ldloca_S, objectPtrLocal);
            // Two chained Ldfld instructions: the first loads the object in the element's field
            // and the second reads the native field from it. A null object there makes the emitted
            // code throw NullReferenceException.
            ilGenerator.Ldloc(elementLocal);
            ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
            ilGenerator.Emit(OpCodes.Ldfld, _nativeField);
            ilGenerator.Emit(OpCodes.Stfld, ObjectPtr.PtrFieldInfo);
            
            ilGenerator.Emit(OpCodes.Ldloc_S, objectPtrLocal);
        }

        /// <inheritdoc />
        public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
        {
        }
    }
}
