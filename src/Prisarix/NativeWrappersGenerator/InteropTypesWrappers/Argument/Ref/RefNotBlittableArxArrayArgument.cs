/*
 * Emits IL that turns a managed array of non-blittable structs into a native ArxArray for a native
 * call, and releases that array afterwards. The constructor builds a generated interop structure
 * and one field wrapper per field, using the element type's public instance fields.
 * PutArgumentOnStack creates the array through the utils instance field, converts each element
 * into the generated structure and writes it into the array's data buffer. It then leaves the
 * array pointer on the stack as the argument. PutArgumentOnStack must be emitted before
 * PickUpArgumentFromStackIfNeed, because it declares the local holding the array pointer that the
 * latter passes to DeleteArrayInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using JetBrains.Annotations;
using Prisarix.Common;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Factories;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref.Field;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using TypeInfo = Prisarix.NativeWrappersGenerator.TypesInfo.TypeInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;

internal sealed class RefNotBlittableArxArrayArgument : IMarshalArgument
{
    private readonly int _argumentIndex;

    [NotNull]
    private readonly FieldBuilder _arxArrayUtilsField;

    [NotNull]
    private readonly InternalStructure _internalStructure;

    [NotNull]
    private readonly IReadOnlyList<IInternalField> _internalStructureFields;

    /// <summary>
    /// Set only by PutArgumentOnStack and null until then, which PickUpArgumentFromStackIfNeed
    /// rejects through ThrowIf.
    /// </summary>
    private LocalBuilder? _arxArrayPtr;

    internal RefNotBlittableArxArrayArgument(int argumentIndex,
                                             [NotNull] Type argumentType,
                                             [NotNull] FieldBuilder arxArrayUtilsField,
                                             [NotNull] InternalStructGenerator structGenerator,
                                             [NotNull] IArxStringUtils arxStringUtils,
                                             [NotNull] ArxArrayUtilsInfoField arxArrayUtilsInfoField,
                                             [NotNull] InteropAssemblyGenerator interopAssemblyGenerator)
    {
        ThrowIf.Argument.IsNull(argumentType, nameof(argumentType));
        ThrowIf.Argument.IsNull(arxArrayUtilsField, nameof(arxArrayUtilsField));
        ThrowIf.Argument.IsNull(structGenerator, nameof(structGenerator));
        ThrowIf.Argument.IsNull(arxStringUtils, nameof(arxStringUtils));
        ThrowIf.Argument.IsNull(arxArrayUtilsInfoField, nameof(arxArrayUtilsInfoField));

        _argumentIndex = argumentIndex;
        _arxArrayUtilsField = arxArrayUtilsField;

        // argumentType is expected to be an array type; GetElementType yields its element struct
        // type, and a null result (a non-array type) is rejected on the next statement.
        var originalStructureType = argumentType.GetElementType();

        ThrowIf.Variable.IsNull(originalStructureType, nameof(originalStructureType));

        var fields = originalStructureType.GetFields(BindingFlags.Public | BindingFlags.Instance);

        // PutArgumentOnStack indexes these wrappers, OriginalFields and GeneratedFields with the
        // same fieldIndex, so the code relies on all three keeping the same order and count of
        // fields.
        _internalStructureFields = InternalStructureHelper.GetInternalStructureFields(fields, arxStringUtils, arxArrayUtilsInfoField, structGenerator, interopAssemblyGenerator);

        // The generated structure is built from the wrappers' FieldInfo values, while the original
        // fields are passed alongside so elements can still be read by their original layout.
        var lightFields = _internalStructureFields.Select(f => f.FieldInfo).ToList();
        _internalStructure = new InternalStructure(structGenerator, originalStructureType, fields, lightFields);
    }

    /// <inheritdoc />
    public Type ArgumentType => typeof(ArxArrayInterop).MakePointerType();

    /// <inheritdoc />
    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));

        // The size of one generated structure, computed at run time with Marshal.SizeOf, is the
        // stride between elements in the data buffer; for a size of 16, element i is written at
        // Data + 16 * i.
        var structSizeLocal = ilGenerator.DeclareLocal(typeof(int));

        ilGenerator.Emit(OpCodes.Ldtoken, _internalStructure.GeneratedType);
        ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, structSizeLocal);

        _arxArrayPtr = ilGenerator.DeclareLocal(typeof(IntPtr));

        // Argument 0 of the emitted method is read as the instance that owns the utils field, and
        // the managed element count (Ldlen of the array argument) is passed to
        // CreateArrayInstance.
        ILCodeHelper.LdArg(ilGenerator, 0);
        ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);

        ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
        ilGenerator.Emit(OpCodes.Ldlen);
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, _arxArrayPtr);

        // PtrToStructure copies the native ArxArrayInterop header into a local so that its Data
        // field, the start of the element buffer, can be read into dataPtrLocal as the write
        // cursor.
        var arxArrayInteropLocal = ilGenerator.DeclareLocal(typeof(ArxArrayInterop));
        var ptrToStructForArxArrayInteropMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxArrayInterop));

        ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call, ptrToStructForArxArrayInteropMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, arxArrayInteropLocal);

        var dataPtrLocal = ilGenerator.DeclareLocal(typeof(IntPtr));

        ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayInteropLocal);
        ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
        ilGenerator.Emit(OpCodes.Ldobj, typeof(IntPtr));
        ILCodeHelper.Stloc(ilGenerator, dataPtrLocal);

        var bufferIndexLocal = ilGenerator.DeclareLocal(typeof(int));

        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        ILCodeHelper.Stloc(ilGenerator, bufferIndexLocal);

        // The loop first jumps to its condition, so the increment at jumpToLoopBodyLabel runs only
        // when a finished iteration branches back to it. For a length of 2 the index goes 0, 1,
        // then 2 fails the Bge test. For an empty array the body never runs, and an empty ArxArray
        // is still passed.
        var jumpToConditionLabel = ilGenerator.DefineLabel();
        ilGenerator.Emit(OpCodes.Br, jumpToConditionLabel);

        var jumpToLoopBodyLabel = ilGenerator.DefineLabel();
        ilGenerator.MarkLabel(jumpToLoopBodyLabel);

        ILCodeHelper.Ldloc(ilGenerator, bufferIndexLocal);
        ilGenerator.Emit(OpCodes.Ldc_I4_1);
        ilGenerator.Emit(OpCodes.Add);
        ILCodeHelper.Stloc(ilGenerator, bufferIndexLocal);

        var jumpAfterLoopLabel = ilGenerator.DefineLabel();
        ilGenerator.MarkLabel(jumpToConditionLabel);

        ILCodeHelper.Ldloc(ilGenerator, bufferIndexLocal);
        ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
        ilGenerator.Emit(OpCodes.Ldlen);
        ilGenerator.Emit(OpCodes.Bge, jumpAfterLoopLabel);

        // These locals are declared once at generation time and reused by every run-time
        // iteration; Ldelema plus Ldobj copies the current element out of the array into the
        // local.
        var currentArrayElementLocal = ilGenerator.DeclareLocal(_internalStructure.OriginalType);

        ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
        ILCodeHelper.Ldloc(ilGenerator, bufferIndexLocal);
        ilGenerator.Emit(OpCodes.Ldelema, _internalStructure.OriginalType);
        ilGenerator.Emit(OpCodes.Ldobj, _internalStructure.OriginalType);
        ILCodeHelper.Stloc(ilGenerator, currentArrayElementLocal);

        var currentInteropStructLocal = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);

        // Initobj zeroes the interop local on each iteration, so no field value from the previous
        // element carries over into this one.
        ilGenerator.Emit(OpCodes.Ldloca_S, currentInteropStructLocal);
        ilGenerator.Emit(OpCodes.Initobj, _internalStructure.GeneratedType);

        for (var fieldIndex = 0; fieldIndex < _internalStructureFields.Count; fieldIndex++)
        {
            var internalField = _internalStructureFields[fieldIndex];
            var originalFieldInfo = _internalStructure.OriginalFields[fieldIndex];
            var generatedFieldInfo = _internalStructure.GeneratedFields[fieldIndex];

            // For each field, the destination address is pushed first. The wrapper then pushes the
            // converted value read from the element local, and Stfld stores it into the matching
            // generated field.
            ilGenerator.Emit(OpCodes.Ldloca_S, currentInteropStructLocal);

            internalField.PutFieldOnStack(ilGenerator, currentArrayElementLocal, originalFieldInfo);

            ilGenerator.Emit(OpCodes.Stfld, generatedFieldInfo);
        }

        // The filled structure is marshalled into the current slot of the data buffer.
        // dataPtrLocal is then advanced by the structure size before the code branches back to the
        // increment.
        var structureToPtrMethodInfo = MarshalInfo.StructureToPtrMethodInfo.MakeGenericMethod(_internalStructure.GeneratedType);

        ilGenerator.Emit(OpCodes.Ldloc_S, currentInteropStructLocal);
        ILCodeHelper.Ldloc(ilGenerator, dataPtrLocal);
        ilGenerator.Emit(OpCodes.Ldc_I4_1);
        ilGenerator.Emit(OpCodes.Call, structureToPtrMethodInfo);

        ILCodeHelper.Ldloc(ilGenerator, dataPtrLocal);
        ILCodeHelper.Ldloc(ilGenerator, structSizeLocal);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, dataPtrLocal);

        ilGenerator.Emit(OpCodes.Br, jumpToLoopBodyLabel);

        ilGenerator.MarkLabel(jumpAfterLoopLabel);

        // After the loop only the array pointer is left on the stack, converted through IntPtr's
        // explicit operator to match the pointer-typed ArgumentType.
        ilGenerator.Emit(OpCodes.Ldloc_S, _arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpExplicitMethodInfo);
    }

    /// <inheritdoc />
    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        ThrowIf.Field.IsNull(_arxArrayPtr, nameof(_arxArrayPtr));

        // Releases the array through DeleteArrayInstance, using the same utils instance and the
        // pointer saved by PutArgumentOnStack.
        ILCodeHelper.LdArg(ilGenerator, 0);
        ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);

        ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
    }
}
