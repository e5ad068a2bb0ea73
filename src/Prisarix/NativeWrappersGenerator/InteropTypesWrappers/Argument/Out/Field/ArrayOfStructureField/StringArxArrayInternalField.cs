/*
 * Turns a native array of ArxString values, read from a field of an output structure, into a
 * managed string array. PickUpFieldFromStack emits a loop over the array's size. For each element
 * it reads an ArxStringInterop at the current data pointer, follows its string-data pointer to an
 * ArxStringDataInterop, converts that record's buffer to a string and stores it. It then advances
 * the pointer by the native size of ArxStringInterop and, after the loop, leaves the array on the
 * stack. Putting and deleting the field emit no IL.
 */
using System;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field.ArrayOfStructureField;

internal sealed class StringArxArrayInternalField : IInternalField
{
    internal StringArxArrayInternalField(LightFieldInfo fieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));

        FieldInfo = fieldInfo;
    }

    public LightFieldInfo FieldInfo { get; }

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

        // The stride is the native size of ArxStringInterop, not the size of the string data. If
        // that size is 8, element 2 is read 16 bytes past the data pointer.
        var nativeStructSizeLocalBuilder = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldtoken, typeof(ArxStringInterop));
        ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
        ilGenerator.Stloc(nativeStructSizeLocalBuilder);

        #endregion

        #region Put data ptr on stack

        // The data pointer is copied into a local because the loop advances it.
        var dataPtrLocalBuilder = ilGenerator.DeclareLocal(typeof(IntPtr));
        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldflda, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
        ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
        ilGenerator.Stloc(dataPtrLocalBuilder);

        #endregion

        #region Create result strings array

        // A size of 0 gives an empty array and skips the loop, and a negative size makes Newarr
        // throw OverflowException.
        var stringsLocalBuilder = ilGenerator.DeclareLocal(typeof(string).MakeArrayType());
        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
        ilGenerator.Emit(OpCodes.Newarr, typeof(string));
        ilGenerator.Stloc(stringsLocalBuilder);

        #endregion

        #region Strings initializing

        var stringIndexLocalBuilder = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        ilGenerator.Stloc(stringIndexLocalBuilder);

        var forConditionLabel = ilGenerator.DefineLabel();
        // Entering at the condition means a size of 0 never runs the body.
        ilGenerator.Emit(OpCodes.Br, forConditionLabel);

        var forIterationLabel = ilGenerator.DefineLabel();

        ilGenerator.MarkLabel(forIterationLabel);
        ilGenerator.Ldloc(stringIndexLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldc_I4_1);
        ilGenerator.Emit(OpCodes.Add);
        ilGenerator.Stloc(stringIndexLocalBuilder);

        ilGenerator.MarkLabel(forConditionLabel);
        ilGenerator.Ldloc(stringIndexLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
        var exitLabel = ilGenerator.DefineLabel();
        // Signed comparison: the loop is left once the index is greater than or equal to the size.
        ilGenerator.Emit(OpCodes.Bge, exitLabel);

        // These locals are declared once at generation time and reused by every run of the emitted
        // loop.
        var arxStringLocalBuilder = ilGenerator.DeclareLocal(typeof(ArxStringInterop));
        var ptrToStructureMethodInfo =
            MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));
        ilGenerator.Ldloc(dataPtrLocalBuilder);
        ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
        ilGenerator.Stloc(arxStringLocalBuilder);

        // Two reads are needed, because the element holds only a pointer to a separate data
        // record, and that record holds the character buffer pointer.
        var arxStringDataLocalBuilder = ilGenerator.DeclareLocal(typeof(ArxStringDataInterop));
        ptrToStructureMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringDataInterop));
        ilGenerator.Emit(OpCodes.Ldloca_S, arxStringLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldflda, ArxStringInterop.StrDataFieldInfo);
        ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
        ilGenerator.Emit(OpCodes.Call, ptrToStructureMethodInfo);
        ilGenerator.Stloc(arxStringDataLocalBuilder);

        // The array and index are pushed before the string, so that Stelem_Ref finds array, index
        // and value in the order it needs.
        ilGenerator.Ldloc(stringsLocalBuilder);
        ilGenerator.Ldloc(stringIndexLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldloca_S, arxStringDataLocalBuilder);
        ilGenerator.Emit(OpCodes.Ldflda, ArxStringDataInterop.PBufFieldInfo);
        ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
        // The buffer pointer is converted to a managed string, which becomes the element at the
        // current index.
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.PtrToStringUniMethodInfo);
        ilGenerator.Emit(OpCodes.Stelem_Ref);

        // Moves the pointer to the next ArxStringInterop element.
        ilGenerator.Ldloc(dataPtrLocalBuilder);
        ilGenerator.Ldloc(nativeStructSizeLocalBuilder);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
        ilGenerator.Stloc(dataPtrLocalBuilder);

        ilGenerator.Emit(OpCodes.Br, forIterationLabel);

        #endregion
        
        // The filled string array stays on the stack for the caller to store.
        ilGenerator.MarkLabel(exitLabel);
        ilGenerator.Ldloc(stringsLocalBuilder);
    }

    public void DeleteFieldIfNeed(ILGenerator ilGenerator, System.Reflection.FieldInfo generatedFieldInfo,
        LocalBuilder internalStructure)
    {
    }
}
