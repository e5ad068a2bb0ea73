/*
 * Emits IL that marshals a managed array field of blittable elements into a native ArxArray.
 * PutFieldOnStack creates an instance sized to the array length through a utilities object held in
 * a field of the generated type. It copies each element into the instance's Data buffer and leaves
 * a copy of the ArxArrayInterop header on the evaluation stack. DeleteFieldIfNeed emits the call
 * that deletes that instance, reusing the pointer local saved by PutFieldOnStack, so the two must
 * be emitted in that order into the same method.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
{
    /// <summary>
    /// ArxArray internal field.
    /// </summary>
    internal sealed class BlittableArxArrayInternalField : IInternalField
    {
        /// <summary>
        /// This is a field of the type being generated, so the emitted code loads it through
        /// argument 0 and only works inside an instance method of that type.
        /// </summary>
        private readonly FieldBuilder _arxArrayUtilsField;

        /// <summary>
        /// Stays null until PutFieldOnStack declares it; DeleteFieldIfNeed reads it back.
        /// </summary>
        private LocalBuilder _arxArrayPtr;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <param name="arxArrayUtilsField"></param>
        /// <exception cref="ArgumentNullException"></exception>
        internal BlittableArxArrayInternalField(LightFieldInfo fieldInfo, FieldBuilder arxArrayUtilsField)
        {
            Guard.ThrowIf.Argument.IsNull(fieldInfo);
            Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField);

            FieldInfo = fieldInfo;
            _arxArrayUtilsField = arxArrayUtilsField;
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

            _arxArrayPtr = ilGenerator.DeclareLocal(typeof(IntPtr));
            
            // Stack for the create call: the utilities instance, then the array length produced by
            // Ldlen.
            ilGenerator.LdArg(0);
            ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
            ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
            ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
            ilGenerator.Emit(OpCodes.Ldlen);
            ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
            ilGenerator.Stloc(_arxArrayPtr);
            
            var ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxArrayInterop));
            
            var arxArrayLocal = ilGenerator.DeclareLocal(typeof(ArxArrayInterop));
            
            ilGenerator.Ldloc(_arxArrayPtr);
            ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
            ilGenerator.Stloc(arxArrayLocal);

            var arxArrayDataLocal = ilGenerator.DeclareLocal(typeof(IntPtr));
            
            // Reads the Data pointer out of the copied header; it serves as the write cursor that
            // the loop advances.
            ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayLocal);
            ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
            ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
            ilGenerator.Stloc(arxArrayDataLocal);

            // Throws at generation time when the field type has no element type, such as a
            // non-array type.
            var elementType = originalFieldInfo.FieldType.GetElementType();
            Guard.ThrowIf.Variable.IsNull(elementType);
            
            // The element size in bytes is computed at run time by the SizeOf call and used as the
            // cursor stride.
            var structSizeLocal = ilGenerator.DeclareLocal(typeof(int));
            ilGenerator.Emit(OpCodes.Ldtoken, elementType);
            ilGenerator.Emit(OpCodes.Call, TypesInfo.TypeInfo.GetTypeFromHandleMethodInfo);
            ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
            ilGenerator.Stloc(structSizeLocal);

            var iLocal = ilGenerator.DeclareLocal(typeof(int));

            ilGenerator.Emit(OpCodes.Ldc_I4_0);
            ilGenerator.Stloc(iLocal);

            // The loop is laid out as jump to condition, increment, condition, body, then jump
            // back to increment; with length 0 the first check exits and nothing is copied.
            var forConditionLabel = ilGenerator.DefineLabel();
            ilGenerator.Emit(OpCodes.Br, forConditionLabel);

            var forBodyLabel = ilGenerator.DefineLabel();
            ilGenerator.MarkLabel(forBodyLabel);
            ilGenerator.Ldloc(iLocal);
            ilGenerator.Emit(OpCodes.Ldc_I4_1);
            ilGenerator.Emit(OpCodes.Add);
            ilGenerator.Stloc(iLocal);

            ilGenerator.MarkLabel(forConditionLabel);
            var forExitLabel = ilGenerator.DefineLabel();
            ilGenerator.Ldloc(iLocal);
            ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
            ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
            ilGenerator.Emit(OpCodes.Ldlen);
            ilGenerator.Emit(OpCodes.Bge, forExitLabel);

            // Built once at generation time; the emitted body calls it on every iteration.
            var structureToPtrMethodInfo = MarshalInfo.StructureToPtrMethodInfo.MakeGenericMethod(elementType);

            ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
            ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
            ilGenerator.Ldloc(iLocal);
            ilGenerator.Emit(OpCodes.Ldelema, elementType);
            ilGenerator.Emit(OpCodes.Ldobj, elementType);
            ilGenerator.Ldloc(arxArrayDataLocal);
            // Passes false as the boolean third argument of StructureToPtr.
            ilGenerator.Emit(OpCodes.Ldc_I4_0);
            ilGenerator.Emit(OpCodes.Call, structureToPtrMethodInfo);

            // Advances the cursor by one element; with 3 elements of size 8, writes land at
            // Data+0, Data+8 and Data+16.
            ilGenerator.Ldloc(arxArrayDataLocal);
            ilGenerator.Ldloc(structSizeLocal);
            ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
            ilGenerator.Stloc(arxArrayDataLocal);
            
            ilGenerator.Emit(OpCodes.Br, forBodyLabel);
            
            ilGenerator.MarkLabel(forExitLabel);
            // The header was copied before the loop, so it still holds the original Data pointer,
            // not the advanced cursor.
            ilGenerator.Ldloc(arxArrayLocal);
        }

        /// <inheritdoc />
        public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
        {
            Guard.ThrowIf.Argument.IsNull(ilGenerator);

            // This check is the only order guard: PutFieldOnStack must already have declared the
            // pointer local, and the other parameters are not used.
            Guard.ThrowIf.Field.IsNull(_arxArrayPtr);
            
            ilGenerator.LdArg(0);
            ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
            ilGenerator.Ldloc(_arxArrayPtr);
            ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
        }
    }
}
