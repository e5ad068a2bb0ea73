/*
 * Lets code started from a modal dialog work directly in the CAD window. RunWithCadAccess hides
 * the visible dialogs reported by IDialogStack, then enables and focuses the main window and runs
 * the action. A finally block undoes those changes, so they are restored even when the action
 * throws.
 */
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.FormExtension;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <inheritdoc cref="ICadInteractionFromDialogService"/>
[Component]
public sealed class CadInteractionFromDialogService : ICadInteractionFromDialogService
{
	private readonly IDialogStack _dialogStack;
	private readonly IEngProjectService _engProjectService;
	private readonly ICwCadDocService _cadDocService;

	public CadInteractionFromDialogService
	(
		IDialogStack dialogStack,
		IEngProjectService engProjectService,
		ICwCadDocService cadDocService
	)
	{
		Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
		Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
		Guard.ThrowIf.Argument.IsNull(cadDocService, nameof(cadDocService));

		_dialogStack = dialogStack;
		_engProjectService = engProjectService;
		_cadDocService = cadDocService;
	}

	/// <summary>
	/// These are the Win32 ShowWindow commands SW_HIDE and SW_SHOWNOACTIVATE; the latter shows a
	/// window without activating it.
	/// </summary>
	private const int SwHide = 0;
	private const int SwShowNoActivate = 8;

	[DllImport("user32.dll")]
	private static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

	[DllImport("user32.dll")]
	private static extern bool IsWindowEnabled(IntPtr hWnd);

	[DllImport("user32.dll")]
	private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

	[DllImport("user32.dll")]
	private static extern bool IsWindowVisible(IntPtr hWnd);

	[DllImport("user32.dll")]
	private static extern bool SetForegroundWindow(IntPtr hWnd);

	/// <summary>
	/// Hides the open dialogs and enables the CAD window while the action runs, then shows the
	/// dialogs again, restores the window's enabled state and brings the current dialog back to the front.
	/// </summary>
	public void RunWithCadAccess(Action action)
	{
		Guard.ThrowIf.Argument.IsNull(action, nameof(action));

		var mainWindow = _dialogStack.GetMainFormApp();
		// A missing main window counts as enabled, so the finally block never tries to disable a
		// zero handle.
		var mainWasEnabled = mainWindow == IntPtr.Zero || IsWindowEnabled(mainWindow);
		var hidden = new List<IntPtr>();
		try
		{
			// With DialogStack this order runs from the top dialog down, as Stack.ToArray returns
			// it.
			foreach (var dialog in _dialogStack.GetOrderedWindows())
			{
				// Only dialogs that are visible now are hidden and recorded, so dialogs that were
				// hidden before the call stay hidden afterwards.
				if (dialog != IntPtr.Zero && dialog != mainWindow && IsWindowVisible(dialog))
				{
					ShowWindow(dialog, SwHide);
					hidden.Add(dialog);
				}
			}

			if (mainWindow != IntPtr.Zero)
			{
				EnableWindow(mainWindow, true);
				SetForegroundWindow(mainWindow);
			}

			action();
		}
		finally
		{
			if (mainWindow != IntPtr.Zero && !mainWasEnabled)
			{
				EnableWindow(mainWindow, false);
			}

			// Showing the dialogs in reverse of the hiding order restores the lowest dialog first
			// and the top dialog last.
			for (var i = hidden.Count - 1; i >= 0; i--)
			{
				ShowWindow(hidden[i], SwShowNoActivate);
			}

			var current = _dialogStack.GetCurrent();
			if (current != IntPtr.Zero)
			{
				SetForegroundWindow(current);
			}
		}
	}

	public bool CanAccessCadWindow()
	{
		// True only when the document query returns eOk and the current drawing name is neither
		// null nor empty.
		var result = _cadDocService.GetCurrentDwg(out var curDoc);
		return result == ErrCode.eOk && !string.IsNullOrEmpty(curDoc);
	}
}
