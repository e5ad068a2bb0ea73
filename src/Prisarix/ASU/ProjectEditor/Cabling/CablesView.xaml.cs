using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Prisarix.ASU.ProjectEditor.Shell;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
///     Панель вкладки иерархии *Кабели* — таблица кабелей выбранных строк дерева.
/// </summary>
public sealed partial class CablesView : UserControl
{
    /// <summary>Выбор в таблице кабелей — передаётся панели вкладки.</summary>
    private readonly GridPick _cables;

    /// <summary>Панель вкладки из <see cref="FrameworkElement.DataContext"/>.</summary>
    private CablesPanel? _panel;

    /// <summary>Строит вид панели вкладки *Кабели*.</summary>
    public CablesView()
    {
        InitializeComponent();
        // Grid selection is passed to the panel; a row that is not a CableRow clears the
        // selection.
        _cables = new(CablesGrid, row =>
                                  {
                                      _panel?.SelectCable(row as CableRow);
                                  });
        // The view follows the DataContext, so replacing the panel re-subscribes without a reload.
        DataContextChanged += (_, _) => Attach(DataContext as CablesPanel);
    }

    /// <summary>Подключается к панели, отцепившись от прежней, и показывает её таблицу кабелей.</summary>
    private void Attach(CablesPanel? panel)
    {
        if (_panel != null)
        {
            // Unsubscribing first keeps a previous panel from still driving this grid.
            _panel.PropertyChanged -= OnPanelChanged;
        }
        _panel = panel;
        if (_panel != null)
        {
            _panel.PropertyChanged += OnPanelChanged;
        }
        // Shown at once, because the new panel may already have rows before any change is raised.
        ShowCables();
    }
    private void OnPanelChanged(object? _, PropertyChangedEventArgs e)
    {
        // Other properties do not touch the grid, so they are ignored here.
        if (e.PropertyName == nameof(CablesPanel.CableRows) || e.PropertyName == nameof(CablesPanel.SelectedCableRow))
        {
            ShowCables();
        }
    }

    /// <summary>Показывает в таблице строки панели и её выбранную строку.</summary>
    private void ShowCables()
    {
        CablesPanel? panel = _panel;
        if (panel != null)
        {
            _cables.Show(panel.CableRows, panel.SelectedCableRow);
        }
    }

    /// <summary>Обрабатывает стрелки на строках таблицы.</summary>
    private void OnGridPreviewKeyDown(object sender, KeyEventArgs e)
    {
        GridKeys.KeepRows(e);
    }
}
