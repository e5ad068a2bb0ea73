/*
 * Avalonia user control whose constructor only calls InitializeComponent.
 */
using Avalonia.Controls;

namespace Prisarix.AgentChat.Palette;

internal sealed partial class ToolsPageView : UserControl
{
    public ToolsPageView()
    {
        InitializeComponent();
    }
}
