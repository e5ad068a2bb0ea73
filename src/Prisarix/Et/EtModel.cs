/*
 * Builds a tree of EtNode objects from an IAcadNet. Build selects the port masters that count as
 * shells, sorts them and turns each into an EtNodeMasterSlave root in Shells. Nodes call back into
 * CreateEtNodeFider and CreateEtNodePort while building their children, so construction recurses.
 * Each factory pushes its new node onto upNodes, the path from the root, while that node builds,
 * and pops it afterwards. IsExistUpChild refuses an object already on the path, so cycles in the
 * net stop instead of recursing forever.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;

namespace Prisarix.Et
{
    [ItemSerializable]
    public class EtModel
    {
        /// <summary>
        /// Every node created by the two factory methods is appended here and nothing in this class
        /// removes them; the derived model walks this list to release node events.
        /// </summary>
        protected List<EtNode> EtNodes { get; } = new();

        [ItemPropertySerializable]
        public List<EtNode> Shells { get; set; } = new();
        
        public EtModel(IAcadNet acadNet)
        {
            ThrowIf.Argument.IsNull(acadNet);

            AcadNet = acadNet;
        }

        public IAcadNet AcadNet { get; }

        public void SortShells()
        {
            CollectionUtills.InsertionSort(Shells, new Prisarix.Studio.Tree.ItemTextSorter<EtNode>());
        }

        /// <summary>
        /// Each call appends to Shells without clearing it first.
        /// </summary>
        public void Build(Predicate<IPortMaster>? shellPredicate)
        {
            var shells = GetShells(AcadNet, shellPredicate);
            // The shells are sorted by the default ordering of their element type before roots are
            // created, so Shells is filled in that order.
            CollectionUtills.InsertionSort(shells);
            foreach (var masterSlave in shells)
            {
                // Each root starts a fresh, empty path, so the same object can still appear under
                // several shells; only repeats along one path are cut off.
                EtNodeMasterSlave? node = CreateEtNodeFider(masterSlave, []);
                if (node != null)
                {
                    Shells.Add(node);
                }
            }
        }

        private static List<IPortMaster> GetShells(IAcadNet acadNet, Predicate<IPortMaster>? shellPredicate)
        {
            var res = new List<IPortMaster>();
            foreach (var node in acadNet.Nodes)
            {
                if (node is not IPortMaster portMaster)
                {
                    continue;
                }

                // A given predicate replaces the IsDictate test entirely rather than adding to it.
                if (shellPredicate != null)
                {
                    if (shellPredicate(portMaster))
                    {
                        res.Add(portMaster);
                    }
                }
                else
                {
                    if (portMaster.IsDictate)
                    {
                        res.Add(portMaster);
                    }
                }
            }


            return res;
        }

        internal EtNodePort? CreateEtNodePort(IPort port, List<EtNode>? upNodes)
        {
            ThrowIf.Argument.IsNull(port);
            // A port that is already on the path returns null, which callers skip; this is what
            // breaks cycles.
            if (IsExistUpChild(port, upNodes))
            {
                return null;
            }

            var node = new EtNodePort(port, this);
            try
            {
                EtNodes.Add(node);
                upNodes!.Add(node);
                // The node is on the path while it builds, so its descendants see it. The finally
                // block pops it even if Build throws, leaving the caller's path as it was.
                node.Build(upNodes);
            }
            finally
            {
                upNodes!.Remove(node);
            }

            return node;
        }

        /// <summary>
        /// Создать узел фидера 
        /// </summary>
        /// <param name="masterSlave">Мастер</param>
        /// <param name="upNodes">Список вершин с пути построения дерева к данному обьекту.</param>
        internal EtNodeMasterSlave? CreateEtNodeFider(IPortMasterSlave masterSlave, List<EtNode> upNodes)
        {
            if (IsExistUpChild(masterSlave, upNodes))
            {
                return null;
            }

            var node = new EtNodeMasterSlave(masterSlave, this);
            try
            {
                EtNodes.Add(node);
                upNodes.Add(node);
                node.Build(upNodes);
                // The return sits inside try, but the finally block still removes the node from
                // the path before the caller receives it.
                return node;
            }
            finally
            {
                upNodes.Remove(node);
            }
        }

        public bool IsExistUpChild(object newChild, List<EtNode>? upNodes)
        {
            foreach (var etNode in upNodes!)
            {
                // Both operands are typed object, so this compares references. The scan is linear,
                // so its cost grows with the depth of the path.
                if (etNode.EtNodeObject == newChild)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
