using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Prisarix.Studio.UI.Controls;

/// <summary>
/// Starts the move of a just-floated tab window as though its user had
/// grabbed it under the mouse: on the first caption press the window is
/// positioned under the cursor and <c>WM_NCLBUTTONDOWN</c> with
/// <c>HTCAPTION</c> is sent to it again from the cursor's position.
/// </summary>
internal sealed class DragOutStart
{
	private const int WM_NCLBUTTONDOWN = 0xA1;
	private const int HTCAPTION = 2;
	private const uint SWP_NOSIZE = 0x1;
	private const uint SWP_NOZORDER = 0x4;
	private const uint SWP_NOACTIVATE = 0x10;

	/// <summary>
	/// Y of the cursor on the window's caption, in pixels from its top edge.
	/// </summary>
	private const int CaptionGrip = 3;

	private readonly Window _window;
	private readonly Func<(int X, int Y)?> _cursor;
	private bool _starting;

	[DllImport("user32.dll")]
	private static extern bool GetCursorPos(out NativePoint point);

	[DllImport("user32.dll")]
	private static extern bool GetWindowRect(nint hWnd, out NativeRect rect);

	[DllImport("user32.dll")]
	private static extern bool SetWindowPos(nint hWnd, nint insertAfter, int x, int y, int width, int height, uint flags);

	[DllImport("user32.dll")]
	private static extern nint SendMessage(nint hWnd, int msg, nint wParam, nint lParam);

	public DragOutStart(Window window) : this(window, Cursor)
	{
		Guard.ThrowIf.Argument.IsNull(window);
	}

	internal DragOutStart(Window window, Func<(int X, int Y)?> cursor)
	{
		Guard.ThrowIf.Argument.IsNull(window);
		Guard.ThrowIf.Argument.IsNull(cursor);
		_window = window;
		_cursor = cursor;
		_window.Activated += OnFirstActivated;
	}

	/// <summary>
	/// Hook for the window's source; intercepts the first caption click.
	/// </summary>
	public nint Hook(nint hwnd, int msg, nint wParam, nint a, ref bool handled)
	{
		// Only a caption press while armed is taken. Every other message passes on with zero.
		if (msg != WM_NCLBUTTONDOWN || (long)wParam != HTCAPTION || !_starting)
		{
			return IntPtr.Zero;
		}
		// once only — a second grab would move the window to its own position
		_starting = false;
		// Without a cursor position or a window rectangle, the press is left to the default
		// handling.
		if (_cursor() is not { } cursor || !GetWindowRect(hwnd, out var rect))
		{
			return IntPtr.Zero;
		}
		// centre the caption under the cursor, then start the move from there
		SetWindowPos(hwnd, IntPtr.Zero,
			cursor.X - rect.Width / 2, cursor.Y - CaptionGrip, 0, 0,
			SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOSIZE);
		// For example, a window 400 wide with the cursor at (1000, 500) is moved to (800, 497).
		// The press is then marked handled and sent again with X in the low 16 bits and Y in the
		// high bits: 1000 + 500 × 65536 = 32769000.
		handled = true;
		return SendMessage(hwnd, WM_NCLBUTTONDOWN, wParam,
			IntPtr.Zero + (cursor.X & 0xFFFF) + (cursor.Y << 16));
	}

	private static (int X, int Y)? Cursor() => GetCursorPos(out var point) ? (point.X, point.Y) : null;

	/// <summary>
	/// Arms the hook on the first activation until the dispatcher has worked
	/// off what is queued.
	/// </summary>
	private void OnFirstActivated(object sender, EventArgs e)
	{
		// The handler unsubscribes at once, so only the first activation arms the hook.
		_window.Activated -= OnFirstActivated;
		_starting = true;
		// The hook stays armed only until the work already queued on the dispatcher has run, so
		// only a press arriving with the first activation is taken.
		_window.Dispatcher.BeginInvoke(() => _starting = false);
	}

	private struct NativePoint
	{
		public int X;
		public int Y;
	}

	private struct NativeRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public readonly int Width => Right - Left;
	}
}
