using System;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;

/// <summary>
/// Passes a managed string as a pointer to a null-terminated UTF-16 copy of it.
/// </summary>
internal sealed class LpwStringArgument : IMarshalArgument
{
    private readonly int _argumentIndex;

    internal LpwStringArgument(int argumentIndex)
    {
        _argumentIndex = argumentIndex;
    }

    public unsafe Type ArgumentType => typeof(char*);

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        
        ilGenerator.LdArg(_argumentIndex);
        // StringToHGlobalUni allocates unmanaged memory for the copy, and that memory is not freed
        // here.
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
    }
}
