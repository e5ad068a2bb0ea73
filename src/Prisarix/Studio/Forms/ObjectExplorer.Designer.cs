using System.ComponentModel;
using System.Windows.Forms;
using Prisarix.Studio.WPF;

namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// <see cref="UserControl"/> предоставляющий обозреватель объектов.
    /// </summary>
    public class ObjectExplorer : UserControl
    {
        private IContainer components;
        private Splitter _splitter;

        public ObjectExplorer() => InitializeComponent();

        private void _explorerTree_SelectedItemChanged(object sender, System.EventArgs e) => PropertyGrid.SelectObject(ExplorerTree.SelectedItem);

        /// <summary>
        /// <see cref="TreeControl"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeControl ExplorerTree { get; private set; }

        /// <summary>
        /// <see cref="PropertyGridControl"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PropertyGridControl PropertyGrid { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ExplorerTree = new TreeControl();
            _splitter = new Splitter();
            PropertyGrid = new PropertyGridControl();
            SuspendLayout();
            // 
            // _explorerTree
            // 
            ExplorerTree.Dock = DockStyle.Left;
            ExplorerTree.EditTextOnF2 = false;
            ExplorerTree.ExpandFilter = null;
            ExplorerTree.VisibilityFilter = null;
            ExplorerTree.ItemSorter = null;
            ExplorerTree.Location = new System.Drawing.Point(0, 0);
            ExplorerTree.Name = "ExplorerTree";
            ExplorerTree.PropertyGrid = null;
            ExplorerTree.SelectedItem = null;
            ExplorerTree.SelectionMode = Prisarix.Studio.Forms.SelectionModeEnum.Single;
            ExplorerTree.ShowColapseChildrenButton = false;
            ExplorerTree.ShowImages = true;
            ExplorerTree.ShowNodeToolTips = true;
            ExplorerTree.Size = new System.Drawing.Size(250, 400);
            ExplorerTree.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.Ascending;
            ExplorerTree.TabIndex = 0;
            ExplorerTree.SelectedItemChanged += _explorerTree_SelectedItemChanged;
            // 
            // _splitter
            // 
            _splitter.Location = new System.Drawing.Point(250, 0);
            _splitter.MinSize = 150;
            _splitter.Name = "_splitter";
            _splitter.Size = new System.Drawing.Size(3, 400);
            _splitter.TabIndex = 1;
            _splitter.TabStop = false;
            // 
            // PropertyGrid
            // 
            PropertyGrid.Dock = DockStyle.Fill;
            PropertyGrid.HelpVisible = true;
            PropertyGrid.IsReadOnly = false;
            PropertyGrid.Location = new System.Drawing.Point(253, 0);
            PropertyGrid.Name = "PropertyGrid";
            PropertyGrid.SelectedObject = null;
            PropertyGrid.SelectedObjects = new object[0];
            PropertyGrid.ShowToolStrip = true;
            PropertyGrid.Size = new System.Drawing.Size(347, 400);
            PropertyGrid.TabIndex = 2;
            // 
            // ObjectExplorer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(PropertyGrid);
            Controls.Add(_splitter);
            Controls.Add(ExplorerTree);
            Name = "ObjectExplorer";
            Size = new System.Drawing.Size(600, 400);
            ResumeLayout(false);
        }
    }
}
