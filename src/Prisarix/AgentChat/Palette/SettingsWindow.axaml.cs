/*
 * A settings window that closes itself when Escape is pressed, after the base window's own key
 * handling has run.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class SettingsWindow : Window
{
    public SettingsWindow()
    {
        InitializeComponent();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        Guard.ThrowIf.Argument.IsNull(e);

        base.OnKeyDown(e);
        if (e.Key == Key.Escape)
        {
            // Marking Escape handled keeps other routed-event handlers from acting on it.
            e.Handled = true;
            Close();
        }
    }
}
