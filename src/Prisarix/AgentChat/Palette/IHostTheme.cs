namespace Prisarix.AgentChat.Palette;

using Avalonia.Styling;

/// <summary>The light or dark theme of the host application, which the chat's windows follow</summary>
internal interface IHostTheme
{
    /// <summary>Event raised when the host's theme has been changed</summary>
    event EventHandler? Changed;

    /// <summary>Gets the theme variant matching the host's current theme</summary>
    ThemeVariant Current { get; }
}
