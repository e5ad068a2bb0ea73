using System;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out
{
	/// <summary>
	/// Passes an out primitive by handing the by-ref argument itself on as a native-sized integer
	/// address, so nothing needs copying back after the call.
	/// </summary>
	internal sealed class OutBlittablePrimitiveArgument : IMarshalArgument
	{
		private readonly int _argumentIndex;
		
		
		internal OutBlittablePrimitiveArgument(int argumentIndex, Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, nameof(type));
			
			_argumentIndex = argumentIndex;
			ArgumentType = type;
		}


		public Type ArgumentType { get; }


		public void PutArgumentOnStack(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			
			// IL:
			//   ldarg.1
			//   conv.i
			ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
			// A native int, the pointer width of the running process (Mono's IL check refuses a by-ref widened to int64).
			ilGenerator.Emit(OpCodes.Conv_I);
		}


		public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
		{
		}
	}
}
