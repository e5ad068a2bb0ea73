/*
 * A window that shows net inputs as a tree, with a property grid for the selected item. Selecting
 * a device item shows its device in the grid, and editing a value there asks the selected input to
 * regroup the selected tree item. The buttons set flags on the view model and then close or hide
 * the window. Recalc closes with Recalc set, and ShowNet hides with ShowNetWindow and ShowAgain
 * set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Prisarix.Studio.Tree;

namespace Prisarix.Piping.Common.SelectEquipment
{
	/// <summary>
	///     Логика взаимодействия для SelectEquipmentForm.xaml
	/// </summary>
	public partial class SelectEquipmentForm : System.Windows.Window, INotifyPropertyChanged
    {
        private Prisarix.Piping.Common.SelectEquipment.SelectEquipmentViewModel _selectEquipmentViewModel;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Both accessors throw NullReferenceException if the named control field is null.
		/// </summary>
		private Prisarix.Studio.WPF.TreeControl.TreeControl TreeControl => _treeControl ?? throw new NullReferenceException();

        private Prisarix.Studio.WPF.PropertyGrid.PropertyGridView PropertyGrid => _propertyGrid ?? throw new NullReferenceException();

		/// <summary>
		/// Uses an empty view model and attaches none of the tree or grid handlers.
		/// </summary>
		public SelectEquipmentForm()
		{
			InitializeComponent();
			SelectEquipmentViewModel = new SelectEquipmentViewModel(new List<CalcDeviceCollector>(), default);
		}

		public SelectEquipmentForm(SelectEquipmentViewModel equipmentViewModel)
		{
			InitializeComponent();
			// The first root is selected whenever the tree items change, and the filter keeps
			// group items from expanding.
			TreeControl.ItemsChanged += (sender, e) => SelectFirstRoot();
			TreeControl.SortTable = new Studio.Forms.SortTableItem();
			TreeControl.ExpandFilter = item => item is not TbDeviceGroupItemBase;
			PropertyGrid.PropertyValueChanged += (_, _) => RegroupTree();
			SelectEquipmentViewModel = equipmentViewModel;
		}

		public SelectEquipmentViewModel SelectEquipmentViewModel
		{
			get => _selectEquipmentViewModel;
			set
			{
				_selectEquipmentViewModel = value;
				OnPropertyChanged(nameof(SelectEquipmentViewModel));
			}
		}

		private void RegroupTree()
		{
			// Nothing happens when no input is selected; only the first selected tree item is
			// regrouped.
			SelectEquipmentViewModel.SelectedInput?.RegroupItem(TreeControl.SelectedItems.FirstOrDefault());
		}

		private void SelectFirstRoot()
		{
			var firstRoot = TreeControl.RootList;
			if (firstRoot != null && firstRoot.Count > 0)
			{
				TreeControl.SelectItem(TreeControl.RootList[0]);
			}
		}

		private void TreeControl_OnSelectionChanged(object sender, EventArgs e)
		{
			// For a device item, the grid shows the underlying device rather than the tree item.
			if (TreeControl.SelectedItems.FirstOrDefault() is TbDeviceItem deviceItem)
			{
				PropertyGrid.Select(deviceItem.Device);
				return;
			}

			PropertyGrid.Select(TreeControl.SelectedItems.FirstOrDefault());
		}

		private void CloseOnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void RecalcOnClick(object sender, RoutedEventArgs e)
		{
			SelectEquipmentViewModel.Recalc = true;
			Close();
		}

		private void ShowNetOnClick(object sender, RoutedEventArgs e)
		{
			SelectEquipmentViewModel.ShowNetWindow = true;
			SelectEquipmentViewModel.ShowAgain = true;
			Hide();
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Each new view model gets a HideWindow handler that hides this window.
			if (e.NewValue is not SelectEquipmentViewModel viewModel)
			{
				return;
			}

			viewModel.HideWindow += (_, _) => Hide();
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
