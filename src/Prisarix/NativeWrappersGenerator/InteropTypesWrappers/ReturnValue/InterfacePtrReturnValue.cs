/*
 * Marshals a native function's pointer return into a managed wrapper. The native call returns an
 * IntPtr directly and nothing is pushed beforehand; afterwards the pointer becomes either null or
 * a newly constructed wrapper.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue;

internal sealed class InterfacePtrReturnValue : IMarshalReturnValue
{
    private readonly ConstructorInfo _constructorInfo;

    internal InterfacePtrReturnValue(ConstructorInfo constructorInfo)
    {
        ArgumentNullException.ThrowIfNull(constructorInfo);

        _constructorInfo = constructorInfo;
    }

    public Type ReturnType => typeof(IntPtr);
    public bool PassReturnTypeAsParameter => false;

    public void PutReturnValueOnStackIfNeed(ILGenerator ilGenerator)
    {
    }

    public void PickUpReturnValueFromStackIfNeed(ILGenerator ilGenerator)
    {
        ArgumentNullException.ThrowIfNull(ilGenerator);

        LocalBuilder localV0 = ilGenerator.DeclareLocal(typeof(IntPtr));
        // The returned pointer is kept in a local because it is needed twice: once for the zero
        // test and once as the constructor argument.
        ILCodeHelper.Stloc(ilGenerator, localV0);

        Label lblReturnNotNull = ilGenerator.DefineLabel();

        ILCodeHelper.Ldloc(ilGenerator, localV0);
        ilGenerator.Emit(OpCodes.Brtrue, lblReturnNotNull);

        Label lblNetEnd = ilGenerator.DefineLabel();

        // For a zero pointer, push null so the caller gets null rather than a wrapper around
        // address zero.
        ilGenerator.Emit(OpCodes.Ldnull);
        ilGenerator.Emit(OpCodes.Br, lblNetEnd);

        ilGenerator.MarkLabel(lblReturnNotNull);
        ILCodeHelper.Ldloc(ilGenerator, localV0);
        ilGenerator.Emit(OpCodes.Newobj, _constructorInfo);

        ilGenerator.MarkLabel(lblNetEnd);
    }
}
