/*
 * Converts a native array of non-blittable structs, read from a field of an output structure, into
 * a managed array of the original struct type. The constructor takes the element type of the
 * field's array type, maps its public instance fields with ArrayInternalStructureHelper and builds
 * the generated counterpart through InternalStructure. PickUpFieldFromStack emits a loop that
 * walks the native data pointer one generated-struct size at a time. For each element it reads the
 * native struct with PtrToStructure, rebuilds an original struct by delegating each field to its
 * handler, stores it in the new array, and finally leaves the array on the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field.ArrayOfStructureField;

internal sealed class NotBlittableArxArrayInternalField : IInternalField
{
    private readonly InternalStructure _internalStructure;
    private readonly IReadOnlyList<IInternalField> _internalStructureFields;

    internal NotBlittableArxArrayInternalField(LightFieldInfo fieldInfo, Type fieldType,
        InternalStructGenerator structGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));
        Guard.ThrowIf.Argument.IsNull(fieldType, nameof(fieldType));
        Guard.ThrowIf.Argument.IsNull(structGenerator, nameof(structGenerator));

        FieldInfo = fieldInfo;
        // fieldType must be an array type such as Point[]. For any other type, GetElementType
        // returns null, which the guard below rejects.
        Type? originalStructureType = fieldType.GetElementType();
        Guard.ThrowIf.Variable.IsNull(originalStructureType, nameof(originalStructureType));
        var originalFields = originalStructureType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
        _internalStructureFields = ArrayInternalStructureHelper.GetInternalStructureFields(originalFields, structGenerator);
        var internalStructureLightFields =
            _internalStructureFields.Select(f => f.FieldInfo).ToList();
        _internalStructure = new InternalStructure(structGenerator, originalStructureType, originalFields,
            internalStructureLightFields);
    }

    public LightFieldInfo FieldInfo { get; }

    /// <summary>
    /// Emits nothing, because only PickUpFieldFromStack produces IL for this field.
    /// </summary>
    public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, System.Reflection.FieldInfo originalFieldInfo)
    {
    }

    public void PickUpFieldFromStack(ILGenerator ilGenerator, System.Reflection.FieldInfo generatedFieldInfo,
        LocalBuilder generatedStructure)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        Guard.ThrowIf.Argument.IsNull(generatedFieldInfo, nameof(generatedFieldInfo));
        Guard.ThrowIf.Argument.IsNull(generatedStructure, nameof(generatedStructure));

        #region Put native struct size on stack

        // The native size of the generated element type is the stride between elements. For
        // example, if the size is 16, element 3 starts 48 bytes past the data pointer.
        var nativeStructSizeLocalBuilder = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldtoken, _internalStructure.GeneratedType);
        ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
        ilGenerator.Stloc(nativeStructSizeLocalBuilder);

        #endregion

        #region Put data ptr on stack

        // The data pointer is copied into a local because every loop iteration advances it.
        var dataPtrLocalBuilder = ilGenerator.DeclareLocal(typeof(IntPtr));
        // The chained Ldflda instructions reach the data field inside the array field without
        // copying the structures, and Ldobj then reads the IntPtr.
        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldflda, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
        ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
        ilGenerator.Stloc(dataPtrLocalBuilder);

        #endregion

        #region Create result original structures array

        // The result length comes from the array's size field. A size of 0 gives an empty array
        // and the loop body never runs, and a negative size makes Newarr throw OverflowException.
        var originalStructureLocalBuilder =
            ilGenerator.DeclareLocal(_internalStructure.OriginalType
                .MakeArrayType());
        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
        ilGenerator.Emit(OpCodes.Newarr, _internalStructure.OriginalType);
        ilGenerator.Stloc(originalStructureLocalBuilder);

        #endregion

        #region Structures initializing

        var structureIndexLocalBuilder = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        ilGenerator.Stloc(structureIndexLocalBuilder);

        var forConditionLabel = ilGenerator.DefineLabel();
        // Branching straight to the condition tests the index before the first body, like a C# for
        // loop. The increment block above the condition is reached only by the back branch at the
        // end of the body.
        ilGenerator.Emit(OpCodes.Br, forConditionLabel);

        var forIterationLabel = ilGenerator.DefineLabel();

        ilGenerator.MarkLabel(forIterationLabel);
        ilGenerator.Ldloc(structureIndexLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldc_I4_1);
        ilGenerator.Emit(OpCodes.Add);
        ilGenerator.Stloc(structureIndexLocalBuilder);

        ilGenerator.MarkLabel(forConditionLabel);
        ilGenerator.Ldloc(structureIndexLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
        var exitLabel = ilGenerator.DefineLabel();
        // Bge is a signed comparison, so the loop exits once the index is greater than or equal to
        // the size.
        ilGenerator.Emit(OpCodes.Bge, exitLabel);

        // The generic method is instantiated once at generation time. The emitted call copies one
        // native element into a managed local.
        var ptrToStructureMethodInfo =
            MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(_internalStructure.GeneratedType);
        // This local is declared once during generation, so the same local serves every iteration
        // of the emitted loop.
        var structureLocalBuilder = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);
        ilGenerator.Ldloc(dataPtrLocalBuilder);
        ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
        ilGenerator.Stloc(structureLocalBuilder);

        var originalStructureLocalBuilder2 = ilGenerator.DeclareLocal(_internalStructure.OriginalType);
        ilGenerator.Emit(OpCodes.Ldloca_S, originalStructureLocalBuilder2);
        // The rebuilt struct is zeroed before each of its fields is stored.
        ilGenerator.Emit(OpCodes.Initobj, _internalStructure.OriginalType);

        for (var i = 0; i < _internalStructureFields.Count; i++)
        {
            var internalStructureField = _internalStructureFields[i];
            var originalFieldInfo = _internalStructure.OriginalFields[i];
            var generatedFieldInfo2 = _internalStructure.GeneratedFields[i];

            ilGenerator.Emit(OpCodes.Ldloca_S, originalStructureLocalBuilder2);
            // Each handler reads its generated field from the native element local and leaves the
            // managed value for Stfld into the original field. A handler may emit its own locals
            // and loops here.
            internalStructureField.PickUpFieldFromStack(ilGenerator, generatedFieldInfo2, structureLocalBuilder);
            ilGenerator.Emit(OpCodes.Stfld, originalFieldInfo);
        }

        // Ldelema and Cpobj copy the rebuilt struct into the array slot at the current index, by
        // value.
        ilGenerator.Ldloc(originalStructureLocalBuilder);
        ilGenerator.Ldloc(structureIndexLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldelema, _internalStructure.OriginalType);
        ilGenerator.Emit(OpCodes.Ldloca_S, originalStructureLocalBuilder2);
        ilGenerator.Emit(OpCodes.Cpobj, _internalStructure.OriginalType);

        // Advances the pointer by one native element. With a size of 16, the pointer moves from
        // base to base+16, then base+32, and so on.
        ilGenerator.Ldloc(dataPtrLocalBuilder);
        ilGenerator.Ldloc(nativeStructSizeLocalBuilder);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
        ilGenerator.Stloc(dataPtrLocalBuilder);

        ilGenerator.Emit(OpCodes.Br, forIterationLabel);

        #endregion
        
        // The managed array is left on the stack for the caller to store.
        ilGenerator.MarkLabel(exitLabel);
        ilGenerator.Ldloc(originalStructureLocalBuilder);
    }

    /// <summary>
    /// Emits no cleanup IL.
    /// </summary>
    public void DeleteFieldIfNeed(ILGenerator ilGenerator, System.Reflection.FieldInfo generatedFieldInfo,
        LocalBuilder internalStructure)
    {
    }
}
