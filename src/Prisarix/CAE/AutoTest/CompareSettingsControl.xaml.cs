/*
 * A settings page that edits a test's compare command path and arguments. The constructor copies
 * both values from the test into the text boxes, and the browse button can replace the path with a
 * chosen executable. ApplySettings writes both boxes back to the test and then asks the test to
 * save them.
 */
using System.Windows.Controls;
using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Settings;
using Prisarix.Utils;
using Forms = System.Windows.Forms;

namespace Prisarix.CAE.AutoTest;

/// <summary>
/// Логика взаимодействия для CompareSettingsControl.xaml
/// </summary>
[Component]
public sealed partial class CompareSettingsControl : UserControl, ISettingsControl
{
    private readonly ITest _test;

    public CompareSettingsControl(ITest test)
    {
        _test = test;
        InitializeComponent();
        commandPath.Text = test.CompareCommand;
        
        
        commandArgs.Text = test.CompareCommandArgs;
    }
    
    private void BrowseButtonClick(object sender, System.Windows.RoutedEventArgs e)
    {
        var fileDialog = new Forms.OpenFileDialog {Filter = "Executable files (*.exe)|*.exe"};
        // The path changes only when the dialog is confirmed; cancelling leaves the typed text as
        // it was.
        if (fileDialog.ShowDialogOnParent(this) == Forms.DialogResult.OK)
        {
            var fileName = fileDialog.FileName;
            commandPath.Text = fileName;
        }
    }
    
    string ISettingsControl.Text => "CompareSettings";
    string ISettingsControl.Category => "SamplesAutoTest";
    UserControl ISettingsControl.Control => this;
    public void ApplySettings()
    {
        _test.CompareCommand = commandPath.Text;
        _test.CompareCommandArgs = commandArgs.Text;
        _test.SaveCompareCommand();
    }
}
