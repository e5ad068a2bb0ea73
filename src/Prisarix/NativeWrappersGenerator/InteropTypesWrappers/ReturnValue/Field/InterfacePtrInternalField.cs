/*
 * Emits IL that turns a native object pointer stored in a generated structure into a managed
 * wrapper object, or null when the pointer is zero. The field is read twice: once, converted
 * through op_Explicit, for the zero test, and again as the argument to the wrapper's constructor.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue.Field;

internal sealed class InterfacePtrInternalField : IInternalField
{
    private readonly ConstructorInfo _constructorInfo;

    internal InterfacePtrInternalField(LightFieldInfo fieldInfo, ConstructorInfo constructorInfo)
    {
        ArgumentNullException.ThrowIfNull(fieldInfo);
        ArgumentNullException.ThrowIfNull(constructorInfo);

        FieldInfo = fieldInfo;
        _constructorInfo = constructorInfo;
    }

    public LightFieldInfo FieldInfo { get; }

    public void PickUpFieldFromStack(ILGenerator ilGenerator, FieldInfo generatedFieldInfo,
        LocalBuilder generatedStructure)
    {
        ArgumentNullException.ThrowIfNull(ilGenerator);
        ArgumentNullException.ThrowIfNull(generatedFieldInfo);
        ArgumentNullException.ThrowIfNull(generatedStructure);

        ILCodeHelper.Ldloc(ilGenerator, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpExplicitMethodInfo);

        Label lblReturnNotNull = ilGenerator.DefineLabel();

        // A non-zero value jumps to construction; a zero pointer falls through and pushes null
        // instead.
        ilGenerator.Emit(OpCodes.Brtrue, lblReturnNotNull);

        Label lblNetEnd = ilGenerator.DefineLabel();

        ilGenerator.Emit(OpCodes.Ldnull);
        ilGenerator.Emit(OpCodes.Br, lblNetEnd);

        ilGenerator.MarkLabel(lblReturnNotNull);
        ILCodeHelper.Ldloc(ilGenerator, generatedStructure);
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Newobj, _constructorInfo);

        // Both branches leave exactly one object reference on the stack, so the stack is balanced
        // where they meet.
        ilGenerator.MarkLabel(lblNetEnd);
    }
}
