namespace Prisarix.CAE
{
    partial class TreePropertyPage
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
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._explorerTree = new Prisarix.CAE.GUI.TreeAcadObject.AcadObjectTreeControl();
            this.PropertyGrid = new Prisarix.Studio.Forms.PropertyGridControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._explorerTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.PropertyGrid);
            this.splitContainer1.Size = new System.Drawing.Size(635, 318);
            this.splitContainer1.SplitterDistance = 211;
            this.splitContainer1.TabIndex = 0;
            // 
            // _explorerTree
            // 
            this._explorerTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._explorerTree.Location = new System.Drawing.Point(0, 0);
            this._explorerTree.Name = "_explorerTree";
            this._explorerTree.ShowItemImage = true;
            this._explorerTree.Size = new System.Drawing.Size(211, 318);
            this._explorerTree.TabIndex = 0;
            this._explorerTree.SelectedItemChanged += new System.EventHandler(this._explorerTree_SelectedItemChanged);
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyGrid.HelpVisible = true;
            this.PropertyGrid.IsReadOnly = false;
            this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.SelectedObject = null;
            this.PropertyGrid.SelectedObjects = new object[0];
            this.PropertyGrid.ShowToolStrip = true;
            this.PropertyGrid.Size = new System.Drawing.Size(420, 318);
            this.PropertyGrid.TabIndex = 0;
            // 
            // TreePropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "TreePropertyPage";
            this.Size = new System.Drawing.Size(635, 318);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private global::Prisarix.CAE.GUI.TreeAcadObject.AcadObjectTreeControl _explorerTree;
    }
}
