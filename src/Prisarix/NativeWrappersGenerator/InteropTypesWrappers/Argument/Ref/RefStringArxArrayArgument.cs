/*
 * Emits IL that turns a managed string array into a native ArxArray of ArxStringInterop structures
 * and releases the array afterwards. PutArgumentOnStack creates the array through the utils
 * instance field, using the managed length. For each element, it obtains a new ArxString from the
 * string utils, attaches string data built from a temporary UTF-16 copy, and writes the structure
 * into the next slot of the data buffer. The array pointer is left on the stack as the argument.
 * PickUpArgumentFromStackIfNeed must be emitted after PutArgumentOnStack, and passes that same
 * pointer to DeleteArrayInstance.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using JetBrains.Annotations;
using Prisarix.Common;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using TypeInfo = Prisarix.NativeWrappersGenerator.TypesInfo.TypeInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;

internal sealed class RefStringArxArrayArgument : IMarshalArgument
{
    private readonly int _argumentIndex;

    [NotNull]
    private readonly FieldBuilder _arxArrayUtilsField;

    [NotNull]
    private readonly IArxStringUtils _arxStringUtils;

    /// <summary>
    /// Assigned by PutArgumentOnStack; PickUpArgumentFromStackIfNeed throws if it is still null.
    /// </summary>
    private LocalBuilder? _arxArrayPtr;

    public RefStringArxArrayArgument(int argumentIndex, [NotNull] FieldBuilder arxArrayUtilsField, [NotNull] IArxStringUtils arxStringUtils)
    {
        ThrowIf.Argument.IsNull(arxArrayUtilsField, nameof(arxArrayUtilsField));
        ThrowIf.Argument.IsNull(arxStringUtils, nameof(arxStringUtils));

        _argumentIndex = argumentIndex;
        _arxArrayUtilsField = arxArrayUtilsField;
        _arxStringUtils = arxStringUtils;
    }
    /// <inheritdoc />
    public Type ArgumentType => typeof(ArxArrayInterop).MakePointerType();

    /// <inheritdoc />
    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));

        // Marshal.SizeOf of ArxStringInterop is the stride between slots in the data buffer, so
        // slot i sits at Data + size * i.
        var structSizeLocal = ilGenerator.DeclareLocal(typeof(int));

        ilGenerator.Emit(OpCodes.Ldtoken, typeof(ArxStringInterop));
        ilGenerator.Emit(OpCodes.Call, TypeInfo.GetTypeFromHandleMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, structSizeLocal);

        _arxArrayPtr = ilGenerator.DeclareLocal(typeof(IntPtr));

        // Argument 0 is read as the instance owning the utils field, and CreateArrayInstance
        // receives the managed array length.
        ILCodeHelper.LdArg(ilGenerator, 0);
        ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);

        ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
        ilGenerator.Emit(OpCodes.Ldlen);
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.CreateArrayInstanceMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, _arxArrayPtr);

        // The native ArxArrayInterop header is copied into a local to read its Data pointer, which
        // serves as the write cursor for the loop.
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

        // The loop jumps to its condition first, so the increment at jumpToLoopBodyLabel runs only
        // on the branch back from a finished iteration. An empty array skips the body and is still
        // passed.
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

        // GetArxStringInstance is called with no arguments, and the structure at its returned
        // pointer is copied into an ArxStringInterop local, which is then filled and written into
        // the buffer.
        var arxStringInteropLocal = ilGenerator.DeclareLocal(typeof(ArxStringInterop));
        var ptrToStructMethodInfo = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));

        ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringInstanceMethodInfo);
        ilGenerator.Emit(OpCodes.Call, ptrToStructMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, arxStringInteropLocal);

        // The local's address is pushed before the string so that the later Stfld finds the
        // address beneath the string-data value.
        ilGenerator.Emit(OpCodes.Ldloca_S, arxStringInteropLocal);
        ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
        ILCodeHelper.Ldloc(ilGenerator, bufferIndexLocal);
        ilGenerator.Emit(OpCodes.Ldelem_Ref);
        // StringToHGlobalUni copies the element into unmanaged UTF-16 memory; a null element
        // yields a zero pointer. The copy is freed once the string data is built.
        var hGlobalStrLocal = ilGenerator.DeclareLocal(typeof(IntPtr));
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo);
        // Dup keeps one copy of the unmanaged pointer for GetArxStringDataInstance and stores the
        // other so it can be passed to FreeHGlobal afterwards.
        ilGenerator.Emit(OpCodes.Dup);
        ILCodeHelper.Stloc(ilGenerator, hGlobalStrLocal);
        ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringDataInstanceMethodInfo);
        ilGenerator.Emit(OpCodes.Stfld, ArxStringInterop.StrDataFieldInfo);
        ILCodeHelper.Ldloc(ilGenerator, hGlobalStrLocal);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.FreeHGlobalMethodInfo);

        // The filled structure is marshalled into the current slot, and the cursor is advanced by
        // the structure size before branching to the increment.
        var structureToPtrMethodInfo = MarshalInfo.StructureToPtrMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));

        ILCodeHelper.Ldloc(ilGenerator, arxStringInteropLocal);
        ILCodeHelper.Ldloc(ilGenerator, dataPtrLocal);
        ilGenerator.Emit(OpCodes.Ldc_I4_1);
        ilGenerator.Emit(OpCodes.Call, structureToPtrMethodInfo);

        ILCodeHelper.Ldloc(ilGenerator, dataPtrLocal);
        ILCodeHelper.Ldloc(ilGenerator, structSizeLocal);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpAdditionMethodInfo);
        ILCodeHelper.Stloc(ilGenerator, dataPtrLocal);

        ilGenerator.Emit(OpCodes.Br, jumpToLoopBodyLabel);

        ilGenerator.MarkLabel(jumpAfterLoopLabel);

        // Only the array pointer remains on the stack, converted via IntPtr's explicit operator to
        // fit the pointer-typed ArgumentType.
        ilGenerator.Emit(OpCodes.Ldloc_S, _arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpExplicitMethodInfo);
    }

    /// <inheritdoc />
    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        ThrowIf.Field.IsNull(_arxArrayPtr, nameof(_arxArrayPtr));

        // Releases the array through DeleteArrayInstance with the same utils instance and the
        // pointer stored by PutArgumentOnStack.
        ILCodeHelper.LdArg(ilGenerator, 0);
        ilGenerator.Emit(OpCodes.Ldfld, _arxArrayUtilsField);

        ILCodeHelper.Ldloc(ilGenerator, _arxArrayPtr);
        ilGenerator.Emit(OpCodes.Call, ArxArrayUtils.DeleteArrayInstanceMethodInfo);
    }
}
