/*
 * Reads and writes the Windows clipboard through user32, kernel32 and shell32 calls: dropped file
 * paths, images as PNG or as a device-independent bitmap turned into BMP, and Unicode text. Each
 * read or write opens the clipboard with a short retry, works on the global memory handles it
 * gets, and closes the clipboard in a finally block, so no call leaves it held open. Writing
 * allocates movable global memory, fills it with the text and a terminator, and hands it to the
 * clipboard. The format checks run without opening the clipboard, except the text check, which
 * opens it to see whether the text is blank.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using Guard;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class WindowsClipboard : IClipboardReader, IClipboardWriter
{
    /// <summary>
    /// GlobalAlloc flag for movable memory, the kind SetClipboardData takes.
    /// </summary>
    private const uint MovableMemory = 0x0002;
    /// <summary>
    /// Standard clipboard format codes: bitmap info header with pixels, UTF-16 text, and a file
    /// drop list.
    /// </summary>
    private const uint DibFormat = 8;
    private const uint UnicodeTextFormat = 13;
    private const uint FileDropFormat = 15;
    /// <summary>
    /// Passed as the index, this makes DragQueryFile return the number of files instead of a name.
    /// </summary>
    private const uint FileCountQuery = 0xFFFFFFFF;
    /// <summary>
    /// With three tries and 10 ms between them, opening waits at most about 20 ms before it fails.
    /// </summary>
    private const int OpenAttempts = 3;
    private const int OpenRetryMilliseconds = 10;

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool OpenClipboard(IntPtr owner);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool CloseClipboard();

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool EmptyClipboard();

    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr GetClipboardData(uint format);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr SetClipboardData(uint format, IntPtr memory);

    [DllImport("user32.dll")]
    private static extern IntPtr GetActiveWindow();

    [DllImport("user32.dll")]
    private static extern bool IsClipboardFormatAvailable(uint format);

    [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern uint RegisterClipboardFormat(string name);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr GlobalAlloc(uint flags, UIntPtr bytes);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr GlobalFree(IntPtr memory);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr GlobalLock(IntPtr memory);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool GlobalUnlock(IntPtr memory);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern UIntPtr GlobalSize(IntPtr memory);

    [DllImport("shell32.dll", EntryPoint = "DragQueryFileW", CharSet = CharSet.Unicode)]
    private static extern uint DragQueryFile(IntPtr drop, uint index, char[]? file, uint length);

    /// <summary>
    /// RegisterClipboardFormat returns 0 on failure, and HasPng then treats PNG as absent.
    /// </summary>
    private readonly uint _pngFormat = RegisterClipboardFormat("PNG");

    public bool HasFiles => IsClipboardFormatAvailable(FileDropFormat);

    public bool HasImage => HasPng || IsClipboardFormatAvailable(DibFormat);

    private bool HasPng => _pngFormat != 0 && IsClipboardFormatAvailable(_pngFormat);

    /// <summary>
    /// If the clipboard cannot be opened, text is reported as present without being checked;
    /// otherwise ReadNonBlankText reads it and closes the clipboard.
    /// </summary>
    public bool ContainsText() => IsClipboardFormatAvailable(UnicodeTextFormat)
        && (!TryOpen(IntPtr.Zero) || ReadNonBlankText());

    public ImmutableArray<string> ReadFiles()
    {
        Open(IntPtr.Zero);
        try
        {
            var drop = GetData(FileDropFormat);
            var count = DragQueryFile(drop, FileCountQuery, null, 0);
            // The capacity must equal the final count, because MoveToImmutable throws otherwise.
            var paths = ImmutableArray.CreateBuilder<string>((int)count);
            for (uint index = 0; index < count; index++)
            {
                // With a null buffer, DragQueryFile returns the name length without its
                // terminator; a 10-character path gets an 11-char buffer, and written comes back
                // as 10.
                var buffer = new char[(int)DragQueryFile(drop, index, null, 0) + 1];
                var written = DragQueryFile(drop, index, buffer, (uint)buffer.Length);
                paths.Add(new string(buffer, 0, (int)written));
            }

            return paths.MoveToImmutable();
        }
        finally
        {
            CloseClipboard();
        }
    }

    public ImmutableArray<byte> ReadImage(long maxBytes)
    {
        // The format is chosen before opening, since IsClipboardFormatAvailable needs no open
        // clipboard. PNG wins when both formats exist, and maxBytes limits the raw DIB before
        // conversion.
        var png = HasPng;
        Open(IntPtr.Zero);
        try
        {
            return png
                ? ReadBytes(_pngFormat, maxBytes)
                : DeviceIndependentBitmap.ToBmp(ReadBytes(DibFormat, maxBytes));
        }
        finally
        {
            CloseClipboard();
        }
    }

    public void WriteText(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text, nameof(text));

        // The active window is the owner because EmptyClipboard hands ownership to the window that
        // opened the clipboard.
        Open(GetActiveWindow());
        try
        {
            if (!EmptyClipboard())
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "The clipboard cannot be emptied.");
            }

            var memory = Allocate(text);
            // On success the clipboard owns the memory, so it is freed only when SetClipboardData
            // fails.
            if (SetClipboardData(UnicodeTextFormat, memory) == IntPtr.Zero)
            {
                var error = Marshal.GetLastWin32Error();
                GlobalFree(memory);
                throw new Win32Exception(error, "The clipboard did not take the text.");
            }
        }
        finally
        {
            CloseClipboard();
        }
    }

    private static IntPtr Allocate(string text)
    {
        // UTF-16 takes two bytes per char, plus two for the terminator: "abc" needs (3 + 1) * 2 =
        // 8 bytes.
        var memory = GlobalAlloc(MovableMemory, (UIntPtr)((text.Length + 1) * 2));
        if (memory == IntPtr.Zero)
        {
            throw new Win32Exception(Marshal.GetLastWin32Error(), "The clipboard memory cannot be allocated.");
        }

        var pointer = GlobalLock(memory);
        if (pointer == IntPtr.Zero)
        {
            var error = Marshal.GetLastWin32Error();
            GlobalFree(memory);
            throw new Win32Exception(error, "The clipboard data cannot be locked.");
        }

        Marshal.Copy(text.ToCharArray(), 0, pointer, text.Length);
        // The terminator goes right after the copied chars, at byte offset 6 for "abc".
        Marshal.WriteInt16(pointer, text.Length * 2, 0);
        GlobalUnlock(memory);

        return memory;
    }

    private static bool TryOpen(IntPtr owner)
    {
        for (var attempt = 1; attempt <= OpenAttempts; attempt++)
        {
            if (OpenClipboard(owner))
            {
                return true;
            }

            // No sleep follows the last failed try.
            if (attempt < OpenAttempts)
            {
                Thread.Sleep(OpenRetryMilliseconds);
            }
        }

        return false;
    }

    private static void Open(IntPtr owner)
    {
        if (!TryOpen(owner))
        {
            // The error code comes from the last failed OpenClipboard call.
            throw new Win32Exception(Marshal.GetLastWin32Error(), "The clipboard cannot be opened.");
        }
    }

    /// <summary>
    /// Reads the text of the clipboard, which the caller has opened, and closes it: true when the text is not blank.
    /// </summary>
    private static bool ReadNonBlankText()
    {
        try
        {
            var memory = GetClipboardData(UnicodeTextFormat);
            if (memory == IntPtr.Zero)
            {
                return false;
            }

            // PtrToStringUni reads up to the null terminator. A string of only whitespace counts
            // as blank.
            var text = Marshal.PtrToStringUni(Lock(memory));
            GlobalUnlock(memory);
            return !string.IsNullOrWhiteSpace(text);
        }
        finally
        {
            CloseClipboard();
        }
    }

    /// <summary>The data of a format on the open clipboard; a format the clipboard does not hold throws.</summary>
    private static IntPtr GetData(uint format)
    {
        var memory = GetClipboardData(format);
        if (memory == IntPtr.Zero)
        {
            throw new Win32Exception(Marshal.GetLastWin32Error(), $"The clipboard holds no data of format {format}.");
        }

        return memory;
    }

    /// <summary>Locks clipboard memory for reading; the caller unlocks it with GlobalUnlock.</summary>
    private static IntPtr Lock(IntPtr memory)
    {
        var pointer = GlobalLock(memory);
        if (pointer == IntPtr.Zero)
        {
            throw new Win32Exception(Marshal.GetLastWin32Error(), "The clipboard data cannot be locked.");
        }

        return pointer;
    }

    private static ImmutableArray<byte> ReadBytes(uint format, long maxBytes)
    {
        var memory = GetData(format);
        // GlobalSize gives the size of the whole allocation, which can exceed the data written to
        // it.
        var size = GlobalSize(memory).ToUInt64();
        if (size == 0)
        {
            throw new Win32Exception(Marshal.GetLastWin32Error(), $"The clipboard format {format} has no data.");
        }

        // The limit is checked before any managed buffer is made, so an oversized image never gets
        // copied.
        if (size > (ulong)maxBytes)
        {
            throw new ClipboardImageTooLargeException(size, maxBytes);
        }

        var length = (int)size;
        var bytes = new byte[length];
        Marshal.Copy(Lock(memory), bytes, 0, length);
        GlobalUnlock(memory);

        return ImmutableArray.Create(bytes);
    }
}
