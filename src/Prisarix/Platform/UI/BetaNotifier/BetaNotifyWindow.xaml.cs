/*
 * Code-behind for a window whose OK button closes it and whose hyperlink opens its absolute URI
 * through the shell.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace Prisarix.Platform.UI.BetaNotifier;

/// <summary>
///     Логика взаимодействия для BetaNotifyWindow.xaml
/// </summary>
public partial class BetaNotifyWindow
{
    public BetaNotifyWindow()
    {
        InitializeComponent();
    }

    private void OnClickOk(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void NavigateForum_Click(object sender, RequestNavigateEventArgs e)
    {
        try
        {
            // If the start fails, the exception is swallowed, so Handled stays false.
            Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = e.Uri.AbsoluteUri });
            e.Handled = true;
        }
        catch (Exception)
        {
        }
    }
}
