/*
 * Tracks open dialog window handles as a stack, with removal, count, the current handle, the main
 * window and the ordered list.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Platform.FormExtension;

public interface IDialogStack
{
	void Push(IntPtr handle);

	void Pop();

	void Remove(IntPtr handle);

	IntPtr GetCurrent();

	int Count();

	IntPtr GetMainFormApp();

	IReadOnlyList<IntPtr> GetOrderedWindows();
}
