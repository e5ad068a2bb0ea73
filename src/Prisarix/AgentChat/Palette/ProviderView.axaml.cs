using Avalonia.Controls;

namespace Prisarix.AgentChat.Palette;

/// <summary>
/// Форма редактирования одного провайдера (ViewModel — ProviderEditorViewModel).
/// </summary>
internal sealed partial class ProviderView : UserControl
{
    public ProviderView()
    {
        // Loads the paired XAML; without it the control stays empty.
        InitializeComponent();
    }
}
