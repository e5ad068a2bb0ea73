/*
 * Displays in a tree the shells that the model service builds from an assigned network, and raises
 * SelectedObjectChanged with the object behind the chosen node. Setting AcadNet frees the previous
 * model net's node events, clears the tree, builds a new model net and passes its shells to the
 * selection control above the tree. A change in that control rebuilds the tree, keeping only
 * shells of the selected boards. A selection can be saved and restored as a root-first path of
 * GlobalIds. ShowObjectsOnPlan and ShellPredicate are read while the model net is built, so set
 * them before AcadNet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.EtModel
{
    public class ConnectedObjTreeControl : UserControl
    {
        public event EventHandler<SelectedObjectChangedEventArgs> SelectedObjectChanged;

        private readonly IEtModelService _etModelService;
        /// <summary>
        /// Last node taken from a selection change; a click on this same node raises
        /// SelectedObjectChanged again, which a plain selection change would not do.
        /// </summary>
        private EtNode _selectedNode;
        private IAcadNet _acadNet;
        private IContainer components;
        private Panel panel1;
        private ElementHost elementHost1;
        private SelectionControl _selectionControl;
        private string StringAll => LocalizationManager.Localize(PlatformLocalizationDictionary.All);

        private EtModelService ShellConnectingService => (EtModelService)_etModelService;

        public ConnectedObjTreeControl()
        {
            _etModelService = CwPlatform.ResolveNotNull<IEtModelService>();

            InitializeComponent();
            TreeControl.SelectedItemChanged += OnTreeControlSelectedItemChanged;
            TreeControl.ItemClick += OnTreeControlItemClick;

            _selectionControl.SelectedItemChanged += OnTreeSelectedIndexChanged;
        }

        private void OnSelectedObjectChanged(object o) => SelectedObjectChanged?.Invoke(this, new SelectedObjectChangedEventArgs(o));

        public sealed class SelectedObjectChangedEventArgs : EventArgs
        {
            public SelectedObjectChangedEventArgs(object selectedObject)
            {
                SelectedObject = selectedObject;
            }
            public object SelectedObject { get; set; }
        }

        #region Support Path to selected Object

        /// <summary>
        /// Returns an empty array when nothing is selected or the selected item is not an EtNode.
        /// </summary>
        public GlobalId[] GetSelectedPath()
        {
            var selectedNode = TreeControl.SelectedItem as EtNode;
            var path = new List<GlobalId>();
            path.AddRange(GetPath(selectedNode));
            return path.ToArray();
        }

        /// <summary>
        /// Recurses into the parent first, so ids come out root-first. Nodes whose id is the
        /// default are skipped, but their ancestors still count: root 1 &gt; child (default id)
        /// &gt; leaf 3 gives [1, 3]. A node whose object is not an IAcadObject yields an empty
        /// array, and its ancestors are not visited.
        /// </summary>
        private GlobalId[] GetPath(EtNode etNode)
        {
            var path = new List<GlobalId>();

            if (etNode == null)
                return path.ToArray();

            if (etNode.Object is not IAcadObject acadObject)
                return path.ToArray();

            if (etNode.Parent != null)
                path.AddRange(GetPath(etNode.Parent as EtNode));

            if (acadObject.AcId != default(GlobalId))
                path.Add(acadObject.AcId);

            return path.ToArray();
        }

        /// <summary>
        /// Descends one level per id, searching only the children of the last match. If any id is
        /// not found, the loop stops with a null node, so a partly matching path clears the
        /// selection. An empty path also clears it.
        /// </summary>
        public void SetSelectedItemByGlobalIds(GlobalId[] path)
        {
            IList<IItem> parentNodes = TreeControl.RootList;
            EtNode selectedNode = null;
            for (var i = 0; i < path.Length; i++)
            {
                selectedNode = FindNode(parentNodes, path[i]);

                if (selectedNode == null)
                {
                    break;
                }

                parentNodes = selectedNode.Children;
            }
            TreeControl.SelectedItem = selectedNode;
        }

        /// <summary>
        /// Checks every node at this level first. Slave nodes never match, though their children
        /// are searched. Only if nothing matches does it search each node's subtree in order, so a
        /// match can come from a deeper level than the path implies.
        /// </summary>
        private EtNode FindNode(IList<IItem> nodes, GlobalId globalId)
        {
            var invisibleNodes = new List<EtNode>();
            foreach (var node in nodes.OfType<EtNode>())
            {
                if (node.Object is IAcadObject etNodeObj && etNodeObj.AcId == globalId && !node.IsSlaveNode)
                    return node;

                invisibleNodes.Add(node);
            }
            foreach (var invisibleNode in invisibleNodes)
            {
                var result = FindNode(invisibleNode.Children, globalId);
                if (result != null)
                    return result;
            }

            return null;
        }
        #endregion

        private void OnTreeControlItemClick(object sender, EventArgs e)
        {
            var nmNode = sender as EtNode;
            // Compares by reference with the remembered node, so only a click on the node already
            // taken from the selection change re-raises the event.
            if (_selectedNode == nmNode)
                ChangeSelectedObject(nmNode);
        }

        private void OnTreeControlSelectedItemChanged(object sender, EventArgs e)
        {
            var nmNode = TreeControl.SelectedItem as EtNode;
            // A repeated selection of an equal node is ignored. A null selection passes through
            // when no node was remembered, so it raises the event with null.
            if (_selectedNode != null && _selectedNode.Equals(nmNode))
                return;
            _selectedNode = nmNode;
            ChangeSelectedObject(nmNode);
        }

        private void ChangeSelectedObject(EtNode etNode)
        {
            if (etNode == null)
            {
                OnSelectedObjectChanged(null);
                return;
            }
            var obj = etNode.Object;
            OnSelectedObjectChanged(obj);
        }

        public TreeControl TreeControl { get; private set; }

        public IAcadNet AcadNet
        {
            get => _acadNet;
            set
            {
                _acadNet = value;
                // Every assignment rebuilds the model net and the tree, even when the same network
                // is assigned again.
                SetShells(_acadNet);
            }
        }
        
        public ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set; }
        public Predicate<IPortMaster> ShellPredicate { get; set; }

        private void SetShells(IAcadNet acadNet)
        {
            // Unhooks the old net's node events before it is discarded.
            EtModelNet?.FreeNodeEvents();

            EtModelNet = null;
            TreeControl.ClearTree();
            if (acadNet == null) return;

            EtModelNet = ShellConnectingService.BuildModelNet(acadNet, ShellPredicate);
            EtModelNet.ShowObjectsOnPlan = ShowObjectsOnPlan;
            _selectionControl.SetShells(acadNet, EtModelNet.Shells);
            // A rebuild runs here only if the tree has no visible root after SetShells.
            if (!TreeControl.HasVisibleRoots) 
                RebuildTree();
        }


        internal EtModelNet EtModelNet { get; private set; }

        public bool HasVisibleRoots => TreeControl.HasVisibleRoots;


        #region Tree

        private void OnTreeSelectedIndexChanged(object sender, EventArgs e)
        {
            RebuildTree();
        }

        private void RebuildTree()
        {
            TreeControl.ClearTree();
            var treeRootNodes = GetEtNodeList();
            foreach (var root in treeRootNodes)
            {
                TreeControl.AddRoot(root);
            }
        }
        /// <summary>
        /// With all floors selected, every shell becomes a root; otherwise only shells that
        /// HasShell matches to a selected board do. Roots are added straight to TreeControl as they
        /// are found.
        /// </summary>
        private IReadOnlyList<EtNode> GetEtNodeList()
        {
            var etNodeCollection = new List<EtNode>();
            
            if (EtModelNet == null)
                return etNodeCollection;

            var shells = EtModelNet.Shells;
            if (_selectionControl.IsAllSelectedFloors)
            {
                foreach (var shell in shells)
                    TreeControl.AddRoot(shell);
            }
            else
            {
                foreach (var shell in shells)
                {
                    if (HasShell(shell))
                        TreeControl.AddRoot(shell);
                }
            }

            return etNodeCollection;
        }


        /// <summary>
        /// Uses Equals against each selected board's Shell; returns false when no board is
        /// selected.
        /// </summary>
        private bool HasShell(IItemComposite shell)
        {
            foreach (var selectedFloor in _selectionControl.SelectedElBoards)
                if (Equals(selectedFloor.Shell, shell))
                    return true;

            return false;
        }

        #endregion


        public IReadOnlyList<GlobalId> NotSelectedBoardIds => _selectionControl.NotSelectedBoardIds;

        /// <summary>
        /// Takes ids in the same form that NotSelectedBoardIds returns, so a saved list can be
        /// handed back.
        /// </summary>
        public void SetSelectedBoard(IReadOnlyList<GlobalId> notSelectedBoardNames)
        {
            _selectionControl.SetSelectedBoard(notSelectedBoardNames);
        }

        private void ConnectedObjTreeControl_SizeChanged(object sender, EventArgs e)
        {
            // The popup gets half the control's height, but at least 200: a height of 476 gives
            // 238, and a height of 300 gives 200.
            _selectionControl.SetPopupHeight(Math.Max(Height / 2, 200));
        }

        protected override void Dispose(bool disposing)
        {
            // Node events are freed whether or not disposing is true.
            if (EtModelNet != null)
                EtModelNet.FreeNodeEvents();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            TreeControl = new TreeControl();
            _selectionControl = new SelectionControl();
            panel1 = new Panel();
            elementHost1 = new ElementHost();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Dock = DockStyle.Top;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(200, 22);
            panel1.TabIndex = 1;
            panel1.Controls.Add(elementHost1);
            // 
            // elementHost1
            // 
            elementHost1.Dock = DockStyle.Top;
            elementHost1.Location = new Point(0, 0);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new Size(100, 20);
            elementHost1.AutoSize = true;
            elementHost1.TabIndex = 0;
            elementHost1.Text = "elementHost1";
            elementHost1.Child = _selectionControl;
            // 
            // _treeControl
            // 
            TreeControl.Dock = DockStyle.Fill;
            TreeControl.ExpandFilter = null;
            TreeControl.VisibilityFilter = null;
            TreeControl.ItemSorter = null;
            TreeControl.Location = new Point(0, 21);
            TreeControl.Name = "_treeControl";
            TreeControl.SelectedItem = null;
            TreeControl.SelectionMode = SelectionModeEnum.Single;
            TreeControl.ShowImages = true;
            TreeControl.ShowNodeToolTips = true;
            TreeControl.Size = new Size(272, 455);
            TreeControl.Sorting = global::Prisarix.Studio.WPF.TreeControl.SortOrder.None;
            TreeControl.TabIndex = 1;
            // 
            // ConnectedObjTreeControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(TreeControl);
            SizeChanged += ConnectedObjTreeControl_SizeChanged;
            Controls.Add(panel1);
            Name = "ConnectedObjTreeControl";
            Size = new Size(272, 476);
            ResumeLayout(false);
        }
    }
}
