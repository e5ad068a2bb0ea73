/*
 * Extension checks for whether two joint objects, or two nodes, share a connected node; each
 * builds the full list of shared items and answers true when it is not empty.
 */
using Prisarix.Common.Nets;
using System;
using System.Linq;

namespace Prisarix.Acad.Net
{
    public static class NetTools
    {
        public static bool IsBridge(this IJointObject fJoint, IJointObject sJoint)
        {
            var jointsOnFirst = fJoint.Nodes.Where(jNode => sJoint.Nodes.Contains(jNode)).ToList();
            return jointsOnFirst.Count > 0;
        }
        public static bool IsLinked(this INode fNode, INode sNode)
        {
            var jointsOnFirst = fNode.Nodes.Where(jNode => sNode.Nodes.Contains(jNode)).ToList();
            return jointsOnFirst.Count > 0;
        }
        /// <summary>
        /// Looks two levels down, so two objects count as linked when any node under one shares a
        /// node with any node under the other.
        /// </summary>
        public static bool IsObjectLinked(this INode fObj, INode sObj)
        {
            var fJointObjs = fObj.Nodes.SelectMany(node => node.Nodes);
            var sJointObjs = sObj.Nodes.SelectMany(node => node.Nodes);
            var jointsOnFirst = fJointObjs.Where(fJoint => sJointObjs.Contains(fJoint)).ToList();
            return jointsOnFirst.Count > 0;
        }
    }
}
