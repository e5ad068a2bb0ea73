/*
 * Code-behind for a choice dialog bound to VerticalSegmentChoiceViewModel, where both the OK
 * handler and an item double-click close the dialog with a true result.
 */
using System;
using System.Windows;

using Prisarix.ObjectLib.WireCommon.Traces.Trace.ViewModel;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.View;

/// <summary>
/// Логика взаимодействия для VerticalSegmentChoiceWindow.xaml
/// </summary>
public sealed partial class VerticalSegmentChoiceWindow
{
    /// <summary>
    /// Marked obsolete as an error, so ordinary code cannot call it; it builds the window without a
    /// DataContext.
    /// </summary>
    [Obsolete("Только для AutoTestWindowHasMinSize",true)]
    public VerticalSegmentChoiceWindow() => InitializeComponent();

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="viewModel">Вьюмодель</param>
    public VerticalSegmentChoiceWindow(VerticalSegmentChoiceViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
        // DataContext is set before InitializeComponent, so the XAML bindings see the view model
        // from the start.
        DataContext = viewModel;
        InitializeComponent();
    }

    private void OnOk(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult closes a window opened with ShowDialog and returns true to the
        // caller.
        DialogResult = true;
    }

    private void OnItemDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        // A double-click on an item accepts the dialog in the same way as OK.
        DialogResult = true;
    }
}
