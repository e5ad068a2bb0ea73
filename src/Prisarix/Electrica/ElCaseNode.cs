/*
 * Wraps any object as a tree node and takes its text and image from it when it is an IAcadObject.
 * Build walks IPortMaster objects recursively and adds one child node per port. Cases collects the
 * ElDbCase objects of this node's fider and of all descendant nodes.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE;
using Prisarix.Acad;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Узел дерева
    /// </summary>
    public sealed class ElCaseNode : ItemCompositeSingleImage
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ElCaseNode(object obj)
            : base(null)
        {
            // For objects that are not IAcadObject, the node keeps the default text and image.
            NodeObject = obj;
            IAcadObject acadObject = obj as IAcadObject;
            if (acadObject != null)
            {
                Text = acadObject.TreeText;
                Image = acadObject.Image;
            }
        }

        /// <inheritdoc />
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            // The children are typed as ElCaseNode, which lets the CaseNodes cast succeed.
            return new ItemCollection<ElCaseNode>(this);
        }

        /// <summary>
        /// Дочерние узлы
        /// </summary>
        public ItemCollection<ElCaseNode> CaseNodes => Children as ItemCollection<ElCaseNode>;

        /// <summary>
        /// Объект который хранится в этом узле
        /// </summary>
        public object NodeObject { get; set; }

        /// <summary>
        /// Коробки в этом узле
        /// </summary>
        public List<ElDbCase> Cases
        {
            get
            {
                // The list is rebuilt on every read by walking the whole subtree, so its cost
                // grows with the subtree size.
                List<ElDbCase> result = new List<ElDbCase>();

                ElFider fider = NodeObject as ElFider;
                // Only an ElFider with a FiderGroupNet adds cases of its own. Split-case devices
                // whose PropertyObject is not an ElDbCase are skipped by OfType.
                if (fider?.FiderGroupNet != null)
                {
                    List<ElGroupDevice> groupDevList = fider.FiderGroupNet.SplitCases;
                    result.AddRange(groupDevList.Select(groupDev => (object)groupDev.PropertyObject).OfType<ElDbCase>());
                }

                // Cases from children are appended with no removal of duplicates, so a case
                // reachable through two nodes is listed twice.
                foreach (ElCaseNode node in Children.OfType<ElCaseNode>())
                {
                    result.AddRange(node.Cases);
                }

                return result;
            }
        }

        /// <summary>
        /// Создает узлы
        /// </summary>
        internal void Build()
        {
            // Objects without ports become leaves.
            IPortMaster portMaster = NodeObject as IPortMaster;
            if (portMaster == null)
                return;

            // Each port becomes a child that is built in turn. Children are appended without
            // clearing, so a second Build call on the same node adds a second set.
            foreach (IPort port in portMaster.PortList)
            {
                ElCaseNode portNode = new ElCaseNode(port);
                Children.Add(portNode);
                portNode.Build();
            }
        }
    }
}
