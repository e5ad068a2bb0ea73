using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Kit;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio.Forms
{
	partial class DataGridConfigForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStripManageColumns = new System.Windows.Forms.ToolStrip();
			this.toolStripDropDownButtonAdd = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripComboBoxConfig = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonAddCopy = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonRemoveCurrent = new System.Windows.Forms.ToolStripButton();
			this.explorer = new Prisarix.Studio.Forms.ObjectExplorer();
			this.buttons = new Prisarix.Studio.Forms.Buttons();
			this.toolStripManageColumns.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripManageColumns
			// 
			this.toolStripManageColumns.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonAdd,
            this.toolStripButtonRemove,
            this.toolStripButtonUp,
            this.toolStripButtonDown,
            this.toolStripSeparator1});
			this.toolStripManageColumns.Location = new System.Drawing.Point(0, 25);
			this.toolStripManageColumns.Name = "toolStripManageColumns";
			this.toolStripManageColumns.Size = new System.Drawing.Size(597, 25);
			this.toolStripManageColumns.TabIndex = 5;
			this.toolStripManageColumns.Text = "toolStrip1";
			// 
			// toolStripDropDownButtonAdd
			// 
			this.toolStripDropDownButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButtonAdd.Image = global::Prisarix.Studio.Properties.Resources.Add;
			this.toolStripDropDownButtonAdd.Name = "toolStripDropDownButtonAdd";
			this.toolStripDropDownButtonAdd.Size = new System.Drawing.Size(29, 22);
			this.toolStripDropDownButtonAdd.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Добавить);
			this.toolStripDropDownButtonAdd.ToolTipText = KitLocalizationDictionary.ДобавитьКолонку.GetLocalizedString();
			// 
			// toolStripButtonRemove
			// 
			this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRemove.Image = global::Prisarix.Studio.Properties.Resources.Erase;
			this.toolStripButtonRemove.Name = "toolStripButtonRemove";
			this.toolStripButtonRemove.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonRemove.Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Удалить);
			this.toolStripButtonRemove.ToolTipText = KitLocalizationDictionary.УдалитьКолонку.GetLocalizedString();
			this.toolStripButtonRemove.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
			// 
			// toolStripButtonUp
			// 
			this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonUp.Image = global::Prisarix.Studio.Properties.Resources.Up;
			this.toolStripButtonUp.Name = "toolStripButtonUp";
			this.toolStripButtonUp.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonUp.Text = KitLocalizationDictionary.ВверхПункт.GetLocalizedString();
			this.toolStripButtonUp.ToolTipText = StudioKitLocalizationDictionary.ПереместитьВверх.GetLocalizedString();
			this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
			// 
			// toolStripButtonDown
			// 
			this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonDown.Image = global::Prisarix.Studio.Properties.Resources.Down;
			this.toolStripButtonDown.Name = "toolStripButtonDown";
			this.toolStripButtonDown.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDown.Text = KitLocalizationDictionary.ВнизПункт.GetLocalizedString();
			this.toolStripButtonDown.ToolTipText = StudioKitLocalizationDictionary.ПереместитьВниз.GetLocalizedString();
			this.toolStripButtonDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxConfig,
            this.toolStripSeparator2,
            this.toolStripButtonAddCopy,
            this.toolStripButtonRemoveCurrent});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(597, 25);
			this.toolStrip1.TabIndex = 7;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripComboBoxConfig
			// 
			this.toolStripComboBoxConfig.Name = "toolStripComboBoxConfig";
			this.toolStripComboBoxConfig.Size = new System.Drawing.Size(321, 25);
			this.toolStripComboBoxConfig.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxConfig_SelectedIndexChanged);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonAddCopy
			// 
			this.toolStripButtonAddCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAddCopy.Image = global::Prisarix.Studio.Properties.Resources.Copy;
			this.toolStripButtonAddCopy.Name = "toolStripButtonAddCopy";
			this.toolStripButtonAddCopy.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonAddCopy.Text = StudioKitLocalizationDictionary.НоваяКонфигурация.GetLocalizedString();
			this.toolStripButtonAddCopy.ToolTipText = StudioKitLocalizationDictionary.СоздатьКопиюКонфигурации.GetLocalizedString();
			this.toolStripButtonAddCopy.Click += new System.EventHandler(this.toolStripButtonAddCopy_Click);
			// 
			// toolStripButtonRemoveCurrent
			// 
			this.toolStripButtonRemoveCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonRemoveCurrent.Image = global::Prisarix.Studio.Properties.Resources.Delete;
			this.toolStripButtonRemoveCurrent.Name = "toolStripButtonRemoveCurrent";
			this.toolStripButtonRemoveCurrent.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonRemoveCurrent.Text = StudioKitLocalizationDictionary.УдалитьКонфигурацию.GetLocalizedString();
			this.toolStripButtonRemoveCurrent.ToolTipText = StudioKitLocalizationDictionary.УдалитьТекущуюКонфигурацию.GetLocalizedString();
			this.toolStripButtonRemoveCurrent.Click += new System.EventHandler(this.toolStripButtonRemoveCurrent_Click);
			// 
			// explorer
			// 
			this.explorer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorer.ExplorerTree.AllowDragAndDrop = false;
			this.explorer.ExplorerTree.CheckBoxes = false;
			this.explorer.ExplorerTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.explorer.ExplorerTree.EditTextOnF2 = false;
			this.explorer.ExplorerTree.ExpandFilter = null;
			this.explorer.ExplorerTree.VisibilityFilter = null;
			this.explorer.ExplorerTree.IsReadOnly = false;
			this.explorer.ExplorerTree.ItemSorter = null;
			this.explorer.ExplorerTree.Location = new System.Drawing.Point(0, 0);
			this.explorer.ExplorerTree.Name = "_explorerTree";
			this.explorer.ExplorerTree.PropertyGrid = null;
			this.explorer.ExplorerTree.SelectedItem = null;
			this.explorer.ExplorerTree.SelectionMode = SelectionModeEnum.SingleSelection;
			this.explorer.ExplorerTree.ShowColapseChildrenButton = false;
			this.explorer.ExplorerTree.ShowImages = false;
			this.explorer.ExplorerTree.ShowItemImage = false;
			this.explorer.ExplorerTree.ShowNodeToolTips = true;
			this.explorer.ExplorerTree.Size = new System.Drawing.Size(250, 319);
			this.explorer.ExplorerTree.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.Unsorted;
			this.explorer.ExplorerTree.SortTable = null;
			this.explorer.ExplorerTree.TabIndex = 0;
			this.explorer.Location = new System.Drawing.Point(0, 50);
			this.explorer.Name = "explorer";
			this.explorer.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorer.PropertyGrid.HelpVisible = true;
			this.explorer.PropertyGrid.IsReadOnly = false;
			this.explorer.PropertyGrid.Location = new System.Drawing.Point(253, 0);
			this.explorer.PropertyGrid.Name = "_propertyGrid";
			this.explorer.PropertyGrid.SelectedObject = null;
			this.explorer.PropertyGrid.SelectedObjects = new object[0];
			this.explorer.PropertyGrid.ShowToolStrip = true;
			this.explorer.PropertyGrid.Size = new System.Drawing.Size(344, 319);
			this.explorer.PropertyGrid.TabIndex = 2;
			this.explorer.Size = new System.Drawing.Size(597, 319);
			this.explorer.TabIndex = 6;
			// 
			// buttons
			// 
			this.buttons.AskSaveOnFormClose = false;
			this.buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
			this.buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttons.Location = new System.Drawing.Point(0, 369);
			this.buttons.Name = "buttons";
			this.buttons.Size = new System.Drawing.Size(597, 30);
			this.buttons.TabIndex = 4;
			this.buttons.OK += new System.ComponentModel.CancelEventHandler(this.buttons_OK);
			// 
			// DataGridConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(597, 399);
			this.Controls.Add(this.explorer);
			this.Controls.Add(this.toolStripManageColumns);
			this.Controls.Add(this.buttons);
			this.Controls.Add(this.toolStrip1);
			this.Name = "DataGridConfigForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StudioKitLocalizationDictionary.НастройкиТаблицы.GetLocalizedString();
			this.toolStripManageColumns.ResumeLayout(false);
			this.toolStripManageColumns.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Buttons buttons;
		private System.Windows.Forms.ToolStrip toolStripManageColumns;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAdd;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemove;
		private ObjectExplorer explorer;
		private System.Windows.Forms.ToolStripButton toolStripButtonUp;
		private System.Windows.Forms.ToolStripButton toolStripButtonDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxConfig;
		private System.Windows.Forms.ToolStripButton toolStripButtonAddCopy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButtonRemoveCurrent;
	}
}
