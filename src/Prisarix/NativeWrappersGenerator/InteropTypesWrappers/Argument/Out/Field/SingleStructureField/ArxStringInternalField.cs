/*
 * Marshals a string field of an out structure argument through a native ArxString instance.
 * PutFieldOnStack emits code that creates the instance and pushes a copy of its structure, without
 * reading the argument's field. PickUpFieldFromStack writes the generated field back into the
 * instance and reads its buffer as a managed string, and DeleteFieldIfNeed releases the instance.
 * All three share the local in _arxStringInstance, so PutFieldOnStack must be emitted first;
 * otherwise the field guards in the other two throw.
 */
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;
using System.Reflection;
using System.Reflection.Emit;
using OpCodes = System.Reflection.Emit.OpCodes;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field.SingleStructureField;

internal sealed class ArxStringInternalField : IInternalField
{
    private readonly IArxStringUtils _arxStringUtils;
    /// <summary>
    /// Holds the local with the native instance pointer. Each PutFieldOnStack call declares a new
    /// local and replaces the previous one.
    /// </summary>
    private LocalBuilder? _arxStringInstance;

    public ArxStringInternalField(LightFieldInfo fieldInfo, IArxStringUtils arxStringUtils)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo);
        Guard.ThrowIf.Argument.IsNull(arxStringUtils);

        this.FieldInfo = fieldInfo;
        this._arxStringUtils = arxStringUtils;
    }

    public LightFieldInfo FieldInfo { get; }

    public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

        // argumentIndex is never used and originalFieldInfo is only checked, so whatever the field
        // held on entry is not passed to native code.
        this._arxStringInstance = ilGenerator.DeclareLocal(typeof(nint));

        ilGenerator.Emit(OpCodes.Call, this._arxStringUtils.GetArxStringInstanceMethodInfo); //[arxStingInstance]
        ILCodeHelper.Stloc(ilGenerator, this._arxStringInstance); //[]

        ILCodeHelper.Ldloc(ilGenerator, this._arxStringInstance); //[arxStingInstance]

        System.Reflection.MethodInfo ptrToStructure = MarshalInfo.PtrToStructureMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));
        ilGenerator.Emit(OpCodes.Call, ptrToStructure); //[arxString]
    }

    public void PickUpFieldFromStack(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder generatedStructure)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(generatedFieldInfo);
        Guard.ThrowIf.Argument.IsNull(generatedStructure);
        Guard.ThrowIf.Field.IsNull(this._arxStringInstance);

        ilGenerator.Emit(OpCodes.Ldloca_S, generatedStructure); //[structure&]
        ilGenerator.Emit(OpCodes.Ldflda, generatedFieldInfo); //[structure.Field&]
        ilGenerator.Emit(OpCodes.Ldobj, typeof(ArxStringInterop)); //[structure.Field]

        ILCodeHelper.Ldloc(ilGenerator, this._arxStringInstance); //[structure.Field, arxString]
        // The pushed 1 is the boolean third argument of the generic StructureToPtr call, after the
        // structure value and the target pointer.
        ilGenerator.Emit(OpCodes.Ldc_I4_1); //[structure.Field, arxString, 1]

        System.Reflection.MethodInfo structureToPtr = MarshalInfo.StructureToPtrMethodInfo.MakeGenericMethod(typeof(ArxStringInterop));
        ilGenerator.Emit(OpCodes.Call, structureToPtr); //[]

        ILCodeHelper.Ldloc(ilGenerator, this._arxStringInstance); //[arxString]
        // The buffer is read only after the structure has been written back, so the resulting
        // string reflects the value held in the generated structure.
        ilGenerator.Emit(OpCodes.Call, this._arxStringUtils.GetArxStringBufferMethodInfo); //[arxStringBase]
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.PtrToStringUniMethodInfo); //[string]
    }

    public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(generatedFieldInfo);
        Guard.ThrowIf.Argument.IsNull(internalStructure);
        Guard.ThrowIf.Field.IsNull(this._arxStringInstance);

        // Only the instance pointer is used here; generatedFieldInfo and internalStructure are
        // checked but never read.
        ILCodeHelper.Ldloc(ilGenerator, this._arxStringInstance); //[arxString]
        ilGenerator.Emit(OpCodes.Call, this._arxStringUtils.DeleteArxStringInstanceMethodInfo); //[]
    }
}
