/*
 * Converts a field that holds an array of structures into a native array whose elements are built
 * field by field through nested converters. The constructor takes the array's element type, gets a
 * converter for each public instance field from InternalStructureHelper, and builds an
 * InternalStructure that pairs the original fields with generated ones by position.
 * PutFieldOnStack emits IL that creates the native array, writes each converted element into its
 * data block and leaves the array descriptor on the stack. DeleteFieldIfNeed emits the release of
 * that array and reuses the pointer local declared in PutFieldOnStack, so it must be called after
 * PutFieldOnStack on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Guard;
using Prisarix.NativeWrappersGenerator.Factories;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field
{
	internal sealed class NotBlittableArxArrayInternalField : IInternalField
	{
		/// <summary>
		/// Field of the generated type that holds the array utilities object; the emitted code
		/// reads it through argument 0 before both the create and the delete calls.
		/// </summary>
		private readonly FieldBuilder _arxArrayUtilsField;
		private readonly InternalStructure _internalStructure;
		/// <summary>
		/// Converters kept in the same order as the original and generated field lists of
		/// _internalStructure; the loop in PutFieldOnStack relies on index i matching across all
		/// three lists.
		/// </summary>
		private readonly IReadOnlyList<IInternalField> _internalStructureFields;
		/// <summary>
		/// Set by PutFieldOnStack and read by DeleteFieldIfNeed, whose guard throws while it is
		/// still null.
		/// </summary>
		private LocalBuilder? _arxArrayPtr;

		internal NotBlittableArxArrayInternalField(LightFieldInfo fieldInfo, Type fieldType,
			FieldBuilder arxArrayUtilsField, InternalStructGenerator structGenerator,
			IArxStringUtils arxStringUtils, ArxArrayUtilsInfoField arxArrayUtilsInfoField,
			InteropAssemblyGenerator interopAssemblyGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));
			Guard.ThrowIf.Argument.IsNull(fieldType, nameof(fieldType));
			Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField, nameof(arxArrayUtilsField));
			Guard.ThrowIf.Argument.IsNull(structGenerator, nameof(structGenerator));
			Guard.ThrowIf.Argument.IsNull(arxStringUtils, nameof(arxStringUtils));
			Guard.ThrowIf.Argument.IsNull(arxArrayUtilsInfoField, nameof(arxArrayUtilsInfoField));
			
			FieldInfo = fieldInfo;
			_arxArrayUtilsField = arxArrayUtilsField;

			// For an array type this gives the element structure type; a non-array type gives
			// null, and the guard below throws.
			var originalStructureType = fieldType.GetElementType();
			Guard.ThrowIf.Variable.IsNull(originalStructureType, nameof(originalStructureType));
			var originalFields = originalStructureType.GetFields(BindingFlags.Public | BindingFlags.Instance);

			_internalStructureFields = InternalStructureHelper.GetInternalStructureFields(originalFields,
				arxStringUtils, arxArrayUtilsInfoField, structGenerator, interopAssemblyGenerator);

			var structureFields = _internalStructureFields
				.Select(f => f.FieldInfo)
				.ToList();

			_internalStructure = new InternalStructure(structGenerator, originalStructureType,
				originalFields, structureFields);
		}

		public LightFieldInfo FieldInfo { get; }

		public void PutFieldOnStack(ILGenerator ilGenerator, LocalBuilder elementLocal, FieldInfo originalFieldInfo)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			Guard.ThrowIf.Argument.IsNull(elementLocal, nameof(elementLocal));
			Guard.ThrowIf.Argument.IsNull(originalFieldInfo, nameof(originalFieldInfo));
			
			_arxArrayPtr = ilGenerator.DeclareLocal(typeof(IntPtr));
			
			ILCodeHelper.LdArg(ilGenerator, 0);
			
			// The utils object is pushed first and the array length last, so CreateArrayInstance
			// receives the element count; its pointer result goes into _arxArrayPtr for
			// DeleteFieldIfNeed.
			ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
			ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
			ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
			ilGenerator.Emit(OpCodes.Ldlen);
			ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, _arxArrayPtr);
			
			// Copies the native descriptor into a managed ArxArrayInterop so its data pointer can
			// be read; this copy is also the value left on the stack at the end.
			var ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo
				.MakeGenericMethod(typeof(ArxArrayInterop));
			var arxArrayInterop = ilGenerator.DeclareLocal(typeof(ArxArrayInterop));
			ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
			ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, arxArrayInterop);
			
			var ptrToCopy = ilGenerator.DeclareLocal(typeof(IntPtr));
			ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayInterop);
			ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
			ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
			ILCodeHelper.Stloc(ilGenerator, ptrToCopy);
			
			// The unmanaged size of the generated element struct is the stride: with a 16-byte
			// struct and 3 elements, elements are written at Data, Data+16 and Data+32.
			var structSize = ilGenerator.DeclareLocal(typeof(int));
			ilGenerator.Emit(OpCodes.Ldtoken, _internalStructure.GeneratedType);
			ilGenerator.Emit(OpCodes.Call, TypesInfo.TypeInfo.GetTypeFromHandleMethodInfo);
			ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, structSize);
			
			var elementIndex = ilGenerator.DeclareLocal(typeof(int));
			ilGenerator.Emit(OpCodes.Ldc_I4_0);
			ILCodeHelper.Stloc(ilGenerator, elementIndex);

			var conditionIndexLabel = ilGenerator.DefineLabel();
			
			// Jumping to the condition first skips the increment on the first pass, so index 0 is
			// processed and an empty array writes nothing.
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
			// Leaves the loop once the index reaches the managed array length.
			ilGenerator.Emit(OpCodes.Bge, exitLabel);
			
			// Initobj zeroes the generated struct on every pass, so no field values carry over
			// from the previous element.
			var structure = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);
			ilGenerator.Emit(OpCodes.Ldloca_S, structure);
			ilGenerator.Emit(OpCodes.Initobj, _internalStructure.GeneratedType);
			
			var originalStructure = ilGenerator.DeclareLocal(_internalStructure.OriginalType);

			ilGenerator.Emit(OpCodes.Ldloca_S, elementLocal);
			ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
			ILCodeHelper.Ldloc(ilGenerator, elementIndex);
			ilGenerator.Emit(OpCodes.Ldelem, _internalStructure.OriginalType);
			ILCodeHelper.Stloc(ilGenerator, originalStructure);

			// For each field the target address goes on the stack first, the converter pushes the
			// value it derives from the original element, and stfld stores it into the matching
			// generated field.
			for (var i = 0; i < _internalStructureFields.Count; i++)
			{
				var internalArxArrayField = _internalStructureFields[i];
				var originalInternalArxArrayFieldInfo = _internalStructure.OriginalFields[i];
				var generatedInternalArxArrayFieldInfo = _internalStructure.GeneratedFields[i];

				ilGenerator.Emit(OpCodes.Ldloca_S, structure);
				internalArxArrayField.PutFieldOnStack(ilGenerator, originalStructure, originalInternalArxArrayFieldInfo);
				ilGenerator.Emit(OpCodes.Stfld, generatedInternalArxArrayFieldInfo);
			}
			
			var structureToPtrMethodInfo = MarshalInfo.StructureToPtrMethodInfo
				.MakeGenericMethod(_internalStructure.GeneratedType);
			// Passing true for fDeleteOld makes StructureToPtr first release what the target slot
			// already holds, then copy the struct into it.
			ilGenerator.Emit(OpCodes.Ldloc_S, structure);
			ILCodeHelper.Ldloc(ilGenerator, ptrToCopy);
			ilGenerator.Emit(OpCodes.Ldc_I4_1);
			ilGenerator.Emit(OpCodes.Call, structureToPtrMethodInfo);
			
			// Moves ptrToCopy forward by one element stride.
			ILCodeHelper.Ldloc(ilGenerator, ptrToCopy);
			ILCodeHelper.Ldloc(ilGenerator, structSize);
			ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, ptrToCopy);
			
			ilGenerator.Emit(OpCodes.Br, iterationStartLabel);
			
			ilGenerator.MarkLabel(exitLabel);

			// The descriptor copy is the field's value for the caller to store; its data pointer
			// already refers to the filled block.
			ILCodeHelper.Ldloc(ilGenerator, arxArrayInterop);
		}

		/// <summary>
		/// Emits a call through the utils object that deletes the native array created by
		/// PutFieldOnStack.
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
