namespace Prisarix.AgentChat.Palette;

using Avalonia.Styling;
using Avalonia.Threading;
using HostMgd.Native;

/// <summary>evviVel implementation of <see cref="IHostTheme"/></summary>
internal sealed class EvvivelTheme
    : Disposable
    , IHostTheme
{
    /// <summary>Default constructor</summary>
    public EvvivelTheme()
    {
        // The subscription lasts until disposal, so the instance must be disposed or it stays
        // reachable from the static host event.
        VisualManager.ThemeChangedEvent += OnThemeChanged;
    }

    /// <summary>Event raised when theme has been changed</summary>
    public event EventHandler? Changed;

    /// <summary>Gets current host theme name</summary>
    public ThemeVariant Current => VisualManager.isThemeDark
        ? ThemeVariant.Dark
        : ThemeVariant.Light;

    /// <summary>Unsubscribes from host theme changes</summary>
    protected override void FreeManagedResources()
    {
        VisualManager.ThemeChangedEvent -= OnThemeChanged;
    }

    /// <summary>Raises <see cref="Changed"/> event</summary>
    private void OnThemeChanged()
    {
        // The host may raise this off the UI thread; posting keeps Avalonia property changes made
        // by handlers on the UI thread.
        Dispatcher.UIThread.Post(() => Changed?.Invoke(this, EventArgs.Empty));
    }
}
