/*
 * Groups cable segments into threaded-cable entries keyed by segment id and phase-thread data,
 * then attaches database cable records to those entries. Segments are added through AppendCable or
 * looked up through GetThreadedCable, and both create an entry when none matches. LoadDbCables
 * must then be given the cable output, so that each entry's cable reference and wire object can be
 * resolved from it. GetSafeFider separately follows cable outputs from feeder to feeder to find
 * one that has a safe element.
 */
using Prisarix.Acad;
using Prisarix.SCS;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Utils;
using System;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.CAE
{
    public sealed class ElCableSummary
    {
        public List<ElThreadedCable> CableList { get; } = new List<ElThreadedCable>();

        public GlobalId CableId { get; set; }

        public string SummaryOutName { get; set; } = string.Empty;

        public void AppendCable([NotNull] ElGroupCable cable, GlobalId segId)
        {
            Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));

            var threadData = cable.BuildThreadData();

            // Segments with the same segment id and equal thread data collect in the same entry.
            var threadedCable = GetThreadedCable(threadData, segId);

            threadedCable?.Segments.Add(cable);
        }

        /// <summary>
        /// Although this reads like a lookup, it adds a new entry when none matches, so calling it
        /// can grow CableList.
        /// </summary>
        [CanBeNull]
        public ElThreadedCable GetThreadedCable([NotNull] ElGroupCable cable)
        {
            Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));

            var threadData = cable.BuildThreadData();

            // A default id groups all non-manual cables by thread data alone, while manual cables
            // on a real trace are kept apart per trace.
            var segId = new GlobalId();

            if (cable.SelectionType == CableSelectionType.MANUAL && cable.TraceSegment.RealTrace != null)
            {
                segId = cable.TraceSegment.RealTrace.AcId;
            }

            return GetThreadedCable(threadData, segId);
        }

        [CanBeNull]
        private ElThreadedCable GetThreadedCable([NotNull] ScsCableThreadData cabThreadData, GlobalId segId)
        {
            foreach (var cable in CableList)
            {
                // Linear search, where the first entry with the same id and equal thread data
                // wins.
                if (cable.SegId == segId && cable.ThreadData.Equals(cabThreadData))
                {
                    return cable;
                }
            }

            var newCab = new ElThreadedCable(this, cabThreadData)
            {
                SegId = segId
            };

            CableList.Add(newCab);

            return newCab;
        }

        public ScsCableOut CabelOut { get; private set; }

        public void LoadDbCables([NotNull] ScsCableOut cableOut)
        {
            // Stored before the loop because SetDbCabel reads it for every entry.
            CabelOut = cableOut;

            for (var index = 0; index < CableList.Count; index++)
            {
                var cabel = CableList[index];

                SetDbCabel(cabel);
            }
        }

        private void SetDbCabel([NotNull] ElThreadedCable cabel)
        {
            // Cleared first, so an entry ends with no reference whenever a later step returns
            // early, instead of keeping an earlier one.
            cabel.CableRef = null;
            var source = AddIn.GetActiveSource(typeof(ElWire));

            if (source == null)
            {
                return;
            }

            cabel.CableRef = CabelOut.GetCableRef(cabel.ThreadData, cabel.SegId);
            if (cabel.CableRef == null)
            {
                return;
            }

            // DbWire is set only when the data source finds an object for the reference's database
            // id, otherwise the reference stays without a wire.
            if (source.DataTypedSources[typeof(ElWire)].GetDataObject(cabel.CableRef.CabelDbId) is { } baseObject)
            {
                cabel.CableRef.DbWire = baseObject.Object;
            }
        }

        [NotNull]
        public static CaeFider GetSafeFider([CanBeNull] ScsCableOut scsCableOut, [NotNull] CaeFider fider)
        {
            // Each pass moves to the output that feeds the current output's parent feeder, through
            // that feeder's node and its cable-slave child. The loop stops at the first feeder
            // with a safe element, and falls back to the given feeder when the chain breaks or
            // reaches that same feeder. Example: output A's parent feeder has no safe element and
            // its node's slave points to output B. B's parent feeder has one, so B's feeder is
            // returned.
            while (true)
            {
                if (scsCableOut is not { } cableOut)
                {
                    return fider;
                }


                if (cableOut.ParentObject is not CaeFider cableParentFider)
                {
                    return fider;
                }

                if (ReferenceEquals(cableParentFider, fider))
                {
                    return fider;
                }

                if (cableParentFider.HasSafeElement)
                {
                    return cableParentFider;
                }

                if (cableParentFider.MainAcadNodeOwner is not AcadNode node)
                {
                    return fider;
                }

                var slave = node.GetChild<ScsCableSlave>();
                if (slave == null)
                {
                    return fider;
                }

                if (slave.Master is not ScsCableOut newCableOut)
                {
                    return fider;
                }

                scsCableOut = newCableOut;
            }
        }
    }
}
