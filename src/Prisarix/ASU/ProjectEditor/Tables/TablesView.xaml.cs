/*
 * Code-behind that ties the signal grid to the TablesPanel held in DataContext. It follows the
 * panel's change notifications and passes its signal rows and selected signal to a GridPick. Picks
 * made in the grid go back to the panel through SelectSignal.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Signals;

namespace Prisarix.ASU.ProjectEditor.Tables;

/// <summary>
/// Сетки устройств и сигналов выбранных строк.
/// </summary>
public sealed partial class TablesView : UserControl
{
    #region Поля
    private readonly GridPick _signals;

    private TablesPanel? _panel;
    #endregion

    #region Конструктор
    public TablesView()
    {
        InitializeComponent();

        // The callback reads _panel when a pick is made, so picks made before a panel is attached
        // go nowhere. A pick that is not a SignalRow reaches SelectSignal as null and clears the
        // selection.
        _signals = new GridPick(SignalsGrid, row => _panel?.SelectSignal(
            row as SignalRow));

        DataContextChanged += (_, _) => Attach(DataContext as TablesPanel);
    }
    #endregion

    #region Закрытые методы
    private void Attach(TablesPanel? panel)
    {
        // Unsubscribes from the previous panel, so that its later changes no longer redraw this
        // view after DataContext moves on.
        if (_panel is not null)
        {
            _panel.PropertyChanged -= OnPanelChanged;
        }

        _panel = panel;

        if (_panel is not null)
        {
            _panel.PropertyChanged += OnPanelChanged;
        }

        // Fills the grid from the new panel at once instead of waiting for its next change event.
        ShowSignals();
    }

    private void OnPanelChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only these two properties feed the signal grid, and all other change notifications are
        // ignored here.
        if (e.PropertyName is nameof(TablesPanel.SignalRows)
            or nameof(TablesPanel.SelectedSignalRow))
        {
            ShowSignals();
        }
    }

    /// <summary>
    /// Передает сетке сигналов строки и выбранный сигнал панели.
    /// </summary>
    private void ShowSignals()
    {
        if (_panel is { } panel)
        {
            _signals.Show(panel.SignalRows, panel.SelectedSignalRow);
        }
    }

    private void OnGridPreviewKeyDown(object sender, KeyEventArgs e)
    {
        GridKeys.KeepRows(e);
    }
    #endregion
}
