/*
 * Emits IL that loads the argument at the given index, reads the original field from it and passes
 * that value to the method held by MarshalInfo.StringToHGlobalUniMethodInfo.
 */
using System.Reflection;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In.Field;

internal sealed class LpwStrInternalField : IInternalField
{
	internal LpwStrInternalField(LightFieldInfo fieldInfo)
	{
		Guard.ThrowIf.Argument.IsNull(fieldInfo);
		FieldInfo = fieldInfo;
	}

	public LightFieldInfo FieldInfo { get; }

	public void PutFieldOnStack(ILGenerator ilGenerator, int argumentIndex, FieldInfo originalFieldInfo)
	{
		Guard.ThrowIf.Argument.IsNull(ilGenerator);
		Guard.ThrowIf.Argument.IsNull(originalFieldInfo);

		ilGenerator.LdArg(argumentIndex);
		ilGenerator.Emit(OpCodes.Ldfld, originalFieldInfo);
		// Unlike in PrimitiveTypeInternalField, the loaded field value is not used as is but
		// handed to this call.
		ilGenerator.Emit(OpCodes.Call, MarshalInfo.StringToHGlobalUniMethodInfo);
	}
}
