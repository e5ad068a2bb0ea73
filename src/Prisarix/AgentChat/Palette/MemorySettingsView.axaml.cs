/*
 * Avalonia user control code-behind whose constructor only loads the control's markup layout.
 */
using Avalonia.Controls;

namespace Prisarix.AgentChat.Palette
{
    internal sealed partial class MemorySettingsView : UserControl
    {
        public MemorySettingsView()
        {
            InitializeComponent();
        }
    }
}
