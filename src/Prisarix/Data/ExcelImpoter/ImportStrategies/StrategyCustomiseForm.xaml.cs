/*
 * WPF window that lists import strategies for the user to pick from. SelectedStrategy raises
 * PropertyChanged for binding, the select button only closes the window, and the caller reads
 * SelectedStrategy afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

/// <summary>
/// Логика взаимодействия для StrategyCustomiseForm.xaml
/// </summary>
public partial class StrategyCustomiseForm : Window, INotifyPropertyChanged
{
  public StrategyCustomiseForm()
  {
    InitializeComponent();
    Strategies = new List<IColumnImportStrategy>();
  }

  public StrategyCustomiseForm(List<IColumnImportStrategy> strategies)
  {
    InitializeComponent();
    Strategies = strategies;
    // The first strategy is preselected; an empty list leaves the selection null.
    SelectedStrategy = Strategies.Count > 0 ? Strategies[0] : null;
  }

  /// <summary>
  /// Closing does not change SelectedStrategy, so the last selection stays readable after the
  /// window closes.
  /// </summary>
  private void SelectButtonClick(object sender, RoutedEventArgs e)
  {
    Close();
  }

  /// <summary>
  /// Assigned only once, through the init accessor, during construction.
  /// </summary>
  private readonly List<IColumnImportStrategy> _strategies;

  public List<IColumnImportStrategy> Strategies
  {
    get => _strategies;
    private init
    {
      _strategies = value;
      OnPropertyChanged(nameof(Strategies));
    }
  }

  private IColumnImportStrategy _selectedStrategy;
  public event PropertyChangedEventHandler PropertyChanged;

  public IColumnImportStrategy SelectedStrategy
  {
    get => _selectedStrategy;
    set
    {
      _selectedStrategy = value;
      OnPropertyChanged(nameof(SelectedStrategy));
    }
  }

  private void OnPropertyChanged(string propertyName)
  {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }
}
