/*
 * Passes a string argument to native code as a pointer to a UTF-16 copy. PutArgumentOnStack must
 * be emitted before PickUpArgumentFromStackIfNeed, because the second method reloads the pointer
 * local that the first one created. The local is stored in a field, so each instance serves one
 * generated method body.
 */
using System;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;

internal sealed class LpwStringArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    private LocalBuilder? _stringPointer;

    internal LpwStringArgument(int argumentIndex)
    {
        _argumentIndex = argumentIndex;
    }

    public unsafe Type ArgumentType => typeof(char*);

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        
        ilGenerator.LdArg(_argumentIndex);
        // StringToHGlobalUni allocates unmanaged memory for the copy; the pointer is kept in a local
        // and freed after the call.
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo);
        _stringPointer = ilGenerator.DeclareLocal(typeof(IntPtr));
        // Dup leaves one copy of the pointer on the stack as the native argument and stores the
        // other in the local.
        ilGenerator.Emit(OpCodes.Dup);
        ilGenerator.Emit(OpCodes.Stloc, _stringPointer);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));

        // If PutArgumentOnStack was never emitted, there is no pointer to free, so no IL is
        // emitted.
        if (_stringPointer is null)
        {
            return;
        }

        ilGenerator.Emit(OpCodes.Ldloc, _stringPointer);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.FreeHGlobalMethodInfo);
    }
}
