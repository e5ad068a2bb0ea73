using Prisarix.Platform.Localization;
namespace Prisarix.ObjectLib.WireCommon.CaeFider.ViewModel {
	sealed partial class EtModelConnectionPanel {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this._splitContainer = new System.Windows.Forms.SplitContainer();
			this._connectedObjTreeControl = new global::Prisarix.ObjectLib.WireCommon.EtModel.ConnectedObjTreeControl();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this._connNetTreeControl = new global::Prisarix.Studio.Forms.TreeControl();
			this._connNetToolStrip = new System.Windows.Forms.ToolStrip();
			this._showAsTreeButton = new System.Windows.Forms.ToolStripButton();
			this._showAsListButton = new System.Windows.Forms.ToolStripButton();
			this._cabelList = new global::Prisarix.Studio.Forms.DataGridObjects();
			this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
			this._rectTabPropertyControl = new global::Prisarix.Controls.UI.RectPropertyControl.RectTabPropertyControl();
			((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
			this._splitContainer.Panel1.SuspendLayout();
			this._splitContainer.Panel2.SuspendLayout();
			this._splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this._connNetToolStrip.SuspendLayout();
			this.SuspendLayout();
			this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._splitContainer.Location = new System.Drawing.Point(0, 0);
			this._splitContainer.Name = "_splitContainer";
			this._splitContainer.Panel1.Controls.Add(this._connectedObjTreeControl);
			this._splitContainer.Panel2.Controls.Add(this.splitContainer1);
			this._splitContainer.Size = new System.Drawing.Size(695, 557);
			this._splitContainer.SplitterDistance = 187;
			this._splitContainer.TabIndex = 3;
			this._connectedObjTreeControl.AcadNet = null;
			this._connectedObjTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._connectedObjTreeControl.Location = new System.Drawing.Point(0, 0);
			this._connectedObjTreeControl.Name = "_connectedObjTreeControl";
			this._connectedObjTreeControl.ShellPredicate = null;
			this._connectedObjTreeControl.ShowObjectsOnPlan = null;
			this._connectedObjTreeControl.Size = new System.Drawing.Size(187, 557);
			this._connectedObjTreeControl.TabIndex = 0;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
			this.splitContainer1.Panel2.Controls.Add(this._cabelList);
			this.splitContainer1.Panel2MinSize = 0;
			this.splitContainer1.Size = new System.Drawing.Size(504, 557);
			this.splitContainer1.SplitterDistance = 387;
			this.splitContainer1.TabIndex = 0;
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Panel1.Controls.Add(this._connNetTreeControl);
			this.splitContainer2.Panel1.Controls.Add(this._connNetToolStrip);
			this.splitContainer2.Panel2.Controls.Add(this.elementHost1);
			this.splitContainer2.Size = new System.Drawing.Size(504, 387);
			this.splitContainer2.SplitterDistance = 241;
			this.splitContainer2.TabIndex = 0;
			this._connNetTreeControl.AllowDragAndDrop = false;
			this._connNetTreeControl.CheckBoxes = false;
			this._connNetTreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._connNetTreeControl.EditTextOnF2 = false;
			this._connNetTreeControl.ExpandFilter = null;
			this._connNetTreeControl.IsReadOnly = false;
			this._connNetTreeControl.ItemSorter = null;
			this._connNetTreeControl.Location = new System.Drawing.Point(0, 25);
			this._connNetTreeControl.Name = "_connNetTreeControl";
			this._connNetTreeControl.PropertyGrid = null;
			this._connNetTreeControl.SelectedItem = null;
			this._connNetTreeControl.SelectionMode = global::Prisarix.Studio.Forms.SelectionModeEnum.SingleRow;
			this._connNetTreeControl.ShowColapseChildrenButton = false;
			this._connNetTreeControl.ShowImages = true;
			this._connNetTreeControl.ShowItemImage = false;
			this._connNetTreeControl.ShowNodeToolTips = true;
			this._connNetTreeControl.Size = new System.Drawing.Size(241, 362);
			this._connNetTreeControl.Sorting = global::Prisarix.Studio.WPF.TreeControl.SortOrder.Recursive;
			this._connNetTreeControl.SortTable = null;
			this._connNetTreeControl.TabIndex = 4;
			this._connNetTreeControl.VisibilityFilter = null;
			this._connNetToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._connNetToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._showAsTreeButton,
            this._showAsListButton});
			this._connNetToolStrip.Location = new System.Drawing.Point(0, 0);
			this._connNetToolStrip.Name = "_connNetToolStrip";
			this._connNetToolStrip.Size = new System.Drawing.Size(241, 25);
			this._connNetToolStrip.TabIndex = 2;
			this._connNetToolStrip.Text = "toolStrip1";
			this._showAsTreeButton.Checked = true;
			this._showAsTreeButton.CheckOnClick = true;
			this._showAsTreeButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this._showAsTreeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._showAsTreeButton.Name = "_showAsTreeButton";
			this._showAsTreeButton.Size = new System.Drawing.Size(23, 22);
            this._showAsTreeButton.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<global::Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary>(global::Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.StrConnectionAsTree);
			this._showAsTreeButton.Click += new System.EventHandler(this.OnShowAsTreeButtonClick);
			this._showAsListButton.CheckOnClick = true;
			this._showAsListButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this._showAsListButton.Name = "_showAsListButton";
			this._showAsListButton.Size = new System.Drawing.Size(23, 22);
			this._showAsListButton.Text = global::Prisarix.Platform.Localization.LocalizationManagerExtension.GetLocalizedString<global::Prisarix.Studio.Localization.StudioKitLocalizationDictionary>(global::Prisarix.Studio.Localization.StudioKitLocalizationDictionary.StrConnectionAsList);
			this._showAsListButton.Click += new System.EventHandler(this.OnShowAsListButtonClick);
			this._cabelList.AllowUserToAddRows = false;
			this._cabelList.AllowUserToResizeColumns = true;
			this._cabelList.AllowUserToResizeRows = true;
			this._cabelList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
			this._cabelList.ColumnHeadersVisible = true;
			this._cabelList.ColumnSizeType = global::Prisarix.Studio.Forms.DataGridObjects.ColumnSizeTypeEnum.Normal;
			this._cabelList.ConfigPath = null;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this._cabelList.DefaultCellStyle = dataGridViewCellStyle1;
			this._cabelList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._cabelList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			this._cabelList.HasPropertiesBtn = false;
			this._cabelList.Location = new System.Drawing.Point(0, 0);
			this._cabelList.MultiSelect = true;
			this._cabelList.Name = "_cabelList";
			this._cabelList.RowHeadersVisible = false;
			this._cabelList.RowHeadersWidth = 41;
			this._cabelList.SelectedObject = null;
			this._cabelList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
			this._cabelList.ShowHeaders = true;
			this._cabelList.ShowPopupMenu = false;
			this._cabelList.ShowPropertyPage = true;
			this._cabelList.ShowToolStrip = false;
			this._cabelList.Size = new System.Drawing.Size(504, 166);
			this._cabelList.TabIndex = 0;
			this._cabelList.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._cabelList.ToolStrip.Location = new System.Drawing.Point(0, 0);
			this._cabelList.ToolStrip.Name = "_toolStrip";
			this._cabelList.ToolStrip.Size = new System.Drawing.Size(200, 25);
			this._cabelList.ToolStrip.TabIndex = 0;
			this._cabelList.ToolStrip.Text = "toolStrip1";
			this._cabelList.ToolStrip.Visible = false;
			this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.elementHost1.Location = new System.Drawing.Point(0, 0);
			this.elementHost1.Name = "elementHost1";
			this.elementHost1.Size = new System.Drawing.Size(259, 387);
			this.elementHost1.TabIndex = 1;
			this.elementHost1.Text = "elementHost1";
			this.elementHost1.Child = this._rectTabPropertyControl;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._splitContainer);
			this.Name = "EtModelConnectionPanel";
			this.Size = new System.Drawing.Size(695, 557);
			this._splitContainer.Panel1.ResumeLayout(false);
			this._splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
			this._splitContainer.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel1.PerformLayout();
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this._connNetToolStrip.ResumeLayout(false);
			this._connNetToolStrip.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.SplitContainer _splitContainer;
		private global::Prisarix.ObjectLib.WireCommon.EtModel.ConnectedObjTreeControl _connectedObjTreeControl;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ToolStrip _connNetToolStrip;
		private System.Windows.Forms.ToolStripButton _showAsTreeButton;
		private System.Windows.Forms.ToolStripButton _showAsListButton;
		private Studio.Forms.TreeControl _connNetTreeControl;
		private Studio.Forms.DataGridObjects _cabelList;
		private System.Windows.Forms.Integration.ElementHost elementHost1;
		private global::Prisarix.Controls.UI.RectPropertyControl.RectTabPropertyControl _rectTabPropertyControl;
	}
}
