/*
 * Modal preview dialog with a tree of proposed panels beside a property grid; selecting a panel
 * shows its properties, and OK or Cancel sets the dialog result and closes.
 */
using global::Studio.Kit.FormsToWpf;
using Prisarix.CAE.Localization;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using System;
using System.Windows.Forms;

namespace Prisarix.SCS
{
	internal class ScsShowPanelModelForm : Form
	{
		private System.ComponentModel.IContainer components;
		private SplitContainer splitContainer1;
		private TreeControl _treeControl;
		private PropertyGridControl _propertyGridControl;
		private Button _okButton;
		private Button _cancelButton;

		public ScsShowPanelModelForm()
		{
			InitializeComponent();
		}

		private void _okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
		{
			// Items that are not PanelWrapper, such as the root, clear the grid.
			if (_treeControl.SelectedItem is not ScsShellPanelManager.PanelWrapper wrapper)
			{
				_propertyGridControl.SelectObject(null);
			}
			else
			{
				_propertyGridControl.SelectObject((object)wrapper.Panel);
			}
		}

		/// <summary>
		/// Expands every node so all proposed panels are visible when the dialog opens.
		/// </summary>
		internal void SelectRoot(ItemComposite root)
		{
			_treeControl.AddRoot(root);
			_treeControl.ExpandAll();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainer1 = new SplitContainer();
			this._treeControl = new TreeControl();
			this._propertyGridControl = new PropertyGridControl();
			this._okButton = new Button();
			this._cancelButton = new Button();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.splitContainer1.Location = new System.Drawing.Point(3, 4);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this._treeControl);
			this.splitContainer1.Panel2.Controls.Add(this._propertyGridControl);
			this.splitContainer1.Size = new System.Drawing.Size(584, 300);
			this.splitContainer1.SplitterDistance = 270;
			this.splitContainer1.TabIndex = 0;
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
			this._treeControl.SelectionMode = SelectionModeEnum.Single;
			this._treeControl.ShowImages = true;
			this._treeControl.ShowNodeToolTips = true;
			this._treeControl.Size = new System.Drawing.Size(270, 300);
			this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
			this._treeControl.TabIndex = 0;
			this._treeControl.SelectedItemChanged += new EventHandler(this._treeControl_SelectedItemChanged);
			// 
			// _propertyGridControl
			// 
			this._propertyGridControl.Dock = DockStyle.Fill;
			this._propertyGridControl.HelpVisible = true;
			this._propertyGridControl.Location = new System.Drawing.Point(0, 0);
			this._propertyGridControl.Name = "_propertyGridControl";
			this._propertyGridControl.SelectedObject = null;
			this._propertyGridControl.SelectedObjects = new object[0];
			this._propertyGridControl.ShowToolStrip = true;
			this._propertyGridControl.Size = new System.Drawing.Size(310, 300);
			this._propertyGridControl.TabIndex = 0;
			// 
			// _okButton
			// 
			this._okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._okButton.Location = new System.Drawing.Point(430, 310);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 1;
			this._okButton.Text = LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.OK);
			this._okButton.UseVisualStyleBackColor = true;
			this._okButton.Click += new EventHandler(this._okButton_Click);
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._cancelButton.Location = new System.Drawing.Point(512, 310);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.CANCEL);
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += new EventHandler(this._cancelButton_Click);
			// 
			// ScsShowPanelModelForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(589, 336);
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this.splitContainer1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScsShowPanelModelForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.PANEL_MODEL_TITLE);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
