using System;
using System.Windows;
using System.Windows.Interop;
using Prisarix.Common.Guard;
using WinForms = System.Windows.Forms;

namespace Prisarix.Platform.FormExtension
{
    /// <summary>
    /// Показ модальных окон поверх текущего окна стека диалогов. Владельцем окна становится
    /// верхнее окно стека (а без него – главное окно приложения); пока окно открыто, его описатель
    /// лежит на стеке, так что окна, открытые из него, встают уже над ним. Пока отслеживание
    /// приостановлено (<see cref="DialogStackTracking.Suspend"/>), окно на стек не кладется.
    /// </summary>
    public static class FormExtensions
    {
        /// <summary>
        /// Показывает окно WPF модально над текущим окном стека.
        /// </summary>
        public static bool? ShowDialogOnOwner(this Window window, IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(window, nameof(window));

            var owner = GetOwnerHandle(dialogStack);
            var helper = new WindowInteropHelper(window);
            if (owner != IntPtr.Zero && window.Owner == null)
            {
                helper.Owner = owner;
            }

            var handle = helper.EnsureHandle();
            var tracked = Push(dialogStack, handle);
            try
            {
                return window.ShowDialog();
            }
            finally
            {
                if (tracked)
                {
                    dialogStack.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Показывает окно WPF модально над текущим окном стека и отдает его в
        /// <paramref name="result"/>, чтобы прочитать введенное.
        /// </summary>
        public static bool? ShowDialogOnOwner<TWindow>(this IDialogStack dialogStack, TWindow window, out TWindow result)
            where TWindow : Window
        {
            result = window;
            return window.ShowDialogOnOwner(dialogStack);
        }

        /// <summary>
        /// Показывает форму Windows Forms модально над текущим окном стека.
        /// </summary>
        public static WinForms.DialogResult ShowDialogOnOwner(this WinForms.Form form, IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(form, nameof(form));

            var owner = GetOwnerHandle(dialogStack);
            var handle = form.Handle;
            var tracked = Push(dialogStack, handle);
            try
            {
                return owner == IntPtr.Zero ? form.ShowDialog() : form.ShowDialog(new OwnerWindow(owner));
            }
            finally
            {
                if (tracked)
                {
                    dialogStack.Remove(handle);
                }
            }
        }

        /// <summary>
        /// Показывает стандартный диалог Windows Forms (файл, папка, цвет) над текущим окном стека.
        /// </summary>
        public static WinForms.DialogResult ShowDialogOnOwner(this WinForms.CommonDialog dialog, IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(dialog, nameof(dialog));

            var owner = GetOwnerHandle(dialogStack);
            return owner == IntPtr.Zero ? dialog.ShowDialog() : dialog.ShowDialog(new OwnerWindow(owner));
        }

        /// <summary>
        /// Показывает стандартный диалог WPF (открытие и сохранение файла) над текущим окном стека.
        /// </summary>
        public static bool? ShowDialogOnOwner(this Microsoft.Win32.CommonDialog dialog, IDialogStack dialogStack)
        {
            Guard.ThrowIf.Argument.IsNull(dialog, nameof(dialog));

            var ownerWindow = GetOwnerWindow(GetOwnerHandle(dialogStack));
            return ownerWindow == null ? dialog.ShowDialog() : dialog.ShowDialog(ownerWindow);
        }

        /// <summary>
        /// Верхнее окно стека; без него – главное окно приложения по стеку или окно WPF-приложения.
        /// </summary>
        private static IntPtr GetOwnerHandle(IDialogStack dialogStack)
        {
            var owner = dialogStack?.GetCurrent() ?? IntPtr.Zero;
            if (owner == IntPtr.Zero)
            {
                owner = dialogStack?.GetMainFormApp() ?? IntPtr.Zero;
            }

            if (owner == IntPtr.Zero && System.Windows.Application.Current != null)
            {
                owner = GetMainWindowHandle();
            }

            return owner;
        }

        /// <summary>
        /// Описатель видимого главного окна WPF-приложения или IntPtr.Zero (a method of its own: a process without WPF,
        /// where there is no application, never compiles the window's members).
        /// </summary>
        private static IntPtr GetMainWindowHandle()
        {
            return System.Windows.Application.Current?.MainWindow is { } mainWindow && mainWindow.IsVisible
                ? new WindowInteropHelper(mainWindow).Handle
                : IntPtr.Zero;
        }

        /// <summary>
        /// Открытое окно WPF с этим описателем или null.
        /// </summary>
        private static Window GetOwnerWindow(IntPtr handle)
        {
            if (handle == IntPtr.Zero || System.Windows.Application.Current == null)
            {
                return null;
            }

            return FindApplicationWindow(handle);
        }

        /// <summary>
        /// Окно WPF-приложения с этим описателем или null (a method of its own, as <see cref="GetMainWindowHandle"/>).
        /// </summary>
        private static Window FindApplicationWindow(IntPtr handle)
        {
            foreach (Window window in System.Windows.Application.Current.Windows)
            {
                if (new WindowInteropHelper(window).Handle == handle)
                {
                    return window;
                }
            }

            return null;
        }

        private static bool Push(IDialogStack dialogStack, IntPtr handle)
        {
            if (dialogStack == null || handle == IntPtr.Zero || DialogStackTracking.IsSuspended)
            {
                return false;
            }

            dialogStack.Push(handle);
            return true;
        }

        /// <summary>
        /// Окно-владелец Windows Forms по описателю.
        /// </summary>
        internal sealed class OwnerWindow : WinForms.IWin32Window
        {
            public OwnerWindow(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; }
        }
    }
}
