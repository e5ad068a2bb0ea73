/*
 * Emits IL that turns a managed string field of a structure element into a native ArxString.
 * PutFieldOnStack gets a new native instance and copies it into an ArxStringInterop value. It then
 * points that value's StrData at data built from a UTF-16 HGlobal copy of the string and leaves
 * the value on the evaluation stack. DeleteFieldIfNeed emits the teardown: write the generated
 * field back into the instance, delete the instance, then free the HGlobal buffer. Both methods
 * use the locals declared in PutFieldOnStack, so PutFieldOnStack must be emitted first, on the
 * same ILGenerator.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
{
    /// <summary>
    /// ArxString internal field.
    /// </summary>
    internal sealed class ArxStringInternalField : IInternalField
    {
        private readonly IArxStringUtils _arxStringUtils;
        /// <summary>
        /// Each PutFieldOnStack call declares a new local and overwrites this reference, so
        /// DeleteFieldIfNeed always works on the most recently declared one.
        /// </summary>
        private LocalBuilder _arxStringInstance;
        private LocalBuilder _unmanagedString;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <param name="arxStringUtils"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal ArxStringInternalField(LightFieldInfo fieldInfo, IArxStringUtils arxStringUtils)
        {
            Guard.ThrowIf.Argument.IsNull(arxStringUtils);
            Guard.ThrowIf.Argument.IsNull(fieldInfo);

            FieldInfo = fieldInfo;
            _arxStringUtils = arxStringUtils;
        }

        public LightFieldInfo FieldInfo { get; }

        /// <inheritdoc />
        public void PutFieldOnStack(ILGenerator ilGenerator, LocalBuilder elementLocal, FieldInfo originalFieldInfo)
        {
            Guard.ThrowIf.Argument.IsNull(ilGenerator);
            Guard.ThrowIf.Argument.IsNull(elementLocal);
            Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

            // The native instance pointer is kept in a local so that DeleteFieldIfNeed can write
            // back to, and delete, the same instance.
            _arxStringInstance = ilGenerator.DeclareLocal(typeof(IntPtr));
            ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringInstanceMethodInfo);
            ilGenerator.Stloc(_arxStringInstance);

            var arxStringLocal = ilGenerator.DeclareLocal(typeof(ArxStringInterop));
            ilGenerator.Ldloc(_arxStringInstance);
            var ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));
            ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
            ilGenerator.Stloc(arxStringLocal);
            // The local's address stays under the values pushed next until the Stfld at the end of
            // the string conversion stores the new StrData into it.
            ilGenerator.Emit(OpCodes.Ldloca_S, arxStringLocal);
            ilGenerator.Ldloc(elementLocal);
            ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
            ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo);
            // The HGlobal pointer is saved so DeleteFieldIfNeed can free it, and it is reloaded as
            // the argument of the string data call.
            _unmanagedString = ilGenerator.DeclareLocal(typeof(IntPtr));
            ilGenerator.Stloc(_unmanagedString);
            ilGenerator.Ldloc(_unmanagedString);
            ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringDataInstanceMethodInfo);
            ilGenerator.Emit(OpCodes.Stfld, ArxStringInterop.StrDataFieldInfo);
            // Only this local copy gets the new StrData; the native instance memory is left as it
            // was until DeleteFieldIfNeed writes back into it.
            ilGenerator.Ldloc(arxStringLocal);
        }

        /// <inheritdoc />
        public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
        {
            Guard.ThrowIf.Argument.IsNull(ilGenerator);
            Guard.ThrowIf.Argument.IsNull(generatedFieldInfo);
            Guard.ThrowIf.Argument.IsNull(internalStructure);

            // Fails at generation time when PutFieldOnStack has not run first, because the
            // instance local would not exist.
            Guard.ThrowIf.Field.IsNull(_arxStringInstance);

            ilGenerator.Emit(OpCodes.Ldloca_S, internalStructure);
            ilGenerator.Emit(OpCodes.Ldflda, generatedFieldInfo);
            ilGenerator.Emit(OpCodes.Ldobj, generatedFieldInfo.FieldType);
            ilGenerator.Ldloc(_arxStringInstance);
            // Pushes true as the boolean third argument of the StructureToPtr call.
            ilGenerator.Emit(OpCodes.Ldc_I4_1);
            var structureToPtrGenericMethodInfo = MarshalInfo.StructureToPtrMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));
            ilGenerator.Emit(OpCodes.Call, structureToPtrGenericMethodInfo);
            ilGenerator.Ldloc(_arxStringInstance);
            ilGenerator.Emit(OpCodes.Call, _arxStringUtils.DeleteArxStringInstanceMethodInfo);
            // The unmanaged UTF-16 copy of the string is released once the instance is gone.
            ilGenerator.Ldloc(_unmanagedString);
            ilGenerator.Emit(OpCodes.Call, MarshalInfo.FreeHGlobalMethodInfo);
        }
    }
}
