/*
 * A three-pane tab for browsing data buses: the left tree lists objects of the assigned net, the
 * middle tree shows the bus of a chosen slot socket, and the right property grid shows whatever
 * was picked last in either tree. Picking an object on the left sends it to the grid and, for a
 * slot socket, rebuilds the middle tree from its BusNet. Picking an item in the middle tree
 * replaces what the grid shows. Edits made in the grid are written back by saving the edited
 * object.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Prisarix.Et;
using Prisarix.Acad;
using System.Windows.Forms;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.OPS.BusBuilder;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.EtAppAddIn
{
    public class EtModelBusPanel : UserControl, IEtTab
    {
        public EtModelBusPanel()
        {
            InitializeComponent();

            _connectedObjTreeControl.SelectedObjectChanged += ConnectedObjTreeControlSelectedObjectChanged;
            _treeControl.SelectedItemChanged += TreeControlSelectedItemChanged;
            _treeControl.ItemClick += TreeControlItemClick;
            _propertyGridControl.PropertyGrid.PropertyValueChanged += OnPropertyGridPropertyValueChanged;

            TitleText = ObjectLibOpsLocalizationDictionary.ШиныДанных.GetLocalizedString();
        }

        public bool IsVisible { get; set; } = true;

        #region свойства и события
        /// <summary>
        /// Applies to the left tree's inner TreeControl, not to the middle bus tree.
        /// </summary>
        public Predicate<IItem> VisibilityFilter
        {
            get => _connectedObjTreeControl.TreeControl.VisibilityFilter;
            set => _connectedObjTreeControl.TreeControl.VisibilityFilter = value;
        }
        #endregion

        /// <summary>
        /// Holds the last item reported by SelectedItemChanged, so that a click on the
        /// already-selected item can be recognized.
        /// </summary>
        private IItem _treeControlSelectedItem;


        /// <summary>
        /// The grid holds objects wrapped in ObjectTypeDescriptor. Only a wrapped IAcadObject is
        /// saved, and any other selection is left as is.
        /// </summary>
        private void OnPropertyGridPropertyValueChanged(object s, PropertyGridValueChangedEventArgs e)
        {
            ((_propertyGridControl.SelectedObject as ObjectTypeDescriptor)?.Object as IAcadObject)?.SaveMe();
        }

        /// <summary>
        /// Clicking the item that is already selected raises no SelectedItemChanged, yet the grid
        /// may meanwhile show an object picked in the left tree, so the item is sent to the grid
        /// again.
        /// </summary>
        private void TreeControlItemClick(object sender, EventArgs e)
        {
            if (_treeControl.SelectedItem == _treeControlSelectedItem)
                TreeControlSselectItem();
        }

        private void TreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            _treeControlSelectedItem = _treeControl.SelectedItem;
            TreeControlSselectItem();
        }

        private void TreeControlSselectItem()
        {
            // A bus point is shown through its slot socket rather than as itself. Box points and
            // segments are shown as items, and anything else clears the grid.
            if (_treeControl.SelectedItem is BusPointItem busPointItem)
                _propertyGridControl.SelectObject(busPointItem.SlotSocket);
            else if (_treeControl.SelectedItem is BoxPointItem boxPointItem)
                _propertyGridControl.SelectObject(boxPointItem);
            else if (_treeControl.SelectedItem is BusSegmentItem boxSegmentItem)
                _propertyGridControl.SelectObject(boxSegmentItem);
            else
                _propertyGridControl.SelectObject(null);
        }

        #region события
        private void ConnectedObjTreeControlSelectedObjectChanged(object sender, ConnectedObjTreeControl.SelectedObjectChangedEventArgs e)
        {
            // Only a slot socket rebuilds the bus tree, and with a null BusNet the tree stays
            // empty. Any other object leaves the previous bus tree in place while the grid still
            // switches to it.
            if (e.SelectedObject is IOpsSlotSocket socket)
            {
                _treeControl.ClearTree();
                if (socket.BusNet != null)
                    _treeControl.AddRoot(socket.BusNet.RootItem);
                _treeControl.ExpandAll();
            }

            _propertyGridControl.SelectObject(e.SelectedObject);
        }


        UserControl IEtTab.Control => this;

        public IAcadNet AcadNet
        {
            get => _connectedObjTreeControl.AcadNet;
            set
            {
                _connectedObjTreeControl.AcadNet = value;
                // Visibility is recomputed on each net assignment from whether the left tree has
                // visible roots.
                IsVisible = _connectedObjTreeControl.HasVisibleRoots;
            }
        }

        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set; }

        public event EventHandler Close;

        public void OnTabClose()
        {
            Close?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both the saved path and its restore refer to the left tree only; the bus tree's
        /// selection is not kept.
        /// </summary>
        public GlobalId[] GetSelectedPath()
        {
            return _connectedObjTreeControl.GetSelectedPath();
        }

        public void SetSelectedItemByGlobalIds(GlobalId[] path)
        {
            _connectedObjTreeControl.SetSelectedItemByGlobalIds(path);
        }

        string IEtTab.Text => TitleText;
        public string TitleText { get; set; }

        #endregion

        private IContainer components;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private PropertyGridControl _propertyGridControl;
        private ConnectedObjTreeControl _connectedObjTreeControl;
        private TreeControl _treeControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The left pane holds the object tree. The right pane is split again between the bus tree
        /// and the property grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this._propertyGridControl = new PropertyGridControl();
            this._connectedObjTreeControl = new ConnectedObjTreeControl();
            this._treeControl = new TreeControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this._connectedObjTreeControl);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new Size(656, 335);
            this.splitContainer1.SplitterDistance = 224;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this._treeControl);
            this.splitContainer2.Panel2.Controls.Add(this._propertyGridControl);
            this.splitContainer2.Size = new Size(428, 335);
            this.splitContainer2.SplitterDistance = 215;
            this.splitContainer2.TabIndex = 0;
            // 
            // _propertyGridControl
            // 
            this._propertyGridControl.Dock = DockStyle.Fill;
            this._propertyGridControl.Location = new Point(0, 0);
            this._propertyGridControl.Name = "_propertyGridControl";
            this._propertyGridControl.SelectedObject = null;
            this._propertyGridControl.SelectedObjects = new object[0];
            this._propertyGridControl.ShowToolStrip = true;
            this._propertyGridControl.Size = new Size(209, 335);
            this._propertyGridControl.TabIndex = 0;
            // 
            // _connectedObjTreeControl
            // 
            this._connectedObjTreeControl.AcadNet = null;
            this._connectedObjTreeControl.Dock = DockStyle.Fill;
            this._connectedObjTreeControl.Location = new Point(0, 0);
            this._connectedObjTreeControl.Name = "_connectedObjTreeControl";
            this._connectedObjTreeControl.Size = new Size(224, 335);
            this._connectedObjTreeControl.TabIndex = 0;
            // 
            // _treeControl
            // 
            this._treeControl.Dock = DockStyle.Fill;
            this._treeControl.ExpandFilter = null;
            this._treeControl.VisibilityFilter = null;
            this._treeControl.ItemSorter = null;
            this._treeControl.Location = new Point(0, 0);
            this._treeControl.Name = "_treeControl";
            this._treeControl.PropertyGrid = null;
            this._treeControl.SelectedItem = null;
            this._treeControl.SelectionMode = SelectionModeEnum.Single;
            this._treeControl.ShowImages = true;
            this._treeControl.ShowNodeToolTips = true;
            this._treeControl.Size = new Size(215, 335);
            this._treeControl.Sorting = Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            this._treeControl.TabIndex = 0;
            // 
            // EtModelBusPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "EtModelTrainPanel";
            this.Size = new Size(656, 335);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
