/*
 * Window that the palette hosts; its controls are declared in the paired markup file.
 */
namespace Prisarix.AgentChat.Palette;
using Avalonia.Controls;

/// <summary>Plugin's main window</summary>
internal sealed partial class PaletteWindow
    : Window
{
    /// <summary>Default constructor</summary>
    public PaletteWindow()
    {
        // Loads the controls declared in the paired markup file.
        InitializeComponent();
    }
}
