/*
 * View model for one node of the log tree. It holds any display data, child nodes, named action
 * commands, and expanded and selected flags that notify bindings whenever they are set. Nodes
 * start expanded.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;

public sealed class TreeLogNode : INotifyPropertyChanged
{
    private bool _isSelected;
    
    public TreeLogNode(
        object data)
    {
        Data = data;
    }
    
    public object Data { get; }
    
    public ObservableCollection<TreeLogNode> Children { get; } = [];

    private bool _isExpanded = true;
    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            _isExpanded = value;
            // Notifies even when the value does not change.
            PropertyChanged?.Invoke(this, new(nameof(IsExpanded)));
        }
    }
    
    /// <summary>
    /// The dictionary raises no change notifications, so actions added after the node is bound are
    /// not announced.
    /// </summary>
    public Dictionary<string, ICommand> Actions { get; } = new();

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            _isSelected = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
        }
    }
    
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Shows the data's text, or an empty string when there is no data.
    /// </summary>
    public override string ToString() => Data?.ToString() ?? string.Empty;
}
