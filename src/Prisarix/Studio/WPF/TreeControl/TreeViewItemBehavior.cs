/*
 * Defines an attached boolean property that makes a TreeViewItem bring itself into view when it
 * becomes selected. The change callback attaches the Selected handler when the value turns true
 * and detaches it when the value turns false. WPF calls the callback only on an actual change, so
 * setting the same value twice adds no second handler.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.Common.Extensions;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf;

namespace Prisarix.Studio.WPF.TreeControl;

public static class TreeViewItemBehavior
{
	public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty = DependencyProperty.RegisterAttached(
		"IsBroughtIntoViewWhenSelected", typeof(bool), typeof(TreeViewItemBehavior), new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

	public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
	{
		object value = treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
		Guard.ThrowIf.Variable.IsNull(value, nameof(value));
		return (bool)value;
	}

	public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
	{
		treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
	}

	static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
	{
		// Targets that are not TreeViewItems, and values that are not booleans, are ignored
		// without error.
		if (!(depObj is TreeViewItem item)) return;
		if (!(e.NewValue is bool)) return;

		if ((bool)e.NewValue)
			item.Selected += OnTreeViewItemSelected;
		else
			item.Selected -= OnTreeViewItemSelected;
	}

	static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
	{
		// Only react to the Selected event raised by the TreeViewItem
		// whose IsSelected property was modified.  Ignore all ancestors
		// who are merely reporting that a descendant's Selected fired.
		if (!Equals(sender, e.OriginalSource)) return;

		(e.OriginalSource as TreeViewItem)?.BringIntoView();
	}
}
