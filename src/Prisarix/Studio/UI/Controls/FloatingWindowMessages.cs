using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using Prisarix.Studio.UI.Forms;
using AvalonDock.Controls;
using AvalonDock.Layout;
using System.Linq;

namespace Prisarix.Studio.UI.Controls;

/// <summary>
/// Adapts AvalonDock floating windows to the desktop: hooks focus handling,
/// a move loop of their own on Linux, closing activation, and docking back
/// when double-clicked on their caption.
/// </summary>
internal static class FloatingWindowMessages
{
	/// <summary>
	/// Windows already adapted; the weak keys keep them collectable.
	/// </summary>
	private static readonly ConditionalWeakTable<LayoutFloatingWindowControl, object> Attached = new();

	private const int WM_NCLBUTTONDBLCLK = 0xA3;
	private const int HTCAPTION = 2;

	/// <summary>
	/// Adapts a floating window to the desktop.
	/// </summary>
	public static void Attach(LayoutFloatingWindowControl window)
	{
		Guard.ThrowIf.Argument.IsNull(window);
		Attach(window, null);
	}

	/// <summary>
	/// Adapts a floating window that was just dragged out of its host, so
	/// that the drag carries on with the window.
	/// </summary>
	public static void AttachDraggedOut(LayoutFloatingWindowControl window)
	{
		Guard.ThrowIf.Argument.IsNull(window);
		Attach(window, new DragOutStart(window));
	}

	private static void Attach(LayoutFloatingWindowControl window, DragOutStart dragOut)
	{
		// A window is adapted only once. A later Attach, even one with a drag-out, adds no more
		// hooks.
		if (Attached.TryGetValue(window, out _))
		{
			return;
		}
		Attached.Add(window, new object());
		if (PresentationSource.FromVisual(window) is HwndSource source)
		{
			AddHooks(window, source, dragOut);
			return;
		}
		// no native handle yet: hook up once there is one
		window.SourceInitialized += (_, _) =>
		{
			if (PresentationSource.FromVisual(window) is HwndSource source)
			{
				AddHooks(window, source, dragOut);
			}
		};
	}

	private static void AddHooks(LayoutFloatingWindowControl window, HwndSource source, DragOutStart dragOut)
	{
		source.AddHook(KeepFocusMessage.Hook);
		// on Linux the window is moved by a loop of its own
		var move = Prisarix.OS.CurrentOS == Prisarix.OsType.Linux ? new MoveLoop() : null;
		var closing = new ClosingActivation(window);
		// The move and closing hooks wait for Loaded, while the focus, drag-out and double-click
		// hooks are added at once.
		if (window.IsLoaded)
		{
			HookDrags();
		}
		else
		{
			window.Loaded += (_, _) => HookDrags();
		}
		if (dragOut is not null)
		{
			source.AddHook(dragOut.Hook);
		}
		source.AddHook(DockOnCaptionDoubleClick);

		void HookDrags()
		{
			if (move is not null)
			{
				source.AddHook(move.Hook);
			}
			source.AddHook(closing.Hook);
		}

		nint DockOnCaptionDoubleClick(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
		{
			if (msg != WM_NCLBUTTONDBLCLK || (long)wParam != HTCAPTION)
			{
				return 0;
			}
			// deferred: the content is not swapped inside the native message handler
			handled = true;
			window.Dispatcher.BeginInvoke(() => DockBack(window));
			return 0;
		}
	}

	private static void DockBack(LayoutFloatingWindowControl window)
	{
		// Only anchorables are docked back. They are copied into a list first because each Dock
		// call takes one out of this window's model while the loop runs.
		foreach (var content in window.Model.Descendents().OfType<LayoutAnchorable>().ToList())
		{
			content.Dock();
		}
	}
}
