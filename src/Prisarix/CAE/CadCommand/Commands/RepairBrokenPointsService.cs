/*
 * One net repair step: for every AcadNode in the net, it removes each signal connection point that
 * has no link. It returns the number of points removed, which is the count INetRepair callers such
 * as NetRepairer add to their total.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop;
using Prisarix.Utils;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Сервис починки графа.
/// </summary>
[Component]
public sealed class RepairBrokenPointsService : INetRepair
{
    public int Repair(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        var repairs = 0;

        foreach (var node in net.Nodes.OfType<AcadNode>())
        {
            var cpPoints = node.GetConnPointList(ConnectionType.dsoSignal);
            // A node that returns a null list throws here instead of being skipped.
            Guard.ThrowIf.Variable.IsNull(cpPoints);

            foreach (var cp in cpPoints)
                if (!node.IsLinked(cp))
                {
                    node.RemoveConnectionPoint(cp);
                    repairs++;
                }
        }

        return repairs;
    }
}
