using System;
using System.Windows;
using System.Windows.Interop;
using Prisarix.Common.Guard;
using Prisarix.Platform.PlatformIfaces;
using WinForms = System.Windows.Forms;

namespace Prisarix.Platform.FormExtension
{
    /// <summary>
    /// Ties windows and dialogs to a parent window: the application's main window, or the window
    /// that holds a control.
    /// </summary>
    public static class ParentWindowExtensions
    {
        /// <summary>
        /// Makes the application's main window the owner of a modeless WPF window, so the window
        /// stays above it and closes with it. Without a main window the window stays free.
        /// </summary>
        public static void AttachToMainWindow(this Window window)
        {
            Guard.ThrowIf.Argument.IsNull(window, nameof(window));

            var mainHandle = GetMainWindowHandle(window);
            if (mainHandle == IntPtr.Zero || window.Owner != null)
            {
                return;
            }

            var helper = new WindowInteropHelper(window);
            if (helper.Handle != mainHandle)
            {
                helper.Owner = mainHandle;
            }
        }

        /// <summary>
        /// Shows a Windows Forms dialog (file, folder, colour) modally over the window that holds
        /// <paramref name="parent"/>; without one, over the active window.
        /// </summary>
        public static WinForms.DialogResult ShowDialogOnParent(this WinForms.CommonDialog dialog, DependencyObject parent)
        {
            Guard.ThrowIf.Argument.IsNull(dialog, nameof(dialog));

            var parentWindow = parent == null ? null : Window.GetWindow(parent);
            var handle = parentWindow == null ? IntPtr.Zero : new WindowInteropHelper(parentWindow).Handle;
            return handle == IntPtr.Zero ? dialog.ShowDialog() : dialog.ShowDialog(new FormExtensions.OwnerWindow(handle));
        }

        /// <summary>
        /// The main window's handle: the application's handle provider, then the dialog stack's main
        /// form, then the WPF application's main window (when it is not the window itself).
        /// </summary>
        private static IntPtr GetMainWindowHandle(Window window)
        {
            if (CwPlatform.TryResolve(out IApplicationHandleProvider handleProvider))
            {
                var handle = handleProvider.GetHandle();
                if (handle != IntPtr.Zero)
                {
                    return handle;
                }
            }

            if (CwPlatform.TryResolve(out IDialogStack dialogStack))
            {
                var handle = dialogStack.GetMainFormApp();
                if (handle != IntPtr.Zero)
                {
                    return handle;
                }
            }

            var mainWindow = System.Windows.Application.Current?.MainWindow;
            if (mainWindow != null && !ReferenceEquals(mainWindow, window))
            {
                return new WindowInteropHelper(mainWindow).Handle;
            }

            return IntPtr.Zero;
        }
    }
}
