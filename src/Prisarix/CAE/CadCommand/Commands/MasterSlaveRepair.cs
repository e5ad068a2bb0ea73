using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop;
using Prisarix.Utils;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Сервис по починке графа на шины.
/// </summary>
[Component]
internal sealed class MasterSlaveRepair : INetRepair
{
    /// <summary>
    /// Returns the total number of links removed across all master/slave nodes; zero means the
    /// graph was consistent.
    /// </summary>
    public int Repair(IAcadNet net)
    {
        Guard.ThrowIf.Argument.IsNull(net);

        var repairs = 0;

        foreach (var node in net.Nodes.OfType<IAcadMasterSlaveObject>())
        {
            repairs += CheckSlaves(node);
            repairs += CheckMaster(node);
        }

        return repairs;
    }

    private static int CheckMaster(IAcadMasterSlaveObject slave)
    {
        // A slave with no master yields null, and the comparison below then is not true, so
        // nothing changes.
        var masterList = slave.Master?.SlaveList;

        // The master must list this slave by reference; otherwise the dangling back-link is
        // cleared and counts as one repair.
        if (masterList?.All(o => !ReferenceEquals(o.RefObject, slave)) == true)
        {
            slave.Master = null;
            return 1;
        }

        return 0;
    }

    private static int CheckSlaves(IAcadMasterSlaveObject master)
    {
        // An entry whose object is not master/slave gives null, which is skipped, as it has no
        // master link to check.
        var brokenLinks = master.SlaveList
            .Select(m => m.RefObject as IAcadMasterSlaveObject)
            .Where(s => s != null && !ReferenceEquals(s.Master, master))
            .ToList();

        foreach (var brokenLink in brokenLinks) master.RemoveSlave(brokenLink!.AcId);

        return brokenLinks.Count;
    }
}
