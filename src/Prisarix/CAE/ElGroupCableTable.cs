/*
 * Sorts the power cables of one group net into summaries, then derives per-cable currents and a
 * combined wire list from those summaries. BuildTable walks the item tree recursively and hands
 * each cable item to the summary that GetCabelSummary returns for its key, reusing an existing
 * summary for a repeated key. FillCabelCurrents and GetWireInfoList read only CabelSummaryList and
 * the threaded cables inside it, so they work on what the last BuildTable produced.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Et;

#nullable enable

namespace Prisarix.CAE
{
    public sealed class ElGroupCableTable
    {
        /// <summary>
        /// Group id from the last BuildTable call, used to scope the user-cable lookup.
        /// </summary>
        private GlobalId _groupId;

        public List<ElCableSummary> CabelSummaryList { get; } = new();

        public void BuildTable(EtConnNetItem group, GlobalId groupId)
        {
            CabelSummaryList.Clear();
            _groupId = groupId;
            BuildNextNode(group, default, null);
        }

        /// <summary>
        /// prevCabelId is the key of the summary that descendant cables join. prevUserCable travels
        /// only down a chain of cables where each cable has exactly one cable child. Below a device
        /// whose supply object is a train master, each cable child becomes the key for its whole
        /// subtree, and other nodes pass their key on unchanged. For example, master → cable A →
        /// cable B puts both A and B in A's summary.
        /// </summary>
        private void BuildNextNode(EtConnNetItem curItem, GlobalId prevCabelId, ScsCustomUserCable? prevUserCable)
        {
            var isTrainMaster = false;
            if (curItem is ElGroupDevice groupDevice && groupDevice.ItemObject is ICableSupplyObject cableSupplyObject && cableSupplyObject.IsTrainMaster)
            {
                isTrainMaster = true;
            }

            var nextChildIsCabel = false;
            if (curItem is ElGroupCable groupCable)
            {
                var cable = groupCable;
                if (groupCable.Children.Count == 1 && groupCable.Children[0] is ElGroupCable)
                {
                    nextChildIsCabel = true;
                }
                // The user cable is looked up only at the first cable of a chain, and later cables
                // in the chain reuse it.
                if (groupCable.Parent is not ElGroupCable)
                {
                    if (cable.TraceSegment.RealTrace is IScsWireTraceSegment wireTraceSegment)
                    {
                        prevUserCable = wireTraceSegment.GetUserCable(ApplicationTypeEnum.CAP, CableTypeEnum.POWER, _groupId, prevCabelId);
                    }
                }

                AddCabel(groupCable, prevCabelId, prevUserCable);
            }

            // This also runs for non-cable items, so a device or a branch never passes a user
            // cable down.
            if (!nextChildIsCabel)
            {
                prevUserCable = null;
            }

            foreach (var child in curItem.Children)
            {
                var nextPrevCabelId = prevCabelId;
                if (isTrainMaster)
                {
                    if (child is ElGroupCable cableItem)
                    {
                        nextPrevCabelId = cableItem.Cabel.CabelId;
                    }
                }
                BuildNextNode(child, nextPrevCabelId, prevUserCable);
            }
        }

        private void AddCabel(ElGroupCable cabel, GlobalId prevCabelId, ScsCustomUserCable? userCable)
        {
            // With a null inherited key the cable starts a summary under its own id.
            GetCabelSummary(prevCabelId.IsNull ? cabel.Cabel.CabelId : prevCabelId).AppendCable(cabel, userCable?.SegId ?? default);
            // A found user cable marks the cable COMMON, otherwise USER.
            cabel.SetSelectionType(userCable != null ? CableSelectionType.COMMON : CableSelectionType.USER);
        }

        /// <summary>
        /// Linear search; a missing id gets a new summary appended and returned, so repeated calls
        /// with one id share it.
        /// </summary>
        public ElCableSummary GetCabelSummary(GlobalId cabelId)
        {
            foreach (var cableSummary in CabelSummaryList)
            {
                if (cableSummary.CableId == cabelId)
                {
                    return cableSummary;
                }
            }
            var summary = new ElCableSummary {CableId = cabelId};
            CabelSummaryList.Add(summary);
            return summary;
        }

        public void FillCabelCurrents()
        {
            foreach (var table in CabelSummaryList)
            {
                var maxCurrent = 0.0;
                var lst = new List<ElThreadedCable>();
                // Each threaded cable takes the largest segment Icalc, starting from 0. Cables
                // whose result is within 1e-5 of zero then take the summary maximum, so 12.5, 0
                // and 8 A become 12.5, 12.5 and 8.
                foreach (var element in table.CableList)
                {
                    element.CalcCurrent = 0;
                    foreach (var seg in element.Segments)
                    {
                        if (element.CalcCurrent < seg.Icalc)
                        {
                            element.CalcCurrent = seg.Icalc;
                        }
                    }

                    if (maxCurrent < element.CalcCurrent)
                    {
                        maxCurrent = element.CalcCurrent;
                    }
                    if (element.CalcCurrent.EqualsWithEpsilon(0.0, 0.00001))
                    {
                        lst.Add(element);
                    }

                }
                foreach (var element in lst)
                {
                    element.CalcCurrent = maxCurrent;
                }
            }
        }

        public List<ElGroupWireInfo> GetWireInfoList()
        {
            // Rows are keyed by wire id and parallel count, and the lengths of matching threaded
            // cables are summed; threaded cables with no wire are skipped.
            var wireList = new Dictionary<WireNumberKey,ElGroupWireInfo>();

            foreach (var table in CabelSummaryList)
            {
                foreach (var threadedCable in table.CableList)
                {
                    var wireId = threadedCable.WireCable?.DbId;
                    if(wireId == null)
                        continue;

                    var car = new WireNumberKey(wireId.Value, threadedCable.CabelNumber);
                    if (!wireList.TryGetValue(car, out var wireInfo))
                    {
                        wireInfo = new ElGroupWireInfo
                                   {
                                       Wire = threadedCable.WireCable,
                                       CableNumber = threadedCable.CabelNumber
                                   };
                        wireList.Add(car, wireInfo);
                    }

                    wireInfo.Length += threadedCable.CableLength;
                }
            }

            var result = new List<ElGroupWireInfo>();

            foreach (var element in wireList.Values)
            {
                result.Add(element);
            }

            // ElGroupWireInfo's comparisons order rows by descending Length.
            result.InsertionSort();
            return result;
        }
    }
    
    /// <summary>
    /// Record equality compares both Id and Number, so one wire laid singly and as 2 parallel
    /// cables gives two rows.
    /// </summary>
    public sealed record WireNumberKey(
        int Id,
        int Number); //Ключ, определяющий уникальность списка проводов
}
