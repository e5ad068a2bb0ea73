/*
 * Generates IL that marshals a managed out string argument through a native ArxString object.
 * Before the native call, PutArgumentOnStack emits code that creates the object through
 * IArxStringUtils, keeps it in an IntPtr local and pushes it as the ArxStringInterop* argument.
 * After the call, PickUpArgumentFromStackIfNeed reads the object's buffer as a UTF-16 string,
 * stores it through the wrapper's by-ref argument and then deletes the object. The two methods
 * share the local, so they must be called on the same ILGenerator and in that order.
 */
using System;
using System.Reflection.Emit;
using Prisarix.Common.Guard;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.NativeTypesWrappers;
using Prisarix.NativeWrappersGenerator.TypesInfo;
using Prisarix.NativeWrappersGenerator.Utils;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.Out
{
	internal sealed class OutArxStringArgument : IMarshalArgument
	{
		private readonly int _argumentIndex;
		private readonly IArxStringUtils _arxStringUtils;
		/// <summary>
		/// PutArgumentOnStack sets this; the other emitters throw through the guard while it is
		/// still null.
		/// </summary>
		private LocalBuilder? _arxStringInstance;


		internal OutArxStringArgument(int argumentIndex, IArxStringUtils arxStringUtils)
		{
			Guard.ThrowIf.Argument.IsNull(arxStringUtils, nameof(arxStringUtils));
			
			_argumentIndex = argumentIndex;
			_arxStringUtils = arxStringUtils;
		}


		public Type ArgumentType => typeof(ArxStringInterop).MakePointerType();


		public void PutArgumentOnStack(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			
			_arxStringInstance = CreateArxStringInstance(ilGenerator);
			PutAddressOnStack(ilGenerator);
		}


		public void PickUpArgumentFromStackIfNeed(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
			
			// The string is copied out before the delete is emitted, because the buffer is reached
			// through that native object.
			PickUpStringFromStack(ilGenerator);
			DeleteArxStringInstance(ilGenerator);
		}


		private void PickUpStringFromStack(ILGenerator ilGenerator)
		{
			// stind.ref needs the target address below the value on the stack, so the by-ref
			// argument is loaded before the string is produced.
			ILCodeHelper.LdArg(ilGenerator, _argumentIndex);
			PutToManagedUniStringOnStack(ilGenerator);
			ilGenerator.Emit(OpCodes.Stind_Ref);
		}


		private void DeleteArxStringInstance(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Field.IsNull(_arxStringInstance, nameof(_arxStringInstance));
			
			// IL:
			//   ldloc (_arxStringInstance)
			//   call  __Delete_ArxString
			ILCodeHelper.Ldloc(ilGenerator, _arxStringInstance);
			ilGenerator.Emit(OpCodes.Call, _arxStringUtils.DeleteArxStringInstanceMethodInfo);
		}


		private void PutToManagedUniStringOnStack(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Field.IsNull(_arxStringInstance, nameof(_arxStringInstance));
			
			// IL:
			//   ldloc           (_arxStringInstance)
			//   call            __Get_ArxString_Buffer
			//   call            System.Runtime.InteropServices.Marshal.PtrToStringUni
			ILCodeHelper.Ldloc(ilGenerator, _arxStringInstance);
			ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringBufferMethodInfo);
			ilGenerator.Emit(OpCodes.Call, MarshalInfo.PtrToStringUniMethodInfo);
		}


		private void PutAddressOnStack(ILGenerator ilGenerator)
		{
			Guard.ThrowIf.Field.IsNull(_arxStringInstance, nameof(_arxStringInstance));
			
			// IL:
			//   ldloc           (_arxStringInstance)
			//   call            System.IntPtr::op_Explicit
			ILCodeHelper.Ldloc(ilGenerator, _arxStringInstance);
			// The explicit operator turns the IntPtr local into the pointer value passed as the
			// native argument.
			ilGenerator.Emit(OpCodes.Call, IntPtrInfo.OpExplicitMethodInfo);
		}


		private LocalBuilder CreateArxStringInstance(ILGenerator ilGenerator)
		{
			// IL:
			//   call            __New_Arx_String
			//   stloc           (_arxStringInstance)
			LocalBuilder result = ilGenerator.DeclareLocal(typeof(IntPtr));
			ilGenerator.Emit(OpCodes.Call, _arxStringUtils.GetArxStringInstanceMethodInfo);
			ILCodeHelper.Stloc(ilGenerator, result);
			return result;
		}
	}
}
