/*
 * Extends the edge iterator so that every joint node it expands during a walk is collected in
 * NetJoints.
 */
using System.Collections.Generic;
using Prisarix.Common.Nets;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.NetTools;

namespace Prisarix.Acad
{
    public sealed class AcadNetSelectIterator : AcadEdgeNetIterator
    {
        public List<IJointObject> NetJoints { get; } = new List<IJointObject>();
        public AcadNetSelectIterator(IEdgeCreator edgeCreator, IWoHLGraphIterator woHlGraphIterator) : base(edgeCreator, woHlGraphIterator)
        {

        }
        /// <summary>
        /// The joint is recorded before delegating, so NetJoints keeps expansion order and does not
        /// filter duplicates; nothing clears it, so reusing the iterator accumulates joints across
        /// walks.
        /// </summary>
        protected override List<IEdge> GetNextNodes(INode node, IEdge prevEdge)
        {
            if (node is IJointObject joint)
            {
                NetJoints.Add(joint);
            }
            return base.GetNextNodes(node, prevEdge);
        }
    }
}
