/*
 * Builds an edge projection of a connected net by depth-first traversal. The builder creates an
 * AcadEdgeNetIterator and passes it the start objects. The iterator expands each start object into
 * its joints and runs the DFS from them. At a joint it produces edges along two-node trace
 * segments, carrying the segment length, and zero-length edges through objects with internal joint
 * connections. It skips the edge that would lead straight back along the incoming one. Joints
 * reached through a linkup are handed to the base iterator's Continue instead of being returned as
 * edges.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Objects;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Common.Nets;
using Prisarix.Utils;

namespace Prisarix.Acad.NetTools
{
    /// <summary>
    /// Создание проекции для связных объектов
    /// (трассы, муфты, стояки)
    /// </summary>
    [Component]
    public sealed class AcadEdgeNetBuilder : IEdgeCreator, IAcadEdgeNetBuilder
    {
        private readonly IWoHLGraphIterator _woHlGraphIterator;

        public AcadEdgeNetBuilder(
            IWoHLGraphIterator woHlGraphIterator)
        {
            Guard.ThrowIf.Argument.IsNull(woHlGraphIterator);

            _woHlGraphIterator = woHlGraphIterator;
        }

        public void ProcessNet(IAcadObject[] startNodes)
        {
            // A new iterator is made for each call, with this builder as the edge factory, so the
            // edges are plain Edge instances.
            var iter = new AcadEdgeNetIterator(this, _woHlGraphIterator);
            iter.StartBypassFromDevices(startNodes);
        }


        /// <summary>
        /// Runs on an iterator supplied by the caller, keeping that iterator's own edge creator.
        /// </summary>
        public void ProcessNet(AcadEdgeNetIterator iter, IAcadObject[] startNodes)
        {
            iter.StartBypassFromDevices(startNodes);
        }

        #region IEdgeCreator

        IEdge IEdgeCreator.Create()
        {
            return new Edge();
        }

        #endregion
    }


    /// <summary>
    /// Итератор по проекции
    /// </summary>
    public class AcadEdgeNetIterator : DfsIterator
    {
        private readonly IEdgeCreator _edgeCreator;
        private readonly IWoHLGraphIterator _woHlGraphIterator;

        public AcadEdgeNetIterator(IEdgeCreator edgeCreator, IWoHLGraphIterator woHlGraphIterator)
        {
            Guard.ThrowIf.Argument.IsNull(woHlGraphIterator);

            _woHlGraphIterator = woHlGraphIterator;
            // A null edge creator falls back to a new EdgeCreator.
            _edgeCreator = edgeCreator ?? new EdgeCreator();
        }

        public void StartBypassFromDevices(IAcadObject[] devices)
        {
            // Reset once per batch, so all start objects in one call share the same cycle-tracking
            // state.
            _woHlGraphIterator.ResetNodes(); // сбрасываем поиск циклов по графу

            foreach (var startObject in devices)
            {
                PassNetFromDevice(startObject);
            }
        }

        /// <summary>
        /// A trace recurses into each of its segments and a complex into each AcadNode child. Then
        /// every IJointObject attached to the object starts its own DFS.
        /// </summary>
        private void PassNetFromDevice(INode device)
        {
            if (device is IAcadTrace trace)
            {
                List<ITraceSegment> segments = trace.Segments;
                foreach (ITraceSegment segment in segments)
                {
                    PassNetFromDevice(segment);
                }
            }


            if (device is AcadComplex complex)
            {
                for (int i = 0; i < complex.ContentList.Count; i++)
                {
                    if (complex.ContentList[i] is AcadNode nextDevice)
                    {
                        PassNetFromDevice(nextDevice);
                    }
                }
            }

            foreach (var joint in device.Nodes.OfType<IJointObject>())
            {
                Start(joint);
            }
        }


        protected override List<IEdge> GetNextNodes(INode node, IEdge prevEdge)
        {
            if (node is IJointObject joint)
            {
                return GetEdges(joint, prevEdge);
            }

            // Nodes that are not joints have no successors.
            return new List<IEdge>();
        }

        private List<IEdge> GetEdges(IJointObject thisJoint, IEdge prevEdge)
        {
            var result = new List<IEdge>();

            var traces = thisJoint.Nodes.OfType<ITraceSegment>();
            foreach (ITraceSegment trace in traces)
            {
                IJointObject nextJoin = GetNextJoint(trace, thisJoint);
                // Skips a segment that does not connect exactly two nodes, or whose other end is
                // not a joint.
                if (nextJoin is null) continue;

                IEdge edge = _edgeCreator.Create();
                edge.Source = thisJoint;
                edge.Target = nextJoin;
                edge.Connector = trace.RealTrace;
                edge.Length = trace.Length;

                // Drops only the edge back to prevEdge's source over the same connector. Parallel
                // segments between the same two joints still produce edges.
                if (!(edge.Target == prevEdge.Source && edge.Connector == prevEdge.Connector))
                {
                    result.Add(edge);
                }
            }

            var hardlinks = thisJoint.Nodes.OfType<IObjectWithInternalJointConnection>();

            foreach (IObjectWithInternalJointConnection hardLink in hardlinks)
            {
                // The connector just arrived through is not entered again.
                if (prevEdge.Connector == hardLink)
                    continue;

                var nextJoints = hardLink.GetNextJoints(thisJoint);

                foreach (var nextJoin in nextJoints)
                {
                    var edge = _edgeCreator.Create();
                    edge.Source = thisJoint;
                    edge.Target = nextJoin;
                    edge.Connector = hardLink;
                    edge.Length = 0;

                    if (!(edge.Target == prevEdge.Source && edge.Connector == prevEdge.Connector))
                    {
                        result.Add(edge);
                    }
                }
            }

            var linkup = ((thisJoint as IDataJoint)?.Linkup as IObjectWithInternalJointConnection);

            if (linkup != null)
            {
                var nextJoints = linkup.GetNextJoints(thisJoint);
                foreach (var nextJoin in nextJoints)
                {
                    Continue(nextJoin);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the opposite end of a two-node trace. For example, Nodes [A, B] with thisJoint B
        /// gives A. A trace whose node count is not two, or that does not contain thisJoint, gives
        /// null.
        /// </summary>
        private IJointObject GetNextJoint(INode trace, INode thisJoint)
        {
            if (trace.Nodes.Count != 2)
            {
                return null;
            }

            if (trace.Nodes[0] == thisJoint)
            {
                return trace.Nodes[1] as IJointObject;
            }

            if (trace.Nodes[1] == thisJoint)
            {
                return trace.Nodes[0] as IJointObject;
            }

            return null;
        }
    }
}
