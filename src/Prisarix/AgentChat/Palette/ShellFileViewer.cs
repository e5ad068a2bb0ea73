using System.Diagnostics;
using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// The operating system's own viewer for a file. Started through the shell so the handler is the
/// one the file is registered under; what does not start is the caller's business.
/// </summary>
internal sealed class ShellFileViewer : IFileViewer
{
    public void Open(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        // Through the shell, a document path opens in the application registered for its file type
        // rather than being run as a program.
        var info = new ProcessStartInfo(path)
        {
            UseShellExecute = true,
        };
        // Only the process handle is released; the started viewer keeps running.
        Process.Start(info)?.Dispose();
    }
}
