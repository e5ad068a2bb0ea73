using System;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Products;
using Prisarix.Scaffolding;
using HostMgdAvalonia.ApplicationServices;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// Owns the palette and settings windows for one EvviVel session, plus the shared host
/// services and theme.
/// </summary>
sealed class ChatWindows : Disposable
{
    readonly IChatProduct _product;
    readonly IChatLog _log;
    readonly EvvivelTheme _theme;
    readonly PaletteViewModel _viewModel;
    readonly SettingsWindowHost _settings;
    PaletteHost? _palette;

    public ChatWindows(IChatProduct product, ChatFolders folders, IChatLog log, IClock clock)
    {
        Guard.ThrowIf.Argument.IsNull(product, nameof(product));
        Guard.ThrowIf.Argument.IsNull(folders, nameof(folders));
        Guard.ThrowIf.Argument.IsNull(log, nameof(log));
        Guard.ThrowIf.Argument.IsNull(clock, nameof(clock));

        // The Avalonia framework the windows host needs must be initialised before they are built.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HostMgdAvalonia.ApplicationServices.Application).TypeHandle);

        _product = product;
        _log = log;
        _theme = new EvvivelTheme();
        try
        {
            // One clipboard instance is passed for both clipboard parameters of ViewServices.
            var clipboard = new WindowsClipboard();
            // The picker looks up the palette window on each use, so it gets no owner window until
            // the palette has been created.
            var services = new ViewServices(
                new StorageFilePicker(() => _palette?.Window),
                new ShellWebBrowser(),
                new ShellFileViewer(),
                clipboard,
                clipboard);

            // Nothing is assigned until composition succeeds, so a failed build is disposed cleanly.
            _viewModel = ChatComposition.Compose(product, folders, services, new AvaloniaImageCodec(), log, clock);
        }
        catch (Exception)
        {
            // The constructor is throwing, so FreeManagedResources never runs; the theme created
            // above must be released here before rethrowing.
            _theme.Dispose();
            throw;
        }

        // The settings window only exists while the product is usable.
        var chat = _viewModel.Chat;
        // When the product is unusable, no settings host is built, which is why disposal and other
        // uses must tolerate it being absent.
        _settings = chat is null
            ? null!
            : new SettingsWindowHost(chat.SettingsWindow, ShowModal, _theme, log, EditorMessages.Write);
    }

    /// <summary>
    /// Creates the palette's native window eagerly. <c>ChatPalette.NETLOAD</c> runs inside a
    /// EvviVel command, where creating a window stops its Avalonia dispatcher registering any
    /// later — so a palette first created from a menu or toolbar button never showed. Creating
    /// the window here, at load time, puts it on the message pump before any command runs.
    /// </summary>
    public void CreatePalette() => Palette();

    /// <summary>Shows the palette, creating it on first use.</summary>
    public void ShowPalette() => Palette().Show();

    /// <summary>
    /// Opens the product's settings window. When the product is unusable, the reason is shown in
    /// the command line, where settings usually cannot open.
    /// </summary>
    public void ShowSettings()
    {
        var chat = _viewModel.Chat;
        if (chat is not null)
        {
            chat.SettingsWindow.OpenProduct();
            return;
        }

        // If there is neither a chat nor a problem, nothing is shown.
        string problem = _viewModel.Problem;
        if (problem is not null)
        {
            EditorMessages.Write(problem);
        }
    }

    protected override void FreeManagedResources()
    {
        // The windows are released before the view model and theme they were built on.
        _palette?.Dispose();
        _settings?.Dispose();
        _viewModel.Dispose();
        _theme.Dispose();
    }

    static void ShowModal(Avalonia.Controls.Window window) => Application.ShowModalWindow(window);

    /// <summary>
    /// The palette is built once and reused, so CreatePalette and ShowPalette share the same
    /// window.
    /// </summary>
    PaletteHost Palette() => _palette ??= new PaletteHost(_product, _viewModel, _theme, _log);
}
