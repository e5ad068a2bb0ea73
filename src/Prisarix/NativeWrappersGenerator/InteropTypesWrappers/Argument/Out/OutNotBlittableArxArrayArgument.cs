/*
 * Marshals an out parameter that receives an array of non-blittable structs through a native
 * ArxArray. Before the native call, PutArgumentOnStack asks the ArxArrayUtils instance held in a
 * field of argument 0 for a new array instance and passes its pointer. Afterwards,
 * PickUpArgumentFromStackIfNeed reads the ArxArray header and allocates a managed array of the
 * original element type. It converts each native element field by field, then deletes the native
 * array instance. The second method reads the local created by the first, so both must be emitted
 * in that order into one method body.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using TypeInfo = Prisarix.NativeWrappersGenerator.TypesInfo.TypeInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out;

internal sealed class OutNotBlittableArxArrayArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    private readonly FieldBuilder _arxArrayUtilsField;
    private readonly InternalStructure _internalStructure;
    private readonly IReadOnlyList<IInternalField> _internalStructureFields;
    /// <summary>
    /// Assigned by PutArgumentOnStack and read by PickUpArgumentFromStackIfNeed, it carries the
    /// native array pointer across the native call.
    /// </summary>
    private LocalBuilder? _arxArrayPtr;

    internal OutNotBlittableArxArrayArgument(int argumentIndex, Type argumentType,
        InternalStructGenerator structGenerator, FieldBuilder arxArrayUtilsField)
    {
        Guard.ThrowIf.Argument.IsNull(argumentType);
        Guard.ThrowIf.Argument.IsNull(structGenerator);
        Guard.ThrowIf.Argument.IsNull(arxArrayUtilsField);

        _argumentIndex = argumentIndex;
        _arxArrayUtilsField = arxArrayUtilsField;
        // The parameter is a reference to an array, so two GetElementType steps reach the element:
        // for a by-ref Point[] the first gives Point[] and the second gives Point. A type with
        // only one level, such as Point[], gives null at the second step, and the next guard
        // throws.
        var elementType = argumentType.GetElementType()?.GetElementType();
        Guard.ThrowIf.Variable.IsNull(elementType);
        var originalFields = elementType.GetFields(BindingFlags.Public | BindingFlags.Instance);
        _internalStructureFields = ArrayInternalStructureHelper.GetInternalStructureFields(originalFields,
            structGenerator);
        // The field descriptions chosen by the per-field marshallers become the fields of the
        // generated native struct, in the same order as originalFields.
        var lightFields = _internalStructureFields.Select(f => f.FieldInfo).ToList();
        _internalStructure = new InternalStructure(structGenerator, elementType, originalFields, lightFields);
        ArgumentType = _internalStructure.GeneratedType.MakePointerType();
    }

    public Type ArgumentType { get; }

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);

        _arxArrayPtr = ilGenerator.DeclareLocal(typeof(nint));
        ILCodeHelper.LdArg(ilGenerator, 0);
        ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        // Calls the array-creation method on the utils instance with the constant 0 as its int
        // argument. The returned pointer is kept in a local so it can be read after the call and
        // deleted at the end, and a copy stays on the stack as the native argument.
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, _arxArrayPtr);
        ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Field.IsNull(_arxArrayPtr);

        // The element stride is the marshalled size of the generated struct, computed at run time
        // from its type handle.
        var arrayTypeSize = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldtoken, _internalStructure.GeneratedType);
        ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, arrayTypeSize);
        var arxArrayInterop = ilGenerator.DeclareLocal(typeof(ArxArrayInterop));
        var ptrToNativeArray = MarshalInfo.PtrToStructureMethodInfo
            .MakeGenericMethod(typeof(ArxArrayInterop));
        // Reads the ArxArray header found at the stored pointer into a local, which gives the
        // element count and the data pointer.
        ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call, ptrToNativeArray);
        ILCodeHelper.Stloc(ilGenerator, arxArrayInterop);
        var arrayPtr = ilGenerator.DeclareLocal(typeof(nint));
        ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayInterop);
        ilGenerator.Emit(OpCodes.Ldflda, ArxArrayInterop.DataFieldInfo);
        ilGenerator.Emit(OpCodes.Ldobj, typeof(nint));
        ILCodeHelper.Stloc(ilGenerator, arrayPtr);
        // Stores a new managed array of OriginalType, sized by the header's count, through the out
        // reference. A count of 0 gives an empty array, and the loop below never runs.
        ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
        ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayInterop);
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
        ilGenerator.Emit(OpCodes.Newarr, _internalStructure.OriginalType);
        ilGenerator.Emit(OpCodes.Stind_Ref);

        var index = ilGenerator.DeclareLocal(typeof(int));
        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        ILCodeHelper.Stloc(ilGenerator, index);
        // The jump goes straight to the bounds test. The back-branch at the end returns to
        // loopLabel, which increments index before testing again.
        var forwardBrunch = ilGenerator.DefineLabel();
        ilGenerator.Emit(OpCodes.Br, forwardBrunch);
        var loopLabel = ilGenerator.DefineLabel();
        ilGenerator.MarkLabel(loopLabel);
        ILCodeHelper.Ldloc(ilGenerator, index);
        ilGenerator.Emit(OpCodes.Ldc_I4_1);
        ilGenerator.Emit(OpCodes.Add);
        ILCodeHelper.Stloc(ilGenerator, index);
        ilGenerator.MarkLabel(forwardBrunch);
        ILCodeHelper.Ldloc(ilGenerator, index);
        ilGenerator.Emit(OpCodes.Ldloca_S, arxArrayInterop);
        ilGenerator.Emit(OpCodes.Ldfld, ArxArrayInterop.SizeFieldInfo);
        var endLabel = ilGenerator.DefineLabel();
        // The loop exits once index >= size, compared as signed ints.
        ilGenerator.Emit(OpCodes.Bge, endLabel);

        var ptrToNativeStruct = MarshalInfo.PtrToStructureMethodInfo
            .MakeGenericMethod(_internalStructure.GeneratedType);
        var nativeStruct = ilGenerator.DeclareLocal(_internalStructure.GeneratedType);
        ILCodeHelper.Ldloc(ilGenerator, arrayPtr);
        ilGenerator.Emit(OpCodes.Call, ptrToNativeStruct);
        ILCodeHelper.Stloc(ilGenerator, nativeStruct);
        // A fresh original-type value is zeroed with initobj and then filled one field at a time.
        var originalStruct = ilGenerator.DeclareLocal(_internalStructure.OriginalType);
        ilGenerator.Emit(OpCodes.Ldloca_S, originalStruct);
        ilGenerator.Emit(OpCodes.Initobj, _internalStructure.OriginalType);
        // Fields are paired by index across the marshallers, OriginalFields and GeneratedFields,
        // so all three lists must share one order. Each converted field is stored into
        // originalStruct, and the value is then copied into element index of the managed array.
        for (var i = 0; i < _internalStructureFields.Count; i++)
        {
            var internalField = _internalStructureFields[i];
            var originalField = _internalStructure.OriginalFields[i];
            var generatedField = _internalStructure.GeneratedFields[i];
            ilGenerator.Emit(OpCodes.Ldloca_S, originalStruct);
            internalField.PickUpFieldFromStack(ilGenerator, generatedField, nativeStruct);
            ilGenerator.Emit(OpCodes.Stfld, originalField);
            ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
            ilGenerator.Emit(OpCodes.Ldind_Ref);
            ILCodeHelper.Ldloc(ilGenerator, index);
            ilGenerator.Emit(OpCodes.Ldelema, _internalStructure.OriginalType);
            ilGenerator.Emit(OpCodes.Ldloca_S, originalStruct);
            ilGenerator.Emit(OpCodes.Cpobj, _internalStructure.OriginalType);
        }

        // Advances the data pointer by one stride: with a 12-byte generated struct, element 2 is
        // read at data + 24.
        ILCodeHelper.Ldloc(ilGenerator, arrayPtr);
        ILCodeHelper.Ldloc(ilGenerator, arrayTypeSize);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, arrayPtr);
        ilGenerator.Emit(OpCodes.Br, loopLabel);
        ilGenerator.MarkLabel(endLabel);

        // After the loop, the native array instance goes back to the same utils instance for
        // deletion, so the managed array holds only converted copies.
        ILCodeHelper.LdArg(ilGenerator, 0);
        ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);
        ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
    }
}
