/*
 * Marshals a bool field of an out structure argument. Before the call, the emitted IL passes the
 * managed value through ConvertInfo.ToByteMethodInfo; afterwards, it passes the generated
 * structure's value back through ConvertInfo.ToBooleanMethodInfo. Nothing is allocated, so no
 * cleanup is emitted.
 */
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using System.Reflection;
using System.Reflection.Emit;
using OpCodes = System.Reflection.Emit.OpCodes;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out.Field;

internal sealed class BoolInternalField : IInternalField
{
    internal BoolInternalField(LightFieldInfo fieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo);

        this.FieldInfo = fieldInfo;
    }

    public LightFieldInfo FieldInfo { get; }

    /// <summary>
    /// Leaves exactly one value on the evaluation stack: it loads the argument at argumentIndex,
    /// reads the original field, and replaces that value with the conversion result.
    /// </summary>
    public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

        ILCodeHelper.LdArg(ilGenerator, argumentIndex); //[arg]
        ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo); //[obj.field]
        ilGenerator.Emit(OpCodes.Call, ConvertInfo.ToByteMethodInfo); //[result]
    }

    public void PickUpFieldFromStack(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder generatedStructure)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator);
        Guard.ThrowIf.Argument.IsNull(generatedFieldInfo);
        Guard.ThrowIf.Argument.IsNull(generatedStructure);

        // Reads from the generated structure local, not from the argument, and leaves one
        // converted value on the stack ready to be stored into the original field.
        ILCodeHelper.Ldloc(ilGenerator, generatedStructure); //[loc.structure]
        ilGenerator.Emit(OpCodes.Ldfld, generatedFieldInfo); //[loc.structure.field]
        ilGenerator.Emit(OpCodes.Call, ConvertInfo.ToBooleanMethodInfo); //[obj.field]
    }


    public void DeleteFieldIfNeed(ILGenerator ilGenerator, FieldInfo generatedFieldInfo, LocalBuilder internalStructure)
    {
    }
}
