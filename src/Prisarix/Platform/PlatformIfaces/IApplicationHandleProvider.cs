/*
 * Returns one native handle for the application.
 */
using System;

namespace Prisarix.Platform.PlatformIfaces
{
	public interface IApplicationHandleProvider
	{
		IntPtr GetHandle();
	}
}
