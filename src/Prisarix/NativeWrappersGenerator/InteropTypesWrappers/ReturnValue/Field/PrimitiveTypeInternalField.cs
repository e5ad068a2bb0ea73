/*
 * Emits IL that copies a blittable field from a generated structure with no conversion, since the
 * generated field has the same type as the original.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue.Field;

internal sealed class PrimitiveTypeInternalField : IInternalField
{
    internal PrimitiveTypeInternalField(LightFieldInfo fieldInfo)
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
        // Only the value is pushed; the caller has already loaded the target address and stores
        // the value with stfld.
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo);
    }
}
