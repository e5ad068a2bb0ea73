/*
 * A dialog with OK and Cancel buttons around a TreePropertyPage. SetRoot shows an object's tree
 * with that root preselected, and SelectedItem reads back whatever is selected in the tree at the
 * time it is read.
 */
using Prisarix.Acad;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System;
using System.Windows.Forms;

namespace Prisarix.CAE
{
    public partial class TreePropertyPageForm : Form
    {
        /// <summary>
        /// Selected item
        /// </summary>
        public IAcadObject SelectedItem => _tree.TreeSelectedItem;

        /// <summary>
        /// Initialize <see cref="TreePropertyPageForm"/>.
        /// </summary>
        public TreePropertyPageForm()
        {
            InitializeComponent();
        }

        public void SetRoot(IAcadObject itemContainer)
        {
            // The root is added and expanded first, then selected, so it is already in the tree
            // when it is selected.
            _tree.SetRoot(itemContainer);
            _tree.SelectObject(itemContainer);
        }

        /// <summary>
        /// Задает фильтер
        /// </summary>
        public void SetFilter(Predicate<IItem> filter)
        {
            // Forwards the predicate to the page's tree.
            _tree.SetFilter(filter);
        }
    }
}
