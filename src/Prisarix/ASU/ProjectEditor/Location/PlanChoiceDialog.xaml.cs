/*
 * Window for picking a plan sheet from a list. The OK button and a double-click on a list row both
 * go through Accept, which closes the dialog only when a sheet is picked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Диалог выбора листа плана.
/// </summary>
public sealed partial class PlanChoiceDialog : Window
{
    public PlanChoiceDialog()
    {
        this.InitializeComponent();
        // Focus is set on Loaded so the list receives it once the window is actually shown.
        this.Loaded += (_, _) => this.PlansList.Focus();
    }
    #region События

    private void OnOk(object sender, RoutedEventArgs e) => this.Accept();

    private void OnPlanDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // This ignores double-clicks on empty list space or the scroll bar, since only clicks
        // inside a ListBoxItem container count.
        if (e.OriginalSource is DependencyObject source
          && ItemsControl.ContainerFromElement(this.PlansList, source) is ListBoxItem)
        {
            this.Accept();
        }
    }

    /// <summary>
    /// Подтверждает диалог, если выбран лист.
    /// </summary>
    private void Accept()
    {
        // With nothing picked, DialogResult stays unset and the window remains open.
        if (this.DataContext is PlanQuestion question
          && question.Picked is not null)
        {
            this.DialogResult = true;
        }
    }
    #endregion
}
