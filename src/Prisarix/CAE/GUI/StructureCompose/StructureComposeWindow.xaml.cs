/*
 * Wires a structure view model to the Tree control and the PropertyGrid. Tree selection updates
 * the grid and ViewModel.SelectedItem, and property edits are passed to the view model for saving.
 * Closing the window saves and redraws the root object. The parameterless constructor leaves
 * ViewModel null and skips this wiring, and the handlers guard against that with null checks.
 */
namespace Prisarix.CAE.GUI.StructureCompose
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Acad.Objects;
    using Objects.Sets;
    using Studio.Forms;
    using Studio.Tree;
    using Studio.WPF.TreeControl;

    /// <summary>
    /// Логика взаимодействия для StructureComposeWindow.xaml
    /// </summary>
    public sealed partial class StructureComposeWindow : StructureComposeBaseWindow
    {
        public StructureComposeWindow()
            : base(null)
        {
            InitializeComponent();
        }

        public StructureComposeWindow(IStructureComposeViewModel viewModel)
            : base(viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));
            // DataContext is set before InitializeComponent so that XAML bindings see the view
            // model from the start.
            DataContext = viewModel;
            InitializeComponent();

            Closed += OnClose;
            if (Tree != null)
            {
                Tree.ViewModel = viewModel.TreeViewModel;
                Tree.ShowItemImage = true;
                Tree.Sorting = SortOrder.Custom;
                // A custom sort order is needed for the StructureSorter to be used.
                Tree.ItemSorter = new StructureSorter();
            }
            if (PropertyGrid != null)
            {
                PropertyGrid.ParentForm = this;
            }
        }

        private void OnClose(object sender, EventArgs e)
        {
            ViewModel?.UpdateAndSaveRootObject();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Only the first selected item is used. Nothing happens when the selection is empty or
            // is not an ItemContainer.
            if (Tree == null || Tree.SelectedItems.Length == 0 || !(Tree.SelectedItems[0] is ItemContainer itemContainer))
                return;

            var owner = itemContainer.ContainerOwner;

            // The grid shows the domain object behind the tree item, not the item itself.
            PropertyGrid?.Select(owner);
            if (ViewModel != null)
                ViewModel.SelectedItem = Tree?.SelectedItems.FirstOrDefault();
        }

        private void OnPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            ViewModel?.OnSelectedObjectPropertyChanged();
        }

        private void OnTreeItemsChanged(object sender, RoutedEventArgs e)
        {
            if (Tree == null)
                return;

            // Whenever the tree's items change, the selection is reset to the root item.
            Tree.SelectItem(ViewModel?.RootItem);
        }

        /// <summary>
        /// Reports an item owned by an AcadUtilitySet as greater than whatever it is compared with,
        /// and every other pair as equal.
        /// </summary>
        private sealed class StructureSorter : IComparer<IItem>
        {
            public int Compare(IItem x, IItem y)
            {
                if (x is ItemContainer itemContainer &&
                    itemContainer.ContainerOwner is AcadUtilitySet)
                    return 1;
                return 0;
            }
        }
    }
}
