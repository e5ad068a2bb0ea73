/*
 * Code-behind for the import dialog. It binds the view model, shows the current floor's tree in
 * TreeControl, and rebuilds the tree whenever the floor selection changes. The OK and Cancel
 * buttons set DialogResult to true or false and close the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.Ui
{
    /// <summary>
    ///     Interaction logic for RoomImportWindow.xaml
    /// </summary>
    public sealed partial class RoomImportWindow : Window
    {
        private readonly RoomImportViewModel _viewModel;

        /// <summary>
        /// Uses an empty view model and sets no DataContext, so the window shows no floors.
        /// </summary>
        public RoomImportWindow()
        {
            _viewModel = new RoomImportViewModel(new List<Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces.IBuildingView>(), string.Empty, string.Empty);

            InitializeComponent();
        }

        public RoomImportWindow(RoomImportViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;

            InitializeComponent();

            // Runs after InitializeComponent so that TreeControl exists when the first tree is
            // drawn.
            UpdateTree();
        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateTree();
        }

        private void UpdateTree()
        {
            // Does nothing while TreeControl is not yet set.
            if (TreeControl == null)
            {
                return;
            }

            // The tree is cleared first, so a selection with no storey leaves it empty rather than
            // still showing the previous floor.
            TreeControl.ClearTree();
            ImportStoreyItem floorItem = _viewModel.CurrentStorey;
            if (floorItem == null)
            {
                return;
            }

            TreeControl.AddRoot(floorItem);
            TreeControl.ExpandAll();
        }

        private void OkButton_OnClick(object sender, RoutedEventArgs e)
        {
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
