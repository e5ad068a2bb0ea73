/*
 * An attached property that, when set to true on an element, selects and focuses the nearest
 * TreeViewItem at or above it on a left mouse press. The press is caught in the tunneling preview
 * phase, before the element handles it. The event is not marked handled, so the click still
 * reaches the element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Prisarix.CAE.Evos.Ui.TreeLog.Views;

public static class TreeViewSelectionBehavior
{
    public static readonly DependencyProperty SelectItemOnClickProperty =
        DependencyProperty.RegisterAttached(
            "SelectItemOnClick",
            typeof(bool),
            typeof(TreeViewSelectionBehavior),
            new PropertyMetadata(false, OnSelectItemOnClickChanged));

    public static bool GetSelectItemOnClick(DependencyObject obj) =>
        (bool)(obj.GetValue(SelectItemOnClickProperty) ?? false);

    public static void SetSelectItemOnClick(DependencyObject obj, bool value) =>
        obj.SetValue(SelectItemOnClickProperty, value);

    private static void OnSelectItemOnClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UIElement element)
        {
            // Removing first keeps at most one subscription; without it, setting true twice would
            // attach the handler twice.
            element.PreviewMouseLeftButtonDown -= Element_PreviewMouseLeftButtonDown;

            // A null new value counts as false.
            if ((bool)(e.NewValue ?? false))
                element.PreviewMouseLeftButtonDown += Element_PreviewMouseLeftButtonDown;
            else
                element.PreviewMouseLeftButtonDown -= Element_PreviewMouseLeftButtonDown;
        }
    }

    private static void Element_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (sender is DependencyObject d)
        {
            var parent = GetParentTreeViewItem(d);
            if (parent != null)
            {
                parent.IsSelected = true;
                parent.Focus();
            }
        }
    }

    /// <summary>
    /// Walks up the visual tree starting from the element itself, so a TreeViewItem carrying the
    /// property selects itself. Returns null when no ancestor is a TreeViewItem.
    /// </summary>
    private static TreeViewItem? GetParentTreeViewItem(DependencyObject child)
    {
        DependencyObject? current = child;

        while (current != null)
        {
            if (current is TreeViewItem tvi)
                return tvi;

            current = VisualTreeHelper.GetParent(current);
        }

        return null;
    }
}
