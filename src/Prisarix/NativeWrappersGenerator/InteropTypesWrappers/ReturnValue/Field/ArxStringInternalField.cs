/*
 * Emits IL that turns a native ArxString field of a generated structure into a managed string. The
 * field is reached by address, its character buffer is taken through the injected string
 * utilities, and the buffer pointer is then converted with PtrToStringUni.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue.Field;

internal sealed class ArxStringInternalField : IInternalField
{
    private readonly IArxStringUtils _arxStringUtils;

    public ArxStringInternalField(LightFieldInfo fieldInfo, IArxStringUtils arxStringUtils)
    {
        ArgumentNullException.ThrowIfNull(fieldInfo);
        ArgumentNullException.ThrowIfNull(arxStringUtils);

        FieldInfo = fieldInfo;
        _arxStringUtils = arxStringUtils;
    }

    public LightFieldInfo FieldInfo { get; }

    public void PickUpFieldFromStack(ILGenerator ilGenerator, FieldInfo generatedFieldInfo,
        LocalBuilder generatedStructure)
    {
        ArgumentNullException.ThrowIfNull(ilGenerator);
        ArgumentNullException.ThrowIfNull(generatedFieldInfo);
        ArgumentNullException.ThrowIfNull(generatedStructure);

        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure);
        // Ldflda pushes the field's address rather than a copy, so the buffer helper reads the
        // structure in place.
        ilGenerator.Emit(OpCodes.Ldflda, generatedFieldInfo);
        ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringBufferMethodInfo);
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.PtrToStringUniMethodInfo);
    }
}
