/*
 * Dialog in which the user reorders a sort table's items in a tree. SetOrderTable loads the table
 * into the tree control, and the up and down toolbar buttons move the selected item. OK and Cancel
 * ask for confirmation only when the table has unsaved changes. The table's HasChangesChanged
 * event keeps the button bar's AskSaveOnFormClose in step with HasChanges.
 */
using System;
using System.Windows.Forms;
using Prisarix.Studio.Localization;
using Prisarix.Utils;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Properties;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Studio.Forms
{
    public class TreeControlOrderEditorForm : Form
    {
        #region [.private fields.]

        private SortTableItem _sortTable;
        private System.ComponentModel.IContainer components;
        private TreeControl _treeControl;
        private Buttons _buttons;

        #endregion

        /// <summary>Initializes a new instance of the <see cref="TreeControlOrderEditorForm"/> class.</summary>
        public TreeControlOrderEditorForm()
        {
            Icon = PlatformResources.AppIcon;

            // This must run before the tool strip is added, because it creates _treeControl.
            InitializeComponent();

            var toolStrip = new ToolStrip();
            _treeControl.ToolBar.TopToolStripPanel.Controls.Add(toolStrip);

            var upButton = toolStrip.Items.Add(string.Empty) as ToolStripButton;
            CreateButton.Up(upButton!);
            upButton!.Click += UpButtonClick;

            var downButton = toolStrip.Items.Add(string.Empty) as ToolStripButton;
            CreateButton.Down(downButton!);
            downButton!.Click += DownButtonClick;
        }

        private void UpButtonClick(object? sender, EventArgs e)
        {
            _treeControl.MoveUpSelectedItem();
        }

        private void DownButtonClick(object? sender, EventArgs e)
        {
            _treeControl.MoveDownSelectedItem();
        }

        public void SetOrderTable(SortTableItem sortTable)
        {
            _sortTable = sortTable;

            _treeControl.ClearTree();
            _treeControl.AddRoot(sortTable);
            _treeControl.ExpandAll();
            // Checkboxes appear only when the table's OwnExpandFlag is set.
            _treeControl.CheckBoxes = sortTable.OwnExpandFlag;

            sortTable.HasChangesChanged += SortTable_HasChangesChanged;
        }

        private void SortTable_HasChangesChanged(object? sender, EventArgs e)
        {
            _buttons.AskSaveOnFormClose = _sortTable.HasChanges;
        }

        /// <summary>
        /// With no changes, OK proceeds silently; otherwise answering No sets e.Cancel to true.
        /// </summary>
        private void Buttons_OK(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_sortTable.HasChanges)
                return;

            e.Cancel = CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.ВыУверены_ЧтоХотитеСохранитьИзменения_), PlatformLocalizationDictionary.Вопрос, MessageBoxButton.YesNo, MessageBoxImage.Question) == Prisarix.Platform.PlatformIfaces.DialogResult.No;
        }

        /// <summary>
        /// Uses the same rule as OK, but asks a warning-style question about closing without
        /// saving.
        /// </summary>
        private void Buttons_Cancel(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!_sortTable.HasChanges)
                return;

            e.Cancel = CwPlatform.ResolveNotNull<IMessageBox>().Show(LocalizationManagerExtension.GetLocalizedString(StudioKitLocalizationDictionary.ВыУверены_ЧтоХотитеЗакрытьОкноНастроекНеСохраняяИзменения_), PlatformLocalizationDictionary.ВниманиеКак__, MessageBoxButton.YesNo, MessageBoxImage.Warning) == Prisarix.Platform.PlatformIfaces.DialogResult.No;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region [.windows form designer.]

        /// <summary>
        /// The tree fills the area above a 30-pixel button bar docked at the bottom, so 404 plus 30
        /// gives the 434-pixel client height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._treeControl = new TreeControl();
            this._buttons = new Buttons();
            this.SuspendLayout();
            //
            // _treeControl
            //
            this._treeControl.Dock = DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.ExpandFilter = null;
            this._treeControl.VisibilityFilter = null;
            this._treeControl.ItemSorter = null;
            this._treeControl.Location = new System.Drawing.Point(0, 0);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectedItem = null;
            this._treeControl.SelectionMode = SelectionModeEnum.Default;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(439, 404);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 0;
            //
            // _buttons
            //
            this._buttons.AskSaveOnFormClose = false;
            this._buttons.ButtonsFlags = ButtonsFlags.OK | ButtonsFlags.Cancel;
            this._buttons.Dock = DockStyle.Bottom;
            this._buttons.Location = new System.Drawing.Point(0, 404);
            this._buttons.Name = "_buttons";
            this._buttons.Size = new System.Drawing.Size(439, 30);
            this._buttons.TabIndex = 1;
            this._buttons.OK += Buttons_OK;
            this._buttons.Cancel += Buttons_Cancel;
            //
            // TreeControlOrderEditorForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 434);
            this.Controls.Add(this._treeControl);
            this.Controls.Add(this._buttons);
            this.Name = "TreeControlOrderEditorForm";
            this.Text = LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Упорядочить);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
