using System.Diagnostics;
using Prisarix.AgentChat.Presentation;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// The operating system's own handler for a web address: started through the shell rather than by
/// naming a browser, so whatever the person has chosen for such addresses is the one that opens.
/// What does not start is the caller's business.
/// </summary>
internal sealed class ShellWebBrowser : IWebBrowser
{
    public void Open(Uri address)
    {
        Guard.ThrowIf.Argument.IsNull(address);

        // AbsoluteUri hands the shell the full escaped address, so the registered handler for its
        // scheme opens it.
        var info = new ProcessStartInfo(address.AbsoluteUri)
        {
            UseShellExecute = true,
        };
        // Start can return null when an existing process handles the address; either way the
        // handle is released at once.
        Process.Start(info)?.Dispose();
    }
}
