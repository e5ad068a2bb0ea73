/*
 * Generates IL for a managed out bool whose native side writes a single byte. The native function
 * gets the address of a byte local, and after the call that byte is stored into the caller's bool
 * through the by-ref argument.
 */
using System;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out
{
	internal sealed class OutBoolArgument : IMarshalArgument
	{


		private readonly int _argumentIndex;
		private LocalBuilder? _byteLocal;
		
		internal OutBoolArgument(int argumentIndex)
		{
			 _argumentIndex = argumentIndex;
		}


		public Type ArgumentType => typeof(byte).MakePointerType();


		public void PutArgumentOnStack(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			
			// The local is declared here, so PickUpArgumentFromStackIfNeed must follow this call
			// on the same ILGenerator.
			_byteLocal = ilGenerator.DeclareLocal(typeof(byte));
			ilGenerator.Emit(OpCodes.Ldloca_S, _byteLocal);
		}


		public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
		{
            Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
            Guard.ThrowIf.Field.IsNull(_byteLocal, nameof(_byteLocal));
            
			ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
			ILCodeHelper.Ldloc(ilGenerator, _byteLocal);
			ilGenerator.Emit(OpCodes.Stind_I1);
		}
	}
}
