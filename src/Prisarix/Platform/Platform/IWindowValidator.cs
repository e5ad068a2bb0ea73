/*
 * Checks a native window handle, either returning a boolean or throwing when it is invalid.
 */
using System;

namespace Prisarix.Platform.Platform;

public interface IWindowValidator
{
	void ThrowIfHandleIsInvalid(IntPtr handle);

	bool IsHandleValid(IntPtr handle);
}
