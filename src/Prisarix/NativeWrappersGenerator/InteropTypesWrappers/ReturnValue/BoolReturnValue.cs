/*
 * Handles native functions whose bool result comes back as a byte. The native call is declared to
 * return byte, and the byte left on the stack is turned into a bool with Convert.ToBoolean, where
 * any nonzero value gives true.
 */
using System;
using System.Reflection.Emit;
using Prisarix.NativeWrappersGenerator.TypesInfo;

namespace Prisarix.NativeWrappersGenerator.InteropTypesWrappers.ReturnValue
{
    internal sealed class BoolReturnValue : IMarshalReturnValue
    {
        public Type ReturnType => typeof(byte);

        public bool PassReturnTypeAsParameter => false;

        public void PutReturnValueOnStackIfNeed(ILGenerator ilGenerator)
        {

        }

        public void PickUpReturnValueFromStackIfNeed(ILGenerator ilGenerator)
        {
            Guard.ThrowIf.Argument.IsNull(ilGenerator, nameof(ilGenerator));
            ilGenerator.Emit(OpCodes.Call, ConvertInfo.ToBooleanMethodInfo);
        }
    }
}
