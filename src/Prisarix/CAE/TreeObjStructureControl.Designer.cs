namespace Prisarix.CAE
{
    partial class TreeObjStructureControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tree = new Prisarix.Studio.Forms.TreeControl();
            this._selectButton = new System.Windows.Forms.Button();
            this._objectsCmbB = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tree
            // 
            this._tree.AllowDragAndDrop = false;
            this._tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tree.CheckBoxes = false;
            this._tree.EditTextOnF2 = false;
            this._tree.ExpandFilter = null;
            this._tree.ExpandOnDoubleClick = true;
            this._tree.Filter = null;
            this._tree.FiltredItemsOpacity = 0.5D;
            this._tree.IsReadOnly = false;
            this._tree.ItemSorter = null;
            this._tree.Location = new System.Drawing.Point(0, 31);
            this._tree.Margin = new System.Windows.Forms.Padding(0);
            this._tree.Name = "_tree";
            this._tree.PropertyGrid = null;
            this._tree.SelectedItem = null;
            this._tree.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            this._tree.ShowColapseChildrenButton = false;
            this._tree.ShowFiltredItems = false;
            this._tree.ShowImages = true;
            this._tree.ShowItemImage = false;
            this._tree.ShowNodeToolTips = true;
            this._tree.ShowUpDownToolBar = false;
            this._tree.Size = new System.Drawing.Size(416, 306);
            this._tree.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._tree.SortTable = null;
            this._tree.TabIndex = 3;
            this._tree.VisibilityFilter = null;
            this._tree.SelectedItemChanged += new System.EventHandler(this.explorerTree1_SelectedItemChanged);
            // 
            // _selectButton
            // 
            this._selectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._selectButton.Location = new System.Drawing.Point(328, 1);
            this._selectButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this._selectButton.Name = "_selectButton";
            this._selectButton.Size = new System.Drawing.Size(88, 25);
            this._selectButton.TabIndex = 2;
            this._selectButton.Text = "Выбрать";
            this._selectButton.UseVisualStyleBackColor = true;
            // 
            // _objectsCmbB
            // 
            this._objectsCmbB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._objectsCmbB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._objectsCmbB.FormattingEnabled = true;
            this._objectsCmbB.Location = new System.Drawing.Point(0, 2);
            this._objectsCmbB.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this._objectsCmbB.Name = "_objectsCmbB";
            this._objectsCmbB.Size = new System.Drawing.Size(320, 23);
            this._objectsCmbB.TabIndex = 1;
            this._objectsCmbB.SelectedIndexChanged += new System.EventHandler(this._objectsCmbB_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._objectsCmbB);
            this.panel1.Controls.Add(this._tree);
            this.panel1.Controls.Add(this._selectButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(416, 337);
            this.panel1.TabIndex = 4;
            // 
            // TreeObjStructureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "TreeObjStructureControl";
            this.Size = new System.Drawing.Size(416, 337);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox _objectsCmbB;
        private System.Windows.Forms.Button _selectButton;
        private global::Prisarix.Studio.Forms.TreeControl _tree;
        private System.Windows.Forms.Panel panel1;
    }
}
