/*
 * Exposes the main window's native handle.
 */
using System;


namespace Prisarix.Utils;

public interface IMainWindow
{
	IntPtr Handle { get; }

}
