/*
 * Hosts the tree control and a toolbar view model and keeps their selections in step. The tree's
 * selection is pushed into the view model, which rebuilds its buttons. The view model's
 * SelectionChanged and SelectionCleared events make the tree select an object's node or its first
 * root. Settings are passed on to the tree, and most setters do nothing while the tree is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Studio.WPF.TreeControl;
using Prisarix.CAE;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.GUI.TreeWithToolBar
{
    public sealed partial class TreeWithToolBar : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty SingleRootProperty = DependencyProperty.Register("SingleRoot",
            typeof(IItem), typeof(TreeWithToolBar));

        #endregion Dependency Properties

        private TreeWithToolBarViewModel _viewModel;

        public TreeWithToolBar()
        {
            InitializeComponent();

            // Starts with a view model that has no filter; the tree exists after
            // InitializeComponent, so the filter reaches it.
            _viewModel = new TreeWithToolBarViewModel();
            SubscribeOnViewModel(_viewModel);
        }

        #region Public properties

        public TreeWithToolBarViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                // The new view model's filter replaces the tree's, and its events now drive the
                // tree's selection.
                SubscribeOnViewModel(_viewModel);
            }
        }

        private void SubscribeOnViewModel(TreeWithToolBarViewModel viewModel)
        {
            if (TreeControl != null)
            {
                // The filter is copied once; the view model exposes it read-only, so it can't
                // change later.
                TreeControl.Filter = viewModel.Filter;
            }

            viewModel.SelectionChanged += (_, args) =>
                TreeControl?.SelectItem(item => item is ItemContainer ic && ic.ContainerOwner.Equals(args.ArgObject));
            viewModel.SelectionCleared += OnViewModelSelectionCleared;
        }

        /// <summary>
        /// Режим выделения tree-элемента.
        /// </summary>
        public Studio.Forms.SelectionModeEnum SelectionMode
        {
            get => TreeControl.SelectionMode;
            set => TreeControl.SelectionMode = value;
        }

        /// <summary>
        /// Отображает либо скрывает изображения для каждого tree-элемента.
        /// </summary>
        public bool ShowItemImage
        {
            set
            {
                if (TreeControl != null)
                {
                    TreeControl.ShowItemImage = value;
                }
            }
        }

        /// <summary>
        /// Упорядочивание элементов - по возрастанию или по убыванию.
        /// </summary>
        public SortOrder Sorting
        {
            set
            {
                if (TreeControl != null)
                {
                    TreeControl.Sorting = value;
                }
            }
        }

        /// <summary>
        /// Компаратор для сортировки элементов.
        /// </summary>
        public IComparer<IItem> ItemSorter
        {
            set
            {
                if (TreeControl != null)
                {
                    TreeControl.ItemSorter = value;
                }
            }
        }

        /// <summary>
        /// Возвращает либо устанавливает корневой элемент дерева.
        /// </summary>
        public IItem SingleRoot
        {
            get => (IItem)GetValue(SingleRootProperty);
            set
            {
                // A null value is ignored, so the root can't be cleared through this property and
                // the former root stays.
                if (value != null)
                {
                    SetValue(SingleRootProperty, value);
                }
            }
        }

        /// <summary>
        /// Empty rather than null when no tree exists.
        /// </summary>
        public IItem[] SelectedItems => TreeControl?.SelectedItems ?? Array.Empty<IItem>();

        public void SelectItem(IItem item)
            => TreeControl?.SelectItem(item);

        #endregion Public properties

        public event EventHandler<EventArgs> SelectionChanged;

        private void OnTreeControlSelectionChanged(object obj, EventArgs eventArgs)
        {
            // The view model is updated before listeners hear of the change, so they see its new
            // selection; only the first selected item is passed on.
            ViewModel.SelectedItem = TreeControl?.SelectedItems.FirstOrDefault();
            SelectionChanged?.Invoke(obj, eventArgs);
        }

        public event EventHandler<RoutedEventArgs> ItemsChanged;

        private void OnTreeControlItemsChanged(object obj, RoutedEventArgs eventArgs)
            => ItemsChanged?.Invoke(obj, eventArgs);

        private void OnViewModelSelectionCleared(object sender, EventArgs e)
        {
            // Raised after an erase leaves the selected object dead; selecting the first root
            // keeps a live node selected.
            TreeControl?.SelectItem(TreeControl.RootList.FirstOrDefault());
        }
    }
}
