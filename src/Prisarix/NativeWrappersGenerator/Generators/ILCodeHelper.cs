/*
 * Extension methods on ILGenerator that emit argument loads and local loads and stores. For
 * indexes 0 through 3 they use the dedicated one-byte opcodes, and a form with an operand for any
 * other index.
 */
using System.Reflection.Emit;

namespace Prisarix.NativeWrappersGenerator.Generators;

internal static class ILCodeHelper
{
	internal static void LdArg(this ILGenerator ilGenerator, int index)
	{
		Guard.ThrowIf.Argument.IsNull(ilGenerator);

		switch(index)
		{
			case 0:
				ilGenerator.Emit(OpCodes.Ldarg_0);
				return;

			case 1:
				ilGenerator.Emit(OpCodes.Ldarg_1);
				return;

			case 2:
				ilGenerator.Emit(OpCodes.Ldarg_2);
				return;

			case 3:
				ilGenerator.Emit(OpCodes.Ldarg_3);
				return;

			default:
				// Indexes above 3 use the general ldarg with a 16-bit operand, so index 5 emits
				// ldarg 5. In an instance method, argument 0 is this.
				ilGenerator.Emit(OpCodes.Ldarg, (short)index);
				return;
		}
	}

	internal static void Stloc(this ILGenerator ilGenerator, LocalBuilder localBuilder)
	{
		Guard.ThrowIf.Argument.IsNull(ilGenerator);
		Guard.ThrowIf.Argument.IsNull(localBuilder);

		switch(localBuilder.LocalIndex)
		{
			case 0:
				ilGenerator.Emit(OpCodes.Stloc_0);
				return;

			case 1:
				ilGenerator.Emit(OpCodes.Stloc_1);
				return;

			case 2:
				ilGenerator.Emit(OpCodes.Stloc_2);
				return;

			case 3:
				ilGenerator.Emit(OpCodes.Stloc_3);
				return;

			default:
				// From index 4 on, the short form is emitted with the LocalBuilder itself, and
				// ILGenerator writes that local's index as the operand.
				ilGenerator.Emit(OpCodes.Stloc_S, localBuilder);
				return;
		}
	}

	internal static void Ldloc(this ILGenerator ilGenerator, LocalBuilder localBuilder)
	{
		Guard.ThrowIf.Argument.IsNull(ilGenerator);
		Guard.ThrowIf.Argument.IsNull(localBuilder);

		switch (localBuilder.LocalIndex)
		{
			case 0:
				ilGenerator.Emit(OpCodes.Ldloc_0);
				return;

			case 1:
				ilGenerator.Emit(OpCodes.Ldloc_1);
				return;

			case 2:
				ilGenerator.Emit(OpCodes.Ldloc_2);
				return;

			case 3:
				ilGenerator.Emit(OpCodes.Ldloc_3);
				return;

			default:
				// Same split as in Stloc: locals from index 4 on are passed as a LocalBuilder
				// operand.
				ilGenerator.Emit(OpCodes.Ldloc_S, localBuilder);
				return;
		}
	}
}
