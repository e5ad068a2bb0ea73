/*
 * Dialog that shows a configuration tree and lets the user reorder list items among their
 * siblings. SetData adds the root and expands everything. Selecting a list item enables the up and
 * down buttons, which move it one place within its parent's children and reselect it. A move at
 * either end, or for an item without a parent, does nothing.
 */
using System;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using TreeControl = Studio.Kit.FormsToWpf.FormsToWpfTreeControl;

namespace Prisarix.CAE.Report.UgoList
{
    internal sealed partial class UgoListSettingsForm: System.Windows.Forms.Form
    {
        public UgoListSettingsForm()
        {
            InitializeComponent();
        }

        private void _closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void SetData(UgoListItemRoot configRoot)
        {
            _treeControl.AddRoot(configRoot);
            _treeControl.ExpandAll();
        }

        private void _downBtn_Click(object sender, EventArgs e)
        {
            var selectedItem = _treeControl.SelectedItem as UgoListItem;

            if (selectedItem == null)
                return;

            // Example: with three children and the item at index 1, it is removed and reinserted
            // at 2; at index 2 nothing moves.
            int index = GetIndexOf(selectedItem);

            IItemComposite parent = selectedItem.Parent;
            if (parent == null)
                return;

            // Also stops on -1, which GetIndexOf returns when the item is not among its parent's
            // children.
            if (index >= parent.Children.Count - 1 || index < 0)
                return;

            // Removing first shifts later siblings left by one, so inserting at index + 1 places
            // the item just after its former next sibling.
            parent.Children.Remove(selectedItem);
            parent.Children.Insert(index + 1, selectedItem);
            _treeControl.SelectedItem = selectedItem;
        }

        private void _upBtn_Click(object sender, EventArgs e)
        {
            var selectedItem = _treeControl.SelectedItem as UgoListItem;

            if (selectedItem == null)
                return;

            int index = GetIndexOf(selectedItem);

            // Catches both the first position and -1 (no parent or not found) before the parent is
            // touched.
            if (index <= 0)
                return;

            IItemComposite parent = selectedItem.Parent;
            if (parent == null)
                return;

            parent.Children.Remove(selectedItem);
            parent.Children.Insert(index - 1, selectedItem);
            // Restores the selection on the moved item after the collection change.
            _treeControl.SelectedItem = selectedItem;
        }

        /// <summary>
        /// Finds the item's position among its parent's children by reference comparison of IItem
        /// values; returns -1 without a parent or when absent.
        /// </summary>
        private int GetIndexOf(IItem selectedItem)
        {
            int i = 0;
            if (selectedItem.Parent == null)
                return -1;

            foreach (IItem child in selectedItem.Parent.Children)
            {
                if (child == selectedItem)
                    return i;

                i++;
            }

            return -1;
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Both buttons are cleared first, so selecting anything else, or nothing, leaves them
            // off. They stay enabled at the first or last position, where the click handlers then
            // do nothing.
            _downBtn.Enabled = false;
            _upBtn.Enabled = false;

            if (_treeControl.SelectedItem is UgoListItem)
            {
                _downBtn.Enabled = true;
                _upBtn.Enabled = true;
            }
        }
    }
}
