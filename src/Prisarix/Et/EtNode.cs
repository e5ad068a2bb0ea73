/*
 * Base for nodes of the Et tree. When a node's Object is an IAcadObject, Build subscribes to that
 * object's change events and FreeEvents unsubscribes them. A structural change triggers
 * UpdateStruct, which releases the events of all descendants, clears the children and lets the
 * subclass rebuild them through BuildChildren. Context menus start from a provider resolved for
 * Object, and a show-on-plan command is added when the model is an EtModelNet with
 * ShowObjectsOnPlan set and Object is an AcadNode.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.EtModel;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Et
{
    public abstract class EtNode : ItemCompositeSingleImage
    {
        /// <summary>
        /// The delegates are stored so FreeEvents removes the same instances that Build added.
        /// </summary>
        private EventHandler? _acadObjectStructChanged;
        private EventHandler? _acadObjectChanged;

        protected EtNode(EtModel etModel)
            : base(null)
        {
            ThrowIf.Argument.IsNull(etModel);
            EtModelNet = etModel;
        }

        /// <summary>
        /// Subclasses fill Children here, passing the path on to the model factories; the base adds
        /// nothing.
        /// </summary>
        protected virtual void BuildChildren(List<EtNode> upNodes)
        {
            // inheritor
        }

        /// <summary>
        /// IsExistUpChild compares this value against objects on the build path; subclasses set it
        /// to the port or master-slave they wrap.
        /// </summary>
        public object? EtNodeObject { get; set; }

        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new ItemCollection<EtNode>(this);
        }

        public ItemCollection<EtNode>? ETNodes => Children as ItemCollection<EtNode>;

        public virtual object? Object => null;

        internal EtModel EtModelNet { get; }

        /// <summary>
        /// Очистить события
        /// </summary>
        public virtual void FreeEvents()
        {
            if (Object is not IAcadObject acadObject)
            {
                // A node whose Object is not an IAcadObject never subscribed in Build, so there is
                // nothing to release.
                return;
            }

            acadObject.ObjectStructChanged -= _acadObjectStructChanged;
            acadObject.ObjectChanged -= _acadObjectChanged;

            // The tree control captured by GetContextMenuStrip is forgotten as well.
            _treeControl = null;
        }

        /// <summary>
        /// Создать дерево визуальных элементов.
        /// </summary>
        /// <param name="upNodes">Список вершин с пути построения дерева к данному обьекту.</param>
        public virtual void Build(List<EtNode>? upNodes)
        {
            if (Object is not IAcadObject acadObject)
            {
                return;
            }

            _acadObjectStructChanged = OnAcadObjectStructChanged;
            acadObject.ObjectStructChanged += _acadObjectStructChanged;
            _acadObjectChanged = OnAcadObjectChanged;
            acadObject.ObjectChanged += _acadObjectChanged;
        }

        protected virtual void OnAcadObjectChanged(object? sender, EventArgs e)
        {
            // inheritor
        }

        private void OnAcadObjectStructChanged(object? sender, EventArgs e)
        {
            UpdateStruct();
        }

        // ReSharper disable once InconsistentNaming
        protected TreeControl? _treeControl;

        public virtual List<ContextMenuCommandItem> GetContextMenuStrip(TreeControl tree)
        {
            // The tree is remembered so later menu actions, such as detach-all on a port node, can
            // suspend its updates.
            _treeControl = tree;
            return BuildContextMenu();
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return BuildContextMenu();
        }

        protected virtual List<ContextMenuCommandItem> BuildContextMenu()
        {
            var menu = new List<ContextMenuCommandItem>();

            var provider = CwPlatform.ResolveNotNull<IEtModelContextMenuProviderManager>().GetProvider(Object);
            if (provider != null)
            {
                // The provider's list replaces the empty default, so any item added below is
                // appended to the list the provider returned.
                menu = provider.GetMenuItems();
            }

            if (EtModelNet is EtModelNet modNet)
            {
                if (modNet.ShowObjectsOnPlan is not null && Object is AcadNode)
                {
                    ContextMenuCommandItem item = new("_showOnPlan", LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ShowOnPlanMenu), null, null)
                    {
                        ClickDelegate = (MenuItemClickEventArgs _) => modNet.ShowObjectsOnPlan!.Invoke(new List<IAcadNode> {(Object as AcadNode)!})
                    };
                    item.Image = (System.Enum) ObjectLib.WireCommon.Db.Images.ZoomPan;
                    menu.Add(item);
                }
            }

            return menu;
        }

        protected void SaveAcadNet()
        {
            // Both the model and its net are accessed null-conditionally before the modified
            // objects are saved.
            EtModelNet?.AcadNet?.ModelObjects.SaveMeModifiedObjects();
        }

        internal void UpdateStruct()
        {
            try
            {
                // BeginUpdate is paired with EndUpdate in finally, so updates resume even if
                // rebuilding throws.
                Children.BeginUpdate();
                // Descendants release their object events before they are cleared, so removed
                // nodes stop reacting to changes.
                FreeChildEvents(this);
                Children.Clear();
                // The path starts empty, without this node or its ancestors, so cycle checks in
                // the rebuild cover only nodes created during it.
                BuildChildren(new List<EtNode>());
            }
            finally
            {
                Children.EndUpdate();
            }
        }

        /// <summary>
        /// Freeing is depth-first, with children before their parent; the node passed in is not
        /// freed here.
        /// </summary>
        private static void FreeChildEvents(EtNode node)
        {
            if (node.ETNodes == null)
            {
                return;
            }

            foreach (var child in node.ETNodes)
            {
                FreeChildEvents(child);
                child.FreeEvents();
            }
        }

        /// <summary>
        /// Port nodes set this when they add a slave child.
        /// </summary>
        public bool IsSlaveNode { get; set; }
    }
}
