/*
 * Pairs a drop-down of objects, supplied by the wizard for a given net, with a tree rooted at the
 * current node. SetWizard must be called before SetCurrent or UpdateCombo, because UpdateCombo
 * asks _wizard for the list. SetCurrent stores the node, refills the drop-down and rebuilds the
 * tree. Choosing a port or port master in the drop-down wraps it in a PortMasterNode and makes it
 * the new root. Selecting a tree node copies its RealObj into SelectedObject and notifies
 * SelectedItemChanged.
 */
using Prisarix.Acad;
using Prisarix.CAE.AttacherComponent;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Prisarix.CAE
{
    public partial class TreeObjStructureControl : UserControl
    {
        /// <summary>
        /// Lets the combo show an object's TitleName through ToString. A null object shows as an
        /// empty string.
        /// </summary>
        private sealed class TextWrapper
        {
            public readonly IAcadObject RefObject;
            public TextWrapper(IAcadObject refObject)
            {
                RefObject = refObject;
            }
            public override string ToString()
            {
                if (RefObject != null)
                {
                    return RefObject.TitleName;
                }
                return string.Empty;
            }
        }

        public TreeObjStructureControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Root of the tree. When it is null, UpdateViewInner leaves the tree empty.
        /// </summary>
        private NodeBase _currentObject;
        /// <summary>
        /// Parallel to _listWrappers and to the combo items. Index i refers to the same object in
        /// all three.
        /// </summary>
        private List<IAcadObject> _listObject;
        private List<TextWrapper> _listWrappers;
        /// <summary>
        /// A public delegate field rather than an event. It is invoked only after SelectedObject
        /// has been updated.
        /// </summary>
        public EventHandler SelectedItemChanged;

        private IMasterDeviceConnecting _wizard;

        public void SetWizard(IMasterDeviceConnecting wizard)
        {
            this._wizard = wizard;
        }

        public void SetCurrent(NodeBase currentObj, IAcadNet acadNet)
        {
            // Must be set before UpdateCombo, which uses it to pick the matching combo entry.
            _currentObject = currentObj;
            UpdateCombo(acadNet);
            UpdateView();
            _tree.ExpandAll();
        }

        public void UpdateView()
        {
                UpdateViewInner();
        }

        public Studio.Forms.TreeControl Tree
        {
            get { return _tree; }
            private set { _tree = value; }
        }

        /// <summary>
        /// Rebuilds the tree from scratch on every call and selects the root's default item. It
        /// re-enables the combo and the select button whether or not there is a root.
        /// </summary>
        private void UpdateViewInner()
        {
            if (_currentObject != null)
            {
                _tree.ClearTree();
                _tree.AddRoot(_currentObject);
                _tree.SelectedItem = _currentObject.GetDefaultSelectedItem();
                _tree.ExpandAll();
            }
            else
            {
                _tree.ClearTree();
            }
            _objectsCmbB.Enabled = true;
            SelectButton.Enabled = true;
        }

        /// <summary>
        /// Always builds a new wrapper list, one wrapper per object in the same order, so combo
        /// indexes line up with _listObject.
        /// </summary>
        private void InitTextList(List<IAcadObject> listObject)
        {
            _listWrappers = new List<TextWrapper>();
            foreach (var obj in listObject)
            {
                TextWrapper wrp = new TextWrapper(obj);
                _listWrappers.Add(wrp);
            }
        }
        public Button SelectButton
        {
            get { return _selectButton; }
            private set { _selectButton = value; }
        }

        public void ExpandRoot()
        {
            _tree.CollapseAll();
            Tree.ExpandRoot();
        }

        private void _objectsCmbB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index is used directly as an index into _listObject, relying on the
            // parallel order. For example, choosing the third entry (index 2) reads _listObject[2]
            // and _listWrappers[2].
            int idx = _objectsCmbB.SelectedIndex;
            IAcadObject obj = _listObject[idx];
            if (obj is IPortMaster || obj is IPort)
            {
                NodeBase node;
                if (obj is IPortMaster)
                {
                    node = new PortMasterNode(obj as IPortMaster);
                }
                else //IPort 
                {
                  // A plain port is also wrapped in a PortMasterNode, through the constructor that
                  // takes an IPort.
                  node = new PortMasterNode(obj as IPort);
                }
                _currentObject = node;
                 _tree.ClearTree();
                 _tree.AddRoot(_currentObject);
                if (_currentObject != null)
                {
                    _objectsCmbB.SelectedItem = _listWrappers[idx];
                }
            }
            // For objects that are neither ports nor port masters, the root is not replaced. The
            // tree is simply rebuilt from the existing _currentObject.
            UpdateView();
        }

        public void UpdateCombo(IAcadNet acadNet)
        {
            // The wizard writes the object list for this net into the out variable, which replaces
            // _listObject.
            _wizard.GetDD(out List<IAcadObject> listObject, acadNet);
            _listObject = listObject;
            InitTextList(_listObject);
            _objectsCmbB.Items.Clear();
            if (_listWrappers == null || _listObject == null)
            {
                return;
            }
            // With no objects, the combo stays cleared and nothing is selected.
            if (_listWrappers.Count == 0 || _listObject.Count == 0)
            {
                return;
            }
            foreach (TextWrapper textWrapper in _listWrappers)
            {
                _objectsCmbB.Items.Add(textWrapper);
            }
            if (_currentObject != null)
            {
                _objectsCmbB.SelectedItem = GetCurrentActiveWrapper();
            }
        }

        /// <summary>
        /// Finds the current node's RealObj in _listObject and returns the wrapper at the same
        /// index. For example, an object at index 3 gives _listWrappers[3]. If it is absent (-1),
        /// the result is null, and assigning null clears the combo selection.
        /// </summary>
        private TextWrapper GetCurrentActiveWrapper()
        {
            int i = _listObject.IndexOf(_currentObject.RealObj);
            if (i == -1)
            {
                return null;
            }
            return _listWrappers[i];
        }

        private void explorerTree1_SelectedItemChanged(object sender, EventArgs e)
        {
            // Items that are not NodeBase, or a null selection, are ignored. SelectedObject then
            // keeps its previous value.
            NodeBase selectedNode = _tree.SelectedItem as NodeBase;

            if (selectedNode == null)
            {
                return;
            }
            // определим какой объект содержится в ноде 
            // которую только что выбрали

            SelectedObject = selectedNode.RealObj;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        public IAcadObject SelectedObject { get; set; }

        /// <summary>
        /// Clears what is shown but keeps _currentObject and _listObject. A later UpdateView
        /// rebuilds the tree from _currentObject if it is set.
        /// </summary>
        public void ClearData()
        {
            _tree.ClearTree();
            _objectsCmbB.Items.Clear();
            _listWrappers?.Clear();
            SelectedObject = null;
        }
    }
}
