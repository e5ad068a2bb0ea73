/*
 * Converts a string array field into a native array of ArxStringInterop elements. PutFieldOnStack
 * emits IL that creates the native array sized to the managed array. For each string, the emitted
 * code gets a new string instance, fills its data from an unmanaged UTF-16 copy of the string, and
 * writes the instance into the array's data block. The array descriptor is left on the stack.
 * DeleteFieldIfNeed emits the deletion of that array and reuses the pointer local set by
 * PutFieldOnStack, so the calls must come in that order on the same instance.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
{
	internal sealed class StringArxArrayInternalField : IInternalField
	{
		private readonly FieldBuilder _arxArrayUtilsField;
		private readonly IArxStringUtils _arxStringUtils;
		/// <summary>
		/// Null until PutFieldOnStack declares it; DeleteFieldIfNeed throws while it is null.
		/// </summary>
		private LocalBuilder? _arxArrayPtr;

		internal StringArxArrayInternalField(LightFieldInfo fieldInfo, FieldBuilder arxArrayUtilsField,
			IArxStringUtils arxStringUtils)
		{
			Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));
			Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField, nameof(arxArrayUtilsField));
			Guard.ThrowIf.Argument.IsNull(arxStringUtils, nameof(arxStringUtils));
			
			_arxArrayUtilsField = arxArrayUtilsField;
			_arxStringUtils = arxStringUtils;
			FieldInfo = fieldInfo;
		}

		public LightFieldInfo FieldInfo { get; }

		public void PutFieldOnStack(ILGenerator ilGenerator, LocalBuilder elementLocal, FieldInfo originalFieldInfo)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			Guard.ThrowIf.Argument.IsNull(elementLocal, nameof(elementLocal));
			Guard.ThrowIf.Argument.IsNull(originalFieldInfo, nameof(originalFieldInfo));
			
			_arxArrayPtr = ilGenerator.DeclareLocal(typeof(IntPtr));
			
			ILCodeHelper.LdArg(ilGenerator, 0);
			
			// The utils object is pushed before the string count, so CreateArrayInstance receives
			// the element count; its result is saved for later deletion.
			ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
			ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
			ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
			ilGenerator.Emit(OpCodes.Ldlen);
			ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, _arxArrayPtr);

			var ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo
				.MakeGenericMethod(typeof(ArxArrayInterop));
			var arxArrayInterop = ilGenerator.DeclareLocal(typeof(ArxArrayInterop));
			ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
			ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, arxArrayInterop);
			
			// Starts at the native data block and moves forward by structSize after each string is
			// written.
			var ptrToCopy = ilGenerator.DeclareLocal(typeof(IntPtr));
			ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayInterop);
			ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
			ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
			ILCodeHelper.Stloc(ilGenerator, ptrToCopy);
			
			// The stride is the unmanaged size of ArxStringInterop, so element n is written at
			// Data + n * structSize.
			var structSize = ilGenerator.DeclareLocal(typeof(int));
			ilGenerator.Emit(OpCodes.Ldtoken, typeof(ArxStringInterop));
			ilGenerator.Emit(OpCodes.Call, TypesInfo.TypeInfo.GetTypeFromHandleMethodInfo);
			ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, structSize);
			
			var elementIndex = ilGenerator.DeclareLocal(typeof(int));
			ilGenerator.Emit(OpCodes.Ldc_I4_0);
			ILCodeHelper.Stloc(ilGenerator, elementIndex);

			var conditionIndexLabel = ilGenerator.DefineLabel();
			
			// The condition is checked before the first pass, so an empty array creates no string
			// instances.
			ilGenerator.Emit(OpCodes.Br, conditionIndexLabel);

			var iterationStartLabel = ilGenerator.DefineLabel();
			ilGenerator.MarkLabel(iterationStartLabel);

			ILCodeHelper.Ldloc(ilGenerator, elementIndex);
			ilGenerator.Emit(OpCodes.Ldc_I4_1);
			ilGenerator.Emit(OpCodes.Add);
			ILCodeHelper.Stloc(ilGenerator, elementIndex);

			ilGenerator.MarkLabel(conditionIndexLabel);

			var exitLabel = ilGenerator.DefineLabel();

			ILCodeHelper.Ldloc(ilGenerator, elementIndex);
			ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
			ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
			ilGenerator.Emit(OpCodes.Ldlen);
			ilGenerator.Emit(OpCodes.Bge, exitLabel);

			var arxStringInterop = ilGenerator.DeclareLocal(typeof(ArxStringInterop));
			var ptrToStructureMethodInfoStr = MarshalInfo.PtrToStructureMethodInfo
				.MakeGenericMethod(typeof(ArxStringInterop));
			// Nothing is pushed before this call; its pointer result is copied into a managed
			// ArxStringInterop that this pass fills in.
			ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringInstanceMethodInfo);
			ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfoStr);
			ILCodeHelper.Stloc(ilGenerator, arxStringInterop);
			
			// The struct address goes on the stack before the string, so the stfld below finds its
			// target under the new value.
			ilGenerator.Emit(OpCodes.Ldloca_S, arxStringInterop);
			ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
			ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
			ILCodeHelper.Ldloc(ilGenerator, elementIndex);
			ilGenerator.Emit(OpCodes.Ldelem_Ref);
			// StringToHGlobalUni makes a UTF-16 copy in unmanaged memory, and that pointer is
			// passed on to build the string data. It is freed once the string data is built.
			var hGlobalStr = ilGenerator.DeclareLocal(typeof(IntPtr));
			ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo);
			// Dup keeps one copy of the unmanaged pointer as the argument to the data call and
			// saves the other for FreeHGlobal.
			ilGenerator.Emit(OpCodes.Dup);
			ILCodeHelper.Stloc(ilGenerator, hGlobalStr);
			ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringDataInstanceMethodInfo);
			ilGenerator.Emit(OpCodes.Stfld, ArxStringInterop.StrDataFieldInfo);
			ILCodeHelper.Ldloc(ilGenerator, hGlobalStr);
			ilGenerator.Emit(OpCodes.Call, MarshalInfo.FreeHGlobalMethodInfo);
			
			var structureToPtrMethodInfo = MarshalInfo.StructureToPtrMethodInfo
				.MakeGenericMethod(typeof(ArxStringInterop));
			// Writes the filled struct into the current slot; true for fDeleteOld makes
			// StructureToPtr release the slot's old contents first.
			ILCodeHelper.Ldloc(ilGenerator, arxStringInterop);
			ILCodeHelper.Ldloc(ilGenerator, ptrToCopy);
			ilGenerator.Emit(OpCodes.Ldc_I4_1);
			ilGenerator.Emit(OpCodes.Call, structureToPtrMethodInfo);
			
			ILCodeHelper.Ldloc(ilGenerator, ptrToCopy);
			ILCodeHelper.Ldloc(ilGenerator, structSize);
			ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, ptrToCopy);
			
			ilGenerator.Emit(OpCodes.Br, iterationStartLabel);
			
			ilGenerator.MarkLabel(exitLabel);

			// The descriptor copy read before the loop is the field's value; its data pointer
			// already refers to the filled block.
			ILCodeHelper.Ldloc(ilGenerator, arxArrayInterop);
		}

		/// <summary>
		/// Emits deletion of the native array through the utils object; throws while generating if
		/// PutFieldOnStack has not run.
		/// </summary>
		public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo,
			LocalBuilder internalStructure)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			Guard.ThrowIf.Field.IsNull(_arxArrayPtr, nameof(_arxArrayPtr));
			
			ILCodeHelper.LdArg(ilGenerator, 0);
			
			ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
			ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr!);
			ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
		}
	}
}
