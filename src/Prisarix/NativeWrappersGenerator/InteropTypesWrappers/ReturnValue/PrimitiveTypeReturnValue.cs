/*
 * Covers return types that the native function returns directly as the same type, so neither hook
 * emits any IL and the value stays on the stack as is.
 */
using System;
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;

internal sealed class PrimitiveTypeReturnValue : IMarshalReturnValue
{
    internal PrimitiveTypeReturnValue(Type returnType)
    {
        ArgumentNullException.ThrowIfNull(returnType);

        ReturnType = returnType;
    }

    public Type ReturnType { get; }
    public bool PassReturnTypeAsParameter => false;

    public void PutReturnValueOnStackIfNeed(ILGenerator ilGenerator)
    {
    }

    public void PickUpReturnValueFromStackIfNeed(ILGenerator ilGenerator)
    {
    }
}
