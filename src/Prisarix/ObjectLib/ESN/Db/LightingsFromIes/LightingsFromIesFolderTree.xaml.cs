/*
 * Dialog that shows the IES folder tree before import, with a property grid for the selected
 * folder. The import button sets DialogResult to true, which closes the window and makes
 * ShowDialog report success to the importer. Closing by any route saves every folder's settings
 * recursively.
 */
using Microsoft.Win32;
using Prisarix.ObjectLib.ESN.Db.LightingsFromIes;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.Windows;

namespace Prisarix.ObjectLib.ESN.Db.LightingsFromIes
{
    /// <summary>
    /// Interaction logic for LightingsFromIesFolderTree.xaml
    /// </summary>
    public partial class LightingsFromIesFolderTree : Window
    {
        /// <summary>
        /// Throws at once if the named XAML element is missing, instead of failing later on a null.
        /// </summary>
        private Prisarix.Studio.WPF.TreeControl.TreeControl TreeControl
        {
            get { return _treeControl ?? throw new NullReferenceException(); }
        }

        private Prisarix.Studio.WPF.PropertyGrid.PropertyGridView PropertyGrid
        {
            get { return _propertyGrid ?? throw new NullReferenceException(); }
        }

        public LightingsFromIesFolderTree()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces any earlier tree with the given root and expands every level.
        /// </summary>
        public void SetData(LightingsFromIesFolderItem rootFolder)
        {
            TreeControl.ClearTree();
            TreeControl.AddRoot(rootFolder);
            TreeControl.ExpandAll();
        }

        private void _importBtn_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Only the first selected item is shown; an empty selection clears the grid.
        /// </summary>
        private void _treeControl_SelectionChanged(object sender, EventArgs e)
        {
            if (TreeControl.SelectedItems.Length == 0)
            {
                PropertyGrid.Select(null);
                return;
            }

            PropertyGrid.Select(TreeControl.SelectedItems[0]);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (IItem item in TreeControl.RootList)
            {
                SaveFolderItem(item as LightingsFromIesFolderItem);
            }
        }

        /// <summary>
        /// Items that are not folder items, including nulls, are skipped.
        /// </summary>
        private void SaveFolderItem(LightingsFromIesFolderItem folder)
        {
            if (folder == null)
                return;

            folder.Save();

            foreach (IItem child in folder.Children)
            {
                SaveFolderItem(child as LightingsFromIesFolderItem);
            }
        }
    }
}
