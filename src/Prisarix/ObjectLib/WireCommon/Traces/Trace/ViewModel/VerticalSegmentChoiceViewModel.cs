/*
 * View model for the segment choice dialog. It holds a fixed item list and the current selection,
 * and each real change to the selection raises notifications for both SelectedItem and
 * HasSelection. The initial selection is the first available item, or none if no item is
 * available.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.ViewModel;

public sealed class VerticalSegmentChoiceViewModel
    : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;
    
    private readonly ConstantList<VerticalSegmentChoiceItem> _items;
    private VerticalSegmentChoiceItem? _selectedItem;
    
    public VerticalSegmentChoiceViewModel(string objectName, ConstantList<VerticalSegmentChoiceItem> items)
    {
        Guard.ThrowIf.Argument.IsNull(objectName);
        // items is a struct, so instead of a null check it must be initialized.
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);
        
        ObjectName = objectName;
        _items = items;
        // If no item is available, the selection starts as null and HasSelection is false.
        _selectedItem = FindFirstAvailable(items.AsReadOnly());
    }
    
    public string ObjectName { get; }

    public VerticalSegmentChoiceItem? SelectedItem
    {
        get => _selectedItem;
        set
        {
            // VerticalSegmentChoiceItem does not override ==, so this compares references.
            // Assigning the same item raises no notification.
            if (_selectedItem == value)
            {
                return;
            }
            _selectedItem = value;
            OnPropertyChanged(nameof(SelectedItem));
            // HasSelection is computed from _selectedItem, so its change must be raised here
            // explicitly.
            OnPropertyChanged(nameof(HasSelection));
        }
    }
    
    public bool HasSelection => _selectedItem != null;

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    
    private static VerticalSegmentChoiceItem? FindFirstAvailable(IReadOnlyList<VerticalSegmentChoiceItem> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].IsAvailable)
            {
                return items[i];
            }
        }
        return null;
    }
}
