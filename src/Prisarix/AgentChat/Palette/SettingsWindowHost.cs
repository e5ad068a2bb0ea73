/*
 * Shows the settings window as a modal when the view model asks for it and closes it when the view
 * model asks. It also applies the host theme to the window, at creation and on each theme change.
 * The window lives in _window. Forget unhooks the window's events, disposes the key router and
 * clears the field, whether the user closed the window, opening failed or the host is disposed. If
 * opening fails, the error is logged, any half-made window is closed, the view model is told it
 * closed, and the user gets the message.
 */
using System.Globalization;
using Avalonia.Controls;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Presentation;
using Prisarix.AgentChat.Presentation.Settings;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// Owns the settings window: it shows the window when the view model asks, closes it when the view
/// model asks, and forgets it when the user closes it. It also keeps the window's theme in step
/// with the host's.
/// </summary>
internal sealed class SettingsWindowHost : Prisarix.Scaffolding.Disposable
{
    private readonly SettingsWindowViewModel _viewModel;
    private readonly Action<Window> _showModal;
    private readonly IHostTheme _theme;
    private readonly Prisarix.AgentChat.Hosting.IChatLog _log;
    private readonly Action<string> _tellUser;
    /// <summary>
    /// Null whenever no window is open, so OnOpenRequested ignores a second request while one is
    /// open.
    /// </summary>
    private SettingsWindow? _window;
    private KeyRouter? _keyRouter;

    public SettingsWindowHost(SettingsWindowViewModel viewModel,
        Action<Window> showModal,
        IHostTheme theme,
        Prisarix.AgentChat.Hosting.IChatLog log,
        Action<string> tellUser)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        Guard.ThrowIf.Argument.IsNull(showModal);
        Guard.ThrowIf.Argument.IsNull(theme);
        Guard.ThrowIf.Argument.IsNull(log);
        Guard.ThrowIf.Argument.IsNull(tellUser);

        _viewModel = viewModel;
        _showModal = showModal;
        _theme = theme;
        _log = log;
        _tellUser = tellUser;

        // These three subscriptions are undone in FreeManagedResources.
        viewModel.OpenRequested += OnOpenRequested;
        viewModel.CloseRequested += OnCloseRequested;
        theme.Changed += OnThemeChanged;
    }

    protected override void FreeManagedResources()
    {
        _viewModel.OpenRequested -= OnOpenRequested;
        _viewModel.CloseRequested -= OnCloseRequested;
        _theme.Changed -= OnThemeChanged;

        var window = _window;
        if (window is not null)
        {
            // Forgetting first unhooks Closed, so Close here does not reach OnWindowClosed and the
            // view model is not told the window closed.
            Forget(window);
            window.Close();
        }
    }

    private void OnOpenRequested(object? sender, EventArgs e)
    {
        if (_window is not null)
        {
            return;
        }

        try
        {
            Show();
        }
        catch (Exception exception)
        {
            _log.Write($"The settings window did not open: {exception}");
            // Set only if the failure came after Show stored the window, for example inside
            // _showModal; null if the constructor threw.
            var window = _window;
            if (window is not null)
            {
                Forget(window);
                window.Close();
            }
            // Needed here because Forget unhooked OnWindowClosed, which would otherwise make this
            // call.
            _viewModel.OnWindowClosed();
            _tellUser(string.Format(
                CultureInfo.CurrentCulture,
                Strings.SettingsWindowFailed,
                exception.Message));
        }
    }

    private void Show()
    {
        var window = new SettingsWindow
        {
            DataContext = _viewModel,
            RequestedThemeVariant = _theme.Current,
        };
        window.Opened += OnWindowOpened;
        window.Closed += OnWindowClosed;
        // Stored before showing because OnWindowOpened reads the window from this field, not from
        // its sender.
        _window = window;
        _showModal(window);
    }

    private void Forget(SettingsWindow window)
    {
        window.Opened -= OnWindowOpened;
        window.Closed -= OnWindowClosed;

        _keyRouter?.Dispose();
        _keyRouter = null;

        _window = null;
    }

    private void OnCloseRequested(object? sender, EventArgs e) => _window?.Close();

    private void OnWindowOpened(object? sender, EventArgs e)
    {
        var window = _window;
        // A window without a Win32 handle (the router hooks Win32 messages) gets no key router; a zero handle counts as none.
        var platformHandle = window?.TryGetPlatformHandle();
        var handle = platformHandle?.HandleDescriptor == "HWND" ? platformHandle.Handle : IntPtr.Zero;
        if (handle == IntPtr.Zero)
        {
            return;
        }

        // Any earlier router is disposed first, so only one stays live.
        _keyRouter?.Dispose();
        _keyRouter = new KeyRouter(handle, _log);
    }

    private void OnWindowClosed(object? sender, EventArgs e)
    {
        var window = _window;
        if (window is not null)
        {
            Forget(window);
        }
        // Runs even when no window is tracked, so the view model hears of every close this handler
        // receives.
        _viewModel.OnWindowClosed();
    }

    private void OnThemeChanged(object? sender, EventArgs e)
    {
        if (_window is not null)
        {
            _window.RequestedThemeVariant = _theme.Current;
        }
    }
}
