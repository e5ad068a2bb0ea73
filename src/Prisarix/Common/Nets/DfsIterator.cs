/*
 * Walks a node net depth first and rebuilds each visited node's Edges, so the walk forms a tree
 * plus marked back-links. Start forgets earlier visits. Continue keeps them, so nodes reached in
 * earlier walks are neither revisited nor expanded. GetNextNodes can be overridden to choose the
 * candidate links.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Common.Nets
{
    public class DfsIterator
    {
        private readonly HashSet<INode> _visitedNodes = new HashSet<INode>();

        protected void Start(INode device)
        {
            _visitedNodes.Clear();
            DoNetNode(device, new Edge());
        }

        protected void Continue(INode device)
        {
            DoNetNode(device, new Edge());
        }

        private void DoNetNode(INode node, IEdge prevEdge)
        {
            if (_visitedNodes.Contains(node))
                return;

            _visitedNodes.Add(node);
            // Edges is rebuilt on each visit. In a triangle A-B-C started at A, A gets A->B, B
            // gets B->C and C gets C->A marked cyclic; A->C is marked cyclic but not stored.
            node.Edges.Clear();

            foreach (var nextStep in GetNextNodes(node, prevEdge))
            {
                // The edge is skipped if the target, already visited in this walk, holds an edge
                // back to this node, so each link is stored on one side only.
                if (!_visitedNodes.Contains(nextStep.Target) || nextStep.Target.Edges.All(edge1 => edge1.Target != node))
                {
                    node.Edges.Add(nextStep);
                }

                if (_visitedNodes.Contains(nextStep.Target))
                {
                    nextStep.IsCyclic = true;

                    continue;
                }

                nextStep.Target.PrevStep = nextStep;
                DoNetNode(nextStep.Target, nextStep);
            }
        }

        protected virtual List<IEdge> GetNextNodes(INode node, IEdge prevEdge)
        {
            // The root's empty Edge has a null Source, so all its neighbours qualify; deeper down,
            // only the node just come from is dropped.
            return node.Nodes.Where(n => n != prevEdge.Source).Select(nextNode => new Edge { Source = node, Target = nextNode }).Cast<IEdge>().ToList();
        }
    }
}
