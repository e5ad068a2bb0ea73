/*
 * Splits the view into an object tree on the left and a property grid on the right; choosing an
 * item in the tree shows its properties in the grid. SetRoot adds a root and expands it. SetFilter
 * and SelectObject are internal hooks that TreePropertyPageForm calls. The grid is handed the
 * hosting form whenever the control's parent changes.
 */
using Prisarix.Acad;
using Prisarix.CAE.GUI.TreeAcadObject;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Prisarix.CAE
{
    public partial class TreePropertyPage : UserControl
    {
        /// <summary>
        /// Initialize <see cref="TreePropertyPage"/>. 
        /// </summary>
        public TreePropertyPage()
        {
            InitializeComponent();
            _explorerTree.ShowItemImage = true;
        }

        /// <summary>
        /// Set root object
        /// </summary>
        public void SetRoot(IAcadObject item)
        {
            _explorerTree.AddRoot(item);
            _explorerTree.ExpandAll();
        }

        /// <summary>
        /// Called when control parent changed.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Re-read on each parent change so the grid follows the form that currently hosts the
            // control. Before the control is placed on a form, ParentForm can be null.
            PropertyGrid.PropertyGrid.ParentForm = ParentForm;
        }

        /// <summary>
        /// PropertyGrid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PropertyGridControl PropertyGrid { get; private set; }

        private void _explorerTree_SelectedItemChanged(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if a non-null selected item is not an
            // IAcadObject.
            var projObj = (IAcadObject)_explorerTree.SelectedItem;
            if (projObj == null)
            {
                // When nothing is selected, the grid is given the null selection as well.
                PropertyGrid.SelectObject(_explorerTree.SelectedItem);
                return;
            }
            PropertyGrid.SelectObject(projObj);
        }

        /// <summary>
        /// Same cast as the selection handler. It is null when nothing is selected, and it throws
        /// for a non-IAcadObject item.
        /// </summary>
        public IAcadObject TreeSelectedItem => (IAcadObject)_explorerTree.SelectedItem;

        /// <summary>
        /// Tree items for which the predicate returns false are filtered by the tree control.
        /// </summary>
        internal void SetFilter(Predicate<IItem> filter)
        {
            _explorerTree.Filter = filter;
        }

        internal void SelectObject(IAcadObject item)
        {
            _explorerTree.SelectedItem = item;
        }
    }
}
