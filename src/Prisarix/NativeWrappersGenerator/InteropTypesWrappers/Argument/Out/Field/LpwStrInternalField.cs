/*
 * Marshals a string field of an out structure argument as a pointer to unmanaged wide-character
 * text. Before the call, the emitted IL copies the managed string into unmanaged memory.
 * Afterwards, it builds a new managed string from the pointer held in the generated structure, and
 * the cleanup step frees that same pointer.
 */
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using System.Reflection;
using System.Reflection.Emit;
using OpCodes = System.Reflection.Emit.OpCodes;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field;

internal sealed class LpwStrInternalField : IInternalField
{
    public LpwStrInternalField(LightFieldInfo fieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo);

        this.FieldInfo = fieldInfo;
    }

    public LightFieldInfo FieldInfo { get; }

    /// <summary>
    /// The pointer left on the stack owns unmanaged memory, so it has to end up in the generated
    /// structure field, where DeleteFieldIfNeed reads it again to release it.
    /// </summary>
    public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

        ILCodeHelper.LdArg(ilGenerator, argumentIndex); //[arg]
        ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo); //[obj.field]
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo); //[result]
    }

    public void PickUpFieldFromStack(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder generatedStructure)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(generatedFieldInfo);
        Guard.ThrowIf.Argument.IsNull(generatedStructure);

        ILCodeHelper.Ldloc(ilGenerator, generatedStructure); //[loc.structure]
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo); //[loc.structure.field]
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.PtrToStringUniMethodInfo); //[string]
    }

    /// <summary>
    /// Releases the memory allocated in PutFieldOnStack with FreeHGlobal.
    /// </summary>
    public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
    {
        // This reads the same field that PickUpFieldFromStack reads, so it must be emitted after
        // that read, once the text has already been copied into a managed string.
        ILCodeHelper.Ldloc(ilGenerator, internalStructure); //[loc.structure]
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo); //[loc.structure.field]
        ilGenerator.Emit(OpCodes.Call, MarshalInfo.FreeHGlobalMethodInfo); //[]
    }
}
