/*
 * Modal dialog that lists technical equipment as checkable tree roots and reports which ones the
 * user ticked. SetData must be called before the dialog is shown: it clears the tree, adds one
 * wrapper per equipment item, pre-checks it when its UnicId is in the given id list, and expands
 * everything. After the dialog closes with OK, GetSelectedIds walks the same roots and returns the
 * ids of the items still checked.
 */
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.Electrica.TechTask
{
    using System;
    using System.Collections.Generic;

    using Prisarix.Studio.Localization;

    internal class TeSelectionForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Prisarix.Studio.Forms.TreeControl _treeControl;
        private System.Windows.Forms.Button _selectBtn;

        public TeSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The check state comes from List.Contains, so each equipment item costs a scan of ids,
        /// and duplicate ids in the list have no extra effect.
        /// </summary>
        public void SetData(List<TechnicalEquip> list, List<int> ids)
        {
            _treeControl.ClearTree();

            foreach (var tech in list)
            {
                _treeControl.AddRoot(new TechWrp(tech, ids.Contains(tech.UnicId)));
            }

            _treeControl.ExpandAll();
        }

        public List<int> GetSelectedIds()
        {
            var result = new List<int>();

            foreach (var item in _treeControl.RootList)
            {
                if (item is TechWrp tw)
                {
                    // Only a check state equal to true adds the id; any other state counts as
                    // unticked.
                    if (tw.IsChecked == true)
                    {
                        result.Add(tw.Equipment.UnicId);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Setting DialogResult to OK is how the caller tells a confirmed choice from a window
        /// closed any other way.
        /// </summary>
        private void _selectBtn_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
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
            this._treeControl = new Prisarix.Studio.Forms.TreeControl();
            this._selectBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _treeControl
            // 
            this._treeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(3, 3);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(425, 372);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 0;
            this._treeControl.CheckBoxes = true;
            // 
            // _selectBtn
            // 
            this._selectBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._selectBtn.Location = new System.Drawing.Point(353, 381);
            this._selectBtn.Name = "_selectBtn";
            this._selectBtn.Size = new System.Drawing.Size(75, 23);
            this._selectBtn.TabIndex = 1;
            this._selectBtn.Text = LocalizationManager.Localize<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Выбрать);
            this._selectBtn.UseVisualStyleBackColor = true;
            this._selectBtn.Click += new System.EventHandler(this._selectBtn_Click);
            // 
            // TeSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 405);
            this.Controls.Add(this._selectBtn);
            this.Controls.Add(this._treeControl);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(285, 187);
            this.Name = "TeSelectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ElectricaCoreLocalizationDictionary.ВыборРезервируемогоТО.GetLocalizedString();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Tree node that carries one equipment item and always shows a checkbox. Its check state
        /// and caption are set once, in the constructor.
        /// </summary>
        private sealed class TechWrp : ItemComposite
        {
            public TechWrp(TechnicalEquip tech, bool selected)
            {
                Equipment = tech;
                IsChecked = selected;
                Text = tech.Text;
            }

            public override bool IsCheckable => true;

            public TechnicalEquip Equipment { get; }
        }
    }
}
