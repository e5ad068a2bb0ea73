using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using Prisarix.Studio.Tree;

using static System.Windows.Input.FocusNavigationDirection;
using static System.Windows.Input.Key;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>One tab of the tree - its search line over its tree.</summary>
public sealed partial class TreeTabView : UserControl
{
    public TreeTabView (TreeTab tab, Object header)
    {
        Guard.ThrowIf.Argument.IsNull(tab);

        InitializeComponent();

        DataContext   = tab;
        Header.Content = header;
    }

    /// <summary>The search switched to - the focus to its field, all of the query selected so typing replaces it.</summary>
    internal void FocusSearch ()
    {
        SearchBox.Focus();
        SearchBox.SelectAll();
    }

    /// <summary>The line is part of the tree's header, not of the rows under it - a click in it must not clear the selection.</summary>
    private void OnSearchFieldClick (Object x, MouseButtonEventArgs e)
    {
        SearchBox.Focus();
        // Marking the event as handled stops the click from reaching the tree under the line.
        e.Handled = true;
    }

    /// <summary>Escape moves the focus from the search line to the tree, so the tree is walked with the arrows.</summary>
    private void OnSearchKeyDown (Object x, KeyEventArgs e)
    {
        if (e.Key == Escape)
            Dispatcher.BeginInvoke(DispatcherPriority.Input, (Action) FocusTree);
    }

    /// <summary>The row the selection sits on - where the arrows have to be read from. If there is none, the first element of the tree.</summary>
    private void FocusTree ()
    {
        var row = PickedRowOf(Tree);

        if (row is not null)
            row.Focus();
        else
            Tree.MoveFocus(new(First));
    }

    /// <returns>This tree's row that is on the selection - looked for in the visual tree, the rows stack up in nested controls.</returns>
    private static TreeViewItem PickedRowOf (DependencyObject element)
    {
        // The search is depth-first and stops at the first selected row it meets. A row inside a
        // collapsed parent may have no visual children, so it is not found.
        for (var index = 0; index < VisualTreeHelper.GetChildrenCount(element); index++)
        {
            var child   = VisualTreeHelper.GetChild(element, index);
            var item    = child as TreeViewItem;
            var picked  = item is { IsSelected: true } ? item : PickedRowOf(child);

            if (picked is not null)
                return picked;
        }

        return null;
    }
}
