using System.Windows;
using System.Windows.Controls;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Диалог выборки помещений из файла.
/// </summary>
public sealed partial class RoomImportDialog : Window
{
    public RoomImportDialog()
    {
        this.InitializeComponent();
        this.Loaded += (_, _) => this.BuildingBox.Focus();
    }

    /// <summary>
    /// Подтверждает выборку, если отмечен хотя бы один этаж.
    /// </summary>
    private void OnLoad(object sender, RoutedEventArgs e)
    {
        // The button binding already disables loading, but the check is repeated in case the click
        // happens before the binding updates.
        if (this.DataContext is RoomImportQuestion question && question.CanLoad)
        {
            this.DialogResult = true;
        }
    }
}
