/*
 * Code-behind for an Avalonia user control defined in markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class SettingsView : UserControl
{
    public SettingsView()
    {
        // Loads the control tree declared in the paired markup.
        InitializeComponent();
    }
}
