/*
 * Wraps the WPF tree control in a Windows Forms user control so Forms screens can host it through
 * an ElementHost inside a ToolStripContainer. Most properties, methods and events forward straight
 * to the inner TreeControl, which InitializeComponent creates and the constructor then configures
 * and subscribes to. The wrapper turns WPF input into Windows Forms form: key presses become Forms
 * KeyEventArgs, and a mouse press followed by a release becomes a Forms MouseEventArgs. A
 * selection change in the inner control is raised again as two events of this wrapper, followed by
 * a virtual hook for subclasses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl;
using TreeControl = Prisarix.Studio.WPF.TreeControl.TreeControl;

namespace Studio.Kit.FormsToWpf
{
    public class FormsToWpfTreeControl : UserControl, ITreeControl
    {
        /// <summary>
        /// Holds the button of the last mouse-down on the tree. It is null until a press is seen
        /// and again after each mouse-up, so a release on its own produces no TreeMouseUp.
        /// </summary>
        private MouseButton? _lastButton;
            
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Hosts the WPF TreeControl inside the Forms control tree and is docked to fill the tool
        /// strip container's content panel.
        /// </summary>
        private ElementHost _elementHost;

        /// <summary>
        /// Handlers are attached directly to the inner control's event, so the subscriptions are
        /// stored there rather than on this wrapper.
        /// </summary>
        public event EventHandler<Prisarix.Studio.WPF.TreeControl.TreeControl.DragAndDropEventArgs> DragAndDrop
        {
            add { TreeControl.DragAndDrop += value; }
            remove { TreeControl.DragAndDrop -= value; }
        }

        public bool AllowDragAndDrop
        {
            get { return TreeControl.AllowDragAndDrop; }
            set { TreeControl.AllowDragAndDrop = value; }
        }

        public FormsToWpfTreeControl()
        {
            // This must run first because TreeControl is created inside InitializeComponent; the
            // lines below would otherwise hit a null property.
            InitializeComponent();
            // Single-mark selection is the starting mode, and the SelectionMode property can
            // change it later.
            TreeControl.SelectionMode = SelectionModeEnum.SingleMark;
            TreeControl.TreeKeyDown += TreeControlTreeKeyDown;
            TreeControl.SelectionChanged += TreeControlSelectionChanged;
            TreeControl.MouseDown += TreeControlMouseDown;
            TreeControl.MouseUp += TreeControlMouseUp;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The inner tree is cleared only in this branch, that is, on an explicit dispose while
            // a components container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
                TreeControl.ClearTree();
            }
            base.Dispose(disposing);
        }

        public bool ShowUpDownToolBar
        {
            get { return TreeControl.ShowUpDownToolBar; }
            set { TreeControl.ShowUpDownToolBar = value; }
        }

        private void TreeControlMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Conversion happens only when TreeMouseUp has a subscriber and a matching mouse-down
            // was recorded.
            if (TreeMouseUp != null && _lastButton.HasValue)
            {
                MouseButtons button = MouseButtons.None;
                switch (_lastButton.Value)
                {
                    case MouseButton.Left:
                        button = MouseButtons.Left;
                        break;
                    case MouseButton.Right:
                        button = MouseButtons.Right;
                        break;
                    case MouseButton.Middle:
                        button = MouseButtons.Middle;
                        break;
                    case MouseButton.XButton1:
                        button = MouseButtons.XButton1;
                        break;
                    case MouseButton.XButton2:
                        button = MouseButtons.XButton2;
                        break;
                    default:
                        // MouseButton has just these five named values, so this throws only for an
                        // out-of-range cast value.
                        throw new ArgumentOutOfRangeException();
                }
                var point = e.GetPosition(TreeControl);
                // The position is taken relative to the WPF tree and truncated to int, so 12.7
                // becomes 12. The click count is fixed at 1 and the wheel delta at 0.
                var args = new System.Windows.Forms.MouseEventArgs(button, 1, ((int)point.X), ((int)point.Y), 0);
                TreeMouseUp(this, args);
            }
            // This is cleared on every release, whether or not the event was raised.
            _lastButton = null;
        }

        private void TreeControlMouseDown(object sender, MouseButtonEventArgs e)
        {
            // ChangedButton is the button that caused this event, and MouseUp later reports it.
            _lastButton = e.ChangedButton;
        }

        private void TreeControlSelectionChanged(object sender, EventArgs e)
        {
            // Subscribers see SelectedItemChanged first and SelectionChanged second, and
            // subclasses get OnSelectedItemChanged last.
            InvokeSelectedItemChanged(EventArgs.Empty);
            InvokeSelectionChanged();
            OnSelectedItemChanged();
        }

        public event EventHandler<EventArgs> SelectionChanged;

        public void InvokeSelectionChanged()
        {
            // Copying the delegate first means an unsubscribe on another thread cannot leave it
            // null between the check and the call.
            EventHandler<EventArgs> handler = SelectionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void TreeControlTreeKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // KeyInterop maps the WPF Key to a Win32 virtual-key code, which matches the Forms
            // Keys value. Modifier flags are not added, so Ctrl+C arrives as a plain C.
            var key = (Keys)KeyInterop.VirtualKeyFromKey(e.Key);
            TreeKeyDown?.Invoke(this, new System.Windows.Forms.KeyEventArgs(key));
        }


        /// <summary>
        /// This outer container holds the element host. Its left, right and bottom tool strip
        /// panels are hidden, leaving only the top panel visible.
        /// </summary>
        public ToolStripContainer ToolBar { get; private set; }

        /// <summary>
        /// Protected so subclasses can reach the WPF tree directly; it is set once, in
        /// InitializeComponent.
        /// </summary>
        protected Prisarix.Studio.WPF.TreeControl.TreeControl TreeControl { get; private set; }

        public void SaveCurrentExpandState()
        {
            TreeControl.SaveCurrentExpandState();
        }

        public void SaveSelectedItemsExpandState()
        {
            TreeControl.SaveSelectedItemsExpandState();
        }

        public void LoadLastExpandState()
        {
            TreeControl.LoadLastExpandState();
        }

        public void LoadSelectedItemsExpandState()
        {
            TreeControl.LoadSelectedItemsExpandState();
        }

        public event EventHandler<System.Windows.Forms.KeyEventArgs> TreeKeyDown;

        /// <summary>
        /// An empty hook for subclasses to override; it runs after both selection events have been
        /// raised.
        /// </summary>
        protected virtual void OnSelectedItemChanged()
        {
            
        }

        /// <summary>
        /// Protected, so only this class and its subclasses can subscribe to translated mouse
        /// releases.
        /// </summary>
        protected event System.Windows.Forms.MouseEventHandler TreeMouseUp;

        public bool ExpandOnDoubleClick
        {
            get { return TreeControl.ExpandOnDoubleClick; }
            set { TreeControl.ExpandOnDoubleClick = value; }
        }

        public double FiltredItemsOpacity
        {
            get { return TreeControl.FiltredItemsOpacity; }
            set { TreeControl.FiltredItemsOpacity = value; }
        }

        public bool ShowFiltredItems
        {
            get { return TreeControl.ShowFiltredItems; }
            set { TreeControl.ShowFiltredItems = value; }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHost = new ElementHost();
            this.TreeControl = new TreeControl();
            this.ToolBar = new ToolStripContainer();
            this.ToolBar.ContentPanel.SuspendLayout();
            this.ToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // _elementHost
            // 
            this._elementHost.Dock = DockStyle.Fill;
            this._elementHost.Location = new System.Drawing.Point(0, 0);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(258, 276);
            this._elementHost.TabIndex = 1;
            this._elementHost.Text = "_elementHost";
            _elementHost.Child = TreeControl;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanelVisible -- всегда false.
            // 
            this.ToolBar.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.ToolBar.ContentPanel.Controls.Add(this._elementHost);
            this.ToolBar.ContentPanel.Size = new System.Drawing.Size(258, 276);
            this.ToolBar.Dock = DockStyle.Fill;
            // 
            // toolStripContainer1.LeftToolStripPanelVisible -- всегда false.
            // 
            this.ToolBar.LeftToolStripPanelVisible = false;
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "_toolStripContainer";
            // 
            // toolStripContainer1.RightToolStripPanelVisible -- всегда false.
            // 
            this.ToolBar.RightToolStripPanelVisible = false;
            this.ToolBar.Size = new System.Drawing.Size(258, 301);
            this.ToolBar.TabIndex = 2;
            this.ToolBar.Text = "toolStripContainer1";
            // 
            // FormsToWpfTreeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ToolBar);
            this.Name = "FormsToWpfTreeControl";
            this.Size = new System.Drawing.Size(258, 301);
            this.ToolBar.ContentPanel.ResumeLayout(false);
            this.ToolBar.ResumeLayout(false);
            this.ToolBar.PerformLayout();
            this.ResumeLayout(false);

        }

        #region ITreeControl Members

        /// <summary>
        /// Deselects all items in the tree, then locates an item 
        /// in the tree based on the full path name and selects it.
        /// </summary>
        public void SelectItemByPath(string path)
        {
            TreeControl.SelectItemByPath(path);
        }

        public string SelectedItemPath
        {
            get { return TreeControl.SelectedItemPath; }
        }

        public bool ShowItemImage
        {
            get { return TreeControl.ShowItemImage; }
            set { TreeControl.ShowItemImage = value; }
        }

        public IItem SelectedItem
        {
            // Returns the first selected item, or null when nothing is selected.
            get { return TreeControl.SelectedItems.Length > 0 ? TreeControl.SelectedItems[0] : null; }
            set { TreeControl.SelectItem(value); }
        }

        public IComparer<IItem> ItemSorter
        {
            get { return TreeControl.ItemSorter; }
            set { TreeControl.ItemSorter = value; }
        }

        public Predicate<IItem> Filter
        {
            get { return TreeControl.Filter; }
            set { TreeControl.Filter = value; }
        }

        public Predicate<IItem> VisibilityFilter
        {
            get { return TreeControl.VisibilityFilter; }
            set { TreeControl.VisibilityFilter = value; }
        }

        public Predicate<IItem> ExpandFilter
        {
            get { return TreeControl.ExpandFilter; }
            set { TreeControl.ExpandFilter = value; }
        }

        public List<IItem> RootList
        {
            get { return TreeControl.RootList; }
        }

        public ISortTableItem SortTable
        {
            get { return TreeControl.SortTable; }
            set { TreeControl.SortTable = value; }
        }


        public List<ISortTableItem> BuildExpandState<TSort>() where TSort : SortTableItem, new()
        {
            return TreeControl.BuildExpandState<TSort>();
        }

        public void SynchronizeExpandState()
        {
            TreeControl.SynchronizeExpandState();
        }

        public bool ShowColapseChildrenButton
        {
            get { return TreeControl.ShowColapseChildrenButton; }
            set { TreeControl.ShowColapseChildrenButton = value; }
        }

        public bool EditTextOnF2
        {
            get { return TreeControl.EditTextOnF2; }
            set { TreeControl.EditTextOnF2 = value; }
        }

        public SelectionModeEnum SelectionMode
        {
            get { return TreeControl.SelectionMode; }
            set { TreeControl.SelectionMode = value; }
        }

        public IItem[] SelectedItemList
        {
            get { return TreeControl.SelectedItems; }
        }

        public List<IItem> SelectedItemsThroughCategories
        {
            get { return TreeControl.SelectedItemsThroughCategories; }
        }

        #endregion

        #region Члены ITreeControl

        public event EventHandler PropertyGridChanged
        {
            add { TreeControl.PropertyGridChanged += value;  }
            remove { TreeControl.PropertyGridChanged -= value;  }
        }

        public IPropertyGridControl PropertyGrid
        {
            get { return TreeControl.PropertyGrid; }
            set { TreeControl.PropertyGrid = value; }
        }

        public bool ShowImages
        {
            get { return TreeControl.ShowImages; }
            set { TreeControl.ShowImages = value; }
        }

        public bool IsReadOnly
        {
            get { return TreeControl.IsReadOnly; }
            set { TreeControl.IsReadOnly = value; }
        }

        public event EventHandler SelectedItemChanged;

        public void InvokeSelectedItemChanged(EventArgs e)
        {
            EventHandler handler = SelectedItemChanged;
            if (handler != null) handler(this, e);
        }

        public event EventHandler DblClick
        {
            add { TreeControl.DblClick += value;  }
            remove { TreeControl.DblClick -= value;  }
        }

        /// <summary>
        /// Virtual, so subclasses can intercept the adding of roots; the base version only
        /// forwards.
        /// </summary>
        public virtual void AddRoot(IItem item)
        {
            TreeControl.AddRoot(item);
        }

        public void InsertRoot(int index, IItem item)
        {
            TreeControl.InsertRoot(index, item);
        }

        public void AddRootAfter(IItem root, IItem addAfter)
        {
            TreeControl.AddRootAfter(root, addAfter);
        }

        public void MoveUpItem(IItem item)
        {
            TreeControl.MoveUpItem(item);
        }

        public void MoveDownItem(IItem item)
        {
            TreeControl.MoveDownItem(item);
        }

        public void MoveItem(IItem item, bool moveUp)
        {
            TreeControl.MoveItem(item, moveUp);
        }

        public void MoveUpSelectedItem()
        {
            TreeControl.MoveUpSelectedItem();
        }

        public void MoveDownSelectedItem()
        {
            TreeControl.MoveDownSelectedItem();
        }

        public void BeginUpdate()
        {
            TreeControl.BeginUpdate();
        }

        public void EndUpdate()
        {
            TreeControl.EndUpdate();
        }

        public void RemoveRoot(IItem item)
        {
            TreeControl.RemoveRoot(item);
            // This is the static object.Equals, so a null selection is handled and the item's own
            // equality override decides the match.
            if (Equals(SelectedItem, item))
                SelectedItem = null;
            // Refresh repaints the Forms control after the removal.
            Refresh();
        }

        public void ClearTree()
        {
            TreeControl.ClearTree();
        }

        public void ReloadTree()
        {
            TreeControl.ReloadTree();
        }

        public void ExpandAll()
        {
            TreeControl.ExpandAll();
        }

        public List<string> GetCollapsedItems()
        {
            return TreeControl.GetCollapsedItems();
        }

        public void SelectItem(Predicate<IItem> predicate)
        {
            // Throws on a null predicate before anything reaches the inner control.
            Prisarix.Guard.ThrowIf.Argument.IsNull(predicate, "predicate");
            TreeControl.SelectItem(predicate);
        }

        public event EventHandler ItemClick
        {
            add { TreeControl.ItemClick += value; }
            remove { TreeControl.ItemClick -= value; }
        }

        public void CollapseAll()
        {
            TreeControl.CollapseAll();
        }

        /// <summary>
        /// Protected virtual: only subclasses can swap two children of a parent by index, and they
        /// may replace this forwarding.
        /// </summary>
        protected virtual void SwapItems(IItemComposite parent, int item1Index, int item2Index)
        {
            TreeControl.SwapItems(parent, item1Index, item2Index);
        }

        #endregion
    }
}
