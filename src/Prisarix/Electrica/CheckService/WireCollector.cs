/*
 * Gathers ElWire objects keyed by DbId once, in the constructor, from two sources: the cable
 * summary lists of each ElFider's group net, and the transformer wires of shells with no board
 * input type and no input cable. Wires that are null or have a negative DbId are left out.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Содержит в себе провода для расчета расхода кабеля
/// </summary>
public sealed class WireCollector
{
    private readonly Dictionary<int, ElWire> _wireDic = new ();

    public WireCollector(IAcadNet net)
    {
        CollectWires(net);
    }

    /// <summary>
    /// Exposes the internal dictionary itself, not a copy.
    /// </summary>
    public IDictionary<int, ElWire> WireDic => _wireDic;

    private void CollectWires(IAcadNet net)
    {
        WireDic.Clear();

        foreach (var g in net.GetNodes<ElFider>())
        {
            if (g.FiderGroupNet is null)
            {
                continue;
            }

            foreach (var item in g.FiderGroupNet.CableTable.CabelSummaryList)
            {
                foreach (var cable in item.CableList)
                {
                    var wire = cable.WireCable;

                    if (wire is null || wire.DbId < 0)
                    {
                        continue;
                    }

                    // TryAdd keeps the first wire seen for a DbId, so a wire reached through
                    // several fiders or shells is stored once.
                    WireDic.TryAdd(wire.DbId, wire);
                }
            }
        }

        foreach (var shell in net.GetNodes<IShell>()
                     .Where(it => it is { BoardInputType: BoardInputType.None, BoardInputDestination: BoardInputDestination.WITHOUT_INPUT_CABEL }))
        {
            foreach (var wrapper in shell.WiresToTransformer)
            {
                var wire = wrapper.Wire;

                if (wire is null || wire.DbId < 0)
                {
                    continue;
                }

                WireDic.TryAdd(wire.DbId, wire);
            }
        }
    }
}
