/*
 * Cable-grooming dialog. SetGroomingSettings shows a settings object in the property grid.
 * SetSegments runs grooming on the root, rebuilds the segment tree from it and expands only root
 * items. Selecting a segment grooms that segment and shows the result in the cable tree. Choosing
 * anything that is not a segment leaves the cable tree empty.
 */
using System;
using System.Windows.Forms;
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;
using Prisarix.Platform;
using Prisarix.Studio.Localization;

namespace Prisarix.SCS.CableGrooming
{
    internal sealed partial class ScsGroomingForm : Form
    {
        public ScsGroomingForm()
        {
            InitializeComponent();
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void SetGroomingSettings(object obj)
        {
            _propertyGridControl.SelectObject(obj);
        }

        internal void SetSegments(GroomingRootItem root)
        {
            // Grooming runs before the tree is filled, so the tree shows groomed data.
            root.DoGrooming();

            // Cleared first so a second call replaces the earlier root instead of adding another.
            _segmentsTreeControl.ClearTree();
            _segmentsTreeControl.ExpandFilter = TreeExpandFilter;
            _segmentsTreeControl.AddRoot(root);
            _segmentsTreeControl.ExpandAll();
        }

        private bool TreeExpandFilter(Studio.Tree.IItem item)
        {
            // True only for the root item; segments and other items give false.
            if (item is GroomingRootItem)
                return true;

            return false;
        }

        private void _segmentsTreeControl_SelectedItemChanged(object sender,
            EventArgs e)
        {
            // Cleared before the new lookup, so no cables from the previous segment stay shown.
            _cableTreeControl.ClearTree();

            // A null selection, or one that is not a segment, yields null through the as cast, and
            // DoGrooming is skipped.
            GroomingItem c = (_segmentsTreeControl.SelectedItem as GroomingSegmentItem)
                ?.DoGrooming();

            if (c != null)
            {
                _cableTreeControl.AddRoot(c);
                _cableTreeControl.ExpandAll();
            }
        }
    }
}
