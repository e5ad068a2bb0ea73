/*
 * Emits IL that converts a native wide-character string pointer held in a generated structure into
 * a managed string.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue.Field;

internal sealed class LpwStrInternalField : IInternalField
{
    public LpwStrInternalField(LightFieldInfo fieldInfo)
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
        // Unlike the ArxString field there is no buffer lookup: the char pointer itself goes
        // straight to PtrToStringUni, which reads up to the first null character.
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.PtrToStringUniMethodInfo);
    }
}
