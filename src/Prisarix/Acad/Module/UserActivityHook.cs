using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Prisarix.Acad.Module;

/// <summary>
/// Global (low-level) keyboard hook of the process: while started, it raises <see cref="KeyDown"/>
/// for every key pressed anywhere in the session, e.g. to see Shift held while the CAD side runs
/// an insertion. Only the keyboard is hooked; the mouse arguments are taken for the callers'
/// symmetry and no mouse hook is set, as nothing listens to the mouse.
/// </summary>
internal sealed class UserActivityHook : IDisposable
{
    private const int WhKeyboardLl = 13;
    private const int WmKeyDown = 0x0100;
    private const int WmSysKeyDown = 0x0104;

    private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

    [StructLayout(LayoutKind.Sequential)]
    private struct KeyboardHookStruct
    {
        public int VirtualKeyCode;
        public int ScanCode;
        public int Flags;
        public int Time;
        public IntPtr ExtraInfo;
    }

    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

    [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool UnhookWindowsHookEx(IntPtr idHook);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern IntPtr GetModuleHandle(string lpModuleName);

    /// <summary>
    /// Kept in a field so that the delegate passed to the native side is not collected while hooked.
    /// </summary>
    private readonly HookProc _keyboardProc;

    private IntPtr _keyboardHook = IntPtr.Zero;

    /// <summary>
    /// Raised for each key pressed while the keyboard hook is installed.
    /// </summary>
    public event KeyEventHandler KeyDown;

    /// <summary>
    /// Creates the hook and installs it at once as asked.
    /// </summary>
    public UserActivityHook(bool installMouseHook, bool installKeyboardHook)
    {
        _keyboardProc = KeyboardHookProc;
        Start(installMouseHook, installKeyboardHook);
    }

    /// <summary>
    /// Installs the keyboard hook when asked and not installed yet.
    /// </summary>
    public void Start(bool installMouseHook, bool installKeyboardHook)
    {
        if (!installKeyboardHook || _keyboardHook != IntPtr.Zero)
            return;

        using var process = Process.GetCurrentProcess();
        var moduleName = process.MainModule?.ModuleName;
        _keyboardHook = SetWindowsHookEx(WhKeyboardLl, _keyboardProc, GetModuleHandle(moduleName), 0);
        if (_keyboardHook == IntPtr.Zero)
            throw new Win32Exception(Marshal.GetLastWin32Error());
    }

    /// <summary>
    /// Removes the keyboard hook when asked; a failure throws only if throwExceptions is set.
    /// </summary>
    public void Stop(bool uninstallMouseHook, bool uninstallKeyboardHook, bool throwExceptions)
    {
        if (!uninstallKeyboardHook || _keyboardHook == IntPtr.Zero)
            return;

        var removed = UnhookWindowsHookEx(_keyboardHook);
        _keyboardHook = IntPtr.Zero;
        if (!removed && throwExceptions)
            throw new Win32Exception(Marshal.GetLastWin32Error());
    }

    public void Dispose()
    {
        Stop(true, true, false);
    }

    private IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
    {
        // A negative code must be passed on untouched.
        if (nCode >= 0 && KeyDown != null && (wParam.ToInt32() == WmKeyDown || wParam.ToInt32() == WmSysKeyDown))
        {
            var data = (KeyboardHookStruct)Marshal.PtrToStructure(lParam, typeof(KeyboardHookStruct));
            var keyData = (Keys)data.VirtualKeyCode | Control.ModifierKeys;
            KeyDown(this, new KeyEventArgs(keyData));
        }

        return CallNextHookEx(_keyboardHook, nCode, wParam, lParam);
    }
}
