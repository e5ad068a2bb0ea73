/*
 * Code-behind for the WPF dialog in which the user picks a hierarchy root from a drop-down tree,
 * checks contours and chooses an insert matrix, while HierarchySelectionViewModel holds the state.
 * The event handlers forward to the view model, and the window also keeps itself inside its
 * monitor's work area as it grows. On accept it builds the HierarchySelection, records its root
 * and matrix as last used in transformation storage, and closes with DialogResult true; otherwise
 * Selection stays null.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Rules;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;
using Prisarix.Studio.WPF.TreeControl.ViewModel;

public sealed partial class HierarchySelectionForm: Window
{
    /// <summary>
    /// Gap, in device-independent units, kept between the window and the top and bottom edges of
    /// the work area.
    /// </summary>
    private const double WorkAreaMargin = 10d;
    private readonly HierarchySelectionViewModel _viewModel;
    private readonly IAreaHierarchyTransformationStorageService _transformationStorage;

    public HierarchySelectionForm(AreaHierarchyModel model, IAreaHierarchyTransformationStorageService transformationStorage)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(transformationStorage, nameof(transformationStorage));

        _transformationStorage = transformationStorage;
        _viewModel = new HierarchySelectionViewModel(model, transformationStorage);
        InitializeComponent();
        RootTree.NodeTextSorter = new Utils.StringNumberComparer();
        ContoursTree.NodeTextSorter = new Utils.StringNumberComparer();
        DataContext = _viewModel;
    }

    /// <summary>
    /// Only loads the XAML; no view model or DataContext is set.
    /// </summary>
    public HierarchySelectionForm()
    {
        InitializeComponent();
    }

    public HierarchySelection? Selection
    {
        get;
        private set;
    }

    private void WindowLoaded(object sender, RoutedEventArgs e)
        => FitIntoWorkArea(ActualHeight);
    /// <summary>
    /// Refits only after loading, only while the window sizes to its content height, and only when
    /// it grows, because a shrinking window cannot push past the bottom edge.
    /// </summary>
    private void WindowSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (IsLoaded && SizeToContent == SizeToContent.Height && e.NewSize.Height > e.PreviousSize.Height)
            FitIntoWorkArea(e.NewSize.Height);
    }
    /// <summary>
    /// Caps MaxHeight at the work area height minus both margins, then moves Top up so the bottom
    /// stays one margin above the work area, but never above its top plus one margin. For a work
    /// area from 0 to 1040, Top 600 and height 700: MaxHeight is 1020, the limit is 1040 − 10 − 700
    /// = 330, so Top becomes max(min(600, 330), 10) = 330.
    /// </summary>
    private void FitIntoWorkArea(double windowHeight)
    {
        var workArea = GetMonitorWorkArea();
        MaxHeight = workArea.Height - WorkAreaMargin * 2;
        double visualHeight = Math.Min(windowHeight, MaxHeight);
        double bottom = workArea.Bottom - WorkAreaMargin - visualHeight;
        Top = Math.Max(Math.Min(Top, bottom), workArea.Top + WorkAreaMargin);
    }

    /// <summary>
    /// Screen.WorkingArea is in device pixels; TransformFromDevice converts it to WPF units, and
    /// without a presentation source the identity matrix leaves it in pixels.
    /// </summary>
    private Rect GetMonitorWorkArea()
    {
        var screen = System.Windows.Forms.Screen.FromHandle(new System.Windows.Interop.WindowInteropHelper(this).Handle).WorkingArea;
        var source = System.Windows.PresentationSource.FromVisual(this);
        var matrix = source?.CompositionTarget?.TransformFromDevice ?? System.Windows.Media.Matrix.Identity;
        return new Rect(
            matrix.Transform(new Point(screen.Left, screen.Top)),
            matrix.Transform(new Point(screen.Right, screen.Bottom)));
    }

    /// <summary>
    /// A click anywhere outside both the root button and the drop-down content closes an open
    /// drop-down.
    /// </summary>
    private void WindowMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (_viewModel.IsRootDropDownOpen && !RootButton.IsMouseOver && !RootDropDown.Child.IsMouseOver)
            _viewModel.IsRootDropDownOpen = false;
    }

    private void CloseRootDropDown(object? sender, EventArgs e)
        => _viewModel.IsRootDropDownOpen = false;

    /// <summary>
    /// Walks up the visual tree from the clicked element. A ToggleButton, such as an expander
    /// arrow, ends the walk without selecting, so expanding a node does not pick it; the first
    /// TreeViewItem whose header wraps a node item becomes the root.
    /// </summary>
    private void RootMouseLeftButtonUp(object? sender, MouseButtonEventArgs e)
    {
        for (var source = e.OriginalSource as DependencyObject; source is not null; source = VisualTreeHelper.GetParent(source))
        {
            if (source is ToggleButton)
                return;
            if (source is TreeViewItem { Header: ItemViewModel { Item: HierarchyNodeSelectionItem node } })
            {
                _viewModel.SelectRoot(node);
                e.Handled = true;
                return;
            }
        }
    }

    /// <summary>
    /// Exactly one selected node item is confirmed as the root; no selection or several selections
    /// just close the drop-down.
    /// </summary>
    private void ConfirmSelectedRoot()
    {
        Guard.ThrowIf.Variable.IsNull(RootTree, nameof(RootTree));
        var selectedItems = RootTree.SelectedItems;
        if (selectedItems is [HierarchyNodeSelectionItem node])
            _viewModel.SelectRoot(node);
        else
            _viewModel.IsRootDropDownOpen = false;
    }

    private void RootDoubleClicked(object? sender, EventArgs e)
        => ConfirmSelectedRoot();

    /// <summary>
    /// Works only while the drop-down is open: Escape closes it and returns focus to the root
    /// button, and Enter confirms the selected node.
    /// </summary>
    private void RootKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape && _viewModel.IsRootDropDownOpen)
        {
            _viewModel.IsRootDropDownOpen = false;
            RootButton.Focus();
            e.Handled = true;
        }
        else if (e.Key == Key.Enter && _viewModel.IsRootDropDownOpen)
        {
            ConfirmSelectedRoot();
            e.Handled = true;
        }
    }

    /// <summary>
    /// Moves focus to the first element of the tree so arrow keys and Enter work as soon as the
    /// drop-down opens.
    /// </summary>
    private void RootDropDownOpened(object? sender, EventArgs e)
    {
        Guard.ThrowIf.Variable.IsNull(RootTree, nameof(RootTree));
        RootTree.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
    }

    private void ContoursChecked(object? sender, EventArgs e)
        => _viewModel.UpdateSelection();

    private void SelectMatrix(object sender, RoutedEventArgs e)
        => _viewModel.SelectMatrix();

    private void AcceptSelection(object sender, RoutedEventArgs e)
    {
        Selection = _viewModel.CreateSelection();
        // The root and matrix are stored before DialogResult is set, and setting DialogResult is
        // what closes the window.
        _transformationStorage.SetLastUsed(Selection.Root, Selection.TransformMatrix);
        DialogResult = true;
    }
}
