/*
 * Turns the nodes of an IAcadNet into a serializable tree of EtNode objects rooted at shell port
 * masters. Build collects the accepted masters, sorts them and creates a node for each. Node
 * creation passes along upNodes, the chain of nodes whose Build is in progress, and refuses any
 * object already on that chain. Every created node is also kept in EtNodes so a derived class can
 * reach all of them later.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

[ItemSerializable]
public class EtModel
{
    /// <summary>
    /// Holds every node created, nested ones included, in creation order; unlike Shells, it is not
    /// serialized.
    /// </summary>
    protected List<EtNode> EtNodes { get; } = new();
        
    [ItemPropertySerializable]
    public List<EtNode> Shells { get; set; } = new();

    public EtModel(IAcadNet acadNet)
    {
        Guard.ThrowIf.Argument.IsNull(acadNet);
            
        AcadNet = acadNet;
    }

    public IAcadNet AcadNet { get; }

    public void SortShells()
    {
        CollectionUtills.InsertionSort(Shells, new ItemTextSorter<EtNode>());
    }

        public void Build(Predicate<IPortMaster>? shellPredicate)
        {
            var shells = CollectShells(AcadNet, shellPredicate);
            // Shells are sorted by their default ordering before nodes are made, so Shells follows
            // that order.
            CollectionUtills.InsertionSort(shells);
            
            foreach (var shell in shells)
            {
                // Each shell starts with a fresh, empty ancestor chain.
                var etNode = CreateEtNodeFider(shell, new List<EtNode>());
                if (etNode != null)
                {
                    Shells.Add(etNode);
                }
            }
        }

        private static List<IPortMaster> CollectShells(IAcadNet acadNet, Predicate<IPortMaster>? shellPredicate)
        {
            var shells = new List<IPortMaster>();
            
            foreach (var node in acadNet.Nodes)
            {
                if (node is not IPortMaster portMaster || !IsShellAccepted(portMaster, shellPredicate)) 
                    continue;
                
                shells.Add(portMaster);
            }
            
            return shells;
        }
        
        private static bool IsShellAccepted(IPortMaster shell, Predicate<IPortMaster>? predicate)
        {
            if (predicate != null)
            {
                return predicate(shell);
            }

            // With no predicate, only shells flagged IsDictate are accepted.
            return shell.IsDictate;
        }

            internal EtNodePort? CreateEtNodePort(IPort port, List<EtNode> upNodes)
            {
                Guard.ThrowIf.Argument.IsNull(port);
            
    
                // Returns null when the port is already on the chain being built, so one object
                // never appears twice along a single branch.
                if (IsExistUpChild(port, upNodes))
                    return null;
                    
                var etPort = new EtNodePort(port, this);
    
                try
                {
                    // The node is registered before Build and stays in EtNodes even if Build
                    // throws. The finally block keeps upNodes matching the nodes still under
                    // construction.
                    EtNodes.Add(etPort);
                    upNodes.Add(etPort);
                    etPort.Build(upNodes);
                }
                finally
                {
                    upNodes.Remove(etPort);
                }
    
                return etPort;
            }
    
    
            internal EtNodeMasterSlave? CreateEtNodeFider(IPortMasterSlave masterSlave, List<EtNode> upNodes)
            {
                Guard.ThrowIf.Argument.IsNull(upNodes);

                if (IsExistUpChild(masterSlave, upNodes))
                    return null;

                var etNode = new EtNodeMasterSlave(masterSlave, this);

                try
                {
                    EtNodes.Add(etNode);
                    upNodes.Add(etNode);
                    etNode.Build(upNodes);
                    return etNode;
                }
                finally
                {
                    upNodes.Remove(etNode);
                }

            }
        
            /// <summary>
            /// Compares each chain node's EtNodeObject by reference; an empty chain always gives
            /// false.
            /// </summary>
            public bool IsExistUpChild(object newChild, List<EtNode> upNodes)
            {
                Guard.ThrowIf.Argument.IsNull(upNodes);
    
                foreach (var upNode in upNodes)
                {
                    if (upNode.EtNodeObject == newChild) 
                    {
                        return true;
                    }
                }
    
                return false;
            }
        }
