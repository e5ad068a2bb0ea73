using System;
using System.Runtime.InteropServices;

namespace Prisarix.Studio.UI.Controls
{
    /// <summary>
    /// Carries a window along when its caption is dragged.
    /// </summary>
    /// <remarks>
    /// The pointer is captured for the length of the drag, and the window is moved to follow the
    /// pointer, kept at the offset it was grabbed at.
    /// </remarks>
    internal sealed class MoveLoop
    {
        /// <summary>
        /// Starts following a drag.
        /// </summary>
        /// <param name="hwnd">The window being dragged</param>
        /// <param name="lParam">The cursor position</param>
        /// <returns>True if the drag was started</returns>
        private bool Start(nint hwnd, nint lParam)
        {
            // Without the window rectangle the grab offset cannot be known, so the drag is not
            // started.
            if (!GetWindowRect(hwnd, out NativeRect rect))
            {
                return false;
            }

            // The offset is taken between the pointer and the window's top-left; for it to mean
            // anything, lParam must already be in screen coordinates here.
            NativePoint point = NativePoint.FromLParam(lParam);

            // Follow subtracts this offset so the window keeps its place under the pointer, e.g.
            // grabbed 40 right and 10 below the corner.
            _grab = new()
            {
                X = point.X - rect.Left,
                Y = point.Y - rect.Top
            };

            // Holding the capture keeps the rest of the messages of the drag coming this way.
            SetCapture(hwnd);

            _moving = true;

            // Sent synchronously so handlers see the move start before any WM_MOVING.
            SendMessage(hwnd, WM_ENTERSIZEMOVE, System.IntPtr.Zero, System.IntPtr.Zero);

            return true;
        }

        /// <summary>
        /// Carries the window to where its caption is now.
        /// </summary>
        /// <param name="hwnd">The window being dragged</param>
        /// <param name="lParam">The cursor position</param>
        private void Follow(nint hwnd, nint lParam)
        {
            // The position in lParam is relative to the client area and is turned into screen
            // coordinates next.
            NativePoint point = NativePoint.FromLParam(lParam);

            if (!ClientToScreen(hwnd, ref point) || !GetWindowRect(hwnd, out NativeRect rect))
            {
                return;
            }

            int left = point.X - _grab.X;
            int top = point.Y - _grab.Y;

            // No move is made when the pointer has not carried the window anywhere, avoiding
            // needless WM_MOVING messages.
            if (left == rect.Left && top == rect.Top)
            {
                return;
            }

            NativeRect position = new()
            {
                Left = left,
                Top = top,
                Right = left + (rect.Right - rect.Left),
                Bottom = top + (rect.Bottom - rect.Top)
            };

            // The window may change the proposed rectangle in answer to WM_MOVING, so the place is
            // read back from it afterwards.
            SendMessage(hwnd, WM_MOVING, System.IntPtr.Zero, ref position);

            // Only the position is applied; size, z-order and activation are left as they are.
            SetWindowPos(hwnd, System.IntPtr.Zero, position.Left, position.Top, 0, 0, SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE);
        }

        /// <summary>
        /// The window's message hook: a caption drag (the system's drag-move command) starts the
        /// loop, pointer moves with the left button down carry the window, and the button's release,
        /// a lost capture or a cancel end it.
        /// </summary>
        public nint Hook(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_SYSCOMMAND when ((long)wParam & 0xFFF0) == (SC_DRAGMOVE & 0xFFF0):
                    if (Start(hwnd, lParam))
                    {
                        handled = true;
                    }
                    break;
                case WM_MOUSEMOVE when _moving:
                    if (((long)wParam & MK_LBUTTON) != 0)
                    {
                        Follow(hwnd, lParam);
                    }
                    else
                    {
                        End(hwnd);
                    }
                    handled = true;
                    break;
                case WM_LBUTTONUP when _moving:
                    End(hwnd);
                    handled = true;
                    break;
                case WM_CAPTURECHANGED when _moving:
                case WM_CANCELMODE when _moving:
                    End(hwnd);
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Stops following a drag.
        /// </summary>
        /// <param name="hwnd">The window being dragged</param>
        private void End(nint hwnd)
        {
            // Cleared first, so messages arising while the capture is released are not treated as
            // part of the drag.
            _moving = false;

            // Capture is released only if this window still holds it, so another window's capture
            // is left alone.
            if (GetCapture() == hwnd)
            {
                ReleaseCapture();
            }

            // Posted rather than sent, so the end notice arrives after the current message is
            // handled.
            PostMessage(hwnd, WM_EXITSIZEMOVE, System.IntPtr.Zero, System.IntPtr.Zero);
        }

        /// <summary>
        /// Represents a packed screen position.
        /// </summary>
        private struct NativePoint
        {
            public int X;
            public int Y;

            public static NativePoint FromLParam(nint lParam)
            {
                long packed = (long)lParam;

                // Each half is cast to short so positions on monitors left of or above the primary
                // one come out negative: 0xFFFF reads as -1.
                return new()
                {
                    X = unchecked((short)(packed & 0xFFFF)),
                    Y = unchecked((short)((packed >> 16) & 0xFFFF))
                };
            }
        }

        /// <summary>
        /// Represents a screen rectangle.
        /// </summary>
        private struct NativeRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private const int WM_CANCELMODE = 0x1F;
        private const int WM_SYSCOMMAND = 0x112;
        private const int WM_MOUSEMOVE = 0x200;
        private const int WM_LBUTTONUP = 0x202;
        private const int WM_MOVING = 0x216;
        private const int WM_CAPTURECHANGED = 0x215;
        private const int WM_ENTERSIZEMOVE = 0x231;
        private const int WM_EXITSIZEMOVE = 0x232;
        private const int MK_LBUTTON = 0x1;
        private const uint SWP_NOSIZE = 0x1;
        private const uint SWP_NOZORDER = 0x4;
        private const uint SWP_NOACTIVATE = 0x10;
        private const long SC_DRAGMOVE = 0xF012;

        private bool _moving;
        private NativePoint _grab;

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(nint hWnd, out NativeRect rect);

        [DllImport("user32.dll")]
        private static extern bool ClientToScreen(nint hWnd, ref NativePoint point);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(nint hWnd, nint insertAfter, int x, int y, int width, int height, uint flags);

        [DllImport("user32.dll")]
        private static extern nint SetCapture(nint hWnd);

        [DllImport("user32.dll")]
        private static extern nint GetCapture();

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern nint SendMessage(nint hWnd, int msg, nint wParam, nint lParam);

        [DllImport("user32.dll")]
        private static extern nint SendMessage(nint hWnd, int msg, nint wParam, ref NativeRect lParam);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(nint hWnd, int msg, nint wParam, nint lParam);
    }
}
