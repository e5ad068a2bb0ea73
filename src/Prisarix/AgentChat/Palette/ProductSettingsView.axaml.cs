/*
 * Avalonia user control whose constructor loads its paired XAML markup.
 */
namespace Prisarix.AgentChat.Palette;

using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Prisarix.AgentChat.Presentation;

internal sealed class ProductSettingsView : UserControl
{
    public ProductSettingsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Passing false skips the XAML load, leaving the control without its markup content.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
