/*
 * Supplies a bool field of a struct argument to a generated native struct as a byte. The emitted
 * IL loads the struct argument, reads the original field and converts the value with the ToByte
 * method from ConvertInfo.
 */
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In.Field;

internal sealed class BoolInternalField : IInternalField
{
    internal BoolInternalField(LightFieldInfo fieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(fieldInfo, nameof(fieldInfo));
        
        FieldInfo = fieldInfo;
    }

    public LightFieldInfo FieldInfo { get; }

    /// <summary>
    /// The caller must push the destination address first, so that the byte left here can go
    /// straight into a Stfld on the generated field.
    /// </summary>
    public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, System.Reflection.FieldInfo originalFieldInfo)
    {
        Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
        Guard.ThrowIf.Argument.IsNull(originalFieldInfo, nameof(originalFieldInfo));

        ilGenerator.LdArg(argumentIndex);
        ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
        ilGenerator.Emit(OpCodes.Call, ConvertInfo.ToByteMethodInfo);
    }
}
