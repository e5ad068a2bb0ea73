/*
 * Receives callbacks from the CAD host about edits to network objects and about drawing jigs, and
 * turns them into .NET events and follow-up updates. Most handlers open a new network from the
 * factory, look objects up by id, act only on those of the expected type and return SUCCESS. The
 * split and unite callbacks also recompute endpoint heights of slope traces so the pieces stay
 * continuous. The connection jig lets subscribers supply points first, then falls back to wall
 * routing or fixed-segment routing according to DrawTraceOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

#nullable enable

namespace Prisarix.CAE.Module.EventReactor
{
    /// <inheritdoc cref="IGeneralEventReactor" />
    [Component]
    public sealed class GeneralEventReactor : IGeneralEventReactor, IEventReactor
    {
        /// <summary>
        /// Wall routing, used by both the connection jig and the element jig.
        /// </summary>
        private readonly IWallsRouterJiggerTools _wallRouterTools;
        /// <summary>
        /// Fixed-segment routing, used only by the connection jig.
        /// </summary>
        private readonly IFixedSegmentRouterJiggerTools _jiggerTools;
        /// <summary>
        /// Recomputes a contour's zone after the contour is grip-edited.
        /// </summary>
        private readonly IContourDefineRectZone _contourDefineRectZone;
        /// <summary>
        /// Source of the network used to open objects by id; each callback takes a new network.
        /// </summary>
        private readonly IAcadNetFactory _netFactory;

        public GeneralEventReactor(
            IWallsRouterJiggerTools wallRouterTools,
            IFixedSegmentRouterJiggerTools jiggerTools,
            IContourDefineRectZone contourDefineRectZone,
            IAcadNetFactory netFactory)
        {
            // All four dependencies are required, so a null fails at construction rather than at
            // the first callback.
            Guard.ThrowIf.Argument.IsNull(netFactory);
            Guard.ThrowIf.Argument.IsNull(wallRouterTools);
            Guard.ThrowIf.Argument.IsNull(jiggerTools);
            Guard.ThrowIf.Argument.IsNull(contourDefineRectZone);

            _wallRouterTools = wallRouterTools;
            _jiggerTools = jiggerTools;
            _contourDefineRectZone = contourDefineRectZone;
            _netFactory = netFactory;
        }

        /// <inheritdoc />
        public event Action<GlobalId, GlobalId, GlobalId>? LineSplitted;

        /// <inheritdoc />
        public event Action<GlobalId, GlobalId, GlobalId>? LineUnited;

        /// <inheritdoc />
        public event Action<GlobalId, int>? LinkedToTargetObject;

        /// <inheritdoc />
        public event Action<GlobalId[]>? ObjectsMoved;

        /// <inheritdoc />
        public event Action<GlobalId[]>? ObjectsErased;

        /// <inheritdoc />
        public event Action<GlobalId[]>? ObjectsCopied;

        /// <inheritdoc />
        public event Action? UndoEnded;

        /// <summary>
        /// Raised with the picked point when a connection jig step finishes.
        /// </summary>
        public event Action<Point3d>? OnConnJigInputNextVertexCompleted;

        private void OnLinkedToTargetObject(GlobalId targetId, int targetCpIndex)
        {
            LinkedToTargetObject?.Invoke(targetId, targetCpIndex);
        }

        /// <inheritdoc />
        public ErrCode objectMoved(GlobalId[] objIds)
        {
            ObjectsMoved?.Invoke(objIds);

            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode ObjectContourGriped(GlobalId[] objIds)
        {
            // Ids that do not open as an IAcadContour are skipped.
            var net = _netFactory.NewNet();
            objIds.ForEach(id =>
            {
                if (net.OpenObject(id) is IAcadContour obj)
                {
                    _contourDefineRectZone.ContourChangeGeometry(obj);
                }
            });

            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode objectNeedUpdate(GlobalId[] objIds)
        {
            var network = _netFactory.NewNet();

            foreach (var id in objIds)
            {
                var node = network.OpenObject(id) as AcadNode;

                // Only nodes marked INeedableUpdate are refreshed; ids that do not open as an
                // AcadNode give null and fail this test.
                if (node is INeedableUpdate)
                {
                    // A node inside a complex owner is refreshed through every IObjectView child
                    // of that owner rather than on its own, so the whole composite redraws
                    // together.
                    var owner = node!.ComplexOwner;
                    if (owner != null)
                    {
                        foreach (var view in owner.GetChildren<IObjectView>())
                            view.UpdateView();
                    }
                    else
                    {
                        node.UpdateView();
                    }
                }
            }

            return ErrCode.SUCCESS;
        }

        public ErrCode woCopied(GlobalId[] objIds)
        {
            var network = _netFactory.NewNet();

            foreach (var id in objIds) {
                var node = network.OpenObject(id) as AcadNode;
                if (node != null) {
                    // The node's copy hook runs before its view update; the event below is then
                    // raised once for all ids, including those that did not open as nodes.
                    node.OnWoCopied();
                    node.UpdateView();
                }
            }

            ObjectsCopied?.Invoke(objIds);

            return ErrCode.SUCCESS;
        }

        public ErrCode woErased(GlobalId[] objIds, bool[] eraseFlags)
        {
            // Null input is treated as nothing erased.
            if (objIds == null || eraseFlags == null)
            {
                return ErrCode.SUCCESS;
            }

            // Keeps the ids whose flag at the same index is true; ids past the end of the flags
            // array are dropped. Example: ids [a, b, c] with flags [true, false] give [a].
            var result = objIds.Where((_, index) => index < eraseFlags.Length && eraseFlags[index]).ToArray();
            // No event is raised when nothing was erased.
            if (result.Length != 0)
            {
                ObjectsErased?.Invoke(result);
            }

            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public bool canLineSplit(GlobalId lnId)
        {
            // Splitting is never vetoed.
            return true;
        }

        /// <inheritdoc />
        public bool canUnite(GlobalId fLnId, GlobalId sLnId, int fCpInd, int sCpInd)
        {
            var network = _netFactory.NewNet();
            
            var sLn = network.OpenObject(sLnId) as AcadTrace;
            var fLn = network.OpenObject(fLnId) as AcadTrace;

            // Vetoes only when both ids open as AcadTrace and the second refuses to unite with the
            // first; if either id fails to open, the unite is allowed.
            return sLn is null || fLn is null || sLn.CanUnite(fLn);
        }

        /// <inheritdoc />
        public ErrCode lineSplited(GlobalId fPart, GlobalId sPart, GlobalId oldId)
        {
            // Subscribers are notified before the heights are recomputed, whereas lineUnited
            // recomputes first.
            LineSplitted?.Invoke(fPart, sPart, oldId);
            RecalcHeightsAfterSplit(fPart, sPart, oldId);
            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode lineUnited(GlobalId newId, GlobalId fLnId, GlobalId sLnId)
        {
            // Heights are saved before the event, so subscribers see the united trace with its
            // final heights.
            RecalcHeightsAfterUnite(newId, fLnId, sLnId);
            LineUnited?.Invoke(newId, fLnId, sLnId);
            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode lineOrientationChanged(GlobalId lineId)
        {
            var network = _netFactory.NewNet();
            var line = network.OpenObject(lineId) as IAcadTrace;
            if (line != null)
            {
                line.LineOrientationChanged();
                line.UpdateView();
            }

            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public bool shouldRotateUgo(GlobalId objId)
        {
            var network = _netFactory.NewNet();
            var obj = network.OpenObject(objId);
            var rotatableDuringInstall = obj as IAutoRotateOnInstall;
            // An object that auto-rotates on install and for which a RoomContour is found keeps
            // its rotation, as does any object marked INotRotatableDuringInsert; everything else,
            // including ids that do not open, is rotated.
            var roomContour = rotatableDuringInstall?.GetContour<RoomContour>();

            if (roomContour != null)
            {
                return false;
            }

            if (obj is INotRotatableDuringInsert)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public ErrCode undoEnded()
        {
            UndoEnded?.Invoke();
            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode linkedToTargedObject(GlobalId targedId, int targedCpIndex)
        {
            var network = _netFactory.NewNet();
            // Only targets implementing ITraceConnectionUpdatable are updated and regenerated,
            // through a cast to AcadNode; the event is raised whether or not the target was
            // updated.
            if (network.OpenObject(targedId) is ITraceConnectionUpdatable targedObj)
            {
                targedObj.UpdateConnection(targedCpIndex);
                ((AcadNode)targedObj).GenerateView();
            }

            OnLinkedToTargetObject(targedId, targedCpIndex);

            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode connJigInputNextVertex(Point3d nextPnt, out Point3d[] nextPnts, 
            bool traceFromObject, bool isFinal1)
        {
            // Subscribers get the first chance to supply the points; setting Handled skips the
            // routing below.
            var args = new ConnJigInputNextVertexEventArgs(nextPnt);
            OnOnConnJigInputNextVertex(args);
            if (args.Handled)
            {
                nextPnts = args.Points.ToArray();
                return ErrCode.SUCCESS;
            }

            // With no routing mode on, the result is the picked point unchanged.
            nextPnts = new [] { nextPnt };

            // Wall routing wins when both options are set.
            if (DrawTraceOptions.Instance.RoutingAlongWalls)
            {
                _wallRouterTools.ConnJigNextInput(nextPnt, out nextPnts, traceFromObject, isFinal1);
            }
            else if (DrawTraceOptions.Instance.FixedSegmentRouting)
            {
                _jiggerTools.ConnJigNextInput(nextPnt, out nextPnts, isFinal1);
            }

            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode elemJigInputNextVertex(Point3d mousePointerPos, out Point3d jigPos, double wallOffset)
        {
            // Always uses wall routing, whatever the options, and passes the wall offset through.
            _wallRouterTools.ElemJigNextInput(mousePointerPos, out jigPos, wallOffset);

            return ErrCode.SUCCESS;
        }

        public event EventHandler<ConnJigInputNextVertexEventArgs>? OnConnJigInputNextVertex;

        private void OnOnConnJigInputNextVertex(ConnJigInputNextVertexEventArgs e)
        {
            OnConnJigInputNextVertex?.Invoke(this, e);
        }

        /// <summary>
        /// Makes the two halves of a split slope trace meet at the same height. The cut height is
        /// interpolated along the first part's height range by the ratio of its length to the old
        /// trace's length. Example: first part from 1.0 to 3.0 with length 4, old length 10: ratio
        /// 0.4, cut 1.0 + 2.0 × 0.4 = 1.8, which becomes the first part's end height and the second
        /// part's start height.
        /// </summary>
        private void RecalcHeightsAfterSplit(GlobalId fPart, GlobalId sPart, GlobalId oldId)
        {
            var network = _netFactory.NewNet();

            var fst = network.OpenObject(fPart) as ISlopeTrace;
            var snd = network.OpenObject(sPart) as ISlopeTrace;
            var old = network.OpenObject(oldId) as ISlopeTrace;

            // If any of the three ids does not open as an ISlopeTrace, the heights are left
            // untouched.
            if (fst is null || snd is null || old is null)
            {
                return;
            }

            var fstLength = fst.Length;
            var oldLength = old.Length;

            var prop = fstLength / oldLength;
            var cut  = fst.FirstPointHeight + (fst.LastPointHeight - fst.FirstPointHeight) * prop;

            fst.LastPointHeight = cut;
            snd.FirstPointHeight = cut;

            // Both parts are saved before their views are refreshed.
            fst.Save();
            snd.Save();

            fst.UpdateView();
            snd.UpdateView();
        }

        /// <summary>
        /// Gives the united trace the start height of the first source trace and the end height of
        /// the second, matching by endpoint coordinates.
        /// </summary>
        private void RecalcHeightsAfterUnite(GlobalId newId, GlobalId fLnId, GlobalId sLnId)
        {
            var network = _netFactory.NewNet();

            var oneObj = network.OpenObject(fLnId) as ISlopeTrace;
            var twoObj = network.OpenObject(sLnId) as ISlopeTrace;
            var newObj = network.OpenObject(newId) as ISlopeTrace;

            if (oneObj is null || twoObj is null || newObj is null)
            {
                return ;
            }

            var oneVertices = oneObj.GetVertices();
            var twoVertices = twoObj.GetVertices();
            var newVertices = newObj.GetVertices();

            // Maps each source trace's two endpoints to their heights; a trace whose first and
            // last vertices are equal keeps only its last height.
            var oneVertHeight = new Dictionary<Point3d, double>();
            var twoVertHeight = new Dictionary<Point3d, double>();

            oneVertHeight[oneVertices.First()] = oneObj.FirstPointHeight;
            oneVertHeight[oneVertices.Last()]  = oneObj.LastPointHeight;
            
            twoVertHeight[twoVertices.First()] = twoObj.FirstPointHeight;
            twoVertHeight[twoVertices.Last()]  = twoObj.LastPointHeight;

            // If the new first vertex matches neither endpoint of the first source, the default
            // pair gives a height of 0.
            newObj.FirstPointHeight = oneVertHeight
                .FirstOrDefault(h => h.Key == newVertices.First()).Value;

            // Likewise, the end height becomes 0 when the new last vertex matches neither endpoint
            // of the second source.
            newObj.LastPointHeight  = twoVertHeight
                .LastOrDefault (h => h.Key == newVertices.Last()).Value;

            newObj.Save();
            newObj.UpdateView();
        }

        /// <inheritdoc />
        public ErrCode connJigInputNextVertexCompleted(Point3d pickedPoint)
        {
            OnConnJigInputNextVertexCompleted?.Invoke(pickedPoint);

            return ErrCode.SUCCESS;
        }

        /// <inheritdoc />
        public ErrCode connJigBegin()
        {
            // Forwards the start of a connection jig to the static TraceRouterService.
            TraceRouterService.ConnJigBegin();
            return ErrCode.SUCCESS;
        }
    }
}
