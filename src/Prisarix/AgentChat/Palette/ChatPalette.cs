using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// The chat of one product inside the CAD program: its palette and settings window, over the folders of the current
/// user and a log in the product's folder. The palette's window is created at once, while the product loads, and
/// shown on <see cref="Show"/>.
/// </summary>
public sealed class ChatPalette : Disposable
{
    private readonly ChatWindows _windows;

    /// <summary>Starts the chat of a product.</summary>
    /// <param name="product">The product the chat works in.</param>
    /// <param name="logFolder">The full path of the folder the chat's log file is written to.</param>
    /// <exception cref="ArgumentException"><paramref name="logFolder"/> is not a full path.</exception>
    public ChatPalette(IChatProduct product, string logFolder)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(logFolder, nameof(logFolder));

        var folders = ChatFolders.ForCurrentUser(logFolder);
        var clock = new SystemClock();
        _windows = new ChatWindows(product, folders, new FileChatLog(folders.LogFile, clock), clock);
        try
        {
            _windows.CreatePalette();
        }
        catch (Exception)
        {
            _windows.Dispose();
            throw;
        }
    }

    /// <summary>Shows the palette.</summary>
    public void Show()
    {
        this.ThrowIfDisposed();
        _windows.ShowPalette();
    }

    /// <summary>Opens the product's settings window, or tells in the command line why the chat cannot be used.</summary>
    public void ShowSettings()
    {
        this.ThrowIfDisposed();
        _windows.ShowSettings();
    }

    /// <inheritdoc/>
    protected override void FreeManagedResources() => _windows.Dispose();
}
