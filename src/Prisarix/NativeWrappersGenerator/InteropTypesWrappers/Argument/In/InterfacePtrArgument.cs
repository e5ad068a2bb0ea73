/*
 * Passes an object argument to native code as the IntPtr held in one of its fields. The emitted IL
 * loads the argument and reads the field given at construction, and nothing is released after the
 * call.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;

internal sealed class InterfacePtrArgument : IMarshalArgument
{
    private readonly int _argumentIndex;
    /// <summary>
    /// This field must be declared on the argument's type, or the emitted Ldfld is invalid.
    /// </summary>
    private readonly FieldInfo _fieldInfo;

    internal InterfacePtrArgument(int argumentIndex, FieldInfo fieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));
        
        _argumentIndex = argumentIndex;
        _fieldInfo = fieldInfo;
    }

    public Type ArgumentType => typeof(IntPtr);

    public void PutArgumentOnStack(ILGenerator ilGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        
        ilGenerator.LdArg(_argumentIndex);
        ilGenerator.Emit(OpCodes.Ldfld, _fieldInfo);
    }

    public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
    {
    }
}
