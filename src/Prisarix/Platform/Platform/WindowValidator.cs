/*
 * Validates window handles through NativeMethods.IsWindow after rejecting a zero handle.
 * ThrowIfHandleIsInvalid throws for a handle that fails the check, while IsHandleValid returns the
 * check's result. Both throw for IntPtr.Zero.
 */
using System;
using Guard;
using Prisarix.Utils;

namespace Prisarix.Platform.Platform
{
    [Component]
    public sealed class WindowValidator : IWindowValidator
    {
        public void ThrowIfHandleIsInvalid(IntPtr handle)
        {
            ThrowIf.Argument.IsIntPtrZero(handle, nameof(handle));
            if (!NativeMethods.IsWindow(handle))
            {
                throw new Exception("Window handle is invalid!");
            }
        }

        public bool IsHandleValid(IntPtr handle)
        {
            ThrowIf.Argument.IsIntPtrZero(handle, nameof(handle));

            return NativeMethods.IsWindow(handle);
        }
    }
}
