/*
 * Code-behind of a window that shows a vertical trace's structure tree, a property grid and a
 * grooming tree. Selecting a node in the main tree shows its container's owner in the grid. It
 * also tells the view model to rebuild grooming for a wire trace segment, or to clear it
 * otherwise. Grid edits go to the view model to save and regroom, and grooming-tree selection is
 * shown in the grid. The parameterless constructor leaves _viewModel null, so handlers check it.
 */
using Prisarix.SCS;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Prisarix.CAE.GUI.StructureCompose;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model.Identity;
using Prisarix.ObjectLib.WireCommon.Traces.Trace.ViewModel;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Studio.WPF.TreeControl;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace.View;

public sealed partial class VerticalTracePropertyWindow
    : StructureComposeBaseWindow
{
    private readonly VerticalTracePropertyViewModel _viewModel;
    
    /// <summary>
    /// Leaves _viewModel and DataContext unset, and the handlers below tolerate that.
    /// </summary>
    public VerticalTracePropertyWindow()
        : base(viewModel: null) =>
        InitializeComponent();
    
    public VerticalTracePropertyWindow(VerticalTracePropertyViewModel viewModel)
        : base(viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);
        
        _viewModel = viewModel;
        DataContext = viewModel;
            
        InitializeComponent();

        // The named controls exist only after InitializeComponent, so the tree and grid are wired
        // up after it.
        if (MainTreeControl != null)
            MainTreeControl.ViewModel = viewModel.TreeViewModel;
        
        if (PropertyGrid != null) PropertyGrid.ParentForm = this; 
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        // When MainTreeControl is null the comparison is false. Execution then continues, and the
        // pattern check below returns because null is not an ItemContainer.
        if (MainTreeControl?.SelectedItems.Length == 0)
            return;

        // Если выбранный объект - элемент с содержимым,
        // то для грида отображаем его содержимое.
        if (MainTreeControl?.SelectedItems[0] is not ItemContainer container)
            return;
            
        IItemContainerOwner owner = container.ContainerOwner;
        // The grid shows the container's owner, not the tree item itself.
        PropertyGrid?.Select(owner);
        
        if (_viewModel == null)
        {
            return;
        }
        _viewModel.SelectedItem = MainTreeControl?.SelectedItems.FirstOrDefault();

        // Only wire trace segments get a grooming tree; any other owner clears it.
        if (owner is IScsWireTraceSegment segment)
            _viewModel.UpdateGrooming(segment);
        else
            _viewModel.ResetGrooming();
    }

    private void OnPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
    {
        if (PropertyGrid?.SelectedItem is not IObjectTypeDescriptor typeDescriptor)
            return;
        if (typeDescriptor.Object == null)
            return;
        
        // The id is captured before the view model regroom. Regrooming builds new grooming item
        // objects, so the selection is restored afterwards by comparing ids, not references.
        IGroomingItemId? lastSelectedObjectId = (GroomingTreeControl?.SelectedItems.FirstOrDefault() as IGroomingItemIdProvider)?.GetGroomingItemId();
        
        _viewModel?.OnPropertyChanged(typeDescriptor.Object);

        GroomingTreeControl?.SelectItem(item =>
            item is IGroomingItemIdProvider groomingItemIdProvider && groomingItemIdProvider.GetGroomingItemId().Equals(lastSelectedObjectId));
    }

    private void OnGroomingTreeSelectionChanged(object sender, EventArgs e)
    {
        if (GroomingTreeControl == null
            || GroomingTreeControl.SelectedItems.Length == 0)
            return;
        
        // Grooming-tree selection replaces whatever the main tree put in the grid.
        PropertyGrid?.Select(GroomingTreeControl.SelectedItems[0]);
    }

    private void OnMainTreeItemsChanged(object sender, System.Windows.RoutedEventArgs e)
    {
        // Whenever the main tree's items change, its root item is selected again.
        MainTreeControl?.SelectItem(_viewModel?.RootItem);
    }
}
