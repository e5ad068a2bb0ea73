/*
 * Emits IL that loads the argument at the given index and reads the original field from it,
 * leaving the field's value on the stack with no conversion.
 */
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In.Field;

internal sealed class PrimitiveTypeInternalField : IInternalField
{
	internal PrimitiveTypeInternalField(LightFieldInfo fieldInfo)
	{
		Guard.ThrowIf.Argument.IsNull(fieldInfo);
		FieldInfo = fieldInfo;
	}

	public LightFieldInfo FieldInfo { get; }

	public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
	{
		Guard.ThrowIf.Argument.IsNull(ilGenerator);
		Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

		// LdArg picks a one-byte opcode for indexes 0 to 3 and ldarg with an operand otherwise.
		ilGenerator.LdArg(argumentIndex);
		ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
	}
}
