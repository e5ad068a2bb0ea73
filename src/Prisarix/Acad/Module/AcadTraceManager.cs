/*
 * Creates trace objects between CAD nodes and links their ends to the nodes' connection points.
 * CreateTrace and CreatePerpTrace open the objects in a fresh net from the net factory and read
 * each node's main connection point. They then ask the graph iterator whether an object already
 * joins the two points, and return it if so. Otherwise they build a new trace through LinkObjects
 * or LinkObjectToConnector. Both builders create the connector with the object factory, set its
 * end vertices and make links through the linker. They then finish in CheckAndCreateTrace. Failure
 * shows up as a default GlobalId or a null trace.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Module
{
    /// <summary>
    /// Представляет методы для управления трассами.
    /// </summary>
    [Component]
    public sealed class AcadTraceManager : IAcadTraceManager
    {
        /// <summary>
        /// Raised from CheckAndCreateTrace with an ObjectArg wrapping each newly built trace,
        /// before that trace is saved.
        /// </summary>
        public event EventHandler? TraceCreated = null!;

        private readonly IAcadLayerService _acadLayerService;
        private readonly IAcadWoLinker     _acadServicesLinkService;
        private readonly IAcadNetFactory   _netFactory;

        private readonly IWoHLGraphIterator _woHLGraphIterator;
        private readonly IWoObjectFactory   _woObjectFactory;

        public AcadTraceManager(
            IWoObjectFactory woObjectFactory,
            IAcadLayerService acadLayerService,
            IAcadWoLinker acadServicesLinkService,
            IWoHLGraphIterator woHLGraphIterator,
            IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(acadLayerService, nameof(acadLayerService));
            Guard.ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
            Guard.ThrowIf.Argument.IsNull(woHLGraphIterator, nameof(woHLGraphIterator));
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

            _woObjectFactory = woObjectFactory;
            _acadLayerService = acadLayerService;
            _acadServicesLinkService = acadServicesLinkService;
            _woHLGraphIterator = woHLGraphIterator;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Returns the id of a new TTrace joining the main connection points of two nodes, or the
        /// id of an object that already connects those points. Equal ids, a non-node object, a
        /// missing main point, coincident positions or failed creation all return a default
        /// GlobalId.
        /// </summary>
        public GlobalId CreateTrace<TTrace>(GlobalId fObjId, GlobalId sObjId) where TTrace : AcadTrace
        {
            if (fObjId == sObjId)
                return new GlobalId();
            
            IAcadNet net = _netFactory.NewNet();
            
            AcadNode? mainObj       = net.OpenObject(fObjId) as AcadNode;
            if (mainObj == null)
                return new GlobalId();

            if (!mainObj.GetMainCpInfo(out Point3d mainPos, out int mainCpIndex))
                return new GlobalId();

            AcadNode? secondaryObj = net.OpenObject(sObjId) as AcadNode;
            if (secondaryObj == null)
                return new GlobalId();

            if (!secondaryObj.GetMainCpInfo(out  Point3d secondaryPos, out  int secondaryCpIndex))
                return new GlobalId();

            // Checked before the position test, so an existing link is returned even when the two
            // points coincide.
            GlobalId tracePath = IsObjectLinked(fObjId, sObjId, mainCpIndex, secondaryCpIndex);
            if (!tracePath.IsNull)
                return tracePath;

            // Two distinct nodes whose main points share a position would give a zero-length
            // trace, so nothing is created.
            if (mainPos == secondaryPos)
                return new GlobalId();
            
            // With no layer and no path points, CheckAndCreateTrace leaves the layer alone and the
            // trace stays a straight segment.
            AcadTrace? trace = LinkObjects<TTrace>(net, fObjId, sObjId, mainPos, secondaryPos, mainCpIndex,
                                                   secondaryCpIndex, null!, string.Empty, new List<Point3d>());
            if (trace == null)
                return new GlobalId();
            
            return trace.AcId;
        }

        /// <summary>
        /// An end whose object is not a node, or has no main connection point, stays free (index -1).
        /// </summary>
        public AcadTrace? LinkObjects<TTrace>(IAcadNet net, GlobalId id1, GlobalId id2, Point3d pos1, Point3d pos2)
            where TTrace : AcadTrace
        {
            return LinkObjects<TTrace>(net, id1, id2, pos1, pos2, MainCpIndex(net, id1), MainCpIndex(net, id2),
                                       null!, string.Empty, new List<Point3d>());
        }

        private static int MainCpIndex(IAcadNet net, GlobalId id)
        {
            if (id.IsNull || net.OpenObject(id) is not AcadNode node)
                return -1;

            return node.GetMainCpInfo(out _, out int cpIndex) ? cpIndex : -1;
        }

        /// <summary>
        /// Builds a trace from pos1 (vertex 0) to pos2 (vertex 1). Each end is linked only when its
        /// object opens as a node and the given index is one of that node's connection points.
        /// Returns null when either id is null or the factory yields no AcadTrace. A null layer is
        /// accepted because CheckAndCreateTrace reads it through a null-conditional.
        /// </summary>
        public AcadTrace? LinkObjects<TTrace>(IAcadNet net, GlobalId id1, GlobalId id2,
                                              Point3d pos1, Point3d pos2,
                                              int cpIndex1, int cpIndex2,
                                              AcadSystemLayer layer, string tooltip,
                                              List<Point3d> pathPoints)
            where TTrace : AcadTrace
        {
            if (id1.IsNull || id2.IsNull)
                return null;
            
            AcadTrace? trace = _woObjectFactory.CreateConnector(net, typeof(TTrace)) as AcadTrace;
            if (trace == null)
                return null;
               
            trace.SetVertexPosition(0, pos1);
            trace.SetVertexPosition(1, pos2);
            trace.Attach(trace.AcId);

            _acadServicesLinkService.CheckEvents();

            AcadNode? node1 = net.OpenObject(id1) as AcadNode;
            AcadNode? node2 = net.OpenObject(id2) as AcadNode;

            if (node1 != null && node1.IsConnectionPoint(cpIndex1))
                _acadServicesLinkService.MakeLink(trace.AcId, 0, id1, cpIndex1);

            if (node2 != null && node2.IsConnectionPoint(cpIndex2))
                _acadServicesLinkService.MakeLink(trace.AcId, 1, id2, cpIndex2);

            CheckAndCreateTrace(trace, pathPoints, layer, tooltip);

            return trace;
        }

        /// <summary>
        /// The trace and the node may come in either order, but the trace must be a TTrace and the
        /// other object an AcadNode. Any other pairing, or equal ids, returns a default GlobalId.
        /// The flag passed on records whether the trace came first, so the new trace's vertex 0
        /// lies on the first argument.
        /// </summary>
        public GlobalId CreatePerpTrace<TTrace>(GlobalId firstId, GlobalId secondId) where TTrace : AcadTrace
        {
            if (firstId == secondId)
                return new GlobalId();
                
            IAcadNet net = _netFactory.NewNet();
            IAcadObject firstObj  = net.OpenObject(firstId);
            IAcadObject secondObj = net.OpenObject(secondId);

            switch (firstObj)
            {
                case TTrace traceObj when secondObj is AcadNode node:
                    return CreatePerpTrace(traceObj, node, true);
                case AcadNode node when secondObj is TTrace traceObj:
                    return CreatePerpTrace(traceObj, node, false);
            }

            return new GlobalId();
        }

        /// <summary>
        /// Finds the graph node at each object's given connection point and lists the objects
        /// attached to each node. Returns the first object of the first list that also appears in
        /// the second. A null node on either side, or no shared object, gives a default GlobalId.
        /// Null object lists throw through the guards.
        /// </summary>
        private GlobalId IsObjectLinked(GlobalId fObjId, GlobalId sObjId, int fCpIndex, int sCpIndex)
        {
            GlobalId fNodeAddr = new GlobalId();
            GlobalId sNodeAddr = new GlobalId();

            _woHLGraphIterator.GetNode(out fNodeAddr, fObjId, fCpIndex);
            if (fNodeAddr.IsNull)
                return new GlobalId();

            _woHLGraphIterator.GetNode(out sNodeAddr, sObjId, sCpIndex);
            if (sNodeAddr.IsNull)
                return new GlobalId();
            
            _woHLGraphIterator.GetNodeObjects(out var fConnIds, out var _, fNodeAddr);
            _woHLGraphIterator.GetNodeObjects(out var sConnIds, out var _, sNodeAddr);

            Guard.ThrowIf.Argument.IsNull(fConnIds, nameof(fConnIds));
            Guard.ThrowIf.Argument.IsNull(sConnIds, nameof(sConnIds));

            List<GlobalId> fList = new List<GlobalId>(fConnIds);
            List<GlobalId> sList = new List<GlobalId>(sConnIds);

            foreach (var item in fList)
            {
                if (sList.Contains(item))
                    return item;
            }
            
            return new GlobalId(); 
        }
    
        /// <summary>
        /// Finds the point on the existing trace closest to the node's main connection point. If
        /// that point is one of the trace's connection points, the new trace links there with a
        /// bend from GetMiddleVertices. Otherwise it is cut into segment segIndex through
        /// LinkObjectToConnector.
        /// </summary>
        private GlobalId CreatePerpTrace<TTrace>(TTrace traceObj, AcadNode objectNode,
                                                 bool isDirectOrder) where TTrace : AcadTrace
        {
            if (!objectNode.GetMainCpInfo(out Point3d objPos, out int cpIndex))
                return new GlobalId();

            if (traceObj.GetConnClosestPoint(out Point3d closestPoint, out int segIndex,
                                             objPos, new Point3d(0, 0, 1), 0) != ErrCode.OK)
                return new GlobalId();

            // A node lying on the trace itself would give a zero-length trace, so nothing is
            // created.
            if (closestPoint == objPos)
                return new GlobalId();
            
            // A negative index means the closest point is not a connection point of the trace, so
            // this branch is skipped and an in-cut link is made below.
            int connIndex = traceObj.GetCpIndexByPosition(closestPoint);
            
            if (connIndex >= 0)
            {
                GlobalId tracePath = IsObjectLinked(traceObj.AcId, objectNode.AcId, connIndex, cpIndex);
                if (!tracePath.IsNull)
                    return tracePath;

                // Computed before the new trace exists; CheckAndCreateTrace inserts these vertices
                // after both ends are linked.
                List<Point3d> pathPoints = GetMiddleVertices(traceObj, connIndex, closestPoint, objPos);
                
                AcadTrace? trace;
                if (isDirectOrder)
                {
                    trace = LinkObjects<TTrace>(objectNode.Net, traceObj.AcId, objectNode.AcId,
                                                closestPoint, objPos, connIndex, cpIndex,
                                                null!, string.Empty, pathPoints);
                }
                else
                {
                    trace = LinkObjects<TTrace>(objectNode.Net, objectNode.AcId, traceObj.AcId,
                                                objPos, closestPoint, cpIndex, connIndex,
                                                null!, string.Empty, pathPoints);
                }

                if (trace == null)
                    return new GlobalId();
                
                return trace.AcId;
            }

            AcadTrace? connector = LinkObjectToConnector<TTrace>(objectNode.Net, objectNode.AcId,
                                                                 traceObj.AcId, objPos, closestPoint,
                                                                 cpIndex, segIndex, null!,
                                                                 new List<Point3d>(), isDirectOrder);
            if (connector == null)
                return new GlobalId();

            return connector.AcId;
        }
        
        private List<Point3d> GetMiddleVertices(AcadTrace traceObj, int cpIndex, Point3d closestPoint, Point3d objPos)
        {
            // Формируем путь от объекта к трассе.
            // Путь от объекта через точку, в которой будет вертикаль из объекта на направление трассы.
            List<Point3d> pathPoints = new List<Point3d>();
            Point3d       connDirection = new Point3d();
            
            // Without a direction the list stays empty and the new trace is a straight segment.
            if (traceObj.GetConnCpIdDirection(cpIndex, ref connDirection) != ErrCode.OK)
                return pathPoints;
            
            if (Point3DExtension.GetPerpendicularPoint(out Point3d perpPoint, closestPoint, connDirection, objPos))
                pathPoints.Add(perpPoint);

            return pathPoints;
        }

        /// <summary>
        /// Builds a trace from an object's connection point to a point inside segment segIndex of
        /// an existing connector, so it branches from that segment. The object end uses MakeLink
        /// and the connector end uses MakeIncutLink at connPos. Returns null when either id is null
        /// or the factory yields no AcadTrace.
        /// </summary>
        public AcadTrace? LinkObjectToConnector<TTrace>(IAcadNet net, GlobalId objId, GlobalId connId,
                                                        Point3d objPos, Point3d connPos,
                                                        int cpIndex, int segIndex,
                                                        AcadSystemLayer layer,
                                                        List<Point3d> pathPoints,
                                                        bool isDirectOrder) where TTrace : AcadTrace
        {
            if (objId.IsNull || connId.IsNull)
                return null;
            
            AcadTrace? trace = _woObjectFactory.CreateConnector(net, typeof(TTrace)) as AcadTrace;
            if (trace == null)
                return null;

            // With isDirectOrder true, vertex 0 sits on the connector and vertex 1 on the object;
            // false swaps them, matching the argument order given to the public CreatePerpTrace.
            int connCpIndex = isDirectOrder ? 0 : 1;
            int objCpIndex  = isDirectOrder ? 1 : 0;

            trace.SetVertexPosition(connCpIndex, connPos);
            trace.SetVertexPosition(objCpIndex,  objPos);

            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.MakeLink(trace.AcId, objCpIndex, objId, cpIndex);
            _acadServicesLinkService.MakeIncutLink(connId, connPos, segIndex, trace.AcId, connCpIndex);

            CheckAndCreateTrace(trace, pathPoints, layer, string.Empty);

            return trace;
        }

        private void CheckAndCreateTrace(AcadTrace trace, IReadOnlyList<Point3d> pathPoints,
                                         AcadSystemLayer layer, string tooltip)
        {
            if (pathPoints != null)
            {
                // Points are inserted at indices 1..Count in order. For a path [p, q] the calls
                // are AddVertex(1, p) then AddVertex(2, q), so vertex 0 stays the start and the
                // path keeps its order. A null list adds nothing.
                for (int i = 1; i < pathPoints.Count + 1; i++)
                    trace.AddVertex(i, pathPoints[i - 1]);
            }

            _acadServicesLinkService.CheckEvents();
            _acadServicesLinkService.CommandEnded();

            // A null layer, or one with an empty LayerName, leaves the trace's layer unchanged.
            if (!string.IsNullOrEmpty(layer?.LayerName))
                _acadLayerService.SetObjectLayer(trace, layer);

            // Only traces implementing ICustomTooltip receive the tooltip, and an empty string is
            // still assigned.
            if (trace is ICustomTooltip customTooltip)
                customTooltip.Tooltip = tooltip;
            
            TraceCreated?.Invoke(this, new ObjectArg(trace));

            trace.Save();
        }
    }
}
