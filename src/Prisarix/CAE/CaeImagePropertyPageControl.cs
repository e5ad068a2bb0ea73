/*
 * Shows a tree of items on the left and, for the selected node, its properties in a grid at top
 * right with an optional image below. Callers load a root with SetData, can narrow the tree with
 * SetTreeFilter or SelectItem, and read back the root and the grid selection. Selecting a node
 * pushes the item into the grid and shows its image when it supplies one. Each edit in the grid
 * then saves the selected object if it supports saving.
 */
using Prisarix.Kit.PropertyPage;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Prisarix.CAE
{
    public class CaeImagePropertyPageControl : UserControl
    {
        public CaeImagePropertyPageControl()
        {
            this.InitializeComponent();
            // Hooked here, after InitializeComponent, because the inner grid only exists once that
            // method has run.
            _propertyGridContol.PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyGridValueChanged;
        }
        public object GetSelected()
        {
            return _propertyGridContol.Selection;
        }
        public void SetTreeFilter(Predicate<IItem> treeFilter)
        {
            _treeControl.VisibilityFilter = treeFilter;
        }
        public void SetData(ItemComposite root)
        {
            // Clearing first keeps GetData's first-root lookup pointing at this root rather than
            // an earlier one.
            _treeControl.ClearTree();
            _treeControl.AddRoot(root);
            _treeControl.ExpandAll();
            _treeControl.SelectedItem = root;
        }
        public ItemComposite GetData()
        {
            // Yields null when the tree has no root or when the first root is not an
            // ItemComposite.
            return _treeControl.RootList.FirstOrDefault() as ItemComposite;
        }
        public void SelectItem(Predicate<IItem> predicate)
        {
            Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
            _treeControl.SelectItem(predicate);
        }
        /// <summary>
        /// Subscriptions go straight to the inner grid's PropertyValueChanged, so handlers receive
        /// that grid's sender and arguments.
        /// </summary>
        public event PropertyGridValueChangedEventHandler PropertyGridValueChanged
        {
            add
            {
                _propertyGridContol.PropertyGrid.PropertyValueChanged += value;
            }
            remove
            {
                _propertyGridContol.PropertyGrid.PropertyValueChanged -= value;
            }
        }
        /// <summary>
        /// Saves only when the grid's selected object implements IItemSave; other objects are
        /// edited without being saved.
        /// </summary>
        private void PropertyGrid_PropertyGridValueChanged(object sender, EventArgs e)
        {
            (_propertyGridContol.SelectedObject as IItemSave)?.Save();
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            IItem selItem = _treeControl.SelectedItem;
            // With nothing selected, the grid and image are cleared, but the lower panel keeps its
            // current collapsed state.
            if (selItem == null)
            {
                _propertyGridContol.SelectObject(null);
                _pictureBox.Image = null;
                return;
            }
            _propertyGridContol.SelectObject(selItem);
            IPropertyGridImageProvider provider = selItem as IPropertyGridImageProvider;
            if (provider != null)
            {
                IPropertyGridImageProvider obj = provider;
                _pictureBox.Image = Studio.ImageConverter.ConvertBack(obj.PropertyGridImage);
                // The lower panel opens only when the conversion yields an image, so an item whose
                // image converts to null still shows the grid alone.
                if (_pictureBox.Image != null)
                {
                    splitContainer2.Panel2Collapsed = false;
                    return;
                }
                splitContainer2.Panel2Collapsed = true;
                return;
            }
            splitContainer2.Panel2Collapsed = true;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._treeControl = new Prisarix.Studio.Forms.TreeControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this._propertyGridContol = new Prisarix.Studio.Forms.PropertyGridControl();
            this._pictureBox = new System.Windows.Forms.PictureBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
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
            this.splitContainer1.Panel1.Controls.Add(this._treeControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(603, 346);
            this.splitContainer1.SplitterDistance = 211;
            this.splitContainer1.TabIndex = 0;
            // 
            // _treeControl
            // 
            this._treeControl.Dock = DockStyle.Fill;
            this._treeControl.EditTextOnF2 = false;
            this._treeControl.Location = new System.Drawing.Point(0, 0);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.One;
            this._treeControl.ShowColapseChildrenButton = false;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowItemImage = false;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new System.Drawing.Size(211, 346);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.Default;
            this._treeControl.SortTable = null;
            this._treeControl.TabIndex = 0;
            this._treeControl.SelectedItemChanged += this._treeControl_SelectedItemChanged;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this._propertyGridContol);
            this.splitContainer2.Panel2.Controls.Add(this._pictureBox);
            this.splitContainer2.Size = new System.Drawing.Size(388, 346);
            this.splitContainer2.SplitterDistance = 170;
            this.splitContainer2.TabIndex = 0;
            // 
            // _propertyGridContol
            // 
            this._propertyGridContol.Dock = DockStyle.Fill;
            this._propertyGridContol.HelpVisible = true;
            this._propertyGridContol.IsReadOnly = false;
            this._propertyGridContol.Location = new System.Drawing.Point(0, 0);
            this._propertyGridContol.Name = "_propertyGridContol";
            this._propertyGridContol.SelectedObject = null;
            this._propertyGridContol.SelectedObjects = new object[0];
            this._propertyGridContol.ShowToolStrip = true;
            this._propertyGridContol.Size = new System.Drawing.Size(388, 170);
            this._propertyGridContol.TabIndex = 0;
            // 
            // _pictureBox
            // 
            this._pictureBox.Dock = DockStyle.Fill;
            this._pictureBox.Location = new System.Drawing.Point(0, 0);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new System.Drawing.Size(388, 172);
            this._pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this._pictureBox.TabIndex = 0;
            this._pictureBox.TabStop = false;
            // 
            // CaeImagePropertyPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CaeImagePropertyPageControl";
            this.Size = new System.Drawing.Size(603, 346);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Studio.Forms.TreeControl _treeControl;
        private Studio.Forms.PropertyGridControl _propertyGridContol;
        private System.Windows.Forms.PictureBox _pictureBox;
    }
}
