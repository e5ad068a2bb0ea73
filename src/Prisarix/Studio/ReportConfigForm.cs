/*
 * Dialog for editing a ReportView's report configurations. Initialize takes the configs root and
 * current config from the grid and fills the combo box with the configs. Picking a config rebuilds
 * the tree. The tree's selection drives the property grid. Adding, copying and removing configs or
 * columns changes the live tree items as soon as each happens, while OK only stores which config
 * is Current.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Prisarix.Kit.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Properties;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Prisarix.Studio
{
	public class ReportConfigForm : Form
	{
		#region Fields

		private ReportView _dataGrid;
		private ItemComposite _rootItem;
		private ReportConfig _currentConfig;
		private System.ComponentModel.IContainer components;
		private Buttons buttons;
		private ToolStrip toolStripManageColumns;
		private ToolStripButton toolStripButtonRemove;
		private ToolStripButton toolStripButtonUp;
		private ToolStripButton toolStripButtonDown;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStrip toolStrip1;
		private ToolStripComboBox toolStripComboBoxConfig;
		private ToolStripButton toolStripButtonAddCopy;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripButtonRemoveCurrent;
		private TreeControl treeControl;
		private Splitter splitter1;
		private PropertyGridControl propertyGridControl1;
		private ToolStripButton toolStripButtonAdd;
		private ToolStripButton addToolStripButton;
		private readonly IDialogStack _dialogStack = CwPlatform.ResolveNotNull<IDialogStack>();

		#endregion

		#region Constructors

		public ReportConfigForm()
		{
			InitializeComponent();

			// Re-parents the column toolbar from the form into the tree's top panel, so the column
			// buttons sit above the tree rather than across the form.
			treeControl.ToolBar.TopToolStripPanel.Controls.Add(toolStripManageColumns);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Must run before the dialog is used, since every handler reads _dataGrid, _rootItem or
		/// _currentConfig. Filling the selector selects the current config, which fires
		/// SelectedIndexChanged and builds the tree.
		/// </summary>
		public void Initialize(ReportView dataGrid)
		{
			_dataGrid = dataGrid;
			_rootItem = _dataGrid.Report.Configs;
			_currentConfig = _dataGrid.Report.Configs.Current;
			UpdateConfigSelector();
		}

		/// <summary>
		/// Обновить список конфигураций
		/// </summary>
		private void UpdateConfigSelector()
		{
			toolStripComboBoxConfig.Items.Clear();
			foreach(IItem item in _rootItem.Children)
			{
				// Combo items are added in the same order as the root's children. The selection
				// handler depends on this to turn SelectedIndex back into a child.
				Int32 index = toolStripComboBoxConfig.Items.Add(item.Text);
				// Only the item equal to _currentConfig gets selected. If no child matches, the
				// selection is left unset and the tree is not rebuilt.
				if(item == _currentConfig)
				{
					toolStripComboBoxConfig.SelectedIndex = index;
				}
			}
		}

		/// <summary>
		/// Смена конфигурации
		/// </summary>
		private void toolStripComboBoxConfig_SelectedIndexChanged(Object sender, EventArgs e)
		{
			// Indexes children by the combo index, so with configs [A, B] index 1 yields B. This
			// rests on the order kept by UpdateConfigSelector.
			_currentConfig = _rootItem.Children[toolStripComboBoxConfig.SelectedIndex] as ReportConfig;
			treeControl.ClearTree();
			treeControl.AddRoot(_currentConfig);
			treeControl.ExpandAll();
			// A read-only config disables the column buttons and config removal. The copy button
			// stays enabled, so such a config can still be copied.
			if (_currentConfig.ReadOnly)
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

		protected override void Dispose(Boolean disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			toolStripManageColumns = new ToolStrip();
			toolStripButtonAdd = new ToolStripButton();
			toolStripButtonRemove = new ToolStripButton();
			toolStripButtonUp = new ToolStripButton();
			toolStripButtonDown = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStrip1 = new ToolStrip();
			toolStripComboBoxConfig = new ToolStripComboBox();
			toolStripSeparator2 = new ToolStripSeparator();
			addToolStripButton = new ToolStripButton();
			toolStripButtonAddCopy = new ToolStripButton();
			toolStripButtonRemoveCurrent = new ToolStripButton();
			splitter1 = new Splitter();
			propertyGridControl1 = new PropertyGridControl();
			treeControl = new TreeControl();
			buttons = new Buttons();
			toolStripManageColumns.SuspendLayout();
			toolStrip1.SuspendLayout();
			SuspendLayout();
			// 
			// toolStripManageColumns
			// 
			toolStripManageColumns.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd, toolStripButtonRemove, toolStripButtonUp, toolStripButtonDown, toolStripSeparator1 });
			toolStripManageColumns.Location = new System.Drawing.Point(0, 25);
			toolStripManageColumns.Name = "toolStripManageColumns";
			toolStripManageColumns.Size = new System.Drawing.Size(597, 25);
			toolStripManageColumns.TabIndex = 5;
			toolStripManageColumns.Text = "toolStrip1";
			// 
			// toolStripButtonAdd
			// 
			toolStripButtonAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonAdd.Image = Resources.Add;
			toolStripButtonAdd.Name = "toolStripButtonAdd";
			toolStripButtonAdd.Size = new System.Drawing.Size(23, 22);
			toolStripButtonAdd.Text = "Add";
			toolStripButtonAdd.Click += toolStripButtonAdd_Click;
			// 
			// toolStripButtonRemove
			// 
			toolStripButtonRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonRemove.Image = Resources.Erase;
			toolStripButtonRemove.Name = "toolStripButtonRemove";
			toolStripButtonRemove.Size = new System.Drawing.Size(23, 22);
			toolStripButtonRemove.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Удалить);
			toolStripButtonRemove.ToolTipText = KitLocalizationDictionary.УдалитьСтолбец.GetLocalizedString();
			toolStripButtonRemove.Click += toolStripButtonRemove_Click;
			// 
			// toolStripButtonUp
			// 
			toolStripButtonUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonUp.Image = Resources.Up;
			toolStripButtonUp.Name = "toolStripButtonUp";
			toolStripButtonUp.Size = new System.Drawing.Size(23, 22);
			toolStripButtonUp.Text = KitLocalizationDictionary.Вверх.GetLocalizedString();
			toolStripButtonUp.ToolTipText = StudioKitLocalizationDictionary.ПереместитьВверх.GetLocalizedString();
			toolStripButtonUp.Click += toolStripButtonUp_Click;
			// 
			// toolStripButtonDown
			// 
			toolStripButtonDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonDown.Image = Resources.Down;
			toolStripButtonDown.Name = "toolStripButtonDown";
			toolStripButtonDown.Size = new System.Drawing.Size(23, 22);
			toolStripButtonDown.Text = KitLocalizationDictionary.Вниз.GetLocalizedString();
			toolStripButtonDown.ToolTipText = StudioKitLocalizationDictionary.ПереместитьВниз.GetLocalizedString();
			toolStripButtonDown.Click += toolStripButtonDown_Click;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStrip1
			// 
			toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripComboBoxConfig, toolStripSeparator2, addToolStripButton, toolStripButtonAddCopy, toolStripButtonRemoveCurrent });
			toolStrip1.Location = new System.Drawing.Point(0, 0);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new System.Drawing.Size(597, 25);
			toolStrip1.TabIndex = 7;
			toolStrip1.Text = "toolStrip1";
			// 
			// toolStripComboBoxConfig
			// 
			toolStripComboBoxConfig.Name = "toolStripComboBoxConfig";
			toolStripComboBoxConfig.Size = new System.Drawing.Size(321, 25);
			toolStripComboBoxConfig.SelectedIndexChanged += toolStripComboBoxConfig_SelectedIndexChanged;
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// addToolStripButton
			// 
			addToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			addToolStripButton.Image = Resources.Add;
			addToolStripButton.Name = "addToolStripButton";
			addToolStripButton.Size = new System.Drawing.Size(23, 22);
			addToolStripButton.Text = "Add";
			addToolStripButton.Click += addToolStripButton_Click;
			// 
			// toolStripButtonAddCopy
			// 
			toolStripButtonAddCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonAddCopy.Image = Resources.Copy;
			toolStripButtonAddCopy.Name = "toolStripButtonAddCopy";
			toolStripButtonAddCopy.Size = new System.Drawing.Size(23, 22);
			toolStripButtonAddCopy.Text = StudioKitLocalizationDictionary.НоваяКонфигурация.GetLocalizedString();
			toolStripButtonAddCopy.ToolTipText = StudioKitLocalizationDictionary.СоздатьКопиюКонфигурации.GetLocalizedString();
			toolStripButtonAddCopy.Click += toolStripButtonAddCopy_Click;
			// 
			// toolStripButtonRemoveCurrent
			// 
			toolStripButtonRemoveCurrent.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonRemoveCurrent.Image = Resources.Delete;
			toolStripButtonRemoveCurrent.Name = "toolStripButtonRemoveCurrent";
			toolStripButtonRemoveCurrent.Size = new System.Drawing.Size(23, 22);
			toolStripButtonRemoveCurrent.Text = StudioKitLocalizationDictionary.УдалитьКонфигурацию.GetLocalizedString();
			toolStripButtonRemoveCurrent.ToolTipText = StudioKitLocalizationDictionary.УдалитьТекущуюКонфигурацию.GetLocalizedString();
			toolStripButtonRemoveCurrent.Click += toolStripButtonRemoveCurrent_Click;
			// 
			// splitter1
			// 
			splitter1.Location = new System.Drawing.Point(264, 50);
			splitter1.Name = "splitter1";
			splitter1.Size = new System.Drawing.Size(3, 319);
			splitter1.TabIndex = 9;
			splitter1.TabStop = false;
			// 
			// propertyGridControl1
			// 
			propertyGridControl1.Dock = DockStyle.Fill;
			propertyGridControl1.HelpVisible = true;
			propertyGridControl1.IsReadOnly = false;
			propertyGridControl1.Location = new System.Drawing.Point(267, 50);
			propertyGridControl1.Name = "propertyGridControl1";
			propertyGridControl1.SelectedObject = null;
			propertyGridControl1.SelectedObjects = new Object[0];
			propertyGridControl1.ShowToolStrip = true;
			propertyGridControl1.Size = new System.Drawing.Size(330, 319);
			propertyGridControl1.TabIndex = 10;
			// 
			// treeControl
			// 
			treeControl.AllowDragAndDrop = false;
			treeControl.CheckBoxes = false;
			treeControl.Dock = DockStyle.Left;
			treeControl.EditTextOnF2 = false;
			treeControl.ExpandFilter = null;
			treeControl.VisibilityFilter = null;
			treeControl.IsReadOnly = false;
			treeControl.ItemSorter = null;
			treeControl.Location = new System.Drawing.Point(0, 50);
			treeControl.Name = "treeControl";
			treeControl.PropertyGrid = null;
			treeControl.SelectedItem = null;
			treeControl.SelectionMode = SelectionModeEnum.Single;
			treeControl.ShowColapseChildrenButton = false;
			treeControl.ShowImages = false;
			treeControl.ShowItemImage = false;
			treeControl.ShowNodeToolTips = true;
			treeControl.Size = new System.Drawing.Size(264, 319);
			treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
			treeControl.SortTable = null;
			treeControl.TabIndex = 8;
			treeControl.SelectedItemChanged += treeControl_SelectedItemChanged;
			// 
			// buttons
			// 
			buttons.AskSaveOnFormClose = false;
			buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
			buttons.Dock = DockStyle.Bottom;
			buttons.Location = new System.Drawing.Point(0, 369);
			buttons.Name = "buttons";
			buttons.Size = new System.Drawing.Size(597, 30);
			buttons.TabIndex = 4;
			buttons.OK += buttons_OK;
			// 
			// ReportConfigForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(597, 399);
			Controls.Add(propertyGridControl1);
			Controls.Add(splitter1);
			Controls.Add(treeControl);
			Controls.Add(toolStripManageColumns);
			Controls.Add(buttons);
			Controls.Add(toolStrip1);
			Name = "ReportConfigForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = StudioKitLocalizationDictionary.НастройкиТаблицы.GetLocalizedString();
			toolStripManageColumns.ResumeLayout(false);
			toolStripManageColumns.PerformLayout();
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		#region  Event handlers

		private void buttons_OK(Object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs only on OK. Cancel leaves Current as it was, but any added, copied or removed
			// items stay changed.
			_dataGrid.Report.Configs.Current = _currentConfig;
		}

		private void addToolStripButton_Click(Object sender, EventArgs e)
		{
			using(ReportConfigNewForm form = new ReportConfigNewForm())
			{
				// Any result other than OK abandons the add without creating anything.
				if(form.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
				{
					return;
				}
				String name = form.ConfigName;
				// The children indexer looks up by name. A non-null result means the name is
				// taken, so nothing is created.
				if(_rootItem.Children[name] != null)
				{
					CwPlatform.ResolveNotNull<IMessageBox>().Show(String.Format(StudioKitLocalizationDictionary.Конфигурация__0__УжеСуществует.GetLocalizedString(), name), PlatformLocalizationDictionary.Предупреждение, MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
				ReportConfig config = _dataGrid.Report.CreateConfig();
				// Name and Text get the same value, so the duplicate lookup by name matches what
				// the user typed.
				config.Name = config.Text = name;
				// Attaching through Parent puts the config under the root. Setting it as current
				// lets UpdateConfigSelector list it and select it.
				config.Parent = _rootItem;
				_currentConfig = config;
			}
			this.UpdateConfigSelector();
		}

		private void toolStripButtonAddCopy_Click(Object sender, EventArgs e)
		{
			if(_currentConfig == null)
			{
				return;
			}
			using(ReportConfigNewForm form = new ReportConfigNewForm())
			{
				// The dialog starts with the source name. Accepting it unchanged hits the
				// duplicate check below.
				form.ConfigName = _currentConfig.Text;
				if(form.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
				{
					return;
				}
				String name = form.ConfigName;
				if(_rootItem.Children[name] != null)
				{
					CwPlatform.ResolveNotNull<IMessageBox>().Show(String.Format(StudioKitLocalizationDictionary.Конфигурация__0__УжеСуществует.GetLocalizedString(), name), PlatformLocalizationDictionary.Предупреждение, MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
				ReportConfig config = _dataGrid.Report.CreateConfig();
				config.Name = config.Text = name;
				config.Parent = _rootItem;
				// Each copied column keeps only its Name, Text and Width. Its own children, such
				// as per-type formats, are not carried over.
				foreach(ReportConfigColumn column in _currentConfig.Children.OfType<ReportConfigColumn>())
				{
					ReportConfigColumn newColumn = _dataGrid.Report.CreateColumn();
					newColumn.Name = column.Name;
					newColumn.Text = column.Text;
					newColumn.Width = column.Width;
					config.Children.Add(newColumn);
				}
				_currentConfig = config;
			}
			UpdateConfigSelector();
		}

		private void toolStripButtonRemoveCurrent_Click(Object sender, EventArgs e)
		{
			// Same check as the button state, repeated here because the handler reads ReadOnly
			// itself.
			if(_currentConfig.ReadOnly)
			{
				CwPlatform.ResolveNotNull<IMessageBox>().Show(StudioKitLocalizationDictionary.ТекущаяКонфигурацияНеМожетБытьУдалена_.GetLocalizedString(), PlatformLocalizationDictionary.Ошибка, MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			// The list always keeps at least one config.
			if(_rootItem.Children.Count == 1)
			{
				return;
			}
			// Only an explicit Yes proceeds. No or closing the box keeps the config.
			if(CwPlatform.ResolveNotNull<IMessageBox>().Show(StudioKitLocalizationDictionary.ТекущаяКонфигурацияБудетУдалена_ВыУвереныЧтоХотитеУдалитьТекущуюКонфигурацию_.GetLocalizedString(), StudioKitLocalizationDictionary.ПодтверждениеУдаления.GetLocalizedString(), MessageBoxButton.YesNo, MessageBoxImage.Warning) != Prisarix.Platform.PlatformIfaces.DialogResult.Yes)
			{
				return;
			}
			// Detaching from the root removes the config. The count guard above means at least one
			// child is left, so Children[0] exists.
			_currentConfig.Parent = null;
			_currentConfig = _rootItem.Children[0] as ReportConfig;
			UpdateConfigSelector();
		}

		private void toolStripButtonRemove_Click(Object sender, EventArgs e)
		{
			ReportConfigColumn column = treeControl.SelectedItem as ReportConfigColumn;
			if(column?.Parent == null)
			{
				return;
			}
			IItemComposite parent = column.Parent;
			// A config's last column cannot be removed.
			if(parent.Children.Count == 1)
			{
				return;
			}
			IItem item = null;
			// Finds the sibling just before the column, or null if it is first. For [A, B, C],
			// removing B selects A. Removing A selects the new first child, B.
			foreach(IItem child in parent.Children)
			{
				if(child == column)
				{
					break;
				}
				item = child;
			}
			column.Parent = null;
			if (item == null)
			{
				treeControl.SelectedItem = parent.Children[0];
			}
			else
			{
				treeControl.SelectedItem = item;
			}
		}

		private void toolStripButtonUp_Click(Object sender, EventArgs e)
		{
			ReportConfigColumn column = treeControl.SelectedItem as ReportConfigColumn;
			if(column?.Parent == null)
			{
				return;
			}
			// The first column has nowhere to move up, so the tree is not asked to move it.
			if(column.Parent.Children[0] == column)
			{
				return;
			}
			treeControl.MoveUpSelectedItem();
		}

		private void toolStripButtonDown_Click(Object sender, EventArgs e)
		{
			ReportConfigColumn column = treeControl.SelectedItem as ReportConfigColumn;
			if(column?.Parent == null)
			{
				return;
			}
			// Likewise for the last column moving down.
			if(column.Parent.Children[column.Parent.Children.Count - 1] == column)
			{
				return;
			}
			treeControl.MoveDownSelectedItem();
		}

		private void treeControl_SelectedItemChanged(Object sender, EventArgs e)
		{
			// Shows the selected tree item in the property grid, so Text, Width and Format edits
			// apply straight to the live item.
			propertyGridControl1.SelectObject(treeControl.SelectedItem);
		}

		/// <summary>
		/// Добавление нового столбца
		/// </summary>
		private void toolStripButtonAdd_Click(Object sender, EventArgs e)
		{
			if(_currentConfig == null)
			{
				return;
			}
			ReportConfigColumn column = _dataGrid.Report.CreateColumn();
			// Attaching through Parent appends the new column to the current config.
			column.Parent = _currentConfig;
		}

		#endregion
	}
}
