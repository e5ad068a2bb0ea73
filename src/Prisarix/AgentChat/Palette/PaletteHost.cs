namespace Prisarix.AgentChat.Palette;

using Av = Avalonia.Controls;
using NAzH = Prisarix.AgentChat.Hosting;
using NANC = Prisarix.AgentChat.Products;
using PPed = Prisarix.AgentChat.Presentation;

/// <summary>Manages the dockable palette for the chat</summary>
internal sealed class PaletteHost
    : Disposable
{
    private readonly IHostTheme _theme;
    private readonly NAzH::IChatLog _log;
    private readonly HostMgdAvalonia.Windows.PaletteSet _paletteSet;

    private KeyRouter? _keyRouter;

    /// <summary>Default constructor</summary>
    /// <param name="product">Corresponding host product</param>
    /// <param name="viewModel">Palette view model</param>
    /// <param name="theme">Host theme provider</param>
    /// <param name="log">Chat log</param>
    public PaletteHost(
        NANC::IChatProduct product,
        PPed.PaletteViewModel viewModel,
        IHostTheme theme,
        NAzH::IChatLog log)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(viewModel);
        Guard.ThrowIf.Argument.IsNull(theme);
        Guard.ThrowIf.Argument.IsNull(log);

        _theme = theme;
        _log = log;

        try
        {
            _paletteSet = new(product.Title)
            {
                MinimumSize = new(320, 420),
                KeepFocus = true,
            };

            Window = new PaletteWindow
            {
                DataContext = viewModel,
                RequestedThemeVariant = theme.Current,
            };

            Window.Opened += OnWindowOpened;

            theme.Changed += OnThemeChanged;

            _paletteSet.Add(product.Title, Window);
        }
        catch(Exception)
        {
            // The window may not exist yet if the palette set failed, hence the null check;
            // closing it avoids leaving an orphan window behind.
            Window?.Close();
            // Undoes any subscriptions made before the failure so the theme provider does not keep
            // this instance alive.
            Release();
            throw;
        }
    }

    /// <summary>Gets behind <see cref="Av::Window"/></summary>
    public PaletteWindow Window { get; private set; }

    /// <summary>Makes the window visible</summary>
    public void Show()
    {
        _paletteSet.Visible = true;
    }

    /// <inheritdoc/>
    protected override void FreeManagedResources()
    {
        Release();
    }

    /// <summary>Releases all <see cref="IDisposable"/></summary>
    private void Release()
    {
        if(Window is not null)
        {
            Window.Opened -= OnWindowOpened;

            // After this, theme and open handlers become no-ops because they check for a null
            // window.
            Window = null;
        }

        _theme.Changed -= OnThemeChanged;

        _keyRouter?.Dispose();
        _keyRouter = null;
    }

    /// <summary>Called when main window is open</summary>
    /// <param name="e">See <see cref="Av::Window.Opened"/></param>
    private void OnWindowOpened(object? e, EventArgs __)
    {
        // Zero means the native handle is not available yet, or is no Win32 window (the router hooks Win32
        // messages), and nothing is routed.
        var platformHandle = Window?.TryGetPlatformHandle();
        var finger = platformHandle?.HandleDescriptor == "HWND" ? platformHandle.Handle : IntPtr.Zero;

        // The router is rebuilt only when the native handle differs from the one already routed,
        // so repeated opens reuse it.
        if( (finger == IntPtr.Zero)
         || (_keyRouter?.Window == finger))
        {
            return;
        }

        // At most one router exists at a time; the old one is disposed before routing to a new
        // handle.
        _keyRouter?.Dispose();
        _keyRouter = new(finger, _log);
    }

    /// <summary>Sets <see cref="Av::TopLevel.RequestedThemeVariant"/></summary>
    /// <param name="e">The sender</param>
    private void OnThemeChanged(object? e, EventArgs __)
    {
        if(Window is not null)
        {
            Window.RequestedThemeVariant = _theme.Current;
        }
    }
}
