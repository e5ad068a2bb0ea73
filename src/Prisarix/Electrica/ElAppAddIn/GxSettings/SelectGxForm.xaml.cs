/*
 * Dialog for choosing a Gx group, reading and writing the selection through the
 * GxSettingsViewModel in its SelectGxViewModel DataContext. The Select button or a group
 * double-click sets DialogResult to true and closes the dialog.
 */
#nullable disable

using Prisarix.Electrica;
using System.Linq;
using System.Windows;

namespace Prisarix.Electrica.ElAppAddIn.GxSettings;

public partial class SelectGxForm :
    Window
{
    public SelectGxForm()
    {
        InitializeComponent();
    }

    public GxlGroup SelectedGx
    {
        get
        {
            if (GxSettings.SelectedGx == null)
            {
                return null;
            }

            return GxSettings.SelectedGx.Group;
        }
        set
        {
            // A group that is not in the list leaves no selection, because FirstOrDefault returns
            // null.
            GxSettings.SelectedGx = GxSettings.GxList.FirstOrDefault(vm => vm.Group == value);
        }
    }

    private GxSettingsViewModel GxSettings => ((SelectGxViewModel)DataContext).GxSettings;

    private void OnSelectClick(object sender, RoutedEventArgs e)
    {
        SelectGx();
    }

    private void GxDoubleClick(object sender, System.EventArgs e)
    {
        SelectGx();
    }

    private void SelectGx()
    {
        DialogResult = true;
        Close();
    }
}
