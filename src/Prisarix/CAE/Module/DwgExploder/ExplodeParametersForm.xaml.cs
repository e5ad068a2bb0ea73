/*
 * Dialog window that edits an ExplodeParameters instance through a view model and reports whether
 * the user confirmed it with the button.
 */
using System.Windows;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.DwgExploder;

public partial class ExplodeParametersForm : Window, IExplodeParametersForm
{
    public ExplodeParametersForm()
    {
        InitializeComponent();
    }

    public bool ShowDialog(ExplodeParameters explodeParameters)
    {
        // The view model writes straight into the passed parameters, so the caller reads the
        // choices back from that same object after the dialog closes.
        DataContext = new ExplodeParametersViewModel(CwPlatform.ResolveNotNull<IFileDialogService>(), explodeParameters);
        // A null dialog result, as when the window is closed without the button, counts as not
        // confirmed.
        return this.ShowDialog() ?? false;
    }

    /// <summary>
    /// Falls back to All when ShowDialog(ExplodeParameters) has not yet set the view model as
    /// DataContext.
    /// </summary>
    public ExplodeObjects ExplodeObjects => DataContext is ExplodeParametersViewModel viewModel? viewModel.SelectedExplodeObjects : ExplodeObjects.All;

    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }
}
