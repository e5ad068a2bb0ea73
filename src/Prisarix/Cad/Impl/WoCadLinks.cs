/*
 * Adapts a connection-point store, reached through the IWoConnection field, to the
 * IWoCadConnection contract, adding enum-to-int conversion and coordinate scaling. Most members
 * forward their arguments unchanged. Those that take or return a Point3d first ask the workspace
 * wrapper for the current paper id, then pass the point through the scale service for that paper.
 * The paper id is fetched on every such call rather than cached, so results follow whichever paper
 * is current at that moment. Out-parameter calls on the store are turned into return values.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl
{
    [UsedImplicitly]
    public sealed class WoCadLinks : IWoCadConnection
    {
        private readonly IWsWoWrapper _wsWoWrapper;
        private readonly ICadScaleService _cadScaleService;
        private readonly IWoConnection _woConnection;

        /// <summary>
        /// All three collaborators are required: a null one makes the guard throw before any field
        /// is set, so an instance never holds a null dependency.
        /// </summary>
        public WoCadLinks(IWsWoWrapper woWsWoWrapper, ICadScaleService cadScaleService, IWoConnection woConnection)
        {
            Guard.ThrowIf.Argument.IsNull(woWsWoWrapper, nameof(woWsWoWrapper));
            Guard.ThrowIf.Argument.IsNull(cadScaleService, nameof(cadScaleService));
            Guard.ThrowIf.Argument.IsNull(woConnection, nameof(woConnection));

            _wsWoWrapper = woWsWoWrapper;
            _cadScaleService = cadScaleService;
            _woConnection = woConnection;
        }
        public bool IsConnectionPoint(int ind)
        {
            return _woConnection.IsConnectionPoint(ind);
        }
        /// <summary>
        /// The point goes through GetPointScaledToPaper for the current paper before it is stored,
        /// and ConnectionType is sent as its int value. The store's returned index is handed back
        /// unchanged.
        /// </summary>
        public int AddConnectionPoint(Point3d point, ConnectionType type, int idUser, int linkLimit)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var pointScaled = _cadScaleService.GetPointScaledToPaper(paperId, point);
            return _woConnection.AddConnectionPoint(pointScaled, (int)type, idUser, linkLimit);
        }
        public void RemConnectionPoint(int index)
        {
            _woConnection.RemConnectionPoint(index);
        }
        public int[] GetConnPointList(ConnectionType type)
        {
            _woConnection.GetConnPointList(out var ids, (int)type);
            return ids;
        }
        public int GetCpIndexByUserIndex(int index, ConnectionType type)
        {
            return _woConnection.GetCpIndexByUserIndex(index, (int)type);
        }
        /// <summary>
        /// The lookup point is converted with GetPointScaledFromModel, not the
        /// GetPointScaledToPaper used by AddConnectionPoint and SetCpPosition, before the store
        /// searches by position.
        /// </summary>
        public int GetCpIndexByPosition(Point3d point, ConnectionType type)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var pointScaled = _cadScaleService.GetPointScaledFromModel(paperId, point);
            return _woConnection.GetCpIndexByPosition(pointScaled, (int)type);
        }
        public int GetUserIndexByCpIndex(int id)
        {
            return _woConnection.GetUserIndexByCpIndex(id);
        }
        /// <summary>
        /// The order is the reverse of storing: the stored point is read first, then converted with
        /// GetPointScaledToModel for the current paper.
        /// </summary>
        public Point3d GetCpPosition(int id)
        {
            var point = _woConnection.GetCpPosition(id);
            var paperId = _wsWoWrapper.GetPaperId();
            return _cadScaleService.GetPointScaledToModel(paperId, point);
        }
        public void SetCpPosition(int id, Point3d pos)
        {
            var paperId = _wsWoWrapper.GetPaperId();
            var posScaled = _cadScaleService.GetPointScaledToPaper(paperId, pos);
            _woConnection.SetCpPosition(id, posScaled);
        }
        public string GetThreadId(int id)
        {
            _woConnection.GetThreadId(out var threadId, id);
            return threadId;
        }
        public void SetThreadId(int id, string threadId)
        {
            _woConnection.SetThreadId(id, threadId);
        }
        public void SetCpSegPosition(int id, int vertexId, double pos)
        {
            _woConnection.SetCpSegPosition(id, vertexId, pos);
        }
        public void GetCpSegPosition(int id, out int vertexId, out double pos)
        {
            _woConnection.GetCpSegPosition(id, out vertexId, out pos);
        }
        public int GetCpLimit(int id)
        {
            return _woConnection.GetCpLimit(id);
        }
        public void SetCpLimit(int id, int limit)
        {
            _woConnection.SetCpLimit(id, limit);
        }
        /// <summary>
        /// The store reports the type as an int. It is cast back to ConnectionType without a range
        /// check, so an unknown value arrives as an unnamed enum value.
        /// </summary>
        public ConnectionType getType(int id)
        {
            return (ConnectionType)_woConnection.GetType(id);
        }
        public bool AddLink(int id, Link link)
        {
            return _woConnection.AddLink(id, link);
        }
        public bool RemLink(int id, Link link)
        {
            return _woConnection.RemLink(id, link);
        }
        public Link[] GetLinks(int id)
        {
            _woConnection.GetLinks(id, out var links);
            return links;
        }
        public bool IsLinked(int id)
        {
            return _woConnection.IsLinked(id);
        }
    }
}
