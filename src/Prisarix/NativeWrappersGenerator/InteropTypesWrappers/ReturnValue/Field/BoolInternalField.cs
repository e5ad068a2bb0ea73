/*
 * Emits IL that reads a byte-typed field from a generated structure and converts it to a managed
 * bool, for structs returned from native code.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue.Field;

internal sealed class BoolInternalField : IInternalField
{
    internal BoolInternalField(LightFieldInfo fieldInfo)
    {
        ArgumentNullException.ThrowIfNull(fieldInfo);

        FieldInfo = fieldInfo;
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
        // The generated field is a byte, so this ToBoolean call is what yields the bool that the
        // caller's stfld into the original field needs.
        ilGenerator.Emit(OpCodes.Call, ConvertInfo.ToBooleanMethodInfo);
    }
}
