/*
 * Merges the threaded cables of several group nets into shared threaded-cable groups, then lets
 * the caller choose a database wire for one or many of those groups, or clear it. The constructor
 * builds the groups once and adds them to the inherited CabelRecords. EditRecord and EditRecords
 * pass a suitability predicate to the database proxy and assign the chosen wire. ResetRecord
 * clears the assignment.
 */
using Prisarix.CAE;
using System.Linq;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.SCS
{
    using System.Diagnostics.CodeAnalysis;
    using CAE;
    using Et;

    [SuppressMessage("ReSharper", "CheckNamespace")]
    internal sealed class BoardConnGroupNet : EtConnGroupNet
    {
        private readonly IDatabaseProxyComponent _databaseProxy;

        public BoardConnGroupNet(IEnumerable<ElGroupNet> groups, ICanalWireTracer canalWireTracer, IDatabaseProxyComponent databaseProxy)
        {
            _databaseProxy = databaseProxy;
            CabelRecords.AddRange(BuildCableGroups(groups, canalWireTracer));
        }

        private static IEnumerable<ElThreadedCablesGroup> BuildCableGroups(IEnumerable<ElGroupNet> groups, ICanalWireTracer canalWireTracer)
        {
            var result = new List<ElThreadedCablesGroup>();
            foreach (var group in groups)
            {
                foreach (var cable in group.CabelRecords.OfType<ElThreadedCable>())
                {
                    // The first existing group that accepts the cable wins. For example, if cable
                    // B is suitable for the group started by cable A, one group holds both.
                    var threadedCablesGroup = result.FirstOrDefault(gr => gr.IsSuitableThreadedCable(cable));
                    if (threadedCablesGroup == null)
                    {
                        threadedCablesGroup = new ElThreadedCablesGroup(cable, canalWireTracer);
                        result.Add(threadedCablesGroup);
                    }
                    else
                    {
                        threadedCablesGroup.AddCable(cable);
                    }
                    // This runs once per cable, so the same group net can be passed to one group
                    // more than once.
                    threadedCablesGroup.AddGroup(group);
                }
            }
            return result;
        }

        public override ElWire EditRecord(object target)
        {
            // Targets without ThreadData cannot be matched, so null means nothing was changed.
            if (!(target is ElThreadedCablesGroup board) || board.ThreadData == null)
                return null;
            // Any selection result that is not an ElWire gives null and leaves the board
            // untouched.
            if (!(_databaseProxy.SelectDbObject<ElWire>(board.IsWireSuitablePredicate()) is ElWire wire))
                return null;
            board.SetWire(wire);
            return wire;
        }

        public override ElWire EditRecords(ReadOnlyList<object> targets)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(targets.IsValid, nameof(targets));
            var boardThreadedCables = new List<ElThreadedCablesGroup>(targets.Count);
            foreach (var target in targets)
            {
                // Non-board targets and boards without thread data are dropped silently.
                if (target is ElThreadedCablesGroup board && board.ThreadData != null)
                    boardThreadedCables.Add(board);
            }
            // The wire must satisfy every collected group's predicate. If none were collected,
            // every wire passes.
            if (!(_databaseProxy.SelectDbObject<ElWire>(w => IsWireSuitable(w, boardThreadedCables)) is ElWire wire))
                return null;
            foreach (var icab in boardThreadedCables)
            {
                icab.SetWire(wire);
            }
            return wire;
        }

        private static bool IsWireSuitable(ElWire wire, List<ElThreadedCablesGroup> cableGroups)
        {
            foreach (var group in cableGroups)
            {
                // Stops at the first group that rejects the wire.
                if (!group.IsWireSuitablePredicate().Invoke(wire)) return false;
            }
            return true;
        }

        public override bool ResetRecord(object target)
        {
            if (!(target is ElThreadedCablesGroup board))
                return false;
            // This returns true for any board, whether or not it had a wire.
            board.ResetWire();
            return true;
        }
    }
}
