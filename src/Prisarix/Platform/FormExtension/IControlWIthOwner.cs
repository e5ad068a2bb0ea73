/*
 * Adds the native handle of an owner window to a control.
 */
using System;

namespace Prisarix.Platform.FormExtension;

public interface IControlWithOwner : IControl
{
	IntPtr OwnerWindowHandle { get; set; }
}
