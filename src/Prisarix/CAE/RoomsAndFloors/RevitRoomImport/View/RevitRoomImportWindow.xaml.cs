/*
 * Code-behind for the Revit room import dialog: it shows the view model's current storey as the
 * only root of a tree control, rebuilds that tree whenever the floor selector changes, and closes
 * with a true or false dialog result.
 */
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport.View
{
    public sealed partial class RevitRoomImportWindow
    {
        private readonly RevitRoomImportViewModel _viewModel;

        public RevitRoomImportWindow()
        {
            // Parameterless constructor for the XAML designer: no data context is set and the tree
            // is never filled.
            _viewModel = new RevitRoomImportViewModel(new List<IBuildingView>(), string.Empty, string.Empty);
            InitializeComponent();
        }

        public RevitRoomImportWindow(RevitRoomImportViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
            // Called after InitializeComponent, since before it the named TreeControl element does
            // not exist.
            UpdateTree();
        }


        #region Event handlers

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateTree();
        }

        #endregion

        private void UpdateTree()
        {
            // While the tree control has not been created yet, the call returns without doing
            // anything.
            if (TreeControl is null)
            {
                return;
            }

            // Clearing first leaves the current storey as the only root of the tree.
            TreeControl.ClearTree();
            TreeControl.AddRoot(_viewModel.CurrentStorey);
            TreeControl.ExpandAll();
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns true to the caller here, and false from Cancel.
            DialogResult = true;
            Close();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
