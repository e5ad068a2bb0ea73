namespace Prisarix.AgentChat.Palette;

using System.ComponentModel;
using System.Runtime.InteropServices;
using NAzH = Prisarix.AgentChat.Hosting;

/// <summary>
/// Routes the keyboard messages of a window hosted inside the CAD application straight to that window.
/// </summary>
/// <remarks>
/// The host's message loop translates keys into its own commands before a hosted window sees them, so typing
/// into the chat would reach the command line instead. A message hook on the window's thread hands the key
/// messages meant for the window, or one of its children, to the window and leaves the host an empty message.
/// </remarks>
internal sealed class KeyRouter
    : Disposable
{
    private const int WH_GETMESSAGE = 3;
    private const int HC_ACTION = 0;
    private const int PM_REMOVE = 1;
    private const uint WM_NULL = 0x0000;
    private const uint WM_KEYFIRST = 0x0100;
    private const uint WM_KEYLAST = 0x0109;

    private readonly NAzH::IChatLog _log;
    private readonly HookProc _proc;
    private readonly IntPtr _hook;

    /// <summary>Starts routing the keys of the window</summary>
    /// <param name="window">Native handle of the window</param>
    /// <param name="log">Chat log, told when the hook cannot be set</param>
    public KeyRouter(IntPtr window, NAzH::IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(log);

        Window = window;
        _log = log;
        // Kept in a field: the native hook calls the delegate, which the collector must not take.
        _proc = OnMessage;
        _hook = SetWindowsHookEx(WH_GETMESSAGE, _proc, IntPtr.Zero, GetCurrentThreadId());

        if (_hook == IntPtr.Zero)
        {
            // Without the hook the window still works; only keys the host claims do not reach it.
            _log.Write("The chat window's keys are not routed: " + new Win32Exception(Marshal.GetLastWin32Error()).Message);
        }
    }

    /// <summary>Gets the native handle of the window whose keys are routed</summary>
    public IntPtr Window { get; }

    /// <inheritdoc/>
    protected override void FreeManagedResources()
    {
        if (_hook != IntPtr.Zero)
        {
            UnhookWindowsHookEx(_hook);
        }
    }

    private IntPtr OnMessage(int code, IntPtr removal, IntPtr message)
    {
        if (code == HC_ACTION && removal.ToInt64() == PM_REMOVE)
        {
            var msg = Marshal.PtrToStructure<Msg>(message);
            if (msg.Message >= WM_KEYFIRST && msg.Message <= WM_KEYLAST
                && (msg.Window == Window || IsChild(Window, msg.Window)))
            {
                // Translated here so WM_CHAR follows the key, then dispatched to the window; the host
                // receives WM_NULL in its place and does nothing with it.
                TranslateMessage(ref msg);
                DispatchMessage(ref msg);
                msg.Message = WM_NULL;
                Marshal.StructureToPtr(msg, message, false);
            }
        }

        return CallNextHookEx(_hook, code, removal, message);
    }

    private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

    [StructLayout(LayoutKind.Sequential)]
    private struct Msg
    {
        public IntPtr Window;
        public uint Message;
        public IntPtr WParam;
        public IntPtr LParam;
        public uint Time;
        public int X;
        public int Y;
    }

    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool UnhookWindowsHookEx(IntPtr hhk);

    [DllImport("user32.dll")]
    private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool IsChild(IntPtr hWndParent, IntPtr hWnd);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool TranslateMessage([In] ref Msg lpMsg);

    [DllImport("user32.dll")]
    private static extern IntPtr DispatchMessage([In] ref Msg lpMsg);

    [DllImport("kernel32.dll")]
    private static extern uint GetCurrentThreadId();
}
