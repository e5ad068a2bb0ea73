using System;
using System.Runtime.InteropServices;
using WinForms = System.Windows.Forms;

namespace Prisarix.Platform.FormExtension
{
    /// <summary>
    /// Sets the owner window of a top-level window at the system level. An owned window stays above
    /// its owner, and the dialogs it opens come up above the owner too; with no owner the window
    /// and its dialogs are free of the CAD window.
    /// </summary>
    public static class WindowOwnerExtensions
    {
        private const int GWLP_HWNDPARENT = -8;

        /// <summary>
        /// Makes <paramref name="ownerHandle"/> the owner of the window; <see cref="IntPtr.Zero"/>
        /// frees it from its owner. The window's own notion of its owner (e.g. an
        /// <c>OwnerWindowHandle</c> property) is left as it is, so the window can put the owner back
        /// when it is activated. Only Windows has the owner chain; elsewhere nothing is done.
        /// </summary>
        public static void SetControlParent(this WinForms.IWin32Window window, IntPtr ownerHandle)
        {
            if (window == null || OS.CurrentOS != OsType.Windows)
            {
                return;
            }

            var handle = window.Handle;
            if (handle == IntPtr.Zero || handle == ownerHandle)
            {
                return;
            }

            // 32-bit user32 has no SetWindowLongPtrW export; there the owner goes through SetWindowLongW.
            if (IntPtr.Size == 8)
                SetWindowLongPtr(handle, GWLP_HWNDPARENT, ownerHandle);
            else
                SetWindowLong32(handle, GWLP_HWNDPARENT, ownerHandle.ToInt32());
        }

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW", SetLastError = true)]
        private static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongW", SetLastError = true)]
        private static extern int SetWindowLong32(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
