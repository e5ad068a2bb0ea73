/*
 * Handles a blittable struct return through a hidden out-pointer. Put declares a local of the
 * struct type and pushes its address as an argument, and Pick copies the struct from the pointer
 * the native call returns.
 */
using System;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;

internal sealed class PrimitiveStructReturnValue : IMarshalReturnValue
{
    private readonly Type _returnType;
    private LocalBuilder? _returnVariable;

    internal PrimitiveStructReturnValue(Type returnType)
    {
        ArgumentNullException.ThrowIfNull(returnType);

        _returnType = returnType;
    }

    public Type ReturnType => _returnType.MakePointerType();
    public bool PassReturnTypeAsParameter => true;

    public void PutReturnValueOnStackIfNeed(ILGenerator ilGenerator)
    {
        ArgumentNullException.ThrowIfNull(ilGenerator);

        _returnVariable = ilGenerator.DeclareLocal(_returnType);

        ilGenerator.Emit(OpCodes.Ldloca_S, _returnVariable);
    }

    public void PickUpReturnValueFromStackIfNeed(ILGenerator ilGenerator)
    {
        ArgumentNullException.ThrowIfNull(ilGenerator);
        // The guard only enforces that Put ran first; the copy itself reads through the returned
        // pointer, not the local.
        Guard.ThrowIf.Field.IsNull(_returnVariable, nameof(_returnVariable));

        ilGenerator.Emit(OpCodes.Ldobj, _returnType);
    }
}
