/*
 * Emits IL that passes a blittable argument to the native call unchanged. The argument at the
 * stored index is loaded as it is, and no cleanup IL is needed after the call.
 */
using System;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;

internal sealed class BlittablePrimitiveArgument : IMarshalArgument
{
    private readonly int _argumentIndex;

    internal BlittablePrimitiveArgument(int argumentIndex, Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));
        
        _argumentIndex = argumentIndex;
        ArgumentType = type;
    }

    public Type ArgumentType { get; }

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        
        ilGenerator.LdArg(_argumentIndex);
    }

    /// <summary>
    /// Emits nothing, because no unmanaged copy was made that would need releasing.
    /// </summary>
    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
    }
}
