/*
 * Passes a bool argument to native code as a byte. The emitted IL loads the argument and converts
 * it with the ToByte method referenced by ConvertInfo. No cleanup is needed after the call.
 */
using System;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;

internal sealed class BoolArgument : IMarshalArgument
{
    private readonly int _argumentIndex;

    internal BoolArgument(int argumentIndex)
    {
        _argumentIndex = argumentIndex;
    }

    /// <summary>
    /// The native side receives a byte, so the declared parameter type differs from the managed
    /// bool.
    /// </summary>
    public Type ArgumentType => typeof(byte);

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        
        ilGenerator.LdArg(_argumentIndex);
        ilGenerator.Emit(OpCodes.Call, ConvertInfo.ToByteMethodInfo);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
    }
}
