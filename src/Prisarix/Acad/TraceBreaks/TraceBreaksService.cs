/*
 * Groups every node of a net that is an ITraceBreak by its Name, giving one list per distinct
 * name. Within each list the breaks keep the order in which the nodes are enumerated; nodes that
 * are not breaks are skipped.
 */
using System.Collections.Generic;
using Prisarix.Common.Nets;

namespace Prisarix.Acad.TraceBreaks
{
    internal static class TraceBreaksService
    {
        public static Dictionary<string, List<ITraceBreak>> FillNetTraceBreaks(this IAcadNet net)
        {
            var result = new Dictionary<string, List<ITraceBreak>>();
            foreach (INode node in net.Nodes)
            {
                ITraceBreak breack = node as ITraceBreak;
                if (breack != null)
                {
                    List<ITraceBreak> breaks;
                    // The first break with a given name creates that name's list, and later breaks
                    // with the same name are appended to it. The dictionary uses ordinal,
                    // case-sensitive string comparison, so names that differ only in case form
                    // separate groups.
                    if (!result.TryGetValue(breack.Name, out breaks))
                    {
                        breaks = new List<ITraceBreak>();
                        result.Add(breack.Name, breaks);
                    }
                    breaks.Add(breack);
                }
            }

            return result;
        }
    }
}
