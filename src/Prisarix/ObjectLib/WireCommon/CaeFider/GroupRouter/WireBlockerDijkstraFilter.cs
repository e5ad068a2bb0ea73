/*
 * Supplies segment costs to a Dijkstra path search so that routes avoid wire blockers and group
 * bans. The constructor indexes every ScsTraceWireBlocker in the net once. It records the ports
 * each blocker blocks and, for each connected ScsTrace, its blocker, keeping the first blocker
 * when a trace appears more than once. Costs depend on CurrentPort, which the caller sets before
 * querying; with no current port, every segment costs just its length.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.GroupRouter
{
    using D = Dictionary<ScsTrace, ScsTraceWireBlocker>;

    using CurrentBlockersList = IReadOnlyList<ScsTraceWireBlocker>;

    public sealed class WireBlockerDijkstraFilter : IDijkstraFilter
    {
        /// <summary>
        /// Blocked traces cost (Length + 1) × this value. A segment of length 3 costs 4,000,000,
        /// and a zero-length segment still costs 1,000,000.
        /// </summary>
        private const double PenaltyCoefficient = 1_000_000;
        private readonly ICaeFider? _fider;
        private readonly D _traceWireBlockersDictionary = new D();
        private readonly HashSet<IPort> _blockedPorts = new HashSet<IPort>();

        public WireBlockerDijkstraFilter(IAcadNet net, ICaeFider? fider = null)
        {
            Guard.ThrowIf.Argument.IsNull(net);
            _fider = fider;
            BuildTraceDictionary(net);
        }

        public IPort? CurrentPort { get; set; }

        private void BuildTraceDictionary(IAcadNet net)
        {
            foreach (var wireBlocker in GetWireBlockers(net))
            {
                foreach (var blockedPort in wireBlocker.BlockedOutIds.SelectNotNull(outId => outId?.RefObject as IPort))
                {
                    if (!_blockedPorts.Contains(blockedPort))  _blockedPorts.Add(blockedPort);
                }


                foreach (var connectedTrace in wireBlocker.GetConnectedTraces())
                {
                    if (connectedTrace is ScsTrace scsTrace && !_traceWireBlockersDictionary.ContainsKey(scsTrace))
                        _traceWireBlockersDictionary.Add(scsTrace, wireBlocker);
                }
            }
        }

        private CurrentBlockersList GetWireBlockers(IAcadNet net)
        {
            return net.GetNodes<ScsTraceWireBlocker>();
        }

        #region Implementation of IDijkstraFilter
        /// <summary>
        /// A group ban takes precedence over a blocker penalty. Both apply only to trace segments
        /// while a port is current, and a null fider turns the ban check off.
        /// </summary>
        public double GetSegmentCost(IDijkstraSegment dijkstraSegment)
        {
            Guard.ThrowIf.Argument.IsNull(dijkstraSegment);
            if (CurrentPort != null)
            {
                if (dijkstraSegment is ITraceSegment traceSegment)
                {
                    if (_fider != null && GroupBanResolver.IsBanned(traceSegment, _fider.AcId))
                    {
                        return double.NaN;
                    }
                    if (traceSegment.RealTrace is ScsTrace scsTrace && IsBlockedWire(scsTrace, CurrentPort))
                    {
                        return (dijkstraSegment.Length + 1) * PenaltyCoefficient;                        
                    }
                }
            }

            return dijkstraSegment.Length;
        }

        /// <summary>
        /// Looks up the blocker indexed for this trace and asks it whether the given port is
        /// blocked. A trace with no blocker is never blocked.
        /// </summary>
        private bool IsBlockedWire(ScsTrace scsTrace, IPort currentPort)
        {
            if (_traceWireBlockersDictionary.TryGetValue(scsTrace, out var wireBlocker))
            {
                Guard.ThrowIf.Variable.IsNull(wireBlocker);
                if (wireBlocker.IsBlockedWire(currentPort)) return true;
            }

            return false;
        }

        public object? FilterObject { get; set; }

        /// <summary>
        /// Does not depend on CurrentPort; it only checks membership in the set of ports collected
        /// from the BlockedOutIds of all blockers.
        /// </summary>
        public bool IsBlockedPort(IPort port)
        {
            Guard.ThrowIf.Argument.IsNull(port);
            return _blockedPorts.Contains(port);
        }

        #endregion
    }
}
