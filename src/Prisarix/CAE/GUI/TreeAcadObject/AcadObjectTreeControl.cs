/*
 * Shows IAcadObject items in a Windows Forms user control that wraps a tree control. Each root
 * object is wrapped by ItemContainerAT.Build, and selection is read and set through the objects
 * behind the nodes. Setting SelectedItem or calling ResetSelect walks the containers depth-first,
 * and the tree's own selection change is re-raised as SelectedItemChanged. Filter always adds the
 * hiding of extension objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Studio.Kit.FormsToWpf;
using static Prisarix.Kit.Reflection.TypeExtensionUtils;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Acad;
using Prisarix.Studio.WPF.TreeControl;

namespace Prisarix.CAE.GUI.TreeAcadObject
{
    public partial class AcadObjectTreeControl : System.Windows.Forms.UserControl
    {
        public AcadObjectTreeControl()
        {
            InitializeComponent();

            // This runs after InitializeComponent, which creates _tree and sets it to multiple
            // selection; here it is switched to single selection.
            _tree.SelectionMode = SelectionModeEnum.Single;
            _tree.SelectedItemChanged += _treeControl_SelectedItemChanged;
        }

        public void AddRoot(IAcadObject obj)
        {
            var i = ItemContainerAT.Build(obj);
            _tree.AddRoot(i);
        }

        public IComparer<IItem> ItemSorter
        {
            get => _tree.ItemSorter;
            set => _tree.ItemSorter = value;
        }

        public SortOrder Sorting
        {
            get => _tree.Sorting;
            set => _tree.Sorting = value;
        }

        public IAcadObject SelectedItem
        {
            // Yields null when nothing is selected, when the node isn't an ItemContainer or when
            // its owner isn't an IAcadObject.
            get => (_tree.SelectedItem as ItemContainer)?.ContainerOwner as IAcadObject;
            set
            {
                // Each root is searched in turn, stopping at the first match; when no node holds
                // the object, the current selection stays.
                foreach (IItem root in _tree.RootList)
                {
                    if (SetSelectedItem(root, value)) return;
                }
            }
        }

        /// <summary>
        /// Ищет корневой (первый) узел и выделяет его.
        /// </summary>
        public void ResetSelect()
        {
            if (!(_tree.RootList.FirstOrDefault() is ItemContainer root))
                return;

            SetSelectedItem(root, root.ContainerOwner as IAcadObject);
        }

        /// <summary>
        /// Выставляет выделенный элемент в дереве.
        /// </summary>
        /// <param name="root"> Узел в коллекции коренных элементов дерева. </param>
        /// <param name="obj"> Объект, который требуется выделить в дереве. </param>
        private bool SetSelectedItem(IItem root, IAcadObject obj)
        {
            if (!(root is ItemContainer i)) return false;

            // Compares by reference. Nodes are tried in pre-order, the node itself and then each
            // child's subtree, so the first match in the first branch wins; a node that isn't an
            // ItemContainer is skipped along with its subtree.
            if (i.ContainerOwner == obj)
            {
                _tree.SelectedItem = i;
                return true;
            }

            foreach (var item in i.Children)
            {
                if (SetSelectedItem(item, obj)) return true;
            }

            return false;
        }

        private void _treeControl_SelectedItemChanged(object sender, EventArgs e)
        {
            // Re-raised with this control as sender and empty arguments, so listeners read the new
            // object through SelectedItem.
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectedItemChanged;

        public void ClearTree() => _tree.ClearTree();
        public void ExpandAll() => _tree.ExpandAll();
        public System.Windows.Forms.ToolStripContainer ToolBar => _tree.ToolBar;

        public bool ShowItemImage
        {
            get => _tree.ShowItemImage;
            set => _tree.ShowItemImage = value;
        }

        public Predicate<IItem> Filter
        {
            get => _tree.VisibilityFilter;
            // The getter returns the combined predicate, not the one that was set; setting null
            // still hides extension objects.
            set => _tree.VisibilityFilter = CombineWithDefaultPredicate(value);
        }

        private Predicate<IItem> CombineWithDefaultPredicate(Predicate<IItem> value)
        {
            return itemObj =>
            {
                // The caller's predicate runs first. An item it passes is hidden only when it is
                // an ItemContainerAT whose owner is an extension, so other item kinds pass.
                if (value != null && !value(itemObj))
                {
                    return false;
                }

                if (itemObj is ItemContainerAT it && ExtensionTypesService.IsExtension(it.ContainerOwner))
                {
                    return false;
                }

                return true;
            };
        }

        public bool ShowImages
        {
            get => _tree.ShowImages;
            set => _tree.ShowImages = value;
        }

        public bool CheckBoxes
        {
            get => _tree.CheckBoxes;
            set => _tree.CheckBoxes = value;
        }
    }
}
