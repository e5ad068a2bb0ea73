/*
 * Marshals a field whose managed and native forms are the same: the emitted IL copies the value
 * unchanged in both directions, with no conversion, allocation or cleanup.
 */
using Prisarix.NativeWrappersGenerator.Generators;
using System.Reflection;
using System.Reflection.Emit;
using OpCodes = System.Reflection.Emit.OpCodes;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field;

internal sealed class PrimitiveTypeInternalField : IInternalField
{
    internal PrimitiveTypeInternalField(LightFieldInfo fieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo);

        this.FieldInfo = fieldInfo;
    }

    public LightFieldInfo FieldInfo { get; }

    /// <summary>
    /// The argument at argumentIndex must be something Ldfld can read originalFieldInfo from; its
    /// value is left on the stack as is.
    /// </summary>
    public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

        ILCodeHelper.LdArg(ilGenerator, argumentIndex); //[arg]
        ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo); //[obj.field]
    }

    public void PickUpFieldFromStack(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder generatedStructure)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(generatedFieldInfo);
        Guard.ThrowIf.Argument.IsNull(generatedStructure);

        // Leaves the generated structure's field value on the stack unchanged, ready to be stored
        // back into the original field.
        ILCodeHelper.Ldloc(ilGenerator, generatedStructure); //[loc.structure]
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo); //[loc.structure.field]
    }

    public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
    {
    }
}
