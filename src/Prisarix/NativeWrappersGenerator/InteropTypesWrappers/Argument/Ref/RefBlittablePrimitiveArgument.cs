/*
 * Emits IL that passes a blittable value by pointer. An unmanaged buffer the size of the
 * marshalled type is allocated, the argument is copied into it, and the buffer pointer is pushed.
 * PickUpArgumentFromStackIfNeed only frees that buffer, using the local set by PutArgumentOnStack.
 */
using System;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Ref;

internal sealed class RefBlittablePrimitiveArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    private readonly Type _argumentType;
    private LocalBuilder? _ptr;
    internal RefBlittablePrimitiveArgument(int argumentIndex,Type argumentType)
    {
        Guard.ThrowIf.Argument.IsNull(argumentType);
        _argumentIndex=argumentIndex;
        _argumentType=argumentType;
        // ArgumentType is the pointer form of the value type; for example, int becomes int*.
        ArgumentType=argumentType.MakePointerType();
    }

    public Type ArgumentType { get; }

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        _ptr=ilGenerator.DeclareLocal(typeof(nint));
        ilGenerator.Emit(OpCodes.Ldtoken, _argumentType);
        ilGenerator.Emit(OpCodes.Call,TypeInfo.GetTypeFromHandleMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.SizeOfMethodInfo);
        ilGenerator.Emit(OpCodes.Call,MarshalInfo.AllocHGlobalMethodInfo);
        ilGenerator.Stloc(_ptr);
        var structureToPtrMethodInfo =
            MarshalInfo.StructureToPtrMethodInfo.MakeGenericMethod(new[] {_argumentType});
        ilGenerator.LdArg(_argumentIndex);
        ilGenerator.Ldloc(_ptr);
        // Passes false for the delete-old flag, since the newly allocated buffer holds no earlier
        // structure.
        ilGenerator.Emit(OpCodes.Ldc_I4_0);
        ilGenerator.Emit(OpCodes.Call,structureToPtrMethodInfo);
        ilGenerator.Ldloc(_ptr);
        // Converts the buffer address through IntPtr's explicit operator so the stack value
        // matches the pointer ArgumentType.
        ilGenerator.Emit(OpCodes.Call,IntPtrInfo.OpExplicitMethodInfo);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Field.IsNull(_ptr);
        ilGenerator.Ldloc(_ptr);
        ilGenerator.Emit(OpCodes.Call,MarshalInfo.FreeHGlobalMethodInfo);
    }
}
