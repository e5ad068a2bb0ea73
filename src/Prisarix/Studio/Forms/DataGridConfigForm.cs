/*
 * Lets the user edit a data grid's report configurations and their column lists. Initialize builds
 * the add-column menu from the grid's column descriptions and fills the config combo box, whose
 * selection loads a config into the explorer tree for editing. All handlers share rootItem and
 * currentConfig, and the combo box item at index i must stay the child of rootItem at index i.
 * Edits change the config objects directly, since the OK handler does nothing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Platform;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.FormExtension;
using Prisarix.Reflection;
using static Prisarix.Studio.DataGridReport;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Kit.Localization;

namespace Prisarix.Studio.Forms
{
    using Report = Prisarix.Studio.DataGridReport.Report;
    using ReportConfig = Prisarix.Studio.DataGridReport.ReportConfig;
    using ReportConfigColumn = Prisarix.Studio.DataGridReport.ReportConfigColumn;

	public partial class DataGridConfigForm : Form
	{
		private DataGridObjects _dataGrid;
		public ItemComposite rootItem;
		public ReportConfig currentConfig;
		/// <summary>
		/// Holds one template column per ColumnInfo. Menu entries keep these templates in their
		/// Tag, and they are never added to a config themselves.
		/// </summary>
		public ItemList<ReportConfigColumn> columns = new ItemList<ReportConfigColumn>();

		public DataGridConfigForm()
		{
			InitializeComponent();

			// Moves the column tool strip, which the designer placed on the form, into the tree's
			// own toolbar panel so it sits above the tree.
			explorer.ExplorerTree.ToolBar.TopToolStripPanel.Controls.Add(toolStripManageColumns);
		}

		public void Initialize(DataGridObjects dataGrid)
		{
			_dataGrid = dataGrid;
			rootItem = _dataGrid.ReportData.RootItem;
			currentConfig = _dataGrid.ReportData.CurrentConfig;
			columns = new ItemList<ReportConfigColumn>();

			foreach (ColumnInfo columnInfo in _dataGrid.ReportData.ColumnInfoList)
			{
				ReportConfigColumn column = new ReportConfigColumn(columnInfo);

				columns.Add(column);
			}

			foreach (ReportConfigColumn reportConfigColumn in columns)
			{
				ToolStripButton button = new ToolStripButton();
				button.Name = reportConfigColumn.Name;
				button.Text = reportConfigColumn.Text;
				button.ToolTipText = reportConfigColumn.Description;
				button.Tag = reportConfigColumn;
				button.Click += button_Click;
				this.toolStripDropDownButtonAdd.DropDownItems.Add(button);
			}

			ToolStripButton addButton = new ToolStripButton();
			// The chained assignment gives the empty-column entry the same localized string as
			// both Name and Text.
			addButton.Name = addButton.Text = StudioKitLocalizationDictionary.ПустаяКолонка.GetLocalizedString();
			addButton.ToolTipText = StudioKitLocalizationDictionary.ПустаяКолонка.GetLocalizedString();
			// A column built without a ColumnInfo serves as the template for the empty column.
			ReportConfigColumn nullColumn = new ReportConfigColumn();
			addButton.Tag = nullColumn;
			addButton.Click += button_Click;
			this.toolStripDropDownButtonAdd.DropDownItems.Add(addButton);

			UpdateConfigSelector();
		}

		/// <summary>
		/// Fills the combo box in child order so that an index maps straight back to
		/// rootItem.Children. Setting SelectedIndex raises SelectedIndexChanged, which loads the
		/// tree. If currentConfig is not a child, nothing is selected.
		/// </summary>
		private void UpdateConfigSelector()
		{
			toolStripComboBoxConfig.Items.Clear();
			foreach(IItem item in rootItem.Children)
			{
				int index = toolStripComboBoxConfig.Items.Add(item.Text);
				
				if (item == currentConfig)
				{
					toolStripComboBoxConfig.SelectedIndex = index;
				}
			}
		}

		/// <summary>
		/// Adds a copy of the clicked entry's template, so the same column can be added any number
		/// of times without two entries sharing one instance.
		/// </summary>
		private void button_Click(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			ReportConfigColumn column = item.Tag as ReportConfigColumn;
			currentConfig.Children.Add(new ReportConfigColumn(column));
		}

		private void toolStripComboBoxConfig_SelectedIndexChanged(object sender, EventArgs e)
		{
			currentConfig = rootItem.Children[toolStripComboBoxConfig.SelectedIndex] as ReportConfig;
			explorer.ExplorerTree.ClearTree();
			explorer.ExplorerTree.AddRoot(currentConfig);
			explorer.ExplorerTree.ExpandAll();
			explorer.ExplorerTree.SelectedItem = currentConfig;
			// A read-only config locks column editing and its own removal, but it can still be
			// copied.
			if (currentConfig.ReadOnly)
			{
				toolStripManageColumns.Enabled = false;
				toolStripButtonRemoveCurrent.Enabled = false;
			}
			else
			{
				toolStripManageColumns.Enabled = true;
				toolStripButtonRemoveCurrent.Enabled = true;
			}
		}

		private void buttons_OK(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Asks for a name, prefilled with the current config's name. A name already under rootItem
		/// is rejected. Otherwise a new config is attached to rootItem, gets copies of the current
		/// columns and becomes current, and the selector refresh then shows it in the tree.
		/// </summary>
		private void toolStripButtonAddCopy_Click(object sender, EventArgs e)
		{
			using (ReportConfigNewForm form = new ReportConfigNewForm()
			       {
				       ConfigName = currentConfig.Text,
			       })
			{
				if (form.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != System.Windows.Forms.DialogResult.OK)
				{
					return;
				}

				string configName = form.ConfigName;

				if (rootItem.Children[configName] != null)
				{
					CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(StudioKitLocalizationDictionary.Конфигурация__0__УжеСуществует.GetLocalizedString(), configName),
						PlatformLocalizationDictionary.Ошибка, MessageBoxButton.Ok, MessageBoxImage.Error);
					return;
				}

				ReportConfig newConfig = _dataGrid.ReportData.CreateConfig();
				newConfig.Name = newConfig.Text = configName;
				newConfig.Parent = rootItem;

				// Only ReportConfigColumn children are copied, each one through its copy
				// constructor.
				foreach (ReportConfigColumn reportConfigColumn in ((ItemComposite)currentConfig).Children.OfType<ReportConfigColumn>())
				{
					newConfig.Children.Add(new ReportConfigColumn(reportConfigColumn));
				}

				currentConfig = newConfig;
			}

			UpdateConfigSelector();
		}

		private void toolStripButtonRemoveCurrent_Click(object sender, EventArgs e)
		{
			// At least one config always remains.
			if (rootItem.Children.Count <= 1)
			{
				return;
			}

			if (CwPlatform.ResolveNotNull<IMessageBox>().Show(StudioKitLocalizationDictionary.ТекущаяКонфигурацияБудетУдалена_ВыУвереныЧтоХотитеУдалитьТекущуюКонфигурацию_.GetLocalizedString(),
					StudioKitLocalizationDictionary.ПодтверждениеУдаления.GetLocalizedString(), MessageBoxButton.YesNo, MessageBoxImage.Warning) != Prisarix.Platform.PlatformIfaces.DialogResult.Yes)
			{
				return;
			}

			// Clearing Parent detaches the config from rootItem. For example, removing the second
			// of three configs leaves two and selects the first.
			currentConfig.Parent = null;
			currentConfig = rootItem.Children[0] as ReportConfig;
			UpdateConfigSelector();
		}

		/// <summary>
		/// Removes the selected column unless it is the only column in its config. The selection
		/// then moves to the column before it, or to the new first column if the first was removed.
		/// For example, with A, B and C, removing B selects A and removing A selects B.
		/// </summary>
		private void toolStripButtonRemove_Click(object sender, EventArgs e)
		{
			IItem item = this.explorer.ExplorerTree.SelectedItem;
			ReportConfigColumn column = item as ReportConfigColumn;
			IItemComposite parent = column?.Parent;

			if (parent == null)
			{
				return;
			}

			if (parent.Children.Count == 1)
			{
				return;
			}

			IItem prevItem = null;

			// The preceding sibling has to be found before the column is detached.
			foreach(IItem itm in parent.Children)
			{
				if (itm == column)
				{
					break;
				}

				prevItem = itm;
			}
			column.Parent = null;

			if (prevItem == null)
			{
				this.explorer.ExplorerTree.SelectedItem = parent.Children[0];
				return;
			}
			this.explorer.ExplorerTree.SelectedItem = prevItem;
		}

		/// <summary>
		/// Does nothing unless a column is selected and it is not already first. The tree moves the
		/// item.
		/// </summary>
		private void toolStripButtonUp_Click(object sender, EventArgs e)
		{
			IItem item = this.explorer.ExplorerTree.SelectedItem;
			ReportConfigColumn column = item as ReportConfigColumn;
			if (column?.Parent == null)
			{
				return;
			}
			if (column.Parent.Children[0] == column)
			{
				return;
			}
			this.explorer.ExplorerTree.MoveUpSelectedItem();
		}

		/// <summary>
		/// Does nothing unless a column is selected and it is not already last.
		/// </summary>
		private void toolStripButtonDown_Click(object sender, EventArgs e)
		{
			ReportConfigColumn item = this.explorer.ExplorerTree.SelectedItem as ReportConfigColumn;
			if (item?.Parent == null)
			{
				return;
			}
			if (item.Parent.Children[item.Parent.Children.Count - 1] == item)
			{
				return;
			}
			this.explorer.ExplorerTree.MoveDownSelectedItem();
		}
	}
}
